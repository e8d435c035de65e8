/*
 * Loading popup whose title, background and spinner can be kept hidden for a delay, so a short
 * wait shows nothing on screen. CloseLoadingBox closes it through PopupBase.
 */
using UnityEngine;
using System.Collections;

public class LoadingBoxScript : PopupBase
{
		private float liveTime = 0;
		bool autoClose = true;
		private const float TIME_TO_LIVE = 3;

		// Use this for initialization
		public void Start ()
		{
				liveTime = 0;
		}

		public void SetAutoClose (bool auto)
		{
				this.autoClose = auto;	
		}

		public void StartDelayShowLoading (float secondDelay)
		{
				liveTime = 0;
				StartCoroutine (DelayShow (secondDelay));
		}

		/// <summary>
		/// Hides all three parts at once and shows them again after secondDelay seconds have
		/// passed.
		/// </summary>
		IEnumerator DelayShow (float secondDelay)
		{
				GameObject goTitle = transform.Find ("Box/LabelTitle").gameObject;
				GameObject goBgr = transform.Find ("Box/SpriteBgr").gameObject;
				GameObject goLoading = transform.Find ("Box/SpriteLoading").gameObject;

				goLoading.SetActive (false);
				goTitle.SetActive (false);
				goBgr.SetActive (false);

				yield return new WaitForSeconds (secondDelay);

				goLoading.SetActive (true);
				goTitle.SetActive (true);
				goBgr.SetActive (true);
		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		public void CloseLoadingBox ()
		{
				ClosePopup ();
		}

		public void SetMessage (string msg)
		{
				// transform.Find searches only this popup's own children.
				GameObject gameObject = transform.Find ("Box/LabelTitle").gameObject;
				if (gameObject != null) {
						UILabel labelTop = gameObject.GetComponent<UILabel> ();
						labelTop.text = msg;
				}
		}
}
