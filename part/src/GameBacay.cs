/// <summary>
/// The four-seat Ba Cay table ("bacay"): the table framework of Gamb4Scene as it is, with its turn
/// time and the host menu for three cards. No table join loads it (the README says so).
/// </summary>
public class GameBacay : Gamb4Scene
{
}
