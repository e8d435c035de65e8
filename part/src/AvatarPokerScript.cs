/*
 * Drives a poker seat avatar on top of AvatarScript. Its name, coins and picture live under a
 * "PanelMain" child, and a sit-down control lives under "PanelSit". The integer status given to
 * setStatus decides which of the two panels is active, and the click handlers report to an
 * AvatarPokerCallback according to that same status. Movement uses the object's TweenPosition:
 * MoveTo and Move start the tween and record the target, and TranslateDone snaps to that target
 * and applies any status queued by MoveToAndSetStatus.
 */
using System;
using UnityEngine;


public class AvatarPokerScript : AvatarScript
{
	/// <summary>
	/// STATUS_HIDDEN and STATUS_DEPTH_HIDDEN hide both panels in setStatus in the same way, but
	/// only STATUS_HIDDEN answers a click in ClickOnAvatar.
	/// </summary>
	public static int STATUS_NORMAL = 0;
	public static int STATUS_SITTING = 2;
	public static int STATUS_HIDDEN = 1;
	public static int STATUS_DEPTH_HIDDEN = -1;
	
	public int currentStatus = STATUS_NORMAL;
	/// <summary>
	/// Seat index reported through callbackPokerClick; it stays -1 until something assigns it.
	/// </summary>
	public int srvPos = -1;
	
	private AvatarPokerCallback avatarCallback;
	
	public GameObject spriteAvt;
	
	public GameObject goGender;
	
	/// <summary>
	/// Caches the timer sprite only when goTime is assigned, and keeps the ring hidden until a
	/// countdown starts.
	/// </summary>
	void Start() {
	  spriteAvt.SetActive(true);
		
		if (goTime != null) {
			mSpriteTime = goTime.GetComponent<UISprite>();
			goTime.SetActive(false);
		}
	}
	
	/// <summary>
	/// Each branch looks up PanelMain and PanelSit by name and skips any that is missing. NORMAL
	/// shows only the main panel, SITTING shows only the sit panel, and both hidden statuses switch
	/// both off. Any other value only updates currentStatus.
	/// </summary>
	public void setStatus(int status)
	{
		currentStatus = status;
		
		
		if(status == STATUS_DEPTH_HIDDEN)
		{
			Transform panelMlpatform = transform.Find("PanelMain");
			if(panelMlpatform != null) {
				GameObject panelMain = panelMlpatform.gameObject;
				panelMain.SetActive(false);
			}
			
			Transform panelSit = transform.Find("PanelSit");
			if(panelSit != null) {
				GameObject panelSit1 = panelSit.gameObject;
				panelSit1.SetActive(false);
			}
		}
		else if(status == STATUS_HIDDEN)
		{
			Color hideColor = new Color(0.0f,0.0f,0.0f, 0.0f);
			Transform panelMlpatform = transform.Find("PanelMain");
			if(panelMlpatform != null) {
				GameObject panelMain = panelMlpatform.gameObject;
				panelMain.SetActive(false);
			}
			
			Transform panelSit = transform.Find("PanelSit");
			if(panelSit != null) {
				GameObject panelSit1 = panelSit.gameObject;
				panelSit1.SetActive(false);
			}
		}
		else if(status == STATUS_NORMAL)
		{
			Color showColor = new Color(1.0f,1.0f,1.0f, 1.0f);
			Transform panelMlpatform = transform.Find("PanelMain");
			if(panelMlpatform != null) {
				GameObject panelMain = panelMlpatform.gameObject;
				panelMain.SetActive(true);
			}
			
			Color hideColor = new Color(0.0f,0.0f,0.0f, 0.0f);
			
			Transform panelSit = transform.Find("PanelSit");
			if(panelSit != null) {
				GameObject panelSit1 = panelSit.gameObject;
				panelSit1.SetActive(false);
			}
		}
		else if(status == STATUS_SITTING)
		{
			Color showColor = new Color(1.0f,1.0f,1.0f, 1.0f);
			Color hideColor = new Color(0.0f,0.0f,0.0f, 0.0f);
			Transform panelMlpatform = transform.Find("PanelMain");
			if(panelMlpatform != null) {
				GameObject panelMain = panelMlpatform.gameObject;
				panelMain.SetActive(false);
			}
			
			
			Transform panelSit = transform.Find("PanelSit");
			if(panelSit != null) {
				GameObject panelSit1 = panelSit.gameObject;
				panelSit1.SetActive(true);
			}
			
			
			
		}
	}
	
	public void SetCallBack(AvatarPokerCallback avtCallback) {
		avatarCallback = avtCallback;	
	}
	
	/// <summary>
	/// Clears textureAvt and the shown texture before loading, so the previous occupant's picture
	/// is not left on screen while the new one downloads. The host icon stays off until
	/// CheckShowHostIcon runs.
	/// </summary>
	public override void SetAvatarInfo(int gamePosition, string screenname, string username, string avatarName, long koin, int god, int gender) {
		gamePos = gamePosition;
		SetKoin(koin);
		this.username = username;
		this.screenname = screenname;
		this.avatarName = avatarName;
		SetNameOnAvatar();
		
		textureAvt = null;
		
		Transform textureAvatar = this.transform.Find("PanelMain/TextureAvatar");
		textureAvatar.GetComponent<UITexture>().mainTexture = null;
		
		HideHostIcon();
		LoadAvatarImage();
		
		if (goGender == null) {
			return;	
		}
		
		// Gender values 0, 1 and 2 pick an icon; any other value leaves the previous icon in
		// place.
		if (gender == 0)
			goGender.GetComponent<UISprite>().spriteName = "ava_none";
		else if (gender == 1)
			goGender.GetComponent<UISprite>().spriteName = "ava_boy";
		else if (gender == 2)
			goGender.GetComponent<UISprite>().spriteName = "ava_girl";
	}
	
	public override void CheckShowHostIcon(string hostname) {
		GameObject spriteHost = this.transform.Find("PanelMain/SpriteHost").gameObject;
		spriteHost.SetActive(hostname == username);
	}
	 
	public void HideHostIcon() {
		GameObject spriteHost = this.transform.Find("PanelMain/SpriteHost").gameObject;
		spriteHost.SetActive(false);
	}
	
	/// <summary>
	/// While the label reads "Úp bài" it is left untouched, so that text survives calls such as
	/// SetAvatarInfo that would otherwise rewrite the name.
	/// </summary>
	public override void SetNameOnAvatar() {
		
		UILabel labelName = this.transform.Find("PanelMain/BgrName/Label Name").GetComponent<UILabel>();
		
		if(!labelName.text.Equals("Úp bài"))
			SetNameOnAvatar(true);
		else
			SetNameOnAvatar(false);
	}
	
	public void SetNameOnAvatar(bool rename) {
		if (rename)
			SetLabelName(RallatorUtil.FormatUsername(screenname));
	}
	
	/// <summary>
	/// Writes into the same label as the name, in yellow; the next SetLabelName turns it back to
	/// white.
	/// </summary>
	public override void SetStatus(string status) {
		
		Debug.Log("---- STATUS = " + status);
		
		UILabel name = this.transform.Find("PanelMain/BgrName/Label Name").GetComponent<UILabel>();
		name.color = Color.yellow;
		name.text = status;
	}
	
	public override void SetLabelName(string name) {
		UILabel labelName = this.transform.Find("PanelMain/BgrName/Label Name").GetComponent<UILabel>();
		labelName.color = Color.white;
		labelName.text = name;
	}
	
	public override void SetKoin(long koin) {
		UILabel labelKoin = this.transform.Find("PanelMain/BgrName/Label Koin").GetComponent<UILabel>();
		labelKoin.text = RallatorUtil.FormatCurrencyAndRoundUp(koin);
	}
	
	/// <summary>
	/// Hides the base ClickOnAvatar rather than overriding it. NORMAL reports (false, srvPos) and
	/// HIDDEN reports (true, -1); other statuses, or no callback, do nothing.
	/// </summary>
	public void ClickOnAvatar() {
		if (avatarCallback != null && currentStatus == STATUS_NORMAL) {
			avatarCallback.callbackPokerClick(false, srvPos);
		}
		if (avatarCallback != null && currentStatus == STATUS_HIDDEN) {
			avatarCallback.callbackPokerClick(true, -1);
		}
	}
	
	/// <summary>
	/// Only a seat in SITTING status reports (true, srvPos).
	/// </summary>
	public void ClickSitDown() {
		if (currentStatus == STATUS_SITTING) {
			avatarCallback.callbackPokerClick(true, srvPos);
		}
	}
	
	/// <summary>
	/// Unlike the base version, this sets no gender placeholder. With a null or empty name the
	/// texture stays as SetAvatarInfo cleared it.
	/// </summary>
	public override void LoadAvatarImage() {
		if (avatarName == null || avatarName == string.Empty)
			return;
		
		Transform textureAvatar = this.transform.Find("PanelMain/TextureAvatar");
		StartCoroutine(RallatorUtil.LoadImage(textureAvatar.gameObject, avatarName));
	}
	
	
	
	/// <summary>
	/// Stores the status so it takes effect only when TranslateDone runs, not when the move starts.
	/// </summary>
	public void MoveToAndSetStatus(Vector2 to, int status)
	{
		statusAfter = status;
		statusAfterMove = true;
		MoveTo(to);
	}
	
	public void MoveTo(Vector2 to)
	{
		// Always a 0.5-second tween from the current local position.
		Move(transform.localPosition, to, 0.5f);
	}
	
	public void Move(Vector2 from, Vector2 to, float duration) {
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = from;
		tp.to = to;
		tp.duration = duration;
		
		// Kept so TranslateDone can place the avatar exactly on the target, whatever the tween
		// reached.
		nextTo = to;
		
		tp.PlayForward();
	}
	
	
	/// <summary>
	/// Pending status for MoveToAndSetStatus; it is applied at most once per move.
	/// </summary>
	bool statusAfterMove = false;
	int statusAfter = -1;
	
	private Vector2 nextTo;
	public void TranslateDone() 
	{
		TweenPosition tp = GetComponent<TweenPosition>();
		// Resetting the tween makes the next PlayForward start from its beginning; the position is
		// then set by hand with z forced to 0.
		tp.ResetToBeginning();
		
		transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0);
		
		if (statusAfterMove)
		{
			setStatus(statusAfter);
			statusAfterMove = false;
		}
	}
}
