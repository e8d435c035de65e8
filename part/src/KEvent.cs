/// <summary>
/// Pairs an event id with an optional payload; GameXocdia.OnDispatch casts dataObject by the
/// eventId.
/// </summary>
public class KEvent
{
	public int eventId;
	public object dataObject;

	public KEvent(int eventId) : this(eventId, null)
	{
	}

	public KEvent(int eventId, object dataObject)
	{
		this.eventId = eventId;
		this.dataObject = dataObject;
	}
}
