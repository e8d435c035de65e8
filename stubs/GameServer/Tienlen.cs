// Stand-in for the game server: the Tien Len and Sam table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class TienlenGame : TableGame
		{
		}
	}
}
