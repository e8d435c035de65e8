// Placeholder to be written for real by the Poker table work (issue 17).
public enum PokerBetDialogResult { FOLD, CALL, RAISE, ALLIN, NEXTGAME, ROTATE, STARTGAME }
