/*
 * Base seat avatar that shows a name, a coin label, a picture, and VIP and host markers, each
 * found by child path, and runs a countdown ring. RunTimeCicle or RunRemainingTimeCicle starts the
 * countdown. Update then drains the ring's fillAmount at FILL_SPEED per second and recolours it
 * green, then orange, then red, and StopTimeCircle ends it once the fill reaches zero.
 * InvisibleTime hides the ring without stopping the countdown. Subclasses override the virtual
 * label and image methods to point at other child paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarScript : MonoBehaviour
{
	public int currentPosition;
	public int srvPosition;
	
	private AvatarCallback avatarCallback;
	
	public int gender;
	
	public int gamePos = -1;
	public string username = "";
	public string screenname = "";
	public string avatarName = "";
	
	public Texture2D textureAvt;
	
	
	
	/// <summary>
	/// When true, Update keeps counting but switches SpriteTime off every frame.
	/// </summary>
	public bool invisibleTime;
	
	public GameObject goVip;
	
	public GameObject goTime;
	
	protected UISprite mSpriteTime;
	/// <summary>
	/// FILL_SPEED must stay 1/RUN_TIME so the fill reaches zero after RUN_TIME seconds; for
	/// example, 15 s drains 1/15 per second. SetTotalTimeRun keeps the two in step.
	/// </summary>
	protected float RUN_TIME = 15;
  protected float FILL_SPEED = 1.0f / 15.0f;

  protected float mElapsedTime;


	public GameObject goStatus;
	protected bool onRunTime;
	
	List<string> mLstStatus = new List<string>();

	/// <summary>
	/// Runs every time the object is enabled, so the ring always starts out hidden.
	/// </summary>
	void OnEnable()
	{
		mSpriteTime = goTime.GetComponent<UISprite>();
		goTime.SetActive(false);
	}
	
	
	public void InvisibleTime() {
		invisibleTime = true;
	}
   
   /// <summary>
   /// Shows the ring again only if a countdown is running.
   /// </summary>
   public void VisibleTime() {
		invisibleTime = false;
		if (onRunTime) {
			Transform spriteTimeTrans = this.transform.Find("SpriteTime");
			if(spriteTimeTrans != null) {
				GameObject spriteTime = spriteTimeTrans.gameObject;
				mSpriteTime = spriteTime.GetComponent<UISprite>();
				spriteTime.SetActive(true);
			}
		}
   }

   
   void Update() {
   	// Does nothing until a sprite is cached and a countdown is running.
   	if (this.mSpriteTime == null) {
   		return;	
   	}

   
   	if (!onRunTime) {
		   return;
   	}

   	float deltaTime = Time.deltaTime; 
   	mElapsedTime += deltaTime;


  	 this.mSpriteTime.fillAmount -= FILL_SPEED * deltaTime;
  	 
  	if (invisibleTime) {
  		Transform spriteTimeTrans = this.transform.Find("SpriteTime");
		if(spriteTimeTrans != null) {
			GameObject spriteTime = spriteTimeTrans.gameObject;
			mSpriteTime = spriteTime.GetComponent<UISprite>();
			spriteTime.SetActive(false);
		}
  	}


	  // With RUN_TIME 15, the ring turns orange after 6 s and red after 10.5 s. Red is checked
	  // first, so the two never compete. Only the Run methods bring back green.
	  if (mElapsedTime > .7f * RUN_TIME) {
     	if(mSpriteTime.spriteName != "avatar_time_r") {
     		mSpriteTime.spriteName = "avatar_time_r";
     	}
     } else if (mElapsedTime > .4f * RUN_TIME) {
        if(mSpriteTime.spriteName != "avatar_time_o") {
     		mSpriteTime.spriteName = "avatar_time_o";
     	}
     }

     if(mSpriteTime.fillAmount <= 0) {  
       	 // Stop
       	StopTimeCircle();
      // Resets the elapsed time so a later countdown is not judged on old time.
      mElapsedTime = 0f;
   }
 }
 
   
   public void RunTimeCicle() {
   	onRunTime = true;
   	mElapsedTime = 0f;
   	this.goTime.SetActive(true);
   	mSpriteTime.fillAmount = 1f;
   	mSpriteTime.spriteName = "avatar_time_g";
   	invisibleTime = false;
   }
   
   /// <summary>
   /// remainingtime is in milliseconds. With RUN_TIME 15 and 6000 ms, elapsed becomes 9 and fill
   /// 0.4; the sprite is set to green here, but the next Update makes it orange because 9 &gt; 6.
   /// </summary>
   public void RunRemainingTimeCicle(long remainingtime) {
   	onRunTime = true;
   	mElapsedTime = RUN_TIME - remainingtime/1000f;
   	this.goTime.SetActive(true);
   	mSpriteTime.fillAmount = (RUN_TIME - mElapsedTime)/RUN_TIME;
   	mSpriteTime.spriteName = "avatar_time_g";
   	invisibleTime = false;
   }
	
	public void StopTimeCircle() {
		onRunTime = false;
		this.goTime.SetActive(false);
	}

  /// <summary>
  /// For example, 20 s gives FILL_SPEED 0.05. It refills the ring but leaves mElapsedTime as it is.
  /// </summary>
  public void SetTotalTimeRun(float time) {
	 RUN_TIME = time;
     FILL_SPEED = 1.0f / RUN_TIME;
     mSpriteTime.fillAmount = 1f;
  }

	public void SetCallBack(AvatarCallback avtCallback) {
		avatarCallback = avtCallback;	
	}
	
	/// <summary>
	/// Stores the seat data, refreshes the labels and picture, and sets the VIP marker from god.
	/// </summary>
	public virtual void SetAvatarInfo(int gamePosition, string screenname, string username, string avatarName, long koin, int god, int gender) {
		this.gender = gender;
		gamePos = gamePosition;
		SetKoin(koin);
		this.username = username;
		this.screenname = screenname;
		this.avatarName = avatarName;
		SetNameOnAvatar();
		
		textureAvt = null;
		
		Transform textureAvatar = this.transform.Find("TextureAvatar");
		
		LoadAvatarImage();
		
		RallatorUtil.SetVip(goVip, god);
	}
	
	/// <summary>
	/// Marks this seat as the host. The label reads "Nhà Cái", the coins are blanked, VIP is set to
	/// 0, the host sprite is shown, and the loaded picture is removed.
	/// </summary>
	public void SetServerIsHost() {
		SetLabelName("Nhà Cái");
		
		UILabel labelKoin = this.transform.Find("BgrName/Label Koin").GetComponent<UILabel>();
		labelKoin.text = string.Empty;
		
		RallatorUtil.SetVip(goVip, 0);
		
		GameObject spriteAvatar = this.transform.Find("SpriteAvatar").gameObject;
		if (spriteAvatar != null) {
			spriteAvatar.GetComponent<UISprite>().spriteName = "avatar_xocdia_nhacai";
		}
		
		this.ClearAvatar();
	}
	
	public virtual void CheckShowHostIcon(string hostname) {
		GameObject spriteHost = this.transform.Find("SpriteHost").gameObject;
		spriteHost.SetActive(hostname == username);
	}
	
	
	public virtual void SetStatus(string status) {
		UILabel name = this.transform.Find("BgrName/Label Name").GetComponent<UILabel>();
		name.color = Color.yellow;
		name.text = status;
	}
	
	
	/// <summary>
	/// When not ready, this shows the raw screenname, not the formatted one that SetNameOnAvatar
	/// uses.
	/// </summary>
	public void SetReady(bool ready) {
		if(ready)
			SetLabelName("Sẵn sàng");
		else
			SetLabelName(screenname);
	}
	
	public virtual void SetNameOnAvatar() {
		SetLabelName(RallatorUtil.FormatUsername(screenname));
	}
	
	public virtual void SetLabelName(string name) {
		UILabel labelName = this.transform.Find("BgrName/Label Name").GetComponent<UILabel>();
		labelName.color = Color.white;
		labelName.text = name;
	}
	
	public virtual void SetKoin(long koin) {
		UILabel labelKoin = this.transform.Find("BgrName/Label Koin").GetComponent<UILabel>();
		labelKoin.text = RallatorUtil.FormatCurrencyAndRoundUp(koin);
	}
	
	public void ClickOnAvatar() {
		if (avatarCallback != null) {
			avatarCallback.callbackClick(gamePos);
		}
	}
	
	/// <summary>
	/// Gender 0, 1 and 2 choose a placeholder sprite; any other value keeps the current one.
	/// </summary>
	private void SetAvatar() {
		GameObject goAvt = this.transform.Find("SpriteAvatar").gameObject;
		if (goAvt == null)
			return;
		
		if (gender == 0)
			goAvt.GetComponent<UISprite>().spriteName = "ava_none";
		else if (gender == 1)
			goAvt.GetComponent<UISprite>().spriteName = "ava_boy";
		else if (gender == 2)
			goAvt.GetComponent<UISprite>().spriteName = "ava_girl";
	}
	
	/// <summary>
	/// Sets the placeholder and clears the old texture first, so with no avatarName the gender
	/// placeholder is what stays visible.
	/// </summary>
	public virtual void LoadAvatarImage() {
		SetAvatar();
		ClearAvatar();
		
		if (avatarName == null || avatarName == string.Empty)
			return;
		
		Transform textureAvatar = this.transform.Find("TextureAvatar");
		StartCoroutine(RallatorUtil.LoadImage(textureAvatar.gameObject, avatarName));
	}
	
	
	public void ClearAvatar() {
		Transform textureAvatar = this.transform.Find("TextureAvatar");
		textureAvatar.GetComponent<UITexture>().mainTexture = null;
	}
	
	
	
	public void SetPostion(Vector2 vector) {
		this.gameObject.transform.localPosition = vector;
	}
	 
}
