// Stand-in for the game server: the Poker table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class PokerGame : TableGame
		{
		}
	}
}
