// Stand-in for the game server: the Ba Cay Chuong table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class BacayChuongGame : TableGame
		{
		}
	}
}
