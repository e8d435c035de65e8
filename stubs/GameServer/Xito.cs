// Stand-in for the game server: the Xi To table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class XitoGame : TableGame
		{
		}
	}
}
