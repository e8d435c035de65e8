/// <summary>
/// Pairs a service id with a byte body; the one-argument constructor leaves the body null.
/// </summary>
public class K2Packet
{
	public int serviceId;
	public byte[] body;

	public K2Packet(int serviceId) : this(serviceId, null)
	{
	}

	public K2Packet(int serviceId, byte[] body)
	{
		this.serviceId = serviceId;
		this.body = body;
	}
}
