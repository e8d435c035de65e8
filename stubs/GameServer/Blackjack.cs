// Stand-in for the game server: the Blackjack and Spin Blackjack table. Three seats, 0-2, each
// with its gate (box); the dealer is the server. The rounds are the server's: a few seconds after a
// sit or a result the bets open, and the seated stake on the seated gates (10051, pair side bets
// too) until all are ready or the bet time is up; the dealer and each staked gate get two cards,
// and the pairs are paid 5:1. On a dealer ace the stakers may insure (half the stake) before the dealer peeks at the
// hole card. Then each staked hand in turn is played by its gate's player (hit, stand, double,
// split, surrender, for every stake on the hand; a BlackJack is paid 3:2 at once; time up stands),
// the dealer draws to 17, and each stake is set against the dealer.
using System;
using System.Collections.Generic;
using System.Linq;
using rallator.proto;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		class BlackjackGame : TableGame
		{
			const int Bet = 10051, BetX2 = 10049, Ready = 10052, Rebet = 10053, Clear = 10054, Insurance = 10057;
			const int Surrender = 10060, Split = 10061, Double = 10062, Hit = 10063, Stand = 10064;

			// A hand of a gate: its cards, each seat's stake on it, and how it went.
			class Hand
			{
				public List<int> Cards = new List<int>();
				public long[] Stake = new long[3];
				public bool Done, Paid, Surrendered;
			}

			// The round's phase as the client's state names it: 0 bets, 1 insurance, 2 turns, 3 the
			// dealer's play; -1 none.
			int phase = -1;
			DateTime phaseEnd;
			// Counts the timed steps, so a step overtaken by another does nothing.
			int step;
			readonly List<Session> round = new List<Session>();
			readonly HashSet<Session> ready = new HashSet<Session>();
			// Balances when the bets opened: the result's money is the change since.
			readonly Dictionary<Session, long> start = new Dictionary<Session, long>();
			// Each player's stakes of the last round dealt, [gate, type], for a repeat (10053, 10049).
			readonly Dictionary<Session, long[,]> last = new Dictionary<Session, long[,]>();
			readonly List<Hand>[] hands = { new List<Hand>(), new List<Hand>(), new List<Hand>() };
			// Pair stakes and insurances, [gate, seat].
			readonly long[,] pair = new long[3, 3], insured = new long[3, 3];
			readonly List<int> dealer = new List<int>();
			List<int> deck = new List<int>();
			int turnGate, turnHand;
			bool holeShown;

			// Data line "blackjack <action seconds> <bet seconds> <insurance seconds> <seconds before a round>".
			int[] Times => Server.Data("blackjack").Select(f => f.Select(int.Parse).ToArray()).Last();

			// A player of the round still at the table, by seat.
			Session At(int seat) => round.FirstOrDefault(p => p.Seat == seat && p.Table == Table);

			long[] Balances() => Enumerable.Range(0, 3).Select(i => Table.Players.FirstOrDefault(p => p.Seat == i)?.User.Balance ?? 0).ToArray();

			// speedType packs the times: action·10⁶ + bet·10⁴ + insurance·100 + wait.
			public override void Describe(JoinTableResponse r) => r.speedType = Times[0] * 1000000 + Times[1] * 10000 + Times[2] * 100 + Times[3];

			public override void Describe(Session p, GambPlayer g) => g.isPlaying = phase != -1 && round.Contains(p) ? 1 : 0;

			public override void Joined(Session s)
			{
				base.Joined(s);
				if (phase == -1) After(Times[3], OpenBets);
			}

			// The leaver's seat and balance.
			public override CommonVectorValue LeaveReply(Session leaver, bool kicked, bool roundOver)
			{
				var r = base.LeaveReply(leaver, kicked, roundOver);
				r.lstIntValue.Clear();
				r.lstIntValue.AddRange(new long[] { kicked ? 1 : 0, leaver.Seat, leaver.User.Balance });
				return r;
			}

			// Runs the step after the seconds unless another step was set since or the table is gone.
			void After(double seconds, System.Action next)
			{
				int at = ++step;
				phaseEnd = DateTime.Now.AddSeconds(seconds);
				Server.Later(seconds, () => { if (at == step && Table.Players.Count > 0) next(); });
			}

			// To the whole table, with the player's username where the client reads it.
			void Tell(int service, string user, params long[] v)
			{
				var r = Ints(v);
				if (user != null) r.lstStringValue.Add(user);
				Server.ToTable(Table, service, r);
			}

			void OpenBets()
			{
				phase = 0;
				Playing = true;
				round.Clear();
				round.AddRange(Table.Players);
				ready.Clear();
				start.Clear();
				foreach (var p in round) start[p] = p.User.Balance;
				foreach (var h in hands)
				{
					h.Clear();
					h.Add(new Hand());
				}
				Array.Clear(pair);
				Array.Clear(insured);
				dealer.Clear();
				holeShown = false;
				foreach (var p in round)
				{
					var actions = new List<long> { Times[1], Bet, Ready, Clear };
					if (last.ContainsKey(p)) actions.AddRange(new long[] { Rebet, BetX2 });
					p.Send(10050, Ints(actions.ToArray()));
				}
				After(Times[1], Deal);
			}

			public override bool Handle(Session s, int service, byte[] body)
			{
				switch (service)
				{
					case 3611: // the tickets of the chips: none here
						var chips = Read<CommonVectorValue>(body);
						var t = Strs(chips.lstStringValue[0]);
						foreach (long chip in chips.lstIntValue) t.lstIntValue.AddRange(new[] { chip, 0L });
						s.Send(3611, t);
						return true;
					case 10090: // Spin Blackjack's position: the seat
						s.Send(10090, Ints(s.Seat));
						return true;
					case 10076:
						s.Send(10076, State());
						return true;
					case Bet:
						var v = Read<CommonVectorValue>(body).lstIntValue;
						if (Betting(s)) Stake(s, (int)v[0], (int)v[1], v[2]);
						return true;
					case Clear:
						if (!Betting(s)) return true;
						for (int g = 0; g < 3; g++)
						{
							s.User.Balance += hands[g][0].Stake[s.Seat] + pair[g, s.Seat];
							hands[g][0].Stake[s.Seat] = pair[g, s.Seat] = 0;
						}
						Tell(Clear, s.User.Username, s.User.Balance);
						return true;
					case Rebet:
					case BetX2:
						if (Betting(s)) Repeat(s, service, service == BetX2 ? 2 : 1);
						return true;
					case Ready:
						if (!Betting(s)) return true;
						ready.Add(s);
						Tell(Ready, s.User.Username);
						if (round.Where(p => p.Table == Table).All(ready.Contains)) Deal();
						return true;
					case Insurance:
						Insure(s, Read<CommonVectorValue>(body).lstIntValue.Select(g => (int)g).Distinct().ToList());
						return true;
					case Hit:
					case Stand:
					case Double:
					case Split:
					case Surrender:
						if (phase != 2 || s.User.Username != Turn) Error(s, "Chưa đến lượt của bạn");
						else if (!Actions(turnGate, turnHand).Contains(service)) Error(s, "Không thể thực hiện lúc này");
						else Act(s, service);
						return true;
				}
				return false;
			}

			bool Betting(Session s)
			{
				if (phase == 0 && round.Contains(s) && !ready.Contains(s)) return true;
				Error(s, "Chưa đến lúc đặt cược");
				return false;
			}

			// A stake on a seated gate, up to the balance and, a gate's stake of a type, 10 blinds.
			void Stake(Session s, int gate, int type, long money)
			{
				if (gate < 0 || gate > 2 || type < 0 || type > 1 || money <= 0 || At(gate) == null) Error(s, "Cửa này không thể đặt cược");
				else if (money > s.User.Balance) Error(s, "Bạn không đủ tiền để đặt cược");
				else if (Staked(s, gate, type) + money > 10 * Table.Blind) Error(s, "Mức cược tối đa của cửa là " + 10 * Table.Blind);
				else
				{
					s.User.Balance -= money;
					if (type == 0) hands[gate][0].Stake[s.Seat] += money;
					else pair[gate, s.Seat] += money;
					Tell(Bet, s.User.Username, gate, type, Staked(s, gate, type), money, s.User.Balance);
				}
			}

			long Staked(Session s, int gate, int type) => type == 0 ? hands[gate][0].Stake[s.Seat] : pair[gate, s.Seat];

			// The stakes of the last round again (times 2 for BetX2), on top of these: (gate, stake,
			// total, pair, total)… and the balance.
			void Repeat(Session s, int service, int times)
			{
				if (!last.TryGetValue(s, out var l)) Error(s, "Bạn chưa có ván cược trước");
				else if (l.Cast<long>().Sum() * times > s.User.Balance) Error(s, "Bạn không đủ tiền để đặt cược");
				else if (Enumerable.Range(0, 3).Any(g => Enumerable.Range(0, 2).Any(k => l[g, k] > 0 && (At(g) == null || Staked(s, g, k) + l[g, k] * times > 10 * Table.Blind))))
					Error(s, "Không thể đặt lại mức cược ván trước");
				else
				{
					var r = new List<long>();
					for (int g = 0; g < 3; g++)
					{
						if (l[g, 0] + l[g, 1] == 0) continue;
						hands[g][0].Stake[s.Seat] += l[g, 0] * times;
						pair[g, s.Seat] += l[g, 1] * times;
						r.AddRange(new[] { g, l[g, 0] * times, Staked(s, g, 0), l[g, 1] * times, Staked(s, g, 1) });
					}
					s.User.Balance -= l.Cast<long>().Sum() * times;
					r.Add(s.User.Balance);
					Tell(service, s.User.Username, r.ToArray());
				}
			}

			// Two cards to the dealer and to each staked gate; the pairs are paid; then the insurance
			// on a dealer ace, or the turns.
			void Deal()
			{
				var staked = Enumerable.Range(0, 3).Where(g => hands[g][0].Stake.Sum() + Enumerable.Range(0, 3).Sum(j => pair[g, j]) > 0).ToList();
				if (staked.Count == 0)
				{
					End();
					return;
				}
				foreach (var p in round)
				{
					var l = new long[3, 2];
					for (int g = 0; g < 3; g++)
					{
						l[g, 0] = hands[g][0].Stake[p.Seat];
						l[g, 1] = pair[g, p.Seat];
					}
					if (l.Cast<long>().Any(x => x > 0)) last[p] = l;
				}
				deck = Shuffled();
				dealer.AddRange(Draw(2));
				var d = new List<long> { dealer[0] };
				foreach (int g in staked)
				{
					hands[g][0].Cards.AddRange(Draw(2));
					d.AddRange(new long[] { g, hands[g][0].Cards[0], hands[g][0].Cards[1] });
				}
				Tell(10055, null, d.ToArray());
				var pairs = new List<long>();
				for (int g = 0; g < 3; g++)
					for (int j = 0; j < 3; j++)
					{
						if (pair[g, j] == 0) continue;
						bool won = staked.Contains(g) && hands[g][0].Cards[0] / 4 == hands[g][0].Cards[1] / 4;
						var p = At(j);
						if (won && p != null) p.User.Balance += 6 * pair[g, j];
						pairs.AddRange(new[] { j, g, won ? 5 * pair[g, j] : -pair[g, j] });
					}
				pairs.AddRange(Balances());
				Tell(10056, null, pairs.ToArray());
				if (dealer[0] / 4 == 0)
				{
					phase = 1;
					foreach (var p in round.Where(p => p.Table == Table)) p.Send(10050, Ints(Times[2], Insurance));
					After(Times[2], Peek);
				}
				else
					Turns();
			}

			List<int> Draw(int n)
			{
				var c = deck.Take(n).ToList();
				deck.RemoveRange(0, n);
				return c;
			}

			// Insurance of the player's staked gates: half the stake each; (gate, half)… and the balance.
			void Insure(Session s, List<int> gates)
			{
				if (phase != 1 || !round.Contains(s))
				{
					Error(s, "Chưa đến lúc mua bảo hiểm");
					return;
				}
				gates = gates.Where(g => g >= 0 && g < 3 && hands[g][0].Stake[s.Seat] > 0 && insured[g, s.Seat] == 0).ToList();
				long cost = gates.Sum(g => hands[g][0].Stake[s.Seat] / 2);
				if (gates.Count == 0) Error(s, "Không có cửa để mua bảo hiểm");
				else if (cost > s.User.Balance) Error(s, "Bạn không đủ tiền để mua bảo hiểm");
				else
				{
					var r = new List<long>();
					foreach (int g in gates)
					{
						insured[g, s.Seat] = hands[g][0].Stake[s.Seat] / 2;
						r.AddRange(new[] { g, insured[g, s.Seat] });
					}
					s.User.Balance -= cost;
					r.Add(s.User.Balance);
					Tell(Insurance, s.User.Username, r.ToArray());
				}
			}

			// The dealer peeks: with BlackJack the hole card shows and the round ends; without, the
			// insurance is lost and the turns begin.
			void Peek()
			{
				if (Points(dealer) == 21)
				{
					holeShown = true;
					phase = 3;
					Tell(10058, null, 1, dealer[1]);
					After(2, Result);
				}
				else
				{
					Tell(10058, null, 0);
					Turns();
				}
			}

			void Turns()
			{
				phase = 2;
				NextHand();
			}

			// The next staked hand not done, in gate and hand order: a BlackJack is paid 3:2 at once,
			// a hand whose player has gone is passed; with none left the dealer plays.
			void NextHand()
			{
				for (int g = 0; g < 3; g++)
					for (int k = 0; k < hands[g].Count; k++)
					{
						var h = hands[g][k];
						if (h.Done || h.Stake.Sum() == 0) continue;
						var p = At(g);
						if (hands[g].Count == 1 && h.Cards.Count == 2 && Points(h.Cards) == 21)
						{
							h.Done = h.Paid = true;
							Tell(10067, p?.User.Username ?? "", g, k, g, 2, h.Stake[0] * 3 / 2, h.Stake[1] * 3 / 2, h.Stake[2] * 3 / 2);
							continue;
						}
						if (p == null)
						{
							h.Done = true;
							continue;
						}
						turnGate = g;
						turnHand = k;
						Turn = p.User.Username;
						var v = new List<long> { g, k, g, 0, 0, 0, 0 };
						v.AddRange(Actions(g, k).Select(a => (long)a));
						Tell(10067, p.User.Username, v.ToArray());
						After(Times[0], () => Act(p, Stand));
						return;
					}
				Turn = "";
				DealerPlays();
			}

			// What the hand's player may do: with one card (a split hand) hit; at 21 or over nothing;
			// double and split (a pair, once) when every staker can pay the stake again; surrender on
			// the first two cards.
			List<int> Actions(int g, int k)
			{
				var h = hands[g][k];
				if (Points(h.Cards) >= 21) return new List<int>();
				if (h.Cards.Count < 2) return new List<int> { Hit };
				var a = new List<int> { Hit, Stand };
				bool first = h.Cards.Count == 2, unsplit = hands[g].Count == 1;
				bool afford = Enumerable.Range(0, 3).All(j => h.Stake[j] == 0 || At(j) == null || At(j).User.Balance >= h.Stake[j]);
				if (first && afford) a.Add(Double);
				if (first && afford && unsplit && h.Cards[0] / 4 == h.Cards[1] / 4) a.Add(Split);
				if (first && unsplit) a.Add(Surrender);
				return a;
			}

			// The move of the player on turn (a stand when the time is up).
			void Act(Session s, int service)
			{
				int g = turnGate, k = turnHand;
				var h = hands[g][k];
				switch (service)
				{
					case Hit:
						int card = Draw(1)[0];
						h.Cards.Add(card);
						var acts = Actions(g, k);
						var v = new List<long> { g, k, g, card };
						v.AddRange(acts.Select(a => (long)a));
						Tell(Hit, s.User.Username, v.ToArray());
						if (acts.Count > 0)
						{
							After(Times[0], () => Act(s, Stand));
							return;
						}
						break;
					case Stand:
						Tell(Stand, Turn, g, k, g);
						break;
					case Double:
						card = Draw(1)[0];
						h.Cards.Add(card);
						v = new List<long> { g, k, g, card };
						for (int j = 0; j < 3; j++)
						{
							var p = At(j);
							long added = p == null ? 0 : h.Stake[j];
							if (p != null) p.User.Balance -= added;
							h.Stake[j] += added;
							v.AddRange(new[] { p?.User.Balance ?? 0, h.Stake[j], added });
						}
						Tell(Double, s.User.Username, v.ToArray());
						break;
					case Split:
						var second = new Hand { Cards = { h.Cards[1] } };
						h.Cards.RemoveAt(1);
						hands[g].Add(second);
						v = new List<long> { g, g };
						for (int j = 0; j < 3; j++)
						{
							var p = At(j);
							if (p == null || h.Stake[j] == 0) continue;
							p.User.Balance -= h.Stake[j];
							second.Stake[j] = h.Stake[j];
							v.AddRange(new[] { j, h.Stake[j], p.User.Balance });
						}
						Tell(Split, s.User.Username, v.ToArray());
						NextHand();
						return;
					case Surrender:
						h.Surrendered = true;
						for (int j = 0; j < 3; j++)
							if (At(j) != null) At(j).User.Balance += h.Stake[j] / 2;
						Tell(Surrender, s.User.Username, g, k, g, s.User.Balance);
						break;
				}
				h.Done = true;
				NextHand();
			}

			// The hole card shows, then the dealer draws while under 17.
			void DealerPlays()
			{
				phase = 3;
				holeShown = true;
				Tell(10068, null, dealer[1]);
				After(1, DealerDraws);
			}

			void DealerDraws()
			{
				if (Points(dealer) >= 17)
				{
					Result();
					return;
				}
				int card = Draw(1)[0];
				dealer.Add(card);
				Tell(10070, null, card);
				After(1, DealerDraws);
			}

			// Each stake against the dealer: per hand (gate, hand, win %, insurance %), win 150 a paid
			// BlackJack, 100 a win, 0 a push, -50 a surrender, -100 a loss; insurance pays 2:1 on a
			// dealer BlackJack.
			void Result()
			{
				int d = Points(dealer);
				bool dealerBJ = dealer.Count == 2 && d == 21;
				var r = new GambResultResponse();
				foreach (var p in round.Where(p => p.Table == Table))
				{
					int j = p.Seat;
					var pr = new GambPlayerResult { username = p.User.Username };
					for (int g = 0; g < 3; g++)
						for (int k = 0; k < hands[g].Count; k++)
						{
							var h = hands[g][k];
							if (h.Stake[j] == 0) continue;
							int pts = Points(h.Cards), win;
							if (h.Paid) win = 150;
							else if (h.Surrendered) win = -50;
							else if (pts > 21) win = -100;
							else if (dealerBJ) win = hands[g].Count == 1 && h.Cards.Count == 2 && pts == 21 ? 0 : -100;
							else win = d > 21 || pts > d ? 100 : pts == d ? 0 : -100;
							if (!h.Surrendered) p.User.Balance += h.Stake[j] * (100 + win) / 100;
							int ins = k == 0 && dealerBJ && insured[g, j] > 0 ? 200 : 0;
							if (ins > 0) p.User.Balance += 3 * insured[g, j];
							pr.lstCardId.AddRange(new[] { g, k, win, ins });
						}
					pr.balance = p.User.Balance;
					pr.money = p.User.Balance - start[p];
					pr.bigWinner = pr.money > 0 ? 1 : 0;
					r.lstResult.Add(pr);
				}
				Server.ToTable(Table, 62, r);
				End();
			}

			void End()
			{
				phase = -1;
				Playing = false;
				Turn = "";
				After(Times[3], OpenBets);
			}

			// A player joining mid-round: [ms left, 3 balances], per gate [3 pair stakes, hands, per
			// hand (3 stakes, cards, ids)], [dealer's cards, ids (-1 the hole)], [phase(, gate, hand,
			// seat on turn)].
			CommonVectorValue State()
			{
				var v = new List<long> { Math.Max(0, (long)(phaseEnd - DateTime.Now).TotalMilliseconds) };
				v.AddRange(Balances());
				for (int g = 0; g < 3; g++)
				{
					v.AddRange(Enumerable.Range(0, 3).Select(j => pair[g, j]));
					v.Add(hands[g].Count);
					foreach (var h in hands[g])
					{
						v.AddRange(h.Stake);
						v.Add(h.Cards.Count);
						v.AddRange(h.Cards.Select(c => (long)c));
					}
				}
				v.Add(dealer.Count);
				v.AddRange(dealer.Select((c, i) => i == 1 && !holeShown ? -1L : c));
				v.Add(Math.Max(phase, 0));
				if (phase == 2) v.AddRange(new long[] { turnGate, turnHand, turnGate });
				return Ints(v.ToArray());
			}

			// Points: ace 1, tens and faces 10, an ace 11 where that stays within 21; rank = id / 4.
			static int Points(List<int> c)
			{
				int sum = c.Sum(id => Math.Min(id / 4 + 1, 10));
				return c.Any(id => id / 4 == 0) && sum <= 11 ? sum + 10 : sum;
			}
		}
	}
}
