/// <summary>
/// The buy-in picker of the poker tables (prefab PanelBuyIn): the amount slider of PanelKoinSlider.
/// </summary>
public class PanelBuyIn : PanelKoinSlider
{
}
