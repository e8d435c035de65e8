// Stand-in for the game server: the services of the mini games (Tai Xiu, Bau Cua, Mini Poker, lucky wheel).
namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool MiniGameService(Session s, int service, byte[] body) => false;
	}
}
