using UnityEngine;

/// <summary>
/// An item on offer for cash-out; a click asks the top-up panel to confirm buying it.
/// </summary>
public class CellItemCashout : MonoBehaviour
{
	private ItemCashout mItem;
	private PanelTopUp mListener;

	public void SetInfo (ItemCashout item)
	{
		mItem = item;
		transform.Find ("LabelName").GetComponent<UILabel> ().text = item.name;
		transform.Find ("LabelXu").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrency (item.xu);
		StartCoroutine (RallatorUtil.LoadImage (transform.Find ("TextureItem").gameObject, item.image));
	}

	public void SetListener (PanelTopUp listener)
	{
		mListener = listener;
	}

	void OnClick ()
	{
		if (mListener != null) {
			mListener.PlayerItemdCashout (mItem.key, mItem.name, mItem.xu);
		}
	}
}
