// Stand-in for the game server: the Blackjack and Spin Blackjack table. Placeholder, written for real by its table work.
namespace GameServerStandIn
{
	public partial class GameServer
	{
		class BlackjackGame : TableGame
		{
		}
	}
}
