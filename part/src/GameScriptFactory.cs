/*
 * Picks the game script for the current scene and runs the shared top menu. Start reads
 * currentGameCode and then does one of four things: adds the matching game component to UI Root,
 * toggles the poker and xito components already there, does nothing for some codes, or loads
 * SceneLogin for unknown codes. It then fills the menu labels. Menu buttons forward to the scene's
 * GambCommon, which a second code switch finds again on each click; they do nothing when that
 * lookup returns null. ButtonMenuClick and OnMenuMonveDone together slide the menu box with a
 * TweenPosition.
 */
using UnityEngine;
using rallator.proto;

public class GameScriptFactory : MonoBehaviour
{
	float mLastInviteTime;
	#region top Menu
	public GameObject goMenu;
	public GameObject goBtnMenu;
	public GameObject goMenuBox;
	public GameObject goSpriteTick;

	public GameObject goLblMenuLevel;//lv.10
	public GameObject goLblMenuBalance;
	public GameObject goMenuProgressLevel;//90%
	public GameObject goDefaultAvatar;
	public GameObject goTexttureAvatar;
	public GameObject goBoxTopMenu;
	/// <summary>
	/// Holds the menu's target state. ButtonMenuClick flips it before tweening, and OnMenuMonveDone
	/// reads it to set the final position.
	/// </summary>
	private bool isMenuShow = false;
	#endregion

	void Start ()
	{
		GameObject uiRoot = GameObject.Find ("UI Root");
		// Any code handled here must also be listed in GetSceneScript, or its menu buttons find no
		// script and do nothing.
		switch (RallatorContext.GetInstance ().mInfo.currentGameCode) {
		// xet tl
		case "tienlenmn":
		case "viptienlenmn":
		case "solotienlenmn":
		case "tienlenmnnhatantat":
		case "tienlenmndc":
		case "viptienlenmndc":
		case "solotienlenmndc":
			uiRoot.AddComponent<GameTienlen> ();
            break;

			// xet sam
		case "solosam":
		case "sam":
		case "vipsam":
			uiRoot.AddComponent<GameSam> ();
            break;

			// game phom
		case "phom":
		case "vipphom":
		case "solophom":
			uiRoot.AddComponent<GamePhom> ();
            break;

			// game bacay
		case "bacay":
		case "vipbacay":
			uiRoot.AddComponent<GameBacay> ();
            break;
		// game lieng
        case "lieng":
		case "viplieng":
			uiRoot.AddComponent<GameLieng> ();
            break;

		// game mau binh
		case "bing":
		case "vipbing":
			uiRoot.AddComponent<GameMaubinh> ();
            break;

		// game bc chuong
		case "bacaychuong":
		// These codes add nothing here, but GetSceneScript still looks up GameBacayChuong on UI
		// Root.
		case "vipbacaychuong":
			break;


        case "lieng9p":
		case "viplieng9p":
			uiRoot.AddComponent<GameLieng9> ();
			break;

		// No component is added for these codes; GetSceneScript looks up the component it expects
		// on UI Root for each.
		case "xocdia":
		case "vipxocdia":
		case "baucua":
		case "vipbaucua":
		case "roulette":
		case "blackjack":
		case "spinblackjack":
			break;
		case "poker":
		case "vippoker":
			// Poker and xito use components that GetComponent expects on UI Root already. Poker
			// switches GameXito off and GamePoker9 on.
			uiRoot.GetComponent<GameXito> ().enabled = false;
			uiRoot.GetComponent<GamePoker9> ().enabled = true;
			break;
		case "xito":
		case "vipxito":
			uiRoot.GetComponent<GameXito> ().enabled = true;
			break;
		default:
			// Unknown codes return to the login scene.
			Application.LoadLevel ("SceneLogin");
			break;
		}
		goBoxTopMenu = GameObject.Find ("GameTopMenu");
		SetMenuInfo ();
	}

	public void SetMenuInfo ()
	{
		if (goBoxTopMenu != null) {
			goLblMenuLevel = goBoxTopMenu.transform.Find ("Menu/BoxMenu/Label Level").gameObject;
			goLblMenuBalance = goBoxTopMenu.transform.Find ("Menu/BoxMenu/ButtonBalance/Label").gameObject;
			goMenuProgressLevel = goBoxTopMenu.transform.Find ("Menu/BoxMenu/ProgressBar").gameObject;
			goDefaultAvatar = goBoxTopMenu.transform.Find ("Menu/BoxMenu/Avatar/SpriteAvatar").gameObject;
			goTexttureAvatar = goBoxTopMenu.transform.Find ("Menu/BoxMenu/Avatar/TextureAvatar").gameObject;

			if (goLblMenuLevel != null) {
				goLblMenuLevel.GetComponent<UILabel> ().text = "Lv." + RallatorContext.GetInstance ().mInfo.level;
			}

			if (goLblMenuBalance != null) {
				goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (RallatorContext.GetInstance ().mInfo.balance);
			}

			// Progress defaults to 30 when experience does not parse as an integer. The bar takes
			// the value as a fraction, so experience "45" gives 0.45.
			int expPercent = 30;
			if (goMenuProgressLevel != null) {
				try {
					expPercent = int.Parse (RallatorContext.GetInstance ().mInfo.experience);
				} catch (System.Exception) {
				}
				Debug.Log ("RallatorContext.GetInstance ().mInfo.experience = " + RallatorContext.GetInstance ().mInfo.experience + "  " + ((float)(expPercent / 100f)));
				goMenuProgressLevel.GetComponent<UIProgressBar> ().value = (float)(expPercent / 100f);
			}

			if (goDefaultAvatar != null) {
				int gender = RallatorContext.GetInstance ().mInfo.gender;
				// Only the two known gender values change the sprite; any other value leaves it as
				// it was.
				if (gender == (int)ProfileConstant.GENDER_MALE) {
					goDefaultAvatar.GetComponent<UISprite> ().spriteName = "ava_boy";
				} else if (gender == (int)ProfileConstant.GENDER_FEMALE) {
					goDefaultAvatar.GetComponent<UISprite> ().spriteName = "ava_girl";
				}
			}

			if (goTexttureAvatar != null) {
				string url = RallatorContext.GetInstance ().mInfo.imageAvatarName;
				// LoadImage returns an IEnumerator and runs as a coroutine on this component, so
				// the rest of the menu is filled without waiting for it.
				StartCoroutine (RallatorUtil.LoadImage (goTexttureAvatar, url));
			}
		}
	}

	public void SetMenuBalance ()
	{
		if (goLblMenuBalance != null) {
			goLblMenuBalance.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (RallatorContext.GetInstance ().mInfo.balance);
		}
	}

	private GambCommon GetSceneScript ()
	{
		GameObject uiRoot = GameObject.Find ("UI Root");
		// Maps each code to the component type expected on UI Root. Unlisted codes return null,
		// which every caller here treats as nothing to do.
		switch (RallatorContext.GetInstance ().mInfo.currentGameCode) {
			// xet tl
		case "tienlenmn":
		case "tienlenmndc":
		case "solotienlenmn":
		case "tienlenmnnhatantat":
		case "solotienlenmndc":
		case "viptienlenmn":
		case "viptienlenmndc":
			return uiRoot.GetComponent<GameTienlen> ();

			// xet sam
		case "sam":
		case "solosam":
		case "vipsam":
			return uiRoot.GetComponent<GameSam> ();

			// game bacay
		case "bacay":
		case "vipbacay":
			return uiRoot.GetComponent<GameBacay> ();
		// game lieng
		case "lieng":
		case "viplieng":
			return uiRoot.GetComponent<GameLieng> ();

		// game phom
		case "solophom":
		case "phom":
		case "vipphom":
			return uiRoot.GetComponent<GamePhom> ();

		// game mau binh
		case "bing":
		case "vipbing":
			return uiRoot.GetComponent<GameMaubinh> ();

		// game bc chuong
		case "bacaychuong":
		case "vipbacaychuong":
			return uiRoot.GetComponent<GameBacayChuong> ();


        case "lieng9p":
		case "viplieng9p":
			return uiRoot.GetComponent<GameLieng9> ();
		//binh xoc dia
		case "xocdia":
		case "vipxocdia":
			return uiRoot.GetComponent<GameXocdia> ();
		//poker
		case "poker":
		case "vippoker":
			return uiRoot.GetComponent<GamePoker9> ();
		//xito
		case "xito":
		case "vipxito":
			return uiRoot.GetComponent<GameXito> ();
		//baucua
		case "baucua":
		case "vipbaucua":
			return uiRoot.GetComponent<GameBaucua> ();
		case "roulette":
			return uiRoot.GetComponent<RouletteScene> ();
		case "blackjack":
		case "spinblackjack":
			return uiRoot.GetComponent<GameBlackjack> ();
		default:
			break;
		}
		return null;
	}

	public void ButtonRegExitClick ()
	{
		// Toggles the menu first, then registers or cancels exit. The tick sprite follows the bool
		// that RegExit returns.
		ButtonMenuClick ();
		GambCommon script = GetSceneScript ();
		if (script != null) {
			bool exit = script.RegExit ();
			if (goSpriteTick != null) {
				goSpriteTick.GetComponent<UISprite> ().spriteName = exit ? "img_check" : "img_uncheck";
			}
		}
	}

	public void ButtonBackClick ()
	{
		GambCommon script = GetSceneScript ();
		if (script != null) {
			script.ButtonMenuClick ();
		}
	}

	public void ButtonStandUpClick ()
	{
		GambCommon script = GetSceneScript ();
		if (script != null) {
			script.ProcessRequestStandup ();
		}
	}

	/// <summary>
	/// thao tac chat 
	/// </summary>
	public void ButtonChatClick ()
	{
		GambCommon script = GetSceneScript ();
		if (script != null) {
			script.ShowChatInput (1);
		}
	}

	/// <summary>
	/// thao tac chan emotion
	/// </summary>
	public void ButtonChatEmotionClick ()
	{
		GambCommon script = GetSceneScript ();
		if (script != null) {
			script.ShowChatInput (2);
		}
	}

	public void ButtonAvatarClick (int clientPos)
	{
	}

	public void ButtonTopupClick ()
	{
		GambCommon script = GetSceneScript ();
		if (script != null) {
			script.ShowTopup ();
		}
	}

	/// <summary>
	/// hien message box
	/// </summary>
	public void ShowMessageBox (string message)
	{
		Object oriPa = Resources.Load ("PanelMessageBox", typeof(Object));
		GameObject uiRoot = GameObject.Find ("UI Root");
		// If UI Root is missing, no box is shown.
		if (uiRoot == null) {
			return;
		}
		GameObject goNotification = NGUITools.AddChild (uiRoot, oriPa as GameObject);
		MsgBoxScript mbs = goNotification.GetComponent<MsgBoxScript> ();
		mbs.SetMessage (message);
	}

	public void ButtonMenuClick ()
	{
		// Flips the state first, then tweens. Opening activates the box and moves it from y 0 to
		// -70. Closing moves it from -70 back to 0, and the box stays active until
		// OnMenuMonveDone.
		isMenuShow = !isMenuShow;

		Vector2 posFrom = Vector2.zero;
		Vector2 posTo = Vector2.zero;

		if (!isMenuShow)
        {
			posFrom = new Vector2 (0f, -70f);
			posTo = new Vector2 (0f, 0f);
		} else {
			posTo = new Vector2 (0f, -70f);
			posFrom = new Vector2 (0f, 0f);

			goMenuBox.SetActive (true);
		}

		TweenPosition tp = goMenu.GetComponent<TweenPosition> ();
		tp.from = posFrom;
		tp.to = posTo;
		tp.duration = 0.2f;
		tp.PlayForward ();
	}

	public void OnMenuMonveDone ()
	{
		TweenPosition script = goMenu.GetComponent<TweenPosition> ();
		// The tween is reset to its start, then the final position is set directly. Hidden leaves
		// the box inactive at y 0; shown keeps it at y -70. The button sprite is switched to
		// match.
		script.ResetToBeginning ();

		if (!isMenuShow) {
			goMenuBox.SetActive (false);
			goMenu.transform.localPosition = new Vector2 (0f, 0f);
			goBtnMenu.transform.Find ("Sprite").gameObject.GetComponent<UISprite> ().spriteName = "menu_Down";
		} else {
			goMenuBox.SetActive (true);
			goMenu.transform.localPosition = new Vector2 (0f, -70f);
			goBtnMenu.transform.Find ("Sprite").gameObject.GetComponent<UISprite> ().spriteName = "Menu_Up";
		}
	}
}
