/*
 * Wraps one result delegate for a popup: the constructor used decides which field is set, either
 * the yes/no handler or the index handler, and the other stays null.
 */
using UnityEngine;

public class ConfirmBoxCallback
{
		public ConfirmBoxResultDelegate callbackConfirmResult;
		public delegate void ConfirmBoxResultDelegate(int boxId, bool yesClick);

		public ConfirmBoxInviteResultDelegate callbackConfirmInviteResult;
		public delegate void ConfirmBoxInviteResultDelegate(int boxId, int index);

		public ConfirmBoxCallback (ConfirmBoxResultDelegate callback)
		{
				this.callbackConfirmResult = callback;
		}

		public ConfirmBoxCallback (ConfirmBoxInviteResultDelegate callback1)
		{
				this.callbackConfirmInviteResult = callback1;
		}		
}
