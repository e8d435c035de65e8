using UnityEngine;
using rallator.proto;

/// <summary>
/// One row of the top list: rank, name and balance; the avatar loads later, once.
/// </summary>
public class CellTopRich : MonoBehaviour
{
	public User protoUser;
	public bool mIsLoadAvtImage;

	/// <summary>
	/// The rank is zero-based, so rank 0 shows as 1.
	/// </summary>
	public void SetUserGameInfo (User user, int rank)
	{
		protoUser = user;
		transform.Find ("LabelRank").GetComponent<UILabel> ().text = (rank + 1) + string.Empty;
		transform.Find ("LabelName").GetComponent<UILabel> ().text = user.screenName;
		transform.Find ("LabelMoney").GetComponent<UILabel> ().text = RallatorUtil.FormatCurrencyAndRoundUp (user.balance);
	}

	public void SetPosition (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void LoadAvatarImage ()
	{
		mIsLoadAvtImage = true;
		StartCoroutine (RallatorUtil.LoadImage (transform.Find ("TextureAvatar").gameObject, protoUser.imgAvatar));
	}
}
