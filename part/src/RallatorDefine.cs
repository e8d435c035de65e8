/// <summary>
/// Client enums; Gender counts from None = 0, LoginType from Facebook = 1.
/// </summary>
public class RallatorDefine
{
	public enum Gender { None, Male, Female }

	public enum LoginType { Facebook = 1, Quick, Account }

	public enum VipLevel { Thuong }

	public enum NotEnoughMoneyType { Cuoc, NapXu, Ket }
}
