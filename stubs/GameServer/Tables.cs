// Stand-in for the game server: the services of the game tables.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool TableService(Session s, int service, byte[] body) => false;
	}
}
