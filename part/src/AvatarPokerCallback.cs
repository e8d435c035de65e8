using UnityEngine;

/// <summary>
/// Hands a click on a poker seat to the table: whether it asks to sit down, and the seat.
/// </summary>
public class AvatarPokerCallback
{
		public AvatarPokerClickDelegate callbackPokerClick;
		public delegate void AvatarPokerClickDelegate(bool isSitDown, int srvPos);

		public AvatarPokerCallback (AvatarPokerClickDelegate callback)
		{
				this.callbackPokerClick = callback;
		}
}
