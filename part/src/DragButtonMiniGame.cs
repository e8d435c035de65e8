/*
 * Makes a floating button draggable and clickable through NGUI event hooks registered in Start:
 * dragging moves it by the scaled touch delta, and a click opens its mini game unless a game panel
 * is already up.
 */
using UnityEngine;

public class DragButtonMiniGame : MonoBehaviour {

	void Start () {
		UIEventListener.Get (gameObject).onClick = OnClickCard;
		UIEventListener.Get (gameObject).onDrag = OnDragCard;
		UIEventListener.Get (gameObject).onPress = OnPressCard;
	}
	
	private float mLastJoinTaxiu = 0f;

	public float AdjustScreenTouchValue (float input)
	{
			// Converts pixels to a 720-unit screen height: on a screen 1440 pixels high, a
			// 10-pixel drag moves the button 5 units.
			return input * (720f / Screen.height * 1f);
	}

	public void OnClickCard (GameObject go)
	{
		GameObject panelTaiXiu = GameObject.Find("PanelTaiXiu");
		GameObject panelBaucua = GameObject.Find("PanelBaucua");
		
		// Find returns only active objects, so an open panel of either game blocks the click.
		if (panelTaiXiu != null || panelBaucua != null) {
				return;
		}
		
		ButtonMiniGameScript btnScipt = gameObject.GetComponent<ButtonMiniGameScript>();
		btnScipt.ShowGame ();
	}

	public void OnDragCard (GameObject go, Vector2 delta)
	{
			Vector3 pos = go.transform.localPosition;
			go.transform.localPosition = new Vector2 (pos.x + AdjustScreenTouchValue (delta.x), pos.y + AdjustScreenTouchValue (delta.y));					
	}

	public void OnPressCard (GameObject go, bool press)
	{
	}
}
