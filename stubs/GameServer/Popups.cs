// Stand-in for the game server: the services of the lobby's popups (top 100, change password, missions, feedback).
namespace GameServerStandIn
{
	public partial class GameServer
	{
		// True when the service is one of these and has been answered.
		bool PopupService(Session s, int service, byte[] body) => false;
	}
}
