/// <summary>
/// Profile gender codes, matching RallatorDefine.Gender's Male and Female values.
/// </summary>
public static class ProfileConstant
{
	public const int GENDER_MALE = 1;
	public const int GENDER_FEMALE = 2;
}
