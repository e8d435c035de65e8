// Stand-in for the game server: the Mau Binh table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class MaubinhGame : TableGame
		{
		}
	}
}
