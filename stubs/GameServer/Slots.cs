// Stand-in for the game server: the services of the slot machines and the slot lobby (tickets, leagues, rankings).
namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool SlotService(Session s, int service, byte[] body) => false;
	}
}
