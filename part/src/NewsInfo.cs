/// <summary>
/// A news item that holds the title and content it is built with.
/// </summary>
public class NewsInfo
{
	public string title;
	public string content;

	public NewsInfo(string title, string content, bool isServerMsg, bool isNotify)
	{
		this.title = title;
		this.content = content;
	}
}
