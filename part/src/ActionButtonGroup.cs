using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The table's action buttons, on PanelGameAction under the bottom menu. Buttons are kept in
/// groups and one group shows at a time. Each button carries a ButtonBaseScript whose buttonId is
/// the action id, so a click hands the button to the group's callback. A button is named after
/// its first title (an icon action, or a title with a '/', after its id), so the name stays when
/// the title changes.
/// </summary>
public class ActionButtonGroup : MonoBehaviour
{
	const float BUTTON_SPACE = 170f;

	public int mCurrentGroup = -1;
	Dictionary<int, GameObject> mGroups = new Dictionary<int, GameObject> ();

	public void AddActionGroup (int group, List<ActionItem> lstAction, ButtonBaseCallback callback)
	{
		if (mGroups.ContainsKey (group)) {
			Destroy (mGroups [group]);
		}
		GameObject goGroup = NGUITools.AddChild (gameObject);
		goGroup.name = "Group" + group;
		float x = -(lstAction.Count - 1) * BUTTON_SPACE / 2;
		foreach (ActionItem item in lstAction) {
			GameObject goButton = NGUITools.AddChild (goGroup, (GameObject)Resources.Load (item.isIcon ? "ButtonActionIcon" : "ButtonAction"));
			goButton.name = item.isIcon || item.actionName == string.Empty || item.actionName.Contains ("/") ? "Action" + item.actionId : item.actionName;
			ButtonBaseScript script = goButton.GetComponent<ButtonBaseScript> ();
			script.buttonId = item.actionId;
			script.mTag = item.mTag;
			script.callback = callback;
			script.SetPostion (new Vector2 (x, 0));
			if (!item.isIcon) {
				goButton.transform.Find ("Label").GetComponent<UILabel> ().text = item.actionName;
			}
			x += BUTTON_SPACE;
		}
		mGroups [group] = goGroup;
		goGroup.SetActive (group == mCurrentGroup);
	}

	/// <summary>
	/// Shows the group with all its buttons and hides the others; a group never added hides all.
	/// </summary>
	public void SetActiveGroup (int group)
	{
		mCurrentGroup = group;
		foreach (KeyValuePair<int, GameObject> pair in mGroups) {
			pair.Value.SetActive (pair.Key == group);
			foreach (Transform button in pair.Value.transform) {
				button.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Makes the group current with none of its buttons shown, until ShowListActionOnGroup.
	/// </summary>
	public void SetActiveGroupWithHide (int group)
	{
		SetActiveGroup (group);
		ShowListActionOnGroup (new List<int> ());
	}

	/// <summary>
	/// Shows only the listed actions of the current group.
	/// </summary>
	public void ShowListActionOnGroup (List<int> lstActionId)
	{
		foreach (ButtonBaseScript button in Buttons (mCurrentGroup)) {
			button.gameObject.SetActive (lstActionId.Contains (button.buttonId));
		}
	}

	/// <summary>
	/// The actions shown in the current group, or null when no group is current.
	/// </summary>
	public List<int> GetCurrentLstAction ()
	{
		if (!mGroups.ContainsKey (mCurrentGroup)) {
			return null;
		}
		List<int> lstActionId = new List<int> ();
		foreach (ButtonBaseScript button in Buttons (mCurrentGroup)) {
			if (button.gameObject.activeSelf) {
				lstActionId.Add (button.buttonId);
			}
		}
		return lstActionId;
	}

	public void ChangeActionLabel (int group, int actionId, string label)
	{
		ButtonBaseScript button = Button (group, actionId);
		if (button != null) {
			button.transform.Find ("Label").GetComponent<UILabel> ().text = label;
		}
	}

	public void ChangeBgrButton (int group, int actionId, string spriteName)
	{
		ButtonBaseScript button = Button (group, actionId);
		if (button != null) {
			button.SetSprite (spriteName);
		}
	}

	ButtonBaseScript Button (int group, int actionId)
	{
		foreach (ButtonBaseScript button in Buttons (group)) {
			if (button.buttonId == actionId) {
				return button;
			}
		}
		return null;
	}

	List<ButtonBaseScript> Buttons (int group)
	{
		List<ButtonBaseScript> lstButton = new List<ButtonBaseScript> ();
		GameObject goGroup;
		if (mGroups.TryGetValue (group, out goGroup)) {
			foreach (Transform child in goGroup.transform) {
				lstButton.Add (child.GetComponent<ButtonBaseScript> ());
			}
		}
		return lstButton;
	}
}
