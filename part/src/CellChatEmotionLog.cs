using UnityEngine;

/// <summary>
/// A row of the chat log for an emoticon: who sent it, and the emoticon's sprite.
/// </summary>
public class CellChatEmotionLog : MonoBehaviour
{
	public GameObject goSender;
	public GameObject goEmotion;

	public void SetEmotion (string sender, string spriteName)
	{
		goSender.GetComponent<UILabel> ().text = sender + ":";
		goEmotion.GetComponent<UISprite> ().spriteName = spriteName;
	}
}
