/// <summary>
/// One row of a selection popup: the id and title shown, and the tag handed back on click.
/// </summary>
public class ActionItem
{
	public int actionId;
	public string actionName;
	public object mTag;

	public ActionItem (int actionId, string actionName, object tag)
	{
		this.actionId = actionId;
		this.actionName = actionName;
		mTag = tag;
	}
}
