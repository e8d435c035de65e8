/// <summary>
/// An in-app purchase package from the store: its SKU, price text and description.
/// </summary>
public class IapInfo
{
	public string skuId;
	public string money;
	public string description;
	public int type;

	public IapInfo (string skuId, string money, string description, int type)
	{
		this.skuId = skuId;
		this.money = money;
		this.description = description;
		this.type = type;
	}
}
