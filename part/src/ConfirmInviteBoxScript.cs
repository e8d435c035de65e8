/*
 * A three-choice popup that works like the yes/no box but reports an index through the invite
 * delegate: 2 for yes, 1 for no and 0 for no-to-all. Each button closes the popup before the
 * callback runs.
 */
using UnityEngine;

public class ConfirmInviteBoxScript : PopupBase
{
		private ConfirmBoxCallback callback;
		private int boxId = -1;

		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update ()
		{
		}

		/// <summary>
		/// Needs a callback built with the invite constructor, because only
		/// callbackConfirmInviteResult is invoked here.
		/// </summary>
		public void ButtonNoClick ()
		{
				ClosePopup ();
				if (callback != null) {
						callback.callbackConfirmInviteResult (boxId, 1);
				}
		}
				
		public void ButtonNoAllClick ()
		{
				ClosePopup ();
				if (callback != null) {
						callback.callbackConfirmInviteResult (boxId, 0);
				}
		}	

		public void ButtonYesClick ()
		{
				ClosePopup ();
				if (callback != null) {
						callback.callbackConfirmInviteResult (boxId, 2);
				}
		}
		
		public void SetBoxContent (ConfirmBoxCallback callback, string content)
		{
				// -1 marks a box shown without an id; the overloads that take boxId replace it.
				this.boxId = -1;
				this.callback = callback;
				UILabel lbContent = GameObject.Find ("LabelContent").GetComponent<UILabel> ();
				lbContent.text = content;
		}
		
		public void SetBoxContent (int boxId, ConfirmBoxCallback callback, string content)
		{
				this.boxId = boxId;
				this.callback = callback;
				UILabel lbContent = GameObject.Find ("LabelContent").GetComponent<UILabel> ();
				lbContent.text = content;
		}
		
		public void SetBoxContent (int boxId, ConfirmBoxCallback callback, string content, string title)
		{
				this.boxId = boxId;
				this.callback = callback;
				// The title and content labels are looked up by name across the whole scene.
				UILabel lbTitle = GameObject.Find ("LabelTitle").GetComponent<UILabel> ();
				lbTitle.text = title;
				UILabel lbContent = GameObject.Find ("LabelContent").GetComponent<UILabel> ();
				lbContent.text = content;
		}		
	
}
