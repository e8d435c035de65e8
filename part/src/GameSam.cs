/*
 * Adds a sâm declaration step to the Tienlen game. A button group lets the user declare or
 * decline; declaring asks for confirmation first, and either choice is sent to the session.
 * TweekStartGameForSam shows this group and starts every player's timer. When the server reports a
 * player's choice, that player's timer stops, a status pops up at their seat, the local user's
 * buttons close, and the turn moves to the named user.
 */
using rallator;
using UnityEngine;
using rallator.proto;
using System.Collections.Generic;

public class GameSam : GameTienlen
{

	#region Constants
	private const int GROUP_SAM = 1000;
	private const int ACTION_BAO_SAM = 1000;
	private const int ACTION_BO_SAM = 1001;
	#endregion

	#region Common
	public override void CreateActionGroup ()
	{
		base.CreateActionGroup ();

		ButtonBaseCallback cb = new ButtonBaseCallback (ButtonActionClick);
		List<ActionItem> ActionSam = new List<ActionItem> ();

		ActionSam.Add (new ActionItem (ACTION_BAO_SAM, "Báo sâm"));
		ActionSam.Add (new ActionItem (ACTION_BO_SAM, "Bỏ sâm"));
		mActionBtnGroup.AddActionGroup (GROUP_SAM, ActionSam, cb);
	}

	/// <summary>
	/// handler action click
	/// </summary>
	/// <param name="goBtn">Go button.</param>
	protected override void ButtonActionClick (UnityEngine.GameObject goBtn)
	{
		// Base handling runs first, so ids from the base groups still work. Only the two sâm ids
		// are handled here.
		base.ButtonActionClick (goBtn);
		ButtonBaseScript bts = goBtn.GetComponent<ButtonBaseScript> ();
		switch (bts.buttonId) {
		case ACTION_BAO_SAM:
			ShowConfirmBox (-1, new ConfirmBoxCallback (ConfirmBoxResult), "Bạn có chắc chắn muốn báo sâm?", "Báo sâm");
			break;
		case ACTION_BO_SAM:
			// Declining is sent at once behind a loading box. Declaring waits for the confirm box.
			ShowDelayLoadingBox ();
			RallatorContext.GetInstance ().session.SamBoSam ();

			break;
		}
	}

	public void ConfirmBoxResult (int boxId, bool yesClick)
	{
		// Only a yes answer sends SamBaoSam; boxId is not checked.
		if (yesClick) {
			ShowDelayLoadingBox ();
			RallatorContext.GetInstance ().session.SamBaoSam ();
		}
	}
	#endregion

	#region Server events

	/// <summary>
	/// for txn at server 
	/// </summary>
	/// <param name="kEvent">K event.</param>
	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);
		rallator.proto.CommonVectorValue d;
		List<long> lsLong;
		List<string> lstring;
		string username, onTurnUsername;
		int status;
		switch (kEvent.eventId) {
		case GambConstantEvent.REP_6H_PLAYER_NOTIFY_SAM:
			d = (CommonVectorValue)kEvent.dataObject;
			lsLong = d.lstIntValue;
			lstring = d.lstStringValue;

			// The event must carry at least two strings, the reporting player and the next turn
			// user, plus one number. An empty string skips that part.
			username = lstring [0];
			onTurnUsername = lstring [1];

			status = (int)lsLong [0];


			if (username != string.Empty) {
				int clientPos = GetPlayer (username).clientPos;
				StopAvatarRunTime (clientPos);
				// Status 1 shows the decline text; any other value shows the declare text.
				if (status == 1) {//refuse
					mEffect.AddPopStatusToPos (clientPos, "Bỏ sâm");
				} else {
					mEffect.AddPopStatusToPos (clientPos, "Báo sâm");
				}

			}

			if (IsMe (username)) {
				mActionBtnGroup.SetActiveGroup (-1);
			}

			if (onTurnUsername != string.Empty) {
				SetOnTurn (onTurnUsername);
			}
			break;
		}
	}
	#endregion

	#region Game Logic

	protected override void TweekStartGameForSam ()
	{
		//bar count down
		mActionBtnGroup.SetActiveGroup (GROUP_SAM);
		foreach (BasePlayer player in mArrTlPlayer) {
			StartAvatarRunTime (player.clientPos);
		}
	}
	#endregion
}
