using UnityEngine;

/// <summary>
/// One news row: its title, and the New mark until it is read.
/// </summary>
public class CellNews : MonoBehaviour
{
	public NewsInfo news;

	public void SetUserGameInfo (NewsInfo news, int index)
	{
		this.news = news;
		transform.Find ("LabelTitle").GetComponent<UILabel> ().text = news.title;
	}

	public void SetPosition (Vector2 pos)
	{
		transform.localPosition = pos;
	}

	public void Read ()
	{
		transform.Find ("SpriteNew").gameObject.SetActive (false);
	}
}
