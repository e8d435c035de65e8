// Placeholder to be written for real by the Mau Binh table work (issue 13).
public enum HostMenuAction { SET_BLIND = 1, KICK_FROM_TABLE = 2 }
