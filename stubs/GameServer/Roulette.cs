// Stand-in for the game server: the Roulette table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class RouletteGame : TableGame
		{
		}
	}
}
