using UnityEngine;

/// <summary>
/// The raise picker of the poker table (prefab PanelRaise): a slider over an amount from min to
/// max, starting at min. The table reads mKoin; closing the panel itself tells the table.
/// </summary>
public class PanelRaise : PopupBase
{
	public delegate void HidePanelCallBack ();

	public GameObject goSlider;
	public GameObject goLabelKoin;
	public long mKoin;

	HidePanelCallBack callback;
	long mMin;
	long mMax;

	public void SetRaise (long min, long max, HidePanelCallBack callback)
	{
		this.callback = callback;
		mMin = min;
		mMax = max;
		UISlider slider = goSlider.GetComponent<UISlider> ();
		EventDelegate.Set (slider.onChange, OnSliderChange);
		slider.value = 0;
		OnSliderChange ();
	}

	public void OnSliderChange ()
	{
		float value = goSlider.GetComponent<UISlider> ().value;
		mKoin = mMin + (long)System.Math.Round ((mMax - mMin) * (double)value);
		goLabelKoin.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mKoin);
	}

	public void ButtonCloseClick ()
	{
		ClosePopup ();
		if (callback != null) {
			callback ();
		}
	}
}
