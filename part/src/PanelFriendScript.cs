using UnityEngine;
using System.Collections.Generic;
using rallator.proto;

/// <summary>
/// Friend and transfer popup: a search (3519 reply) or a chosen merchant fills the receiver of a
/// transfer.
/// </summary>
public class PanelFriendScript : PopupBase
{
	public GameObject goInputReceiver;
	public GameObject goLabelReceiverName;

	public void TransferToMerchant (MerchanrInfo merchant)
	{
		SetReceiver (merchant.id, merchant.name);
	}

	public void Dispatch (KEvent kEvent)
	{
		switch (kEvent.eventId) {
		case 3519:
			List<User> lstUser = ((ListUserResponse)kEvent.dataObject).lstUser;
			if (lstUser.Count == 0) {
				ShowToastMessage ("Không tìm thấy người chơi có ID tương ứng!");
			} else {
				SetReceiver (lstUser [0].id, lstUser [0].screenName);
			}
			break;
		}
	}

	private void SetReceiver (long id, string name)
	{
		goInputReceiver.GetComponent<UIInput> ().value = id + "";
		goLabelReceiverName.GetComponent<UILabel> ().text = name;
	}
}
