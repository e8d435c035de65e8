using UnityEngine;
using rallator.proto;

/// <summary>
/// One game of the profile's record: title, level, wins, losses and experience.
/// </summary>
public class CellPlayerGameInfo : MonoBehaviour
{
	public void SetGameInfo (ExperienceInfo info, int index)
	{
		transform.Find ("LabelGame").GetComponent<UILabel> ().text = info.gameTitle;
		transform.Find ("LabelLevel").GetComponent<UILabel> ().text = "Lv." + info.level;
		transform.Find ("LabelWin").GetComponent<UILabel> ().text = info.winMatch + "";
		transform.Find ("LabelLose").GetComponent<UILabel> ().text = info.looseMatch + "";
		transform.Find ("LabelExp").GetComponent<UILabel> ().text = info.experience;
	}

	public void SetPosition (Vector2 pos)
	{
		transform.localPosition = pos;
	}
}
