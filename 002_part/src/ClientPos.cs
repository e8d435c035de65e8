// Placeholder to be written for real by the Mau Binh table work (issue 13).
public enum ClientPos { Bottom = 6 }
