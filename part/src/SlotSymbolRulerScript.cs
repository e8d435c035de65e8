/*
 * Fills one paytable row: the symbol sprite chosen by index and five "X " labels from the ruler's
 * X1–X5 values.
 */
using UnityEngine;

public class SlotSymbolRulerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SetData(SymbolRuler ruler) {
		UI2DSprite uiCellSymbol = ((GameObject)transform.Find("Symbol").gameObject).GetComponent<UI2DSprite>();
		// Example: symbolIndex 3 loads "SlotMachine/Symbols/sb_3". Resources.Load returns null
		// when no asset exists there, which leaves the sprite empty.
		string cellSymbolUrl = "SlotMachine/Symbols/sb_" + ruler.symbolIndex;
		Sprite cellSymbolSprite = (Sprite)Resources.Load (cellSymbolUrl, typeof(Sprite));
		uiCellSymbol.sprite2D = cellSymbolSprite;
		((GameObject)transform.Find("Label1X").gameObject).GetComponent<UILabel>().text ="X " + ruler.X1;
		((GameObject)transform.Find("Label2X").gameObject).GetComponent<UILabel>().text ="X " + ruler.X2;
		((GameObject)transform.Find("Label3X").gameObject).GetComponent<UILabel>().text ="X " + ruler.X3;
		((GameObject)transform.Find("Label4X").gameObject).GetComponent<UILabel>().text ="X " + ruler.X4;
		((GameObject)transform.Find("Label5X").gameObject).GetComponent<UILabel>().text ="X " + ruler.X5;
	}
}
