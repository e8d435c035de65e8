/*
 * Runs the client side of a card table where each player arranges cards into chi that are then
 * compared one chi at a time. Start reads the player list and blind from StaticData, maps server
 * seats to client seats around the local user's seat, creates the deck, own-card and effect
 * panels, and picks the action-button group to show. Button clicks send ready, start and arrange
 * requests through the session. Server events come back through OnDispatch, which updates players,
 * host and arrange status, and starts a coroutine that replays the round's result actions with
 * timed pauses. mArrMbPlayer is the player list every lookup searches. mCurrentChi counts revealed
 * chi within a round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using rallator.proto;
using System.IO;
using ProtoBuf;

public class GameMaubinh : Gamb4Scene
{
	private const int DEPTH_DECK = 10;
	private const int DEPTH_CARD_6h = 14;
	/// <summary>
	/// The effect panel gets this depth while the own-card panel is set to 0, so coin and chi-type
	/// effects draw above the cards.
	/// </summary>
	private const int DEPTH_EFFECT = 50;

	/// <summary>
	/// Ids passed to mActionBtnGroup.SetActiveGroup. CreateActionGroup registers lists only for 0,
	/// 1, 2, 4, 5 and 6. GROUP_NONE and GROUP_COMPARE_CHI are activated without a registered list,
	/// as is the literal -1 used while a game is already running.
	/// </summary>
	private const int GROUP_START = 0;
	private const int GROUP_READY = 1;
	private const int GROUP_NOT_READY = 2;
	private const int GROUP_END_GAME = 4;
	private const int GROUP_NONE = -1;
	private const int GROUP_ARRANGE_DONE = 5;
	private const int GROUP_ARRANGE = 6;
	private const int GROUP_COMPARE_CHI = 7;

	/// <summary>
	/// Button ids compared against ButtonBaseScript.buttonId in ButtonActionClick. Each is attached
	/// to one group in CreateActionGroup.
	/// </summary>
	private const int ACTION_START = 1;
	private const int ACTION_READY = 2;
	private const int ACTION_NOT_READY = 3;
	private const int ACTION_DONE_GAME = 4;
	private const int ACTION_SETTING = 5;
	private const int ACTION_DONE_ARRANGE = 7;
	private const int ACTION_START_ARRANGE = 8;

	bool mTestGame = false;

	/// <summary>
	/// Assigned the same ArrayList object as StaticData.listPlayer, so PlayerJoin's Add and the
	/// kick handler's Remove also change the static list.
	/// </summary>
	protected ArrayList mArrMbPlayer;
	protected MaubinhDeck mDeck;
	protected CardMaubinh6h mCard6h;
	/// <summary>
	/// Falls back to 1000 when StaticData holds zero or a negative value.
	/// </summary>
	protected long mTableBlind;

	/// <summary>
	/// Index of the chi being revealed, starting at 1. It is set to 0 on game start and on the game
	/// result, and incremented by each UPDATE_CHI_RESULT. The value 1 triggers the one-time card
	/// flip.
	/// </summary>
	int mCurrentChi;
	bool mIsSuperWin;

	public GameMaubinh ()
	{
	}

	public override void Start ()
	{
		base.Start ();
		// Builds the whole table state after base.Start, since it uses members such as
		// mActionBtnGroup and the avatar maps that the base scene owns.
		SetupLayoutBinh ();
		
		GameObject goBtnMenuHelp = GameObject.Find("AnchorTopLeft/ButtonMenu");
		GameObject goSceneAnchorTopLeft = GameObject.Find("AnchorTopLeft");
	}

	/// <summary>
	/// Loads the PanelHelpMb prefab from Resources and parents a new instance under
	/// PanelPopup/AnchorLeft, doing nothing when that anchor is missing. Each click adds another
	/// instance.
	/// </summary>
	public void ButtonHelpClick(GameObject go)
	{
		GameObject anchorLeft = GameObject.Find("PanelPopup/AnchorLeft");
		
		if (anchorLeft == null)
		{
			return;
		}
		
		UnityEngine.Object obj = Resources.Load("PanelHelpMb", typeof(UnityEngine.Object));
		
		NGUITools.AddChild(anchorLeft, (GameObject)obj);
	}



	/// <summary>
	/// Builds the table from StaticData in a fixed order: seat mapping first, then avatars, then
	/// button groups, then panels, then game state. The panels must exist before the playing and
	/// resume branches call mDeck and mCard6h.
	/// </summary>
	void SetupLayoutBinh ()
	{
		mArrMbPlayer = StaticData.listPlayer;
		mTableBlind = StaticData.tableBlind;

		if (mTableBlind <= 0)
		{
			mTableBlind = 1000;
		}

		mTestGame = false;

		// Returning here skips creating the panels, so mDeck, mCard6h and mEffect stay unset for
		// the rest of the scene.
		if (mArrMbPlayer == null && !mTestGame)
		{
			return;
		}

		// Map server position to client position
		int currentPos = (int)ClientPos.Bottom;

		// Finds the local user's server seat. If the user is not in the list, the anchor stays the
		// integer value of ClientPos.Bottom.
		if (mArrMbPlayer != null)
		{
			foreach (BasePlayer bp in mArrMbPlayer)
			{
				if (bp.username == RallatorContext.GetInstance().mInfo.username)
				{
					currentPos = bp.serverPos;
				}
			}
		}

		// The local seat anchors the mapping. Elsewhere this code treats ClientPos.Bottom as the
		// local player's seat, for example in the arrange and result handlers.
		CalculateGamePostionMapping(currentPos);

		mGamePlaying = false;

		HideAllAvatar();

		// Set avatar and on avatar info - player list
		if (mArrMbPlayer != null)
		{
			foreach (BasePlayer bp in mArrMbPlayer)
			{
				if (bp.isPlaying)
				{
					mGamePlaying = true;
				}

				// mapServerPosToClientPos is indexed by server seat, so every player's clientPos
				// is only valid after the mapping above has been computed.
				int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
				bp.clientPos = clientPos;
				ShowInfoOnAvatar (bp);

				if (bp.isHost)
				{
					mHostName = bp.username;
				}
			}
		}
		
		CheckShowHostIcon();

		// Create group action
		CreateActionGroup ();

		// Deck & Card UI
		GameObject uiRoot = GameObject.Find("UI Root");

		GameObject goPanelDeck = NGUITools.AddChild(uiRoot);
		goPanelDeck.name = "PanelDeck";
		UIPanel uiPanDeck = goPanelDeck.AddComponent<UIPanel>();
		mDeck = goPanelDeck.AddComponent<MaubinhDeck>();
		// The deck and the effect panel both receive GetAvatarScreenPosition as a delegate, so
		// they place cards and effects at avatar positions without holding a reference to this
		// scene.
		mDeck.GetAvatarScreenPos = GetAvatarScreenPosition;
		GameObject goPanelCard6h = NGUITools.AddChild (uiRoot);
		goPanelCard6h.name = "PanelCard6h";
		UIPanel uiPanCard6h = goPanelCard6h.AddComponent<UIPanel>();
		uiPanCard6h.depth = 0;
		mCard6h = goPanelCard6h.AddComponent<CardMaubinh6h>();

		// Create effect

		GameObject goPanelEffect = NGUITools.AddChild (uiRoot);
		goPanelEffect.name = "PanelEffect";
		UIPanel uiPanEffect = goPanelEffect.AddComponent<UIPanel>();
		uiPanEffect.depth = DEPTH_EFFECT;
		mEffect = goPanelEffect.AddComponent<EffectPanel>();
		mEffect.getAvatarScreenPos = GetAvatarScreenPosition;

		// Set state for game
		UpdateTableInfo ();

		ShowBottomMenu(true);

		// When joining a table mid-game, buttons are hidden and card backs are drawn at every
		// playing seat. The toast is suppressed when the scene is resumed.
		if (mGamePlaying)
		{
			mActionBtnGroup.SetActiveGroup(-1);

			foreach (BasePlayer bp in mArrMbPlayer)
			{
				if (bp.isPlaying)
				{
					mDeck.InitCardView(bp.clientPos);
				}
			}

			if (!StaticData.isResume)
			{
				ShowToastMessage("Bàn đang chơi. Bạn hãy đợi ít phút");
			}
		}
		else
		{
			if (AmIHost())
			{
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}

		// The flag is cleared first so that a later reload of the scene does not replay the
		// resume. Only the local playing user's cards are restored. isUpBo true puts the user back
		// in arranging mode, and false shows the rearrange button.
		if (StaticData.isResume)
		{
			StaticData.isResume = false;

			foreach (BasePlayer bp in mArrMbPlayer)
			{
				Debug.Log("---------- reumse =" + bp.username + " " + RallatorUtil.ListIntToString(bp.lstCard));

				if (bp.isPlaying && IsMe(bp.username) && bp.lstCard != null)
				{
					mCard6h.InitCard(bp.lstCard);

					if (bp.isUpBo)
					{
						mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
					}
					else
					{
						mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE_DONE);
					}
				}
			}
		}

		// TEST
		if (mTestGame)
		{
			TestGame();
		}
	}

	void TestGame()
	{
		mCard6h.InitCard(new List<int>(){1,2,3,4,5,6,7,8,9,10,11,12,13});
		mActionBtnGroup.SetActiveGroup(GROUP_START);
	}

	/// <summary>
	/// Needs the seat mapping from SetupLayoutBinh to assign clientPos before the player is
	/// appended to the shared list and drawn.
	/// </summary>
	public void PlayerJoin(BasePlayer bp)
	{
		int clientPos = (int)mapServerPosToClientPos[bp.serverPos];
		bp.clientPos = clientPos;
		mArrMbPlayer.Add(bp);
		ShowInfoOnAvatar (bp);
	}

	private void UpdateTableInfo()
	{
		// Title combines the short game name for the current game code with the rounded-up blind.
		string title = string.Format("{0}/ Cược:{1}", RallatorUtil.GetShortGameTitleFromCode(RallatorContext.GetInstance().mInfo.currentGameCode), RallatorUtil.FormatCurrencyAndRoundUp(mTableBlind));

		SetTableInfo (title);
	}

	/// <summary>
	/// Every group shares the ButtonActionClick callback, which tells buttons apart by id.
	/// ACTION_SETTING is added with an empty label and two boolean flags of ActionItem.
	/// </summary>
	public void CreateActionGroup()
	{		
		// Start action group
		var listAction1 = new List<ActionItem>();
		listAction1.Add(new ActionItem(ACTION_START, "Bắt đầu"));
		listAction1.Add(new ActionItem(ACTION_SETTING, string.Empty, true, false));

		ButtonBaseCallback callback = new ButtonBaseCallback(ButtonActionClick);
		mActionBtnGroup.AddActionGroup(GROUP_START, listAction1, callback);

		var listAction2 = new List<ActionItem>();
		listAction2.Add(new ActionItem(ACTION_NOT_READY, "Bỏ sẵn sàng"));
		mActionBtnGroup.AddActionGroup(GROUP_READY, listAction2, callback);

		var listAction3 = new List<ActionItem>();
		listAction3.Add(new ActionItem(ACTION_READY, "Sẵn sàng"));
		mActionBtnGroup.AddActionGroup(GROUP_NOT_READY, listAction3, callback);

		var listAction4 = new List<ActionItem>();
		listAction4.Add(new ActionItem(ACTION_DONE_GAME, "Ván mới"));
		mActionBtnGroup.AddActionGroup(GROUP_END_GAME, listAction4, callback);

		var listAction5 = new List<ActionItem>();
		listAction5.Add(new ActionItem(ACTION_DONE_ARRANGE, "Xếp xong"));
		mActionBtnGroup.AddActionGroup(GROUP_ARRANGE, listAction5, callback);

		var listAction6 = new List<ActionItem>();
		listAction6.Add(new ActionItem(ACTION_START_ARRANGE, "Xếp lại"));
		mActionBtnGroup.AddActionGroup(GROUP_ARRANGE_DONE, listAction6, callback);
	}

	protected virtual void ButtonActionClick (GameObject goBtn)
	{
		// Requests that wait on the server show a delay box. OnDispatch clears every loading box
		// on the next event of any kind.
		ButtonBaseScript bbs = goBtn.GetComponent<ButtonBaseScript>();

		switch (bbs.buttonId)
		{
		case ACTION_READY:
		case ACTION_NOT_READY:
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.ToggleReady();
			break;
		case ACTION_START:
			ShowDelayLoadingBox();
			RallatorContext.GetInstance().session.StartGame();
			break;
		case ACTION_SETTING:
			ShowHostActionMenu();
			break;
		// Both arrange actions send the current layout from GetListCardIdBinh with a leading flag.
		// 0 reopens arranging and 1 marks it done. For example, a layout [a..m] goes out as [1,
		// a..m]. The server's CB_PLAYER_MB_DONE_ARRANGE answer carries the same flag in lstInt[0].
		case ACTION_START_ARRANGE:
			ShowDelayLoadingBox();
			var t = mCard6h.GetListCardIdBinh();
			t.Insert(0, 0);
			RallatorContext.GetInstance().session.BinhArrangeCardDone(t);
			break;
		case ACTION_DONE_ARRANGE:
			ShowDelayLoadingBox();
			var cardsInGame = mCard6h.GetListCardIdBinh();
			cardsInGame.Insert(0,1);
			RallatorContext.GetInstance().session.BinhArrangeCardDone(cardsInGame);
			break;
		// Resets the table locally without a server request, except that non-hosts toggle ready
		// again. The same steps run at the end of NOTIFY_GAME_RESULT. PlayerChangeReadyStatus
		// re-applies each non-host's stored isReady to redraw its avatar status.
		case ACTION_DONE_GAME:
			mGamePlaying = false;
			mDeck.Reset();
			mCard6h.Reset();

			foreach (BasePlayer bp in mArrMbPlayer)
			{
				if (!bp.isHost)
				{
					PlayerChangeReadyStatus(bp.username, bp.isReady);
				}
				else
				{
					SetNameOnAvatar(bp.username);
				}
			}

			if(AmIHost())
			{
				mActionBtnGroup.SetActiveGroup(GROUP_START);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
			
			if (!AmIHost())
			{
				ShowDelayLoadingBox();
				RallatorContext.GetInstance().session.ToggleReady();
			}
			break;
		}
	}

	/// <summary>
	/// Returns the first player whose clientPos matches, or null when none does.
	/// </summary>
	protected override BasePlayer GetPlayer(int clientPos)
	{
		foreach (BasePlayer bp in mArrMbPlayer)
		{
			if (clientPos == bp.clientPos)
			{
				return bp;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Returns null for an unknown username. Callers in OnDispatch and ShowMaubinhResult read
	/// .clientPos directly from the result.
	/// </summary>
	protected BasePlayer GetPlayer(string username)
	{
		foreach (BasePlayer bp in mArrMbPlayer)
		{
			if (username == bp.username)
			{
				return bp;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Stores the flag on the player object, so the username must be in mArrMbPlayer. Only a
	/// non-host local user has its button group switched between ready and not ready.
	/// </summary>
	protected override void PlayerChangeReadyStatus (string username, bool ready)
	{
		base.PlayerChangeReadyStatus (username, ready);

		BasePlayer bp = GetPlayer(username);
		bp.isReady = ready;

		if (IsMe(username) && !AmIHost())
		{
			if (ready)
			{
				mActionBtnGroup.SetActiveGroup(GROUP_READY);
			}
			else
			{
				mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
			}
		}
	}

	/// <summary>
	/// Returns -1 for an unknown username. VisibleTime then uses that value as its avatar key.
	/// </summary>
	protected override int GetClientPositionFromUsername (string username)
	{
		foreach (BasePlayer bp in mArrMbPlayer)
		{
			if (username == bp.username)
			{
				return bp.clientPos;
			}
		}

		return -1;
	}

	/// <summary>
	/// Passed to ShowPanelSetBlind as the callback that sends the chosen blind to the server.
	/// </summary>
	private void NewBlindSet(long koin)
	{
		RallatorContext.GetInstance().session.SetBlind(koin);
	}

	protected override void ButtonActionHostClick (int btnId)
	{
		base.ButtonActionHostClick (btnId);
		Debug.Log ("------- Button Host Click:" + btnId);

		switch (btnId) {
		case (int)HostMenuAction.SET_BLIND:
			// Blind choices are computed from the local user's balance.
			List<long> values = RallatorUtil.GetBlindFixedValue(RallatorContext.GetInstance().mInfo.GetBalance());
			ShowPanelSetBlind(values, NewBlindSet);
			break;
		case (int)HostMenuAction.KICK_FROM_TABLE:
			ShowKickDialog(mArrMbPlayer);
			break;
		}
	}

	public override void OnDispatch (KEvent kEvent)
	{
		base.OnDispatch (kEvent);

		// Every event clears all loading boxes, which is how the delay box shown on a button click
		// is dismissed.
		ClearAllLoadingBox ();
        int eventCode = kEvent.eventId;
        switch (eventCode)
        {
		case EventConstant.CB_KICK_PLAYER:
		{	
			// lstStr[0] is the leaving user and lstStr[1] the next host. lstInt[0] == 1 means a
			// kick rather than a plain leave. When the local user left without being kicked, this
			// handler does nothing.
			CommonVectorValue proto = kEvent.dataObject as CommonVectorValue;
			List<string> lstStr = proto.lstStringValue;
			List<long> lstInt = proto.lstIntValue;
            string kickedUsrname = lstStr[0];
            string kickedNickname = kickedUsrname;
            string nextHost = lstStr[1];
            int kicked = (int)lstInt[0];

            bool isKicked = (kicked == 1);
            // Captured before mHostName changes, so the promotion toast appears only when host
            // status passes to the local user.
            bool wasIHost = AmIHost();
			
			if (IsMe(kickedUsrname))
			{
				if (isKicked)
				{
					StaticData.isKicked = true;
					Application.LoadLevel("SceneTables");
				}
			}
			else
			{
                foreach (BasePlayer bp in mArrMbPlayer)
                {
                    if (bp.username == kickedUsrname)
                    {
                        // Player
                        PlayerLeaveTable(bp.clientPos);
                        // The break right after Remove ends the loop before the enumerator
                        // advances over the changed list.
                        mArrMbPlayer.Remove(bp);
                        break;
                    }
                }

				if (isKicked)
				{
                    ShowToastMessage(kickedNickname + " đã bị kick");
				}

				// host
				mHostName = nextHost;
				CheckShowHostIcon();

                if (!wasIHost && AmIHost())
				{
					ShowToastMessage("Bạn đã thành chủ bàn", 2);
				}

				foreach (BasePlayer bp in mArrMbPlayer)
				{
                    // Each remaining player's isHost is rewritten from nextHost, so exactly the
                    // named user, if present, ends up flagged.
                    bp.isHost = (bp.username == nextHost);

					if (bp.isHost)
					{
						SetNameOnAvatar(bp.username);
					}
				}

				if (!mGamePlaying && AmIHost())
				{
					// 0 is GROUP_START, shown to the new host only between games.
					mActionBtnGroup.SetActiveGroup(0);
				}
			}

			break;
		}
		case EventConstant.PLAYER_JOIN_TABLE:
		{
			JoinTableResponse proto = kEvent.dataObject as JoinTableResponse;
			ArrayList al = TablesScene.ParseListPlayer(proto);
			
			if (al.Count > 0)
			{
				// Only the first parsed player is added, on the assumption that a join event
				// describes one player.
				BasePlayer bp = al[0] as BasePlayer;
				PlayerJoin(bp);
			}

			break;
		}
		case EventConstant.CB_GAME_START_MAUBINH:
		{
			ShowDefaultChat(false, false);
			ShowBottomMenu(true);
			// Every listed player is marked playing and not ready. Their turn timers start, and
			// the dealt ids from the server are laid out by the InitCard coroutine.
			mGamePlaying = true;
			mMePlaying = true;
			mCurrentChi = 0;
			CommonVectorValue proto = kEvent.dataObject as CommonVectorValue;
			List<int> arrCard = RallatorUtil.ConvertListLongToInt(proto.lstIntValue);

            foreach (BasePlayer usr in mArrMbPlayer)
            {
                SetNameOnAvatar(usr.username);
                StartAvatarRunTime(usr.clientPos);
                usr.isPlaying = true;
                usr.isReady = false;
            }

            SoundMng.GetInstance().PlaySoundDeal13();

            StartCoroutine(mCard6h.InitCard(arrCard, true));
			
			mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
			break;
		}
		case EventConstant.CB_PLAYER_MB_DONE_ARRANGE:
		{
			CommonVectorValue proto = kEvent.dataObject as CommonVectorValue;
			List<long> lstInt = proto.lstIntValue;
			List<string> lstStr = proto.lstStringValue;

			// lstInt[0] == 1 means the user finished arranging and 0 means the user reopened it.
			// The avatar status and timer follow this flag for any seat.
			int isDone = (int)lstInt[0];
			bool done = (isDone == 1);
			string username = lstStr[0];

			int clientPos = GetPlayer(username).clientPos;
			
			if (done)
			{
				SetStatusOnAvatar(username, "Xếp xong");
				VisibleTime(username, false);
			}
			else
			{
				SetNameOnAvatar(username);
                VisibleTime(username, true);
			}

			// Only the local seat also switches the card mode and the button group between done
			// and arranging.
			if (clientPos == (int)ClientPos.Bottom)
			{
				if (done)
				{
					mCard6h.SetDoneMode();
					mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE_DONE);
                    VisibleTime(username, false);
				}
				else
				{
					mCard6h.SetArrangeMode();
					mActionBtnGroup.SetActiveGroup(GROUP_ARRANGE);
                    VisibleTime(username, true);
				}
			}
			
			break;
		}
		case EventConstant.CB_GET_LIST_ACTION_FINISH:
		{
			ListAction listAction = kEvent.dataObject as ListAction;
			// Results are replayed in a coroutine so the WaitForSeconds pauses between reveals do
			// not block event handling.
			StartCoroutine(ShowMaubinhResult(listAction));
			break;
		}
        }
	}

	/// <summary>
	/// Walks the actions in list order, deserializing each payload with BmLibSerializer according
	/// to its service code. Yields inside a case pause the whole loop, so later actions wait for
	/// earlier reveals.
	/// </summary>
	IEnumerator ShowMaubinhResult(ListAction proto)
	{
        yield return new WaitForSeconds(0f);

        for (int i = 0; i < proto.aAction.Count; i++)
        {

            using (MemoryStream ms = new MemoryStream(proto.aAction[i].data))
            {
				BmLibSerializer bs = new BmLibSerializer();

                switch (proto.aAction[i].service)
                {
                    case CmdDefine.UPDATE_CHI_RESULT:
                        {
							CommonVectorValue lstResult = (CommonVectorValue)bs.Deserialize(ms, null, typeof(CommonVectorValue));
                            List<int> arrCardId = RallatorUtil.ConvertListLongToInt(lstResult.lstIntValue);
                            List<string> arrStr = lstResult.lstStringValue;

                            mCurrentChi++;

                            List<MaubinhChiResult> arrChiResult = new List<MaubinhChiResult>();
                            
                            int numPlayer = 0;
                            int numCardInChi = 0;
                            int totalCard = arrCardId.Count;

                            // Splits the flat id list into one chunk per player. 20 ids give 4
                            // players of 5 cards and 9 ids give 3 players of 3. Any count
                            // divisible by 5 is read as five-card chi, so 15 ids give 3 players of
                            // 5.
                            if (totalCard % 5 == 0)
                            {
                                numPlayer = totalCard / 5;
                                numCardInChi = 5;
                            }
                            else
                            {
                                numPlayer = totalCard / 3;
                                numCardInChi = 3;
                            }

                            for (int j = 0; j < numPlayer; j++)
                            {
                                List<int> arrUserCardId = new List<int>();
                                for (int c = 0; c < numCardInChi; c++)
                                {
                                    arrUserCardId.Add(arrCardId[j * numCardInChi + c]);
                                }

                                // Strings come in blocks of 4 per player, in the same order as the
                                // card chunks: [0] username, [1] chi type parsed as a short, [3]
                                // coin change. [2] is not read.
                                string username = arrStr[j * 4];
                                int typeOfChi = short.Parse(arrStr[j * 4 + 1]);
                                long diffKoin = long.Parse(arrStr[j * 4 + 3]);

                                MaubinhChiResult chiResult = new MaubinhChiResult(username, typeOfChi, diffKoin);
                                chiResult.mLstCardId = arrUserCardId;
                                arrChiResult.Add(chiResult);
                            }

                            // Flip card

                            if (mCurrentChi == 1)
                            {
                                StopAllAvatarRunTime();

                                mCard6h.FlipDownToCompareChi();

                                mActionBtnGroup.SetActiveGroup(GROUP_COMPARE_CHI);

                                foreach (MaubinhChiResult chiResult in arrChiResult)
                                {
                                    int cp = GetPlayer(chiResult.mUsername).clientPos;
                                    mDeck.InitCardView(cp);
                                }

                                foreach (BasePlayer bp in mArrMbPlayer)
                                {
                                    SetNameOnAvatar(bp.username);
                                }

                                // Delay on cards
                                yield return new WaitForSeconds(1f);
                            }

                            ////////////////////
                            /// Show effect   //

                            foreach (MaubinhChiResult chiResult in arrChiResult)
                            {
                                int clientPos = GetPlayer(chiResult.mUsername).clientPos;
                                string spriteName = MaubinhChiChecker.getBinhSpriteName(chiResult.mTypeChi);

                                mEffect.AddOnAvatarEffectToPos(clientPos, spriteName);

                                // The local seat reveals through mCard6h and other seats through
                                // mDeck. Both receive mCurrentChi so they show the right chi row.
                                if (clientPos == (int)ClientPos.Bottom)
                                {
                                    mCard6h.ShowCard(chiResult.mLstCardId, mCurrentChi);
                                }
                                else
                                {
                                    mDeck.ShowCard(chiResult.mLstCardId, mCurrentChi, clientPos);
                                }

                                if (chiResult.mDiffKoin != 0)
                                {
									mEffect.AddKoinEffectToPos(clientPos, chiResult.mDiffKoin);
                                }
                            }

                            // A 3 s pause per chi spaces out consecutive chi reveals.
                            yield return new WaitForSeconds(3f);

                            break;
                        }
                    case CmdDefine.NOTIFY_SUP_WIN_TO_TABLE:
                        {
							CommonVectorValue supWinResult = (CommonVectorValue)bs.Deserialize(ms, null, typeof(CommonVectorValue));

                            StopAllAvatarRunTime();

                            mIsSuperWin = true;

							List<string> lstStr = supWinResult.lstStringValue;
							List<long> lstInt = supWinResult.lstIntValue;

                            string username = lstStr[0];
                            int type;
                            // A type that fails to parse leaves type at 0, and that value is still
                            // used to pick the sprite.
                            int.TryParse(lstStr[1], out type);

                            int clientPos = GetPlayer(username).clientPos;

                            {
                                string spriteName = MaubinhChiChecker.getBinhSpriteName(type);
                                mEffect.AddOnAvatarEffectToPos(clientPos, spriteName);
                            }

                            if (clientPos == (int)ClientPos.Bottom)
                            {
                                // lstInt holds the winner's card ids, passed as longs, and is
                                // shown at the winner's seat.
                                mCard6h.ShowCard(lstInt);
                            }
                            else
                            {
                                mDeck.ShowCard(lstInt, clientPos);
                            }

                            break;
                        }
                    case CmdDefine.NOTIFY_GAME_RESULT:
                        {
							GambResultResponse gameResult = (GambResultResponse)bs.Deserialize(ms, null, typeof(GambResultResponse));
                            mMePlaying = false;
                            mCurrentChi = 0;

                            StopAllAvatarRunTime();

                            mCard6h.ClearBlackLayoutForCards();
                            mDeck.ClearBlackLayoutForCards();

                            mActionBtnGroup.SetActiveGroup(GROUP_NONE);

                            // Hide bottom group
                            ShowBottomMenu(false);

                            // Waits 3 s after dimming is cleared and buttons are hidden before
                            // showing per-player results.
                            yield return new WaitForSeconds(3f);

							foreach (GambPlayerResult result in gameResult.lstResult)
                            {
                                string username = result.username;
                                BasePlayer bp = GetPlayer(username);

                                if (bp != null)
                                {
                                    int point = result.point;
                                    long blc = result.balance;
                                    long diff = result.money;

                                    int clientPos = bp.clientPos;

                                    // Points 22 and 23 get an extra avatar sprite. Other point
                                    // values show only the coin change.
                                    if (point == 22)
                                    {
                                        string spriteName = MaubinhChiChecker.getBinhSpriteName(22);
                                        mEffect.AddOnAvatarEffectToPos(clientPos, spriteName);
                                    }
                                    else if (point == 23)
                                    {
                                        string spriteName = MaubinhChiChecker.getBinhSpriteName(23);
                                        mEffect.AddOnAvatarEffectToPos(clientPos, spriteName);
                                    }

                                    if (diff != 0)
                                    {
                                        mEffect.AddKoinEffectToPos(clientPos, diff);
                                    }

                                    if (IsMe(username))
                                    {
                                        ShowDefaultChat(true, diff > 0);
                                    }

                                    // Balances are updated only for result users still at the
                                    // table, since unknown usernames are skipped by the null
                                    // check.
                                    UpdatePlayerBalance(clientPos, blc);
                                }
                            }

                            yield return new WaitForSeconds(4f);

							ShowDefaultChat(false, false);
							ShowBottomMenu(true);

							// When isRegExit is set, the table is left instead of reset. Otherwise
							// the reset matches ACTION_DONE_GAME, including the ready toggle for
							// non-hosts.
							if (isRegExit)
							{
								ProcessRequestLeaveTable();
							}
							else
							{
								mGamePlaying = false;
								mDeck.Reset();
								mCard6h.Reset();

								foreach (BasePlayer bp in mArrMbPlayer)
								{
									if (!bp.isHost)
									{
										PlayerChangeReadyStatus(bp.username, bp.isReady);
									}
									else
									{
										SetNameOnAvatar(bp.username);
									}
								}

								if (AmIHost())
								{
									mActionBtnGroup.SetActiveGroup(GROUP_START);
								}
								else
								{
									mActionBtnGroup.SetActiveGroup(GROUP_NOT_READY);
								}

								if (!AmIHost())
								{
									ShowDelayLoadingBox();
									RallatorContext.GetInstance().session.ToggleReady();
								}
							}
							break;
                        }
                }
            }
        }
	}

	/// <summary>
	/// Turns the turn timer on the user's avatar on or off. It does nothing when no avatar object
	/// is found at that user's client seat.
	/// </summary>
	public void VisibleTime(string usrname, bool visible)
	{
		int clientPos = GetClientPositionFromUsername (usrname);
		
		GameObject goAvatar = (GameObject)mapClientPosToAvatar[clientPos];
		
		if (goAvatar == null)
		{
			return;
		}
		
		AvatarScript avatar = goAvatar.GetComponent<AvatarScript>();

        if (visible)
        {
            avatar.VisibleTime();
        }
        else
        {
            avatar.InvisibleTime();
        }
	}
}
