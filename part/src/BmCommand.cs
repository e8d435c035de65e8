/// <summary>
/// Service ids of the top-up wheel: its slices and spins left, and a spin's result.
/// </summary>
public static class BmCommand
{
	public const int GET_NAP_QUAY_INFO = 3541;
	public const int GET_NAP_QUAY_RESULT = 3542;
}
