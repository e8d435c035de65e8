// Stand-in for the game server: the services of the lobby panels (my info, inbox, top up, cash out, transfer, top 100, password, missions, feedback).
namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool LobbyService(Session s, int service, byte[] body) => false;
	}
}
