using UnityEngine;

/// <summary>
/// Hands a click on a table avatar to the table, with the avatar's game position.
/// </summary>
public class AvatarCallback
{
		public AvatarClickDelegate callbackClick;
		public delegate void AvatarClickDelegate(int gamePos);

		public AvatarCallback (AvatarClickDelegate callback)
		{
				this.callbackClick = callback;
		}
}
