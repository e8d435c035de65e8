/// <summary>
/// One row of a selection popup, or one button of a table's action group: the id and title shown,
/// and the tag handed back on click. An icon action (the host's settings) shows a sprite, no title.
/// </summary>
public class ActionItem
{
	public int actionId;
	public string actionName;
	public object mTag;
	public bool isIcon;

	public ActionItem (int actionId, string actionName, object tag = null)
	{
		this.actionId = actionId;
		this.actionName = actionName;
		mTag = tag;
	}

	public ActionItem (int actionId, string actionName, bool isIcon, bool tag) : this (actionId, actionName, (object)tag)
	{
		this.isIcon = isIcon;
	}
}
