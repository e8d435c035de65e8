using UnityEngine;

/// <summary>
/// A seat's stake pot on the table (prefab PotBlind): chips with the amount on them.
/// </summary>
public class PotBlind : MonoBehaviour
{
	public GameObject goLabelKoin;
	long mKoin;

	public Vector2 GetSize ()
	{
		return GetComponent<UISprite> ().localSize;
	}

	public void SetPostion (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void SetKoin (long koin)
	{
		mKoin = koin;
		goLabelKoin.GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (koin);
	}

	public void AddKoin (long koin)
	{
		SetKoin (mKoin + koin);
	}
}
