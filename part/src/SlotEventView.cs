using UnityEngine;

/// <summary>
/// One page of the slot lobby's event box: the event picture, its progress and the time left.
/// </summary>
public class SlotEventView : MonoBehaviour {
	// The page is 230 wide, as BoxEventScript lays them out; LoadImage resizes to the picture.
	private const int SIZE = 230;

	public GameObject goTexture;
	public GameObject goProgress;
	public GameObject goLabelTime;

	public void SetSlotEvent(SlotEvent info) {
		// percent is on a 0-100 scale; the progress bar takes 0-1.
		goProgress.GetComponent<UIProgressBar>().value = info.percent / 100f;
		goLabelTime.GetComponent<UILabel>().text = RallatorUtil.TimestampToTimeRemaining(info.remaintime);
		StartCoroutine(RallatorUtil.LoadImageNoRounded(goTexture, info.image, SIZE, SIZE));
	}
}
