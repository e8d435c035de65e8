/*
 * Base class for popups with a child named "Box" that carries a TweenAlpha. ClosePopup marks the
 * popup for destruction and fades Box out. OnAlphaDone resets the tween to full opacity and
 * destroys the popup only if it was marked. Helpers pass messages to the current scene and
 * balances to a listener.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
	public bool mDestroy = false;
	public BaseScene listener = null;

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Resets Box to opaque so a kept popup shows again at full alpha; destroys it only after
	/// ClosePopup has set mDestroy.
	/// </summary>
	public virtual void OnAlphaDone()
    {
		TweenAlpha box = this.gameObject.transform.Find("Box").GetComponent<TweenAlpha>();
        box.ResetToBeginning();
        box.value = 1;
        if(mDestroy)
        {
            Destroy(this.gameObject);
        }
	}

	public virtual void ClosePopup()
    {
        mDestroy = true;
		TweenAlpha box = this.gameObject.transform.Find("Box").GetComponent<TweenAlpha>();
		box.from = 1;
		box.to = 0;
        box.duration = 0.2f;
		// The 0.2 second fade runs from 1 to 0; destruction is left to OnAlphaDone.
		box.PlayForward();
	}

    public void ShowToastMessage(string mess)
    {
		// Both message helpers do nothing while no current scene is set.
		if(RallatorContext.GetInstance().mCurrentScence!=null){
			RallatorContext.GetInstance().mCurrentScence.ShowToastMessage(mess);
		}
    }

	public void ShowMessage(string mess){
		if(RallatorContext.GetInstance().mCurrentScence!=null){
			RallatorContext.GetInstance().mCurrentScence.ShowMessageBox(mess);
		}
	}

	public void ShowLoadingBox(){
	}

	/// <summary>
	/// Ignored until SetListener has provided a scene.
	/// </summary>
	public void SetBalance(long money)
    {
            if(listener != null)
            {
                listener.SetBalance(money);
            }
	}
   
    public void SetListener(BaseScene scene)
    {
        listener = scene;
    }
}
