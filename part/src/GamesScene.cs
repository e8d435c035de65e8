/*
 * Runs the lobby screen: Init reads the player record and flags from the RallatorContext singleton
 * into the header widgets, may open one setup popup, then registers four slot rooms and dims
 * disabled games. Half a second later it requests slot events and the main slot config, and
 * OnDispatch applies the replies to lstRoom by position, so that list's order (three slot
 * machines, then the puzzle room) is shared state every slot handler depends on. Game buttons
 * write a code into mInfo.currentGameCode before loading SceneTables. Tab buttons go through
 * ShowTypeGame to switch which game panel is visible. Other server events update the balance,
 * inbox badge or marquee, or are forwarded to popups found by object name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

/// <summary>
/// Lobby scene. Start fills the header from RallatorContext, greys out disabled games and asks the
/// server for slot events and config. OnDispatch then routes server events to this screen or to
/// open popups.
/// </summary>
public class GamesScene : BaseScene
{
	public delegate void TestDel();

	/// <summary>
	/// Ids given to generated game buttons. ButtonGameClick switches on the same literal numbers,
	/// not on these names, so changing a value here means changing the matching case there too.
	/// </summary>
	private const int BUTTON_GAME_PHOM = 1;

	private const int BUTTON_GAME_PHOM_FULL = 10;

	private const int BUTTON_GAME_PHOM_SOLO = 11;

	private const int BUTTON_GAME_TIENLEN_MN = 2;

	private const int BUTTON_GAME_TIENLEN_MN_FULL = 20;

	private const int BUTTON_GAME_TIENLEN_MN_SOLO = 21;

	private const int BUTTON_GAME_TIENLEN_MN_NHAT_AN_TAT = 22;

	private const int BUTTON_GAME_TIENLEN_MN_DC = 3;

	private const int BUTTON_GAME_TIENLEN_MN_DC_FULL = 30;

	private const int BUTTON_GAME_TIENLEN_MN_DC_SOLO = 31;

	private const int BUTTON_GAME_BACAY = 4;

	private const int BUTTON_GAME_LIENG = 5;

	private const int BUTTON_GAME_LIENG_4P = 50;

	private const int BUTTON_GAME_LIENG_9P = 51;

	private const int BUTTON_GAME_SAM = 6;

	private const int BUTTON_GAME_SAM_FULL = 60;

	private const int BUTTON_GAME_SAM_SOLO = 61;

	private const int BUTTON_GAME_MAUBINH = 7;

	private const int BUTTON_GAME_BACAY_CHUONG = 8;

	private const int BUTTON_GAME_POKER = 9;

	private const int BUTTON_GAME_XOCDIA = 100;

	private const int BUTTON_GAME_XITO = 110;

	private const int BUTTON_GAME_BAUCUA = 111;

	/// <summary>
	/// Ids 120 to 122 open ranking scenes instead of a table list, so ButtonGameClick gives them no
	/// game code.
	/// </summary>
	private const int BUTTON_TOP_VIP = 120;

	private const int BUTTON_TOP_RICH = 121;

	private const int BUTTON_TOP_LEVEL = 122;

	/// <summary>
	/// Size of one lobby button. CreateScrollGame uses the literals 250 and 200 directly, so these
	/// constants do not drive the layout.
	/// </summary>
	private const float HEIGHT_BUTTON = 200f;

	private const float WIDTH_BUTTON = 250f;

	private const float SPACING_BUTTON = 0f;

	private const float SPACING_HORIZONTAL_BUTTON = 0f;

	private float xScroll;

	public GameObject goBottomMenu;

	public GameObject goHomeMess;

	public GameObject goMainEvent;

	public GameObject goTicketNotify;

	public GameObject goInboxNotify;

	public GameObject goGirl;

	public GameObject goLabelName;

	public GameObject goLabelBlance;

	public GameObject goLabelPhone;

	public GameObject goLabelFacebook;

	public GameObject goLabelevel;

	public GameObject goProcessLevel;

	public GameObject goBtnExchange;

	public GameObject goDefaultAvatar;

	public GameObject goTexttureAvatar;

	/// <summary>
	/// Filled by AddGameButton. CreateScrollGame clears this list before rebuilding, but Clear only
	/// empties the list and does not destroy button objects already under the scroll view.
	/// </summary>
	public List<GameObject> lstGameButton = new List<GameObject>();

	/// <summary>
	/// Source for CreateScrollGame. Each entry supplies a button's game code, sprite name and id.
	/// </summary>
	public List<GameInfo> lstGame = new List<GameInfo>();

	/// <summary>
	/// Slot room objects indexed by position: 0 to 2 are SlotMachine1 to 3 and 3 is the puzzle
	/// room. InitSlotMachine fills it once per scene start.
	/// </summary>
	private List<GameObject> lstRoom = new List<GameObject>();

	/// <summary>
	/// Every slot event received during this scene's life. The main event box and the per-room
	/// lists built in SlotMachineGetEvents are both taken from it.
	/// </summary>
	private List<SlotEvent> mLstEvent = new List<SlotEvent>();

	/// <summary>
	/// Holds the most recent slot-event reply, assigned at the top of SlotMachineGetEvents.
	/// </summary>
	private CommonVectorValue protoEvent;

	private int NUMBER_GAME_ON_PAGE = 6;

	/// <summary>
	/// Width of one row of game buttons, computed by CreateScrollGame. For example, 6 games give 6
	/// * 250 / 2 = 750.
	/// </summary>
	private float maxLengthScroll;

	private float mXStarted;

	/// <summary>
	/// Local position of the scroll panel, captured by CreateScrollGame before any button is added.
	/// </summary>
	private Vector3 startingScrollPosition;

	/// <summary>
	/// Set by OnApplicationPause. OpenFacebookPage reads and clears it one second after opening the
	/// first URL, to decide whether to open the web fallback.
	/// </summary>
	private bool leftApp;

	private int currentGameType;

	/// <summary>
	/// Subtracted from the 1280 layout width to get the scroll content width in CreateScrollGame.
	/// </summary>
	private float W_BORDER = 140f;

	/// <summary>
	/// Tab ids passed to ShowTypeGame. Each value selects one panel and one tab button.
	/// </summary>
	private int TYPE_ALL = 0;

	private int TYPE_SLOT = 1;

	private int TYPE_CASINO = 2;

	private int TYPE_CARD = 3;

	private int TYPE_GIAI_DAU = 4;

	/// <summary>
	/// Tab buttons, one per TYPE_* value. ShowTypeGame swaps their button and sprite names between
	/// Tab_Active and Tab_NotActive.
	/// </summary>
	public GameObject goBtnAllGame;

	public GameObject goBtnSlotGame;

	public GameObject goBtnCasinoGame;

	public GameObject goBtnCardGame;

	public GameObject goBtnGiaiDau;

	/// <summary>
	/// Game panels, one per tab. InitGame looks up buttons inside the All, Card and Casino panels
	/// by child path, so renaming those children breaks the dimming lookups.
	/// </summary>
	public GameObject goPanelAllGame;

	public GameObject goPanelSlotGame;

	public GameObject goPanelCasinoGame;

	public GameObject goPanelCardGame;

	public GameObject goPanelGiaiDau;

	/// <summary>
	/// These objects only receive atlas sprites from OnEnable through AssetLoader.
	/// </summary>
	public GameObject goBtnInbox;

	public GameObject goBtnRuler;

	public GameObject goBtnSetting;

	public GameObject goBtnBalance;

	public GameObject goTopMenu;

	public GameObject goGame;

	public GameObject goBgr;

	public GameObject goSpriteLine;

	
	public GamesScene()
	{
	}

	/// <summary>
	/// The base start runs before Init, so anything BaseScene prepares in Start exists before the
	/// header is filled and requests are sent.
	/// </summary>
	public override void Start()
	{
		base.Start();
		Init();
	}

	/// <summary>
	/// Order matters here: the game code is cleared and requests are sent first, then the header is
	/// filled, then at most one popup opens, and only then do the slot rooms and game dimming get
	/// set up.
	/// </summary>
	private void Init()
	{
		// An empty code marks that no game is chosen while in the lobby. ButtonSlotMachineClick
		// relies on this, since it loads a scene without setting a code.
		RallatorContext.GetInstance().mInfo.currentGameCode = string.Empty;
		RallatorContext.GetInstance().session.GetMoreConfig();
		// Refreshes the inbox badge from the stored count. SetUnreadMsg writes the same value back
		// after narrowing it to int.
		SetUnreadMsg((long)RallatorContext.GetInstance().mInfo.unreadMsg);
		RallatorContext.GetInstance().session.GameGetTicket();
		goLabelName.GetComponent<UILabel>().text = RallatorContext.GetInstance().mInfo.screenname;
		// The level is shown with a prefix, e.g. level 5 becomes "Lv.5".
		goLabelevel.GetComponent<UILabel>().text = "Lv." + RallatorContext.GetInstance().mInfo.level;
		SetBalance(RallatorContext.GetInstance().mInfo.balance);
		// Experience is read as a 0 to 100 percentage for the level bar. If parsing fails, it
		// falls back to 30. short.Parse throws on null, empty, non-numeric or out-of-range text,
		// and the catch swallows all of these.
		int experience = 30;
		try
		{
			experience = short.Parse(RallatorContext.GetInstance().mInfo.experience);
		}
		catch (Exception)
		{
		}
		// For example, "45" gives 45 / 100f = 0.45 and the fallback gives 0.3. The division is
		// done in float, so it does not round down to 0.
		goProcessLevel.GetComponent<UIProgressBar>().value = experience / 100f;
		int gender = RallatorContext.GetInstance().mInfo.gender;
		// A gender other than 1 or 2, including 0, keeps whatever sprite the scene already has.
		if (gender == 1)
		{
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
		}
		else if (gender == 2)
		{
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
		}
		string imageAvatarName = RallatorContext.GetInstance().mInfo.imageAvatarName;
		// The avatar image loads in a coroutine on this object, so it finishes after Init has
		// returned.
		StartCoroutine(RallatorUtil.LoadImage(goTexttureAvatar, imageAvatarName));
		goLabelPhone.GetComponent<UILabel>().text = RallatorContext.GetInstance().systemphone;
		HomeMessageScript homeMessage = goHomeMess.GetComponent<HomeMessageScript>();
		// Two fixed messages seed the marquee at start. Event 3550 in OnDispatch adds more later
		// through the same AddMessage call.
		List<string> messages = new List<string>
		{
			"Chào mừng bạn đến với Solleno",
			"Chúc mừng ABC đã ABC"
		};
		homeMessage.AddMessage(messages);
		// When the test-server flag is set, the bottom menu and girl image are hidden. The flag
		// also suppresses the phone prompt below and in SetGender.
		if (RallatorContext.GetInstance().isOnSvTestOrSm)
		{
			goBottomMenu.SetActive(false);
			goGirl.SetActive(false);
		}
		// The password change panel opens once after recovery. The flag is cleared, so a later
		// Start of this scene does not open it again.
		if (RallatorContext.GetInstance().onRecover)
		{
			ShowPopupInfo("PanelChangePwd");
			RallatorContext.GetInstance().onRecover = false;
		}
		// Choosing a gender takes priority over the phone prompt, and only one of the two popups
		// opens per start. Either branch returns early, before the slot and game setup, if "UI
		// Root" is missing.
		if (RallatorContext.GetInstance().mInfo.gender == 0 && RallatorContext.GetInstance().session.mConnected)
		{
			GameObject goRoot = GameObject.Find("UI Root");
			if (goRoot == null)
			{
				return;
			}
			UnityEngine.Object prefab = Resources.Load("PanelGender", typeof(UnityEngine.Object));
			GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
			// The panel is given a fixed name so that GameObject.Find lookups by that name can
			// locate it.
			goPanel.name = "PanelGender";
			goPanel.GetComponent<PanelSelectGender>().SetListener(this);
		}
		else if (!RallatorContext.GetInstance().isOnSvTestOrSm && 
			(RallatorContext.GetInstance().mInfo.user.mobile == null || RallatorContext.GetInstance().mInfo.user.mobile.Equals(string.Empty)))
		{
			GameObject goRoot = GameObject.Find("UI Root");
			if (goRoot == null)
			{
				return;
			}
			UnityEngine.Object prefab = Resources.Load("PanelUpdatePhone", typeof(UnityEngine.Object));
			GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
		}
		// InitSlotMachine fills lstRoom and schedules the delayed requests. InitGame only dims
		// disabled games and does not depend on lstRoom.
		InitSlotMachine();
		InitGame();
	}

	/// <summary>
	/// Registers the rooms, shows their stored jackpot values, resets the selected slot event and
	/// ticket, then schedules the event and config requests. Every slot reply handler depends on
	/// the order set here.
	/// </summary>
	private void InitSlotMachine()
	{
		// Rooms are added in the order 1, 2, 3 and then the puzzle room. SlotMachineGetConfig,
		// SlotMachineGetEvents and SetMoreConfigData index lstRoom by this position.
		for (int i = 1; i <= 3; i++)
		{
			// Find returns null when the path is missing. In that case .gameObject throws before
			// the null check below is reached.
			GameObject goRoom = base.gameObject.transform.Find("AnchorCenter/PanelSlotGame/SlotMachine" + i).gameObject;
			SlotRoom slotRoom = goRoom.GetComponent<SlotRoom>();
			// Room i is bound to the code "slotmachine" plus i. SlotMachineGetEvents sorts
			// incoming events into rooms by these same exact strings.
			switch (i)
			{
			case 1:
				slotRoom.Init("slotmachine1");
				break;
			case 2:
				slotRoom.Init("slotmachine2");
				break;
			case 3:
				slotRoom.Init("slotmachine3");
				break;
			}
			if (goRoom != null)
			{
				lstRoom.Add(goRoom);
			}
		}
		// The puzzle room sits in the All panel's scroll list rather than in the slot panel. It is
		// still added last, so it always ends up at index 3.
		GameObject goPuzzleRoom = base.gameObject.transform.Find("AnchorCenter/PanelAllGame/ScrollGames/ButtonSlotMachineCandy").gameObject;
		SlotRoom puzzleRoom = goPuzzleRoom.GetComponent<SlotRoom>();
		puzzleRoom.Init("slotmachinepuzzle");
		lstRoom.Add(goPuzzleRoom);
		// Jackpot values are read for each room right after all rooms are registered. A room with
		// no HuInfo shows 0.
		SetHuInfo();
		// -1 marks that no slot event or ticket is selected when entering the lobby.
		StaticData.slotEventId = -1L;
		StaticData.slotTicketId = -1L;
		StaticData.slotTicketType = -1L;
		StartCoroutine(GetEvents());
	}

	private IEnumerator GetEvents()
	{
		// Short delay before requesting slot events and config. Replies are handled in OnDispatch
		// as events 3600 and 20008, which need lstRoom to be filled already.
		yield return new WaitForSeconds(0.5f);
		// Both requests go out in the same frame, once the half-second delay has elapsed.
		RallatorContext.GetInstance().session.SlotMachineGetEvent();
		RallatorContext.GetInstance().session.SlotMachineGetMainConfig();
	}

	/// <summary>
	/// Opens the next pending prompt. The phone panel opens if the updatePhone flag is set;
	/// otherwise the gender panel opens when gender is 0 and the session is connected. Neither
	/// opens when UI Root is missing.
	/// </summary>
	public void ShowNext()
	{
		if (RallatorContext.GetInstance().updatePhone)
		{
			showPopupUpdatePhone();
		}
		else if (RallatorContext.GetInstance().mInfo.gender == 0 && RallatorContext.GetInstance().session.mConnected)
		{
			GameObject goRoot = GameObject.Find("UI Root");
			if (goRoot == null)
			{
				return;
			}
			UnityEngine.Object prefab = Resources.Load("PanelGender", typeof(UnityEngine.Object));
			GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
			goPanel.name = "PanelGender";
		}
	}

	/// <summary>
	/// Adds a new phone update panel under UI Root on every call, or does nothing when UI Root is
	/// missing.
	/// </summary>
	public void showPopupUpdatePhone()
	{
		GameObject goRoot = GameObject.Find("UI Root");
		if (goRoot == null)
		{
			return;
		}
		UnityEngine.Object prefab = Resources.Load("PanelUpdatePhone", typeof(UnityEngine.Object));
		GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
	}

	/// <summary>
	/// Sets the first object named SpriteAvatar from gender, with 0, 1 and 2 giving avatar_none,
	/// avatar_boy and avatar_girl. Other values leave it unchanged. These sprite names differ from
	/// the ava_boy and ava_girl names that Init and SetGender use.
	/// </summary>
	private void SetAvatar()
	{
		GameObject goAvatar = GameObject.Find("SpriteAvatar");
		if (goAvatar == null)
		{
			return;
		}
		if (RallatorContext.GetInstance().mInfo.gender == 0)
		{
			goAvatar.GetComponent<UISprite>().spriteName = "avatar_none";
		}
		else if (RallatorContext.GetInstance().mInfo.gender == 1)
		{
			goAvatar.GetComponent<UISprite>().spriteName = "avatar_boy";
		}
		else if (RallatorContext.GetInstance().mInfo.gender == 2)
		{
			goAvatar.GetComponent<UISprite>().spriteName = "avatar_girl";
		}
	}

	/// <summary>
	/// Linear, case-sensitive search of the server's disable list, where a null list means nothing
	/// is disabled. For example, with the list ["sam"], "sam" returns true and "Sam" returns false.
	/// </summary>
	protected bool DisableGame(string game)
	{
		if (RallatorContext.GetInstance().lstDisableGame == null)
		{
			return false;
		}
		for (int i = 0; i < RallatorContext.GetInstance().lstDisableGame.Count; i++)
		{
			if (RallatorContext.GetInstance().lstDisableGame[i].Equals(game))
			{
				return true;
			}
		}
		return false;
	}

	private void InitGame()
	{
		// Each disabled game dims its icon to alpha 0.3 and shows its Label in every panel listing
		// it. The string codes must match the server's disable list exactly (Equals is
		// case-sensitive).
		Debug.Log("Dizable game = " + RallatorUtil.ListStringToString(RallatorContext.GetInstance().lstDisableGame));
		// The puzzle slot button exists only in the All panel, so only that one copy is dimmed.
		if (DisableGame("slotmachinepuzzle"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonSlotMachineCandy/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonSlotMachineCandy/Label").gameObject.SetActive(true);
		}
		// Card games are dimmed in two places, the All panel and the Card panel, under the same
		// child names.
		if (DisableGame("phom"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonPhom/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonPhom/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonPhom/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonPhom/Label").gameObject.SetActive(true);
		}
		if (DisableGame("tienlenmndc"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonTLMNDL/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonTLMNDL/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonTLMNDL/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonTLMNDL/Label").gameObject.SetActive(true);
		}
		if (DisableGame("tienlenmn"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonTLMN/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonTLMN/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonTLMN/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonTLMN/Label").gameObject.SetActive(true);
		}
		if (DisableGame("sam"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonSam/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonSam/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonSam/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonSam/Label").gameObject.SetActive(true);
		}
		if (DisableGame("blackjack"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonBlackjack/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonBlackjack/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonBlackjack/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonBlackjack/Label").gameObject.SetActive(true);
		}
		// Roulette's second copy is in the Casino panel, directly under the panel with no
		// ScrollGames level.
		if (DisableGame("roulette"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonRoullete/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonRoullete/Label").gameObject.SetActive(true);
			goPanelCasinoGame.transform.Find("ButtonRoullete/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCasinoGame.transform.Find("ButtonRoullete/Label").gameObject.SetActive(true);
		}
		if (DisableGame("xocdia"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonXocida/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonXocida/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonXocida/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonXocida/Label").gameObject.SetActive(true);
		}
		if (DisableGame("bacaychuong"))
		{
			goPanelAllGame.transform.Find("ScrollGames/Button3Cay/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/Button3Cay/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/Button3Cay/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/Button3Cay/Label").gameObject.SetActive(true);
		}
		if (DisableGame("lieng"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonLieng/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonLieng/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonLieng/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonLieng/Label").gameObject.SetActive(true);
		}
		if (DisableGame("xito"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonXito/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonXito/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonXito/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonXito/Label").gameObject.SetActive(true);
		}
		// The code "bing" dims the ButtonMauBinh buttons. ButtonMaubinhClick and ButtonGameClick
		// id 7 use the same code.
		if (DisableGame("bing"))
		{
			goPanelAllGame.transform.Find("ScrollGames/ButtonMauBinh/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelAllGame.transform.Find("ScrollGames/ButtonMauBinh/Label").gameObject.SetActive(true);
			goPanelCardGame.transform.Find("ScrollGames/ButtonMauBinh/Game").gameObject.GetComponent<UISprite>().alpha = 0.3f;
			goPanelCardGame.transform.Find("ScrollGames/ButtonMauBinh/Label").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reads each room's gamecode from its SlotRoom and looks it up through
	/// RallatorUtil.GetHuByGamecode. Rooms are processed in lstRoom order, so all four get a value
	/// once InitSlotMachine has registered them.
	/// </summary>
	private void SetHuInfo()
	{
		foreach (GameObject goRoom in lstRoom)
		{
			SlotRoom slotRoom = goRoom.GetComponent<SlotRoom>();
			string gamecode = slotRoom.gamecode;
			HuInfo huByGamecode = RallatorUtil.GetHuByGamecode(gamecode);
			if (huByGamecode != null)
			{
				slotRoom.SetHuInfo(huByGamecode.money);
			}
			else
			{
				slotRoom.SetHuInfo(0L);
			}
		}
	}

	/// <summary>
	/// Builds one button per lstGame entry under the object named Scroll View, in two rows. Each
	/// row starts at the left edge and moves right by 250 per button.
	/// </summary>
	private void CreateScrollGame()
	{
		GameObject goScrollView = GameObject.Find("Scroll View");
		float scrollWidth = 1280f - W_BORDER;
		Debug.Log("--- width scroll :" + scrollWidth);
		// Buttons are laid out in two rows: the first half of lstGame goes on the top row and the
		// rest below, with an odd count putting the extra button on the top row. For example, 5
		// games give 3 on top and 2 below.
		int firstRowCount;
		if (lstGame.Count % 2 == 0)
		{
			firstRowCount = lstGame.Count / 2;
		}
		else
		{
			firstRowCount = lstGame.Count / 2 + 1;
		}
		float yBtn = 0f;
		float xBtn = 0f;
		// Row heights: the first row sits at y -75 and the second at -75 + 200 = 125.
		float yRow = -75f;
		UIScrollView scrollView = goScrollView.GetComponent<UIScrollView>();
		int buttonCount = 0;
		lstGameButton.Clear();
		startingScrollPosition = scrollView.panel.cachedTransform.localPosition;
		// Row start x: the content width is 1280 - W_BORDER = 1140, so the first centre is -570 +
		// 125 = -445, half a 250-wide button in from the left edge.
		xBtn = -scrollWidth / 2f + 125f;
		maxLengthScroll = 0f;
		foreach (GameInfo game in lstGame)
		{
			yBtn = yRow;
			// Each button adds 250 to the running total, which is halved after the loop.
			maxLengthScroll += 250f;
			AddGameButton(game.gamecode, game.spritename, game.id, xBtn, yBtn);
			xBtn += 250f;
			buttonCount++;
			// When the first row fills, y moves up by 200 and x returns to the left edge. With 4
			// games (firstRowCount 2), x goes -445, -195 on the top row and again -445, -195
			// below. With 5 games the total is 1250, which halves to 625.
			if (buttonCount == firstRowCount)
			{
				yRow += 200f;
				xBtn = -scrollWidth / 2f + 125f;
			}
		}
		// maxLengthScroll is the width of one row, since all buttons were summed across two rows.
		maxLengthScroll /= 2f;
	}

	/// <summary>
	/// Instantiates the ButtonGame prefab under Scroll View and sets its sprite, id, click callback
	/// and position. The id is what ButtonGameClick switches on, while the game code is stored
	/// separately on ButtonGameScript.
	/// </summary>
	public void AddGameButton(string gamecode, string spriteName, int btnId, float xBtn, float yBtn)
	{
		UnityEngine.Object prefab = Resources.Load("ButtonGame", typeof(UnityEngine.Object));
		GameObject goButton = null;
		ButtonBaseScript buttonBaseScript = null;
		GameObject goScrollView = GameObject.Find("Scroll View");
		goButton = NGUITools.AddChild(goScrollView, (GameObject)prefab);
		buttonBaseScript = goButton.GetComponent<ButtonBaseScript>();
		buttonBaseScript.SetSprite(spriteName);
		buttonBaseScript.buttonId = btnId;
		buttonBaseScript.callback = new ButtonBaseCallback(ButtonGameClick);
		buttonBaseScript.SetPostion(new Vector2(xBtn, yBtn));
		ButtonGameScript buttonGameScript = goButton.GetComponent<ButtonGameScript>();
		buttonGameScript.gamecode = gamecode;
		lstGameButton.Add(goButton);
	}

	/// <summary>
	/// Opens the first URL, waits one second, then checks leftApp. If a pause happened in between,
	/// the flag is cleared and nothing else opens; otherwise the web page URL is opened as a
	/// fallback.
	/// </summary>
	private IEnumerator OpenFacebookPage()
	{
		Application.OpenURL("fb://profile/000000000000000");
		yield return new WaitForSeconds(1f);
		if (leftApp)
		{
			leftApp = false;
		}
		else
		{
			Application.OpenURL("https://www.facebook.com/examplegamepage/");
		}
	}

	/// <summary>
	/// Called by Unity when the application is paused. It only records that focus left the app.
	/// </summary>
	private void OnApplicationPause()
	{
		leftApp = true;
	}

	/// <summary>
	/// Unlike ButtonBackClick, this key handler does not call LogoutSdk.
	/// </summary>
	public override void OnKeyBack()
	{
		// Leaving the lobby resets the more-config list and the news flag before logging out, so
		// the next login starts fresh.
		RallatorContext.GetInstance().lstMoreConfig = new List<long>();
		RallatorContext.GetInstance().isShowNews = false;
		RallatorContext.GetInstance().session.Logout();
		Application.LoadLevel("SceneLogin");
	}

	/// <summary>
	/// Does the same reset and logout as OnKeyBack, then calls LogoutSdk after the login scene load
	/// has been requested.
	/// </summary>
	public void ButtonBackClick()
	{
		RallatorContext.GetInstance().lstMoreConfig = new List<long>();
		RallatorContext.GetInstance().isShowNews = false;
		RallatorContext.GetInstance().session.Logout();
		Application.LoadLevel("SceneLogin");
		LogoutSdk();
	}

	/// <summary>
	/// Loads the slot room scene without setting currentGameCode, so the code stays empty from
	/// Init.
	/// </summary>
	public void ButtonSlotMachineClick()
	{
		Application.LoadLevel("SceneSlotRoom");
	}

	/// <summary>
	/// Rather than loading a scene, this asks the session for the puzzle game's tables. What
	/// happens next depends on how the reply is handled.
	/// </summary>
	public void ButtonSlotMachieneCandyClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "slotmachinepuzzle";
		RallatorContext.GetInstance().session.RequestTablePartByPart(RallatorContext.GetInstance().mInfo.currentGameCode);
	}

	/// <summary>
	/// Each direct game button stores its code and loads SceneTables. Unlike ButtonGameClick, these
	/// handlers never switch to the "vip" variant.
	/// </summary>
	public void ButtonLiengClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "lieng";
		Application.LoadLevel("SceneTables");
	}

	public void Button3CayClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "bacaychuong";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonMaubinhClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "bing";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonXitoClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "xito";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonPhomClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "phom";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonTLMNClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "tienlenmn";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonTLMNDLClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "tienlenmndc";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonXamClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "sam";
		Application.LoadLevel("SceneTables");
	}

	public void GameRouletteClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "roulette";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonBlackjackClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "blackjack";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonSpinBlackjackClick()
	{
		RallatorContext.GetInstance().mInfo.currentGameCode = "spinblackjack";
		Application.LoadLevel("SceneTables");
	}

	/// <summary>
	/// Only this handler shows a loading box before loading. OnDispatch clears all loading boxes on
	/// the next server event.
	/// </summary>
	public void GameXocidaClick()
	{
		ShowLoadingBox();
		RallatorContext.GetInstance().mInfo.currentGameCode = "xocdia";
		Application.LoadLevel("SceneTables");
	}

	public void ButtonKoinClick()
	{
		// The top-up panel opens only when mTopUpType is 1. Otherwise the tap does nothing.
		if (RallatorContext.GetInstance().mTopUpType != 1)
		{
			return;
		}
		GameObject goRoot = GameObject.Find("UI Root");
		if (goRoot == null)
		{
			return;
		}
		UnityEngine.Object prefab = Resources.Load("PanelTopUp", typeof(UnityEngine.Object));
		// Each tap while mTopUpType is 1 adds another top-up panel under UI Root.
		NGUITools.AddChild(goRoot, (GameObject)prefab);
	}

	public void ButtonmCoinClick()
	{
		ShowMessageBox("Chức năng đang cập nhật");
	}

	public void ButtonInfoClick()
	{
		ShowPopupInfo("PanelMyInfo");
	}

	/// <summary>
	/// Receives clicks from buttons built by AddGameButton, through the ButtonBaseCallback
	/// registered there.
	/// </summary>
	public void ButtonGameClick(GameObject go)
	{
		// Objects without a ButtonBaseScript are ignored.
		ButtonBaseScript buttonBaseScript = go.GetComponent<ButtonBaseScript>();
		if (buttonBaseScript == null)
		{
			return;
		}
		string gamecode = null;
		// The ids match the BUTTON_* constants. Full variants (10, 20, 30, 50, 60) map to the same
		// code as their base game. Ids 120 to 122 load a ranking scene and leave gamecode null, so the
		// table scene is skipped.
		switch (buttonBaseScript.buttonId)
		{
		case 111:
			gamecode = "baucua";
			break;
		case 100:
			gamecode = "xocdia";
			break;
		case 110:
			gamecode = "xito";
			break;
		case 120:
			ShowLoadingBox();
			Application.LoadLevel("SceneTopVip");
			break;
		case 121:
			ShowLoadingBox();
			Application.LoadLevel("SceneTopRich");
			break;
		case 122:
			ShowLoadingBox();
			Application.LoadLevel("SceneTopLevel");
			break;
		case 1:
			gamecode = "phom";
			break;
		case 2:
			gamecode = "tienlenmn";
			break;
		case 3:
			gamecode = "tienlenmndc";
			break;
		case 4:
			gamecode = "bacay";
			break;
		case 5:
			gamecode = "lieng";
			break;
		case 6:
			gamecode = "sam";
			break;
		case 7:
			gamecode = "bing";
			break;
		case 8:
			gamecode = "bacaychuong";
			break;
		case 9:
			gamecode = "poker";
			break;
		case 10:
			gamecode = "phom";
			break;
		case 11:
			gamecode = "solophom";
			break;
		case 20:
			gamecode = "tienlenmn";
			break;
		case 21:
			gamecode = "solotienlenmn";
			break;
		case 22:
			gamecode = "tienlenmnnhatantat";
			break;
		case 30:
			gamecode = "tienlenmndc";
			break;
		case 31:
			gamecode = "solotienlenmndc";
			break;
		case 50:
			gamecode = "lieng";
			break;
		case 51:
			gamecode = "lieng9p";
			break;
		case 60:
			gamecode = "sam";
			break;
		case 61:
			gamecode = "solosam";
			break;
		}
		// Unknown ids and the ranking ids reach this point with gamecode still null, so no game
		// scene is loaded.
		if (gamecode != null)
		{
			// When the player has a VIP balance, the "vip" variant of the game code is used. That
			// happens only if the "vip"-prefixed code is not in the disable list. For example,
			// "phom" becomes "vipphom".
			if (RallatorContext.GetInstance().mInfo.balanceVip > 0L && !RallatorContext.GetInstance().lstDisableGame.Contains("vip" + gamecode))
			{
				gamecode = "vip" + gamecode;
			}
			// The final code, possibly prefixed with "vip", is stored before the scene load is
			// requested.
			RallatorContext.GetInstance().mInfo.currentGameCode = gamecode;
			Application.LoadLevel("SceneTables");
		}
	}

	public override void OnDispatch(KEvent kEvent)
	{
		// Every incoming event clears all loading boxes first. This includes the ones opened by
		// ShowLoadingBox before a scene load.
		ClearAllLoadingBox();
		// Base handling runs before the cases below, so base reactions to an event happen before
		// this scene's own.
		base.OnDispatch(kEvent);
		switch (kEvent.eventId)
		{
		// A join-table reply is handed to TablesScene's static DoJoinTable with true as the second
		// argument.
		case 7:
		{
			JoinTableResponse jtPack = (JoinTableResponse)kEvent.dataObject;
			TablesScene.DoJoinTable(jtPack, true);
			break;
		}
		// These events reach the top-up panel only while an object named PanelTopup exists;
		// otherwise they are dropped.
		case 20007:
		case 3021:
		case 3022:
		case 3520:
			CashoutDispatch(kEvent);
			break;
		// Friend-related events are forwarded the same way, to PanelFriend when it is open.
		case 3519:
		case 143:
		case 1311:
			FriendDispatch(kEvent);
			break;
		// Event 23804 gets only the loading-box clear and base handling.
		case 23804:
			break;
		case 3550:
		{
			List<string> slideMessageFromCode = RallatorUtil.GetSlideMessageFromCode((CommonVectorValue)kEvent.dataObject);
			// Slide messages are kept in RallatorContext.lstHomeMsg as well as shown now, so they
			// outlive this scene.
			RallatorContext.GetInstance().lstHomeMsg.AddRange(slideMessageFromCode);
			HomeMessageScript homeMessage = goHomeMess.GetComponent<HomeMessageScript>();
			homeMessage.AddMessage(slideMessageFromCode);
			break;
		}
		// Applies the already stored lstMoreConfig. The event's own payload is cast but not read.
		case 20006:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			SetMoreConfigData();
			break;
		}
		// Event 30 only shows a toast.
		case 30:
			ShowToastMessage("Cập nhật thông tin thành công!");
			break;
		case 31:
		{
			CommonVectorValue proto = (CommonVectorValue)kEvent.dataObject;
			List<string> lstStringValue = proto.lstStringValue;
			// The mission reply holds 3 strings per entry (title and two content lines). Integer
			// division drops any trailing 1 or 2 strings, and with fewer than 3 strings no panel
			// opens.
			int missionCount = lstStringValue.Count / 3;
			if (missionCount > 0)
			{
				List<ServerMessage> messages = new List<ServerMessage>();
				for (int i = 0; i < missionCount; i++)
				{
					// For example, 6 strings make 2 missions: the first reads indices 0, 1 and 2,
					// and the second reads 3, 4 and 5.
					string title = lstStringValue[i * 3];
					string line1 = lstStringValue[i * 3 + 1];
					string line2 = lstStringValue[i * 3 + 2];
					// Each content line gets a dash prefix, and the two lines are separated by a
					// blank line.
					string content = string.Format("- {0} \n\n- {1}", line1, line2);
					ServerMessage message = new ServerMessage(0L, title, content);
					messages.Add(message);
				}
				// A missing UI Root returns from OnDispatch entirely. Nothing follows in the
				// switch, so only this panel is skipped.
				GameObject goRoot = GameObject.Find("UI Root");
				if (goRoot == null)
				{
					return;
				}
				UnityEngine.Object prefab = Resources.Load("PanelServerMessage", typeof(UnityEngine.Object));
				GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
				PanelServerMessage panel = goPanel.GetComponent<PanelServerMessage>();
				panel.SetListServerMessage("Nhiệm vụ", messages);
			}
			break;
		}
		// The slot-event reply also closes the loading box, even though ClearAllLoadingBox has
		// already run for every event.
		case 3600:
			CloseLoadingBox();
			SlotMachineGetEvents((CommonVectorValue)kEvent.dataObject);
			break;
		case 20008:
			SlotMachineGetConfig((CommonVectorValue)kEvent.dataObject);
			break;
		case 3525:
			GetGift((CommonVectorValue)kEvent.dataObject);
			break;
		}
	}

	public void GetGift(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		List<string> lstStringValue = proto.lstStringValue;
		string msg = lstStringValue[0];
		long balance = lstIntValue[0];
		// lstIntValue[0] is the new balance and lstStringValue[0] is the message. Both lists must
		// be non-empty. The event is then re-dispatched as 3525 so that listeners see the gift
		// too.
		SetBalance(balance);
		// The amount shown is read from mInfo.balance after SetBalance runs, not from the received
		// value.
		ShowMessageBox(msg + " Tài khoản hiện tại của bạn là: " + RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance));
		MessageDispatch(new KEvent(3525, proto));
	}

	/// <summary>
	/// Three longs per room give blind, max blind and ticket price. For example, [100, 1000, 5000,
	/// 200, 2000, 10000, 300, 3000, 15000] gives room 0 blind 100, max 1000 and ticket 5000.
	/// Anything past the ninth value is ignored.
	/// </summary>
	private void SlotMachineGetConfig(CommonVectorValue proto)
	{
		List<long> lstIntValue = proto.lstIntValue;
		int valuesPerRoom = 3;
		int roomCount = 3;
		// Needs at least 3 rooms and 9 values. With fewer it returns early and leaves every room
		// as it was, so no partial update happens. Only the first three rooms (SlotMachine1..3)
		// are configured here; the puzzle room's ticket price comes from SetMoreConfigData.
		if (lstRoom.Count < 3 || lstIntValue.Count < 3 * roomCount)
		{
			return;
		}
		for (int i = 0; i < roomCount; i++)
		{
			long blind = lstIntValue[i * valuesPerRoom];
			long maxBlind = lstIntValue[i * valuesPerRoom + 1];
			long ticketPrice = lstIntValue[i * valuesPerRoom + 2];
			lstRoom[i].GetComponent<SlotRoom>().SetBlind(blind, maxBlind);
			lstRoom[i].GetComponent<SlotRoom>().SetTicketInfo(ticketPrice);
		}
	}

	/// <summary>
	/// Each event takes 4 longs (type, id, dateend, percent) and 3 strings (gamecode, image, web).
	/// The event count comes from the longs alone: 8 longs give 2 events, which then need at least
	/// 6 strings to index.
	/// </summary>
	private void SlotMachineGetEvents(CommonVectorValue proto)
	{
		protoEvent = proto;
		List<long> lstIntValue = proto.lstIntValue;
		List<string> lstStringValue = proto.lstStringValue;
		Debug.Log("SlotMachineGetEvents =" + RallatorUtil.ListLongToString(proto.lstIntValue));
		Debug.Log("SlotMachineGetEvents =" + RallatorUtil.ListStringToString(proto.lstStringValue));
		// dateend is compared against Unix epoch milliseconds in UTC. An event that has already
		// ended keeps remaintime at its default because it is never assigned.
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long nowMs = (long)(DateTime.UtcNow - epoch).TotalMilliseconds;
		int intsPerEvent = 4;
		int stringsPerEvent = 3;
		for (int i = 0; i < lstIntValue.Count / intsPerEvent; i++)
		{
			SlotEvent slotEvent = new SlotEvent();
			slotEvent.gamecode = lstStringValue[i * stringsPerEvent];
			slotEvent.image = lstStringValue[i * stringsPerEvent + 1];
			slotEvent.web = lstStringValue[i * stringsPerEvent + 2];
			slotEvent.type = lstIntValue[i * intsPerEvent];
			slotEvent.id = lstIntValue[i * intsPerEvent + 1];
			slotEvent.dateend = lstIntValue[i * intsPerEvent + 2];
			slotEvent.percent = lstIntValue[i * intsPerEvent + 3];
			// For example, a dateend of 1,000,060,000 with now at 1,000,000,000 gives a remaintime
			// of 60,000 ms.
			if (slotEvent.dateend > nowMs)
			{
				slotEvent.remaintime = slotEvent.dateend - nowMs;
			}
			// mLstEvent is never cleared. If the event reply arrives a second time, the events are
			// appended again and show up twice.
			mLstEvent.Add(slotEvent);
		}
		// Any stored event swaps the girl image for the main event box. With none, both keep their
		// current state.
		if (mLstEvent.Count > 0)
		{
			goGirl.SetActive(false);
			goMainEvent.SetActive(true);
		}
		// The box receives the full accumulated list, even when it is empty.
		goMainEvent.GetComponent<BoxEventScript>().SetListEvent(mLstEvent);
		List<SlotEvent> lstEvent1 = new List<SlotEvent>();
		List<SlotEvent> lstEvent2 = new List<SlotEvent>();
		List<SlotEvent> lstEvent3 = new List<SlotEvent>();
		List<SlotEvent> lstEventPuzzle = new List<SlotEvent>();
		// Codes are matched exactly. An event with any other code appears only in the main box,
		// not in a room.
		foreach (SlotEvent slotEvent in mLstEvent)
		{
			if (slotEvent.gamecode.Equals("slotmachine1"))
			{
				lstEvent1.Add(slotEvent);
			}
			if (slotEvent.gamecode.Equals("slotmachine2"))
			{
				lstEvent2.Add(slotEvent);
			}
			if (slotEvent.gamecode.Equals("slotmachine3"))
			{
				lstEvent3.Add(slotEvent);
			}
			if (slotEvent.gamecode.Equals("slotmachinepuzzle"))
			{
				lstEventPuzzle.Add(slotEvent);
			}
		}
		Debug.Log("SLOT EVENT = " + lstRoom.Count);
		// The per-room lists are applied only when exactly four rooms exist. lstRoom order is
		// SlotMachine1..3 followed by the puzzle room, as built in InitSlotMachine, and the order
		// of lists here must match it.
		if (lstRoom.Count == 4)
		{
			lstRoom[0].GetComponent<SlotRoom>().SetLstEvent(lstEvent1);
			lstRoom[1].GetComponent<SlotRoom>().SetLstEvent(lstEvent2);
			lstRoom[2].GetComponent<SlotRoom>().SetLstEvent(lstEvent3);
			lstRoom[3].GetComponent<SlotRoom>().SetLstEvent(lstEventPuzzle);
		}
	}

	/// <summary>
	/// Same action as ButtonSlotMachineClick: loads the slot room scene without setting a game
	/// code.
	/// </summary>
	public void GameSlotMachineClick()
	{
		Application.LoadLevel("SceneSlotRoom");
	}

	public void SetMoreConfigData()
	{
		List<long> lstMoreConfig = RallatorContext.GetInstance().lstMoreConfig;
		// The indices used from lstMoreConfig: 0 = cashout flag, 1 = receive transfer rate, 2 =
		// transfer flag, 4 = ticket count badge, 5 = puzzle room ticket price. Index 4 and 5 are
		// guarded by Count checks, but 0 to 2 and lstStringMoreConfig[0] are read unguarded.
		if (lstMoreConfig.Count > 4)
		{
			long ticketCount = lstMoreConfig[4];
			if (ticketCount > 0L)
			{
				goTicketNotify.SetActive(true);
				// For example, a count of 3 shows the badge with label "3".
				goTicketNotify.transform.Find("Label").GetComponent<UILabel>().text = ticketCount + string.Empty;
			}
			else
			{
				goTicketNotify.SetActive(false);
			}
		}
		// Any non-zero value turns the flag on; only 0 turns it off.
		if (lstMoreConfig[2] != 0L)
		{
			RallatorContext.GetInstance().transferon = true;
		}
		else
		{
			RallatorContext.GetInstance().transferon = false;
		}
		RallatorContext.GetInstance().receiveTranferRate = lstMoreConfig[1];
		if (lstMoreConfig[0] != 0L)
		{
			RallatorContext.GetInstance().cashouton = true;
		}
		else
		{
			RallatorContext.GetInstance().cashouton = false;
		}
		// The first string of the string config becomes the system Facebook value.
		RallatorContext.GetInstance().systemfacebook = RallatorContext.GetInstance().lstStringMoreConfig[0];
		// lstRoom[3] is the puzzle room, which InitSlotMachine adds after the three slot machines.
		if (lstMoreConfig.Count > 5 && lstRoom.Count >= 4)
		{
			long ticketPrice = lstMoreConfig[5];
			lstRoom[3].GetComponent<SlotRoom>().SetTicketInfo(ticketPrice);
		}
	}

	/// <summary>
	/// The seen flag is set before the mission panel opens, so it is already set even if the panel
	/// fails to load.
	/// </summary>
	public void ButtonFreeKoinClick()
	{
		RallatorContext.GetInstance().IsMissionSeen = true;
		ShowPopupInfo("PanelMission");
	}

	/// <summary>
	/// Forwards the event to the object named PanelFriend when it exists. Otherwise the event is
	/// dropped.
	/// </summary>
	public void FriendDispatch(KEvent kEvent)
	{
		GameObject goPanel = GameObject.Find("PanelFriend");
		if (goPanel != null)
		{
			PanelFriendScript panel = goPanel.GetComponent<PanelFriendScript>();
			panel.Dispatch(kEvent);
		}
	}

	public void CashoutDispatch(KEvent kEvent)
	{
		GameObject goPanel = GameObject.Find("PanelTopup");
		if (goPanel != null)
		{
			PanelTopUp panel = goPanel.GetComponent<PanelTopUp>();
			panel.Dispatch(kEvent);
		}
	}

	/// <summary>
	/// Forwards the upload result string to PanelMyInfo when that panel is open. Otherwise it is
	/// dropped.
	/// </summary>
	public void AndroidReceiveUploadedAvatar(string data)
	{
		GameObject goPanel = GameObject.Find("PanelMyInfo");
		if (goPanel != null)
		{
			PanelMyInfoScript panel = goPanel.GetComponent<PanelMyInfoScript>();
			panel.AndroidReceiveUploadedAvatar(data);
		}
	}

	/// <summary>
	/// Updates the default avatar from the stored gender, then opens the phone prompt under the
	/// same conditions as Init's second branch. Setting a gender can therefore lead straight to the
	/// phone prompt when no mobile is stored.
	/// </summary>
	public override void SetGender()
	{
		int gender = RallatorContext.GetInstance().mInfo.gender;
		if (gender == 1)
		{
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
		}
		else if (gender == 2)
		{
			goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
		}
		if (!RallatorContext.GetInstance().isOnSvTestOrSm && 
			(RallatorContext.GetInstance().mInfo.user.mobile == null || RallatorContext.GetInstance().mInfo.user.mobile.Equals(string.Empty)))
		{
			GameObject goRoot = GameObject.Find("UI Root");
			if (goRoot == null)
			{
				return;
			}
			UnityEngine.Object prefab = Resources.Load("PanelUpdatePhone", typeof(UnityEngine.Object));
			GameObject goPanel = NGUITools.AddChild(goRoot, (GameObject)prefab);
		}
	}

	public override void SetUnreadMsg(long msg)
	{
		Debug.Log("-----------SetUnreadMsg=" + msg);
		// The count is stored narrowed to int. The badge is hidden for zero or negative values.
		RallatorContext.GetInstance().mInfo.unreadMsg = (int)msg;
		// For example, 3 shows the badge with "3", while 0 or a negative count hides it.
		if (RallatorContext.GetInstance().mInfo.unreadMsg > 0)
		{
			goInboxNotify.SetActive(true);
			goInboxNotify.transform.Find("Label").GetComponent<UILabel>().text = RallatorContext.GetInstance().mInfo.unreadMsg + string.Empty;
		}
		else
		{
			goInboxNotify.SetActive(false);
		}
	}

	public override void SetBalance(long balance)
	{
		// Base handling runs first. The label then shows mInfo.balance formatted by
		// RallatorUtil.FormatCurrency, not the raw argument.
		base.SetBalance(balance);
		goLabelBlance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
	}

	public override void SetPlayerInfoHasChange(bool change)
	{
		// Only a true flag reloads the avatar image from imageAvatarName; false does nothing.
		if (change)
		{
			string imageAvatarName = RallatorContext.GetInstance().mInfo.imageAvatarName;
			StartCoroutine(RallatorUtil.LoadImage(goTexttureAvatar, imageAvatarName));
		}
	}

	/// <summary>
	/// Tab handlers only pass their TYPE_* value to ShowTypeGame, which ignores a repeat of the
	/// current tab.
	/// </summary>
	public void ButtonAllGameClick()
	{
		ShowTypeGame(TYPE_ALL);
	}

	public void ButtonSlotGameClick()
	{
		ShowTypeGame(TYPE_SLOT);
	}

	public void ButtonCasinoGameClick()
	{
		ShowTypeGame(TYPE_CASINO);
	}

	public void ButtonCardGameClick()
	{
		ShowTypeGame(TYPE_CARD);
	}

	public void ButtonGiaiDauClick()
	{
		ShowTypeGame(TYPE_GIAI_DAU);
	}

	private void ShowTypeGame(int type)
	{
		// Tapping the active tab again does nothing. currentGameType starts at 0 (TYPE_ALL),
		// matching the All tab that OnEnable shows as active.
		if (currentGameType == type)
		{
			return;
		}
		currentGameType = type;
		// All panels and tabs are reset first, so exactly one panel and tab is active afterwards.
		// An unknown type leaves all of them hidden.
		goPanelAllGame.SetActive(false);
		goPanelSlotGame.SetActive(false);
		goPanelCasinoGame.SetActive(false);
		goPanelCardGame.SetActive(false);
		goPanelGiaiDau.SetActive(false);
		goBtnAllGame.GetComponent<UIButton>().normalSprite = "Tab_NotActive";
		goBtnAllGame.GetComponent<UISprite>().spriteName = "Tab_NotActive";
		goBtnSlotGame.GetComponent<UIButton>().normalSprite = "Tab_NotActive";
		goBtnSlotGame.GetComponent<UISprite>().spriteName = "Tab_NotActive";
		goBtnCasinoGame.GetComponent<UIButton>().normalSprite = "Tab_NotActive";
		goBtnCasinoGame.GetComponent<UISprite>().spriteName = "Tab_NotActive";
		goBtnCardGame.GetComponent<UIButton>().normalSprite = "Tab_NotActive";
		goBtnCardGame.GetComponent<UISprite>().spriteName = "Tab_NotActive";
		goBtnGiaiDau.GetComponent<UIButton>().normalSprite = "Tab_NotActive";
		goBtnGiaiDau.GetComponent<UISprite>().spriteName = "Tab_NotActive";
		if (type == TYPE_ALL)
		{
			goPanelAllGame.SetActive(true);
			goBtnAllGame.GetComponent<UIButton>().normalSprite = "Tab_Active";
			goBtnAllGame.GetComponent<UISprite>().spriteName = "Tab_Active";
		}
		else if (type == TYPE_SLOT)
		{
			goPanelSlotGame.SetActive(true);
			goBtnSlotGame.GetComponent<UIButton>().normalSprite = "Tab_Active";
			goBtnSlotGame.GetComponent<UISprite>().spriteName = "Tab_Active";
		}
		else if (type == TYPE_CASINO)
		{
			goPanelCasinoGame.SetActive(true);
			goBtnCasinoGame.GetComponent<UIButton>().normalSprite = "Tab_Active";
			goBtnCasinoGame.GetComponent<UISprite>().spriteName = "Tab_Active";
		}
		else if (type == TYPE_CARD)
		{
			goPanelCardGame.SetActive(true);
			goBtnCardGame.GetComponent<UIButton>().normalSprite = "Tab_Active";
			goBtnCardGame.GetComponent<UISprite>().spriteName = "Tab_Active";
		}
		else if (type == TYPE_GIAI_DAU)
		{
			goPanelGiaiDau.SetActive(true);
			goBtnGiaiDau.GetComponent<UIButton>().normalSprite = "Tab_Active";
			goBtnGiaiDau.GetComponent<UISprite>().spriteName = "Tab_Active";
		}
	}

	public override void ShowPanelMarqueeText(string text)
	{
		// The text goes to the marquee through AddPiorityMessage, as a one-element list, instead
		// of the AddMessage call used for routine messages.
		HomeMessageScript homeMessage = goHomeMess.GetComponent<HomeMessageScript>();
		List<string> lstMessage = new List<string>();
		lstMessage.Add(text);
		List<string> messages = lstMessage;
		homeMessage.AddPiorityMessage(messages);
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so these sprites are set before Init fills the header.
	/// Children are found by name under the menus and goGame, and a renamed child makes Find return
	/// null and .gameObject throw.
	/// </summary>
	private void OnEnable()
	{
		base.OnEnable();
		AssetLoader.GetInstance().SetImage(goBtnInbox, "SlotMachineCommonAtlas", "bt_HopThu");
		AssetLoader.GetInstance().SetImage(goBtnInbox.transform.Find("SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
		AssetLoader.GetInstance().SetImage(goBtnRuler, "SlotMachineCommonAtlas", "bt_LuatChoi");
		AssetLoader.GetInstance().SetImage(goBtnSetting, "SlotMachineCommonAtlas", "bt_CaiDat");
		AssetLoader.GetInstance().SetImage(goHomeMess, "SlotMachineCommonAtlas", "Bg_NguoiThang");
		AssetLoader.GetInstance().SetImage(goHomeMess.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "Icin_LoaNguoiThang");
		AssetLoader.GetInstance().SetImage(goBtnBalance, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
		AssetLoader.GetInstance().SetImage(goBtnBalance.transform.Find("Sprite").gameObject, "SlotMachineCommonAtlas", "bt_AddZota");
		AssetLoader.GetInstance().SetImage(goBgr, "BgrHomeAtlas", "BgHome1500x1000");
		AssetLoader.GetInstance().SetImage(goGirl, "SlotMachineCommonAtlas", "girl");
		AssetLoader.GetInstance().SetImage(goTopMenu, "SlotMachineCommonAtlas", "img_TopMenuBG");
		AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/SpriteAvatarBorder").gameObject, "SlotMachineCommonAtlas", "AvatarKhung");
		AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/ProgressBar").gameObject, "SlotMachineCommonAtlas", "LevelTo_BG");
		AssetLoader.GetInstance().SetImage(goTopMenu.transform.Find("Avatar/ProgressBar/SpriteForeground").gameObject, "SlotMachineCommonAtlas", "LevelTo_Running");
		AssetLoader.GetInstance().SetImage(goBottomMenu, "SlotMachineCommonAtlas", "img_BottomMenuBG");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonStore").gameObject, "SlotMachineCommonAtlas", "bt_CuaHang");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonStore/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket").gameObject, "SlotMachineCommonAtlas", "bt_VeGiai");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTicket/SpriteNotify").gameObject, "SlotMachineCommonAtlas", "ThongBaoBG");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonLeague").gameObject, "SlotMachineCommonAtlas", "bt_GiaiDau");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonLeague/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTop100").gameObject, "SlotMachineCommonAtlas", "bt_Top100");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonTop100/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonMission").gameObject, "SlotMachineCommonAtlas", "bt_NhiemVu");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonMission/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonPhone/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_HotLine");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonFb/Sprite").gameObject, "SlotMachineCommonAtlas", "icon_FaceBook");
		AssetLoader.GetInstance().SetImage(goBottomMenu.transform.Find("ButtonFb/Sprite (1)").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		// Game icons come from LobbyGameAtlas, while menu art comes from SlotMachineCommonAtlas.
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonSlotMachineCandy/Game").gameObject, "LobbyGameAtlas", "IconSlotCandy");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonSlotMachine").gameObject, "LobbyGameAtlas", "IconSlot");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonSlotMachine/CanGat").gameObject, "LobbyGameAtlas", "CanTren");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonRoullete").gameObject, "LobbyGameAtlas", "Icon_Roulette");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonXocida").gameObject, "LobbyGameAtlas", "Icon_XocXoc");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonBlackjack").gameObject, "LobbyGameAtlas", "Icon_Black");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonMauBinh/Game").gameObject, "LobbyGameAtlas", "Icon_MauBinh");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonSam/Game").gameObject, "LobbyGameAtlas", "Icon_SamLoc");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonLieng/Game").gameObject, "LobbyGameAtlas", "Icon_Lieng");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/Button3Cay/Game").gameObject, "LobbyGameAtlas", "icon_3Cay");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonPoker/Game").gameObject, "LobbyGameAtlas", "Icon_Poker");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonPhom/Game").gameObject, "LobbyGameAtlas", "game_phom");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonTLMN/Game").gameObject, "LobbyGameAtlas", "game_tlmn");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonTLMNDL/Game").gameObject, "LobbyGameAtlas", "game_tlmn_dl");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelAllGame/ScrollGames/ButtonXito/Game").gameObject, "LobbyGameAtlas", "Icon_XiTo");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelCasino/ButtonSlotMachine").gameObject, "LobbyGameAtlas", "IconSlot");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelCasino/ButtonSlotMachine/CanGat").gameObject, "LobbyGameAtlas", "CanTren");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelCasino/ButtonRoullete").gameObject, "LobbyGameAtlas", "Icon_Roulette");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelCasino/ButtonBlackjack").gameObject, "LobbyGameAtlas", "Icon_Black");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelCasino/ButtonPoker/Game").gameObject, "LobbyGameAtlas", "Icon_Poker");
		// The card-panel icons here live under PanelGameBai and reuse the same sprite names as the
		// PanelAllGame copies.
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonXocida").gameObject, "LobbyGameAtlas", "Icon_XocXoc");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonBlackjack").gameObject, "LobbyGameAtlas", "Icon_Black");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonMauBinh/Game").gameObject, "LobbyGameAtlas", "Icon_MauBinh");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonSam/Game").gameObject, "LobbyGameAtlas", "Icon_SamLoc");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonLieng/Game").gameObject, "LobbyGameAtlas", "Icon_Lieng");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/Button3Cay/Game").gameObject, "LobbyGameAtlas", "icon_3Cay");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonPoker/Game").gameObject, "LobbyGameAtlas", "Icon_Poker");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonPhom/Game").gameObject, "LobbyGameAtlas", "game_phom");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonTLMN/Game").gameObject, "LobbyGameAtlas", "game_tlmn");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonTLMNDL/Game").gameObject, "LobbyGameAtlas", "game_tlmn_dl");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonXito/Game").gameObject, "LobbyGameAtlas", "Icon_XiTo");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGameBai/ScrollGames/ButtonRoullete").gameObject, "LobbyGameAtlas", "Icon_Roulette");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGiaiDau/ButtonSlotMachine").gameObject, "LobbyGameAtlas", "IconSlot");
		AssetLoader.GetInstance().SetImage(goGame.transform.Find("PanelGiaiDau/ButtonSlotMachine/CanGat").gameObject, "LobbyGameAtlas", "CanTren");
		// The All tab starts as Tab_Active and the others as Tab_NotActive, matching
		// currentGameType's starting value of TYPE_ALL.
		AssetLoader.GetInstance().SetImage(goBtnAllGame, "LobbyGameAtlas", "Tab_Active");
		AssetLoader.GetInstance().SetImage(goBtnSlotGame, "LobbyGameAtlas", "Tab_NotActive");
		AssetLoader.GetInstance().SetImage(goBtnCasinoGame, "LobbyGameAtlas", "Tab_NotActive");
		AssetLoader.GetInstance().SetImage(goBtnCardGame, "LobbyGameAtlas", "Tab_NotActive");
		AssetLoader.GetInstance().SetImage(goBtnGiaiDau, "LobbyGameAtlas", "Tab_NotActive");
		AssetLoader.GetInstance().SetImage(goSpriteLine, "LobbyGameAtlas", "Line");
	}

}
