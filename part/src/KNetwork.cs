/// <summary>
/// Holds KNetworkEvent, an enum of network event ids. user_join_table, user_leave_table, game_over
/// and blackjack_getticket carry 7, 8, 14 and 3611, which GameXocdia.OnDispatch switches on as bare
/// numbers.
/// </summary>
public class KNetwork
{
	public enum KNetworkEvent
	{
		user_join_table = 7,
		user_leave_table = 8,
		game_over = 14,
		game_resume = 33,
		blackjack_getticket = 3611,
		/// <summary>
		/// The blackjack ids run from 10049 to 10076 with gaps; an int cast gives the plain id.
		/// </summary>
		blackjack_betx2 = 10049,
		blackjack_request_action = 10050,
		blackjack_bet = 10051,
		blackjack_ready = 10052,
		blackjack_rebet = 10053,
		blackjack_clearbet = 10054,
		blackjack_deal = 10055,
		blackjack_check_pair = 10056,
		blackjack_insurance = 10057,
		blackjack_check_host_blackjack = 10058,
		blackjack_surrender = 10060,
		blackjack_split = 10061,
		blackjack_double = 10062,
		blackjack_hit = 10063,
		blackjack_stand = 10064,
		blackjack_next_turn = 10067,
		blackjack_host_show_secret = 10068,
		blackjack_host_hit = 10070,
		blackjack_get_state = 10076,
	}
}
