/*
 * Drives the dice result box. Shake shows it and starts its animation from 0, ShowResult shows it
 * and sets the point through SetResultWithoutAnim, and SetTaixiuResult passes the point to
 * SetResult.
 */
using UnityEngine;

public class TaixiuView : MonoBehaviour
{
	public const int STATE_IDLE = 0;
	public const int STATE_SHAKE = 1;
	public const int STATE_OPEN = 2;
	public const int STATE_CLOSE = 3;
	public const int STATE_CLOSE_AND_OPEN = 4;
	
	int state;
	
	Vector2 nextTo;
	
	public bool mOnMove = false;
	
	public GameObject mBoxSmallTime;
	public GameObject mTx1, mTx2, mTx3;
	public GameObject mBoxResult;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	bool onStart = true;

	public void SetInActiveResult()
	{
		mBoxResult.SetActive(false);
	}
	
	public void SetActiveResult()
	{
		mBoxResult.SetActive(true);
	}
	
	public void ShowResult(long point)
	{
		SetActiveResult();
		mBoxResult.GetComponent<TaixiuXucxacAnim>().SetResultWithoutAnim(point);
	}
	
	public void Shake ()
	{		
		mBoxResult.SetActive(true);
		mBoxResult.GetComponent<TaixiuXucxacAnim>().StartAnimation(0);
	}
	
	public void OnXucXacEnd()
	{
		SetActiveResult();
	}

	public void Open()
	{
	
	}

	public void Close()
	{
	
	}
	
	/// <summary>
	/// Unlike ShowResult, this leaves the box's active state unchanged.
	/// </summary>
	public void SetTaixiuResult(long point)
	{
		mBoxResult.GetComponent<TaixiuXucxacAnim>().SetResult(point);
	}
}
