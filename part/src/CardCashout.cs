/// <summary>
/// Plain data: an issuer and its name, with the card and xu amounts.
/// </summary>
public class CardCashout
{
	public string issuer;
	public string issuername;
	public long card;
	public long xu;
}
