/// <summary>
/// Event ids of the slot machine league replies, as InputHandler hands them on (the service number).
/// </summary>
public enum BMGame
{
	RECEVIED_SLOT_MACHINE_SYNC_INFO = 10021,
}
