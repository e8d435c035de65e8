// Stand-in for the game server: the Lieng table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class LiengGame : TableGame
		{
		}
	}
}
