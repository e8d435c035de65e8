/// <summary>
/// Seats of the 4-seat tables as this client shows them (Gamb4Scene's map of server seats): the
/// own seat is at the bottom, 6 o'clock.
/// </summary>
public enum ClientPos { Bottom = 6 }
