extern alias client;
// Stand-in for the game server: the Xi To table, and what it shares with Poker (ChipGame): a joiner
// watches and sits with chips bought from his balance (500), stands up (501) or leaves (52) with
// them; two seated start a hand; betting rounds (511 turn; 506 check, 507 call, 508/509 bet or
// raise, 510 fold, relayed), side pots at all-in amounts, an automatic re-buy (516) and the next
// hand seconds later (data line "nexthand <seconds>"). Card ids are the client's: rank * 4 + suit,
// ace = rank 0.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		abstract class ChipGame : TableGame
		{
			protected class Seat
			{
				public Session S;
				public int Pos;
				public long Chips, BuyIn;
				public bool Auto, Folded, Acted;
				// Put in on this street, and in the whole hand.
				public long Bet, Put;
				public List<int> Cards = new List<int>();
			}

			protected readonly Dictionary<Session, Seat> seats = new Dictionary<Session, Seat>();
			// The seats dealt in, in seat order, and what each won.
			protected List<Seat> hand = new List<Seat>();
			protected Dictionary<Seat, long> won = new Dictionary<Seat, long>();
			protected List<(long money, List<Seat> winners)> pots = new List<(long, List<Seat>)>();
			List<int> deck;
			Seat turn;
			// A leaver is not told what his leave brings about.
			protected Session gone;

			// The least raise over the call; the seat after which a street's betting opens.
			protected abstract long MinRaise { get; }
			protected virtual int FirstAfter => -1;
			// Deals a hand to the seats of hand; deals the next street (false after the last); tells the result.
			protected abstract void Deal();
			protected abstract bool NextStreet();
			protected abstract void Result(bool showdown);
			// A live hand's strength at the showdown; the cards a newcomer sees of it.
			protected abstract long Strength(Seat x);
			protected virtual IEnumerable<int> Shown(Seat x) => Enumerable.Empty<int>();
			// A seat of the hand folded or left.
			protected virtual void Out(Seat x) { }

			protected IEnumerable<Seat> Live => hand.Where(x => !x.Folded);
			protected long Pot => hand.Sum(x => x.Put);
			long MaxBet => hand.Max(x => x.Bet);
			protected bool Seated(Seat x) => seats.ContainsValue(x);
			protected void ToAll(int service, object msg) => Server.ToTable(Table, service, msg, gone);

			public override bool Handle(Session s, int service, byte[] body)
			{
				switch (service)
				{
					case 500:
						BuyIn(s, Read<CommonVectorValue>(body).lstIntValue);
						return true;
					case 501:
						if (seats.ContainsKey(s))
						{
							Stand(s);
							ToAll(501, Strs(s.User.Username));
						}
						return true;
					case 506: case 507: case 508: case 509: case 510:
						Act(s, service, service == 508 || service == 509 ? Read<CommonVectorValue>(body).lstIntValue[0] : 0);
						return true;
				}
				return false;
			}

			// A joiner watches: no one is told.
			public override void Joined(Session s) { }

			public override bool Leaving(Session s)
			{
				if (!seats.ContainsKey(s)) return false;
				gone = s;
				bool over = Stand(s);
				gone = null;
				return over;
			}

			public override void Describe(Session p, GambPlayer g)
			{
				if (!seats.TryGetValue(p, out var x)) return;
				g.seatPosition = x.Pos;
				g.pokerMoney = x.Chips;
				g.pokerPotMoney = x.Bet;
				if (!Playing || !hand.Contains(x) || x.Folded) return;
				g.isPlaying = 1;
				g.bacayLstShowCard.AddRange(Shown(x));
			}

			// The join reply lists the seated players only.
			public override void Describe(JoinTableResponse r)
			{
				r.lstPlayer.RemoveAll(g => !seats.Keys.Any(s => s.User.Username == g.username));
				if (Playing) r.chickenKoin = Pot;
			}

			void BuyIn(Session s, List<long> v)
			{
				long koin = v[0], blind = Table.Blind;
				int pos = (int)v[1];
				if (seats.ContainsKey(s)) Error(s, "Bạn đã ngồi vào bàn");
				else if (pos < 0 || pos >= Table.MaxPlayer || seats.Values.Any(x => x.Pos == pos)) Error(s, "Vị trí này đã có người ngồi");
				else if (koin < 20 * blind || koin > 400 * blind) Error(s, $"Số Za mua vào phải từ {20 * blind} đến {400 * blind}");
				else if (koin > s.User.Balance) Error(s, "Bạn không đủ Za để mua vào");
				else
				{
					s.User.Balance -= koin;
					seats[s] = new Seat { S = s, Pos = pos, Chips = koin, BuyIn = koin, Auto = v[2] == 1 };
					ToAll(500, new GambPlayer { id = s.User.Id, username = s.User.Username, screenName = s.User.ScreenName, gender = s.User.Gender, seatPosition = pos, balance = s.User.Balance, pokerMoney = koin, level = 1 });
					Begin();
				}
			}

			// The chips not in the pot go back to the balance; a hand seat folds. True when that ends the hand.
			bool Stand(Session s)
			{
				var x = seats[s];
				seats.Remove(s);
				s.User.Balance += x.Chips;
				x.Chips = 0;
				if (!Playing || !hand.Contains(x) || x.Folded) return false;
				x.Folded = true;
				if (Live.Count() == 1)
				{
					Finish(false);
					return true;
				}
				Out(x);
				if (turn == x) Advance(x);
				return false;
			}

			// Two seated with chips start a hand.
			void Begin()
			{
				if (Playing || seats.Values.Count(x => x.Chips > 0) < 2) return;
				hand = seats.Values.Where(x => x.Chips > 0).OrderBy(x => x.Pos).ToList();
				foreach (var x in hand)
				{
					x.Folded = x.Acted = false;
					x.Bet = x.Put = 0;
				}
				deck = Shuffled();
				Playing = true;
				Deal();
			}

			protected List<int> Draw(int n)
			{
				var cards = deck.Take(n).ToList();
				deck.RemoveRange(0, n);
				return cards;
			}

			protected long Put(Seat x, long koin)
			{
				x.Chips -= koin;
				x.Bet += koin;
				x.Put += koin;
				return koin;
			}

			void Act(Session s, int service, long amount)
			{
				seats.TryGetValue(s, out var x);
				if (!Playing || x == null || x != turn)
				{
					Error(s, "Chưa đến lượt của bạn");
					return;
				}
				long toCall = MaxBet - x.Bet;
				switch (service)
				{
					case 506:
						if (toCall > 0)
						{
							Error(s, "Bạn phải theo hoặc tố");
							return;
						}
						ToAll(506, Ints(x.Pos));
						break;
					case 507:
						amount = Put(x, Math.Min(toCall, x.Chips));
						ToAll(507, Ints(x.Pos, x.Chips, Pot, amount));
						break;
					case 508:
					case 509:
						amount = Math.Min(amount, x.Chips);
						if (amount < Math.Min(toCall + MinRaise, x.Chips))
						{
							Error(s, "Mức tố không hợp lệ");
							return;
						}
						long before = MaxBet;
						Put(x, amount);
						if (x.Bet > before) foreach (var y in hand) y.Acted = false;
						ToAll(508, Ints(x.Pos, x.Chips, Pot, amount));
						break;
					case 510:
						x.Folded = true;
						ToAll(510, Ints(x.Pos, x.Chips));
						break;
				}
				x.Acted = true;
				if (x.Folded && Live.Count() == 1) Finish(false);
				else
				{
					if (x.Folded) Out(x);
					Advance(x);
				}
			}

			// A live seat with chips acts while it is short of the bet, or has not acted and another can answer it.
			bool Needs(Seat x) => !x.Folded && x.Chips > 0 && (x.Bet < MaxBet || !x.Acted && Live.Count(y => y.Chips > 0) > 1);

			// The first seat after the position (round the table) that the condition holds for.
			protected Seat After(int pos, Func<Seat, bool> ok) => hand.Where(x => x.Pos > pos).Concat(hand.Where(x => x.Pos <= pos)).FirstOrDefault(ok);

			void Advance(Seat from)
			{
				var next = After(from.Pos, Needs);
				if (next != null) ToTurn(next);
				else EndStreet();
			}

			// Betting opens after the position; with no one to bet, the next street comes at once.
			protected void Round(int after)
			{
				var first = After(after, Needs);
				if (first != null) ToTurn(first);
				else EndStreet();
			}

			// 511: seat, to call (0 = check), the least to put in for a raise, the most (the chips).
			void ToTurn(Seat x)
			{
				turn = x;
				Turn = x.S.User.Username;
				long toCall = MaxBet - x.Bet;
				ToAll(511, Ints(x.Pos, toCall, toCall + MinRaise, x.Chips));
			}

			void EndStreet()
			{
				foreach (var x in hand)
				{
					x.Bet = 0;
					x.Acted = false;
				}
				turn = null;
				Turn = "";
				if (NextStreet()) Round(FirstAfter);
				else Finish(true);
			}

			// Each pot to its best live hands, the odd chip to the first; the hand is over.
			void Finish(bool showdown)
			{
				pots = Pots();
				won = hand.ToDictionary(x => x, _ => 0L);
				foreach (var (money, winners) in pots)
					for (int i = 0; i < winners.Count; i++) won[winners[i]] += money / winners.Count + (i == 0 ? money % winners.Count : 0);
				foreach (var x in hand.Where(Seated)) x.Chips += won[x];
				Playing = false;
				turn = null;
				Turn = "";
				Result(showdown);
				// A seat left without chips buys in again, as at its sitting down.
				foreach (var x in seats.Values.Where(x => x.Chips == 0 && x.Auto && x.S.User.Balance >= x.BuyIn))
				{
					x.S.User.Balance -= x.BuyIn;
					x.Chips = x.BuyIn;
					ToAll(516, Ints(x.Pos, x.Chips));
				}
				Server.Later(Server.Data("nexthand").Select(f => double.Parse(f[0])).LastOrDefault(5), Begin);
			}

			// The main pot and the side pots at the all-in amounts, each with its winners.
			List<(long money, List<Seat> winners)> Pots()
			{
				var r = new List<(long, List<Seat>)>();
				var levels = Live.Select(x => x.Put).Distinct().OrderBy(p => p).ToList();
				long below = 0;
				for (int i = 0; i < levels.Count; i++)
				{
					long level = i == levels.Count - 1 ? long.MaxValue : levels[i];
					long money = hand.Sum(x => Math.Min(x.Put, level) - Math.Min(x.Put, below));
					var contenders = Live.Where(x => x.Put >= levels[i]).ToList();
					long best = contenders.Count == 1 ? 0 : contenders.Max(Strength);
					r.Add((money, contenders.Where(x => contenders.Count == 1 || Strength(x) == best).ToList()));
					below = level;
				}
				return r;
			}

			// Five cards by kind (higher is better), then ranks, ace high (low in a five-high
			// straight), the most frequent first.
			protected static long Key(int kind, List<int> five)
			{
				var ranks = five.Select(c => c / 4 == 0 ? 14 : c / 4 + 1).ToList();
				if (ranks.OrderBy(r => r).SequenceEqual(new[] { 2, 3, 4, 5, 14 })) ranks = new List<int> { 5, 4, 3, 2, 1 };
				long key = kind;
				foreach (var r in ranks.GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).SelectMany(g => g)) key = key * 16 + r;
				return key;
			}
		}

		// Xi To: an ante each, two cards, one chosen to show; a card up each street to five; the
		// showdown by the client's Mau Binh kinds.
		class XitoGame : ChipGame
		{
			readonly HashSet<Seat> chose = new HashSet<Seat>();
			bool choosing;

			protected override long MinRaise => Table.Blind;

			// 504 to each dealt in: own two cards; [seat, ante, chips] each, then the pot; the seats.
			protected override void Deal()
			{
				chose.Clear();
				choosing = true;
				foreach (var x in hand)
				{
					long ante = Math.Min(Table.Blind, x.Chips);
					x.Chips -= ante;
					x.Put = ante;
					x.Cards = Draw(2);
				}
				foreach (var x in hand)
				{
					var d = new DealHoleCards();
					d.bigBlindPos.AddRange(hand.SelectMany(y => new[] { y.Pos, y.Put, y.Chips }));
					d.bigBlindPos.Add(Pot);
					d.listUser.AddRange(hand.Select(y => y.Pos));
					d.cards.AddRange(x.Cards);
					x.S.Send(504, d);
				}
			}

			// 518: the card to show; the other stays hidden (first in Cards).
			public override bool Handle(Session s, int service, byte[] body)
			{
				if (service != 518) return base.Handle(s, service, body);
				int card = (int)Read<CommonInt>(body).value;
				seats.TryGetValue(s, out var x);
				if (!choosing || x == null || !hand.Contains(x) || x.Folded || chose.Contains(x) || !x.Cards.Contains(card)) Error(s, "Không thể chọn bài lúc này");
				else
				{
					chose.Add(x);
					if (x.Cards[0] == card) x.Cards.Reverse();
					Reveal();
				}
				return true;
			}

			protected override void Out(Seat x) => Reveal();

			// Once every live seat has chosen, each at the table gets 518 [own hidden card or -1,
			// then seat, shown card for each], and the betting opens.
			void Reveal()
			{
				if (!choosing || Live.Any(y => !chose.Contains(y))) return;
				choosing = false;
				foreach (var p in Table.Players.Where(p => p != gone))
				{
					var r = Ints(seats.TryGetValue(p, out var me) && Live.Contains(me) ? me.Cards[0] : -1);
					foreach (var y in Live) r.lstIntValue.AddRange(new long[] { y.Pos, y.Cards[1] });
					p.Send(518, r);
				}
				Round(FirstAfter);
			}

			// 512: a card up for each live seat, [seat, card ...], to five cards.
			protected override bool NextStreet()
			{
				if (Live.First().Cards.Count == 5) return false;
				var r = new CommonPokerProto();
				foreach (var x in Live)
				{
					int card = Draw(1)[0];
					x.Cards.Add(card);
					r.aCard.AddRange(new[] { x.Pos, card });
				}
				ToAll(512, r);
				return true;
			}

			protected override long Strength(Seat x) => Key(client::MaubinhChiChecker.checkChi(new List<int>(x.Cards)), x.Cards);

			protected override IEnumerable<int> Shown(Seat x) => choosing ? Enumerable.Empty<int>() : x.Cards.Skip(1);

			// 62: each seated player of the hand: chips, change, cards (all five at a showdown, else the shown ones), seat.
			protected override void Result(bool showdown)
			{
				var r = new GambResultResponse();
				foreach (var x in hand.Where(Seated))
				{
					var g = new GambPlayerResult { username = x.S.User.Username, balance = x.Chips, money = won[x] - x.Put, tlThoi = x.Pos };
					g.lstCardId.AddRange(showdown && !x.Folded ? x.Cards : Shown(x));
					r.lstResult.Add(g);
				}
				choosing = false;
				ToAll(62, r);
			}
		}
	}
}
