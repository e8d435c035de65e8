/// <summary>
/// Choices a poker bet dialog reports: bet actions and table controls.
/// </summary>
public enum PokerBetDialogResult { FOLD, CALL, RAISE, ALLIN, NEXTGAME, ROTATE, STARTGAME }
