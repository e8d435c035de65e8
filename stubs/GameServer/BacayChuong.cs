// Stand-in for the game server: the Ba Cay Chuong table. Placeholder, written for real by its table work.
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class BacayChuongGame : TableGame
		{
			// A leave as the table reads it (event 8): ints [kicked, the leaver's seat, the new host's seat].
			public override CommonVectorValue LeaveReply(Session leaver, bool kicked, bool roundOver) => Ints(kicked ? 1 : 0, leaver.Seat, Table.Host?.Seat ?? leaver.Seat);
		}
	}
}
