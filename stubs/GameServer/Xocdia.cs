// Stand-in for the game server: the Xoc dia table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class XocdiaGame : TableGame
		{
		}
	}
}
