/// <summary>
/// A notice from the server: id, title and body text.
/// </summary>
public class ServerMessage
{
	public long id;
	public string title;
	public string content;

	public ServerMessage (long id, string title, string content)
	{
		this.id = id;
		this.title = title;
		this.content = content;
	}
}
