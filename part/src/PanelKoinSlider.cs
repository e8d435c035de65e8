/*
 * Either setup stores the callback and where amounts come from, puts the slider back at its start
 * and works out the first amount. Each slider move then recomputes mKoin and its label, and OK
 * hands over the last mKoin.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The amount picker (prefab PanelSetBlind): a slider over a range, or over a list of fixed
/// values, starting at the lowest. OK hands the amount to the callback.
/// </summary>
public class PanelKoinSlider : PopupBase
{
	public delegate void KoinSelectDelegate (long koin);

	public GameObject goTitle;
	public GameObject goSlider;
	public GameObject goLabelKoin;

	KoinSelectDelegate callback;
	long mMin;
	long mMax;
	List<long> mLstFixedValue;
	long mKoin;

	public void SetSliderMinMax (string title, long min, long max, KoinSelectDelegate callback)
	{
		mMin = min;
		mMax = max;
		Setup (title, null, callback);
	}

	public void SetSliderFixedValue (string title, List<long> lstFixedValue, KoinSelectDelegate callback)
	{
		Setup (title, lstFixedValue, callback);
	}

	void Setup (string title, List<long> lstFixedValue, KoinSelectDelegate callback)
	{
		this.callback = callback;
		mLstFixedValue = lstFixedValue;
		goTitle.GetComponent<UILabel> ().text = title;
		UISlider slider = goSlider.GetComponent<UISlider> ();
		// Set replaces any earlier onChange handler, so a second setup does not add another one.
		EventDelegate.Set (slider.onChange, OnSliderChange);
		slider.value = 0;
		OnSliderChange ();
	}

	public void OnSliderChange ()
	{
		float value = goSlider.GetComponent<UISlider> ().value;
		if (mLstFixedValue != null) {
			// A list of 4 values at slider 0.4 picks index Round(1.2) = 1, and an empty list gives
			// 0.
			mKoin = mLstFixedValue.Count == 0 ? 0 : mLstFixedValue [(int)System.Math.Round (value * (mLstFixedValue.Count - 1))];
		} else {
			// A range of 100 to 1000 at slider 0.5 gives 100 + Round(450) = 550.
			mKoin = mMin + (long)System.Math.Round ((mMax - mMin) * (double)value);
		}
		goLabelKoin.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (mKoin);
	}

	public void ButtonOkClick ()
	{
		if (callback != null) {
			callback (mKoin);
		}
		ClosePopup ();
	}

	public void ButtonCancelClick ()
	{
		ClosePopup ();
	}
}
