// Stand-in for the game server: the Phom table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class PhomGame : TableGame
		{
		}
	}
}
