/*
 * Starts a blackjack variant that asks the session for the spin position and award on Start. When
 * the spin-position event arrives, it logs that event's number and string lists.
 */
using System.Security.Cryptography;


using UnityEngine;

public class GameSpinBlackjack : GameBlackjack {
	public GameSpinBlackjack() {

	}
	private void Start() {
		base.Start();
		// Runs after the base Start, so the base setup is done before the request goes out.
		RallatorContext.GetInstance().session.SpinGetPosionAndAward();
	}
	private void Update() {
		base.Update();
	}

	protected void BlackjackGetAward(rallator.proto.CommonVectorValue proto) {
		
	}
	protected void BlackjackGetPosition(rallator.proto.CommonVectorValue proto) {
		
	}
	public override void OnDispatch(KEvent kEvent) {
		// The base class handles every event before the cases below.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId) {

		case EventId.SERVICE_SPIN_GET_POSITION:
			// Throws InvalidCastException if dataObject is not a CommonVectorValue.
			rallator.proto.CommonVectorValue pitoGetPosition = (rallator.proto.CommonVectorValue)kEvent.dataObject;
			Debug.Log("SERVICE_SPIN_GET_POSITION =" + RallatorUtil.ListLongToString(pitoGetPosition.lstIntValue));
			Debug.Log("SERVICE_SPIN_GET_POSITION =" + RallatorUtil.ListStringToString(pitoGetPosition.lstStringValue));
			break;
		case EventId.SERVICE_SPIN_GET_AWARD:

			break;
		
		}
	}
}
