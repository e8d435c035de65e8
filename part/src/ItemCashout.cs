/// <summary>
/// A cashout item: a name, an image, a long key and a xu amount.
/// </summary>
public class ItemCashout
{
	public string name;
	public string image;
	public long key;
	public long xu;
}
