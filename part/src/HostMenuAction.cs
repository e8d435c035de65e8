/// <summary>
/// The ids PanelHostMenu calls back with, as the games read them.
/// </summary>
public enum HostMenuAction { SET_BLIND = 1, KICK_FROM_TABLE = 2 }
