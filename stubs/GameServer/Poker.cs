extern alias client;
// Stand-in for the game server: the Poker table (Texas hold'em), a ChipGame (Xito.cs): the dealer
// moves on, the blinds (blind, 2 × blind) are posted, two cards each, a flop, turn and river of
// common cards, and a showdown of the best five of seven in the client's PokerHandChecker order.
using System.Collections.Generic;
using System.Linq;
using rallator.proto;
using Checker = client::PokerHandChecker;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class PokerGame : ChipGame
		{
			// The client's kinds, strongest first; a hand it does not name is weaker than all.
			static readonly string[] Kinds = { Checker.POKER_ROYAL_FLUSH, Checker.POKER_FLUSH_STRAIGHT, Checker.POKER_FOUR_OF_A_KIND, Checker.POKER_FULL_HOUSE,
				Checker.POKER_FLUSH, Checker.POKER_STRAIGHT, Checker.POKER_THREE_OF_A_KIND, Checker.POKER_TWO_PAIR, Checker.POKER_ONE_PAIR };
			readonly List<int> community = new List<int>();
			int dealer = -1;

			protected override long MinRaise => 2 * Table.Blind;
			protected override int FirstAfter => dealer;

			// 504 to each dealt in: the dealer, the blinds and their seats, the seats, own two cards.
			protected override void Deal()
			{
				community.Clear();
				dealer = After(dealer, _ => true).Pos;
				Seat small = After(dealer, _ => true), big = After(small.Pos, _ => true);
				Put(small, System.Math.Min(Table.Blind, small.Chips));
				Put(big, System.Math.Min(2 * Table.Blind, big.Chips));
				foreach (var x in hand) x.Cards = Draw(2);
				foreach (var x in hand)
				{
					var d = new DealHoleCards { dealerPosition = dealer, smallBlind = Table.Blind, bigBlind = 2 * Table.Blind, smallBlindPos = small.Pos };
					d.bigBlindPos.Add(big.Pos);
					d.listUser.AddRange(hand.Select(y => y.Pos));
					d.cards.AddRange(x.Cards);
					x.S.Send(504, d);
				}
				Round(big.Pos);
			}

			// 512: the flop, the turn, the river.
			protected override bool NextStreet()
			{
				if (community.Count == 5) return false;
				var cards = Draw(community.Count == 0 ? 3 : 1);
				community.AddRange(cards);
				var r = new CommonPokerProto();
				r.aCard.AddRange(cards);
				ToAll(512, r);
				return true;
			}

			// The best five of the seat's seven.
			protected override long Strength(Seat x)
			{
				var all = x.Cards.Concat(community).ToList();
				long best = 0;
				for (int i = 0; i < all.Count; i++)
					for (int j = i + 1; j < all.Count; j++)
					{
						var five = all.Where((_, k) => k != i && k != j).ToList();
						var h = Checker.Check(new List<int>(five));
						best = System.Math.Max(best, Key(h == null ? 0 : Kinds.Length - System.Array.IndexOf(Kinds, h.strState), five));
					}
				return best;
			}

			// A newcomer sees a seat's stack at the start of the round.
			public override void Describe(Session p, GambPlayer g)
			{
				base.Describe(p, g);
				g.pokerMoney += g.pokerPotMoney;
			}

			// At a showdown 514, then 513: each pot with its winners and each one's share, the
			// seated players' chips [seat, chips ...], the shown hands [seat, two cards ...] and
			// the common cards.
			protected override void Result(bool showdown)
			{
				if (showdown) ToAll(514, null);
				var r = new ListSmallPotProto();
				foreach (var (money, winners) in pots)
				{
					var pot = new SmallPotProto { potMoney = money, winnerMoney = money / winners.Count, index = r.aPots.Count };
					pot.aWinnerPosition.AddRange(winners.Select(w => w.Pos));
					r.aPots.Add(pot);
				}
				foreach (var x in hand.Where(Seated)) r.aUserMoney.AddRange(new long[] { x.Pos, x.Chips });
				if (showdown) foreach (var x in Live) r.aShowDown.AddRange(new[] { x.Pos, x.Cards[0], x.Cards[1] });
				r.communityCard.AddRange(community);
				ToAll(513, r);
			}
		}
	}
}
