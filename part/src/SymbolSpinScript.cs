/*
 * Shows one reel card: a symbol id is mapped to a sprite name from a table that depends on the
 * current game code, with "_s" appended while the reel spins. SlotSymbolScript sets the symbol and
 * the state, and the win, jackpot and scatter effects are added as children of the card.
 */
using System;
using System.Collections;
using UnityEngine;

public class SymbolSpinScript : MonoBehaviour
{

    public GameObject goSymbol;

    public int mSymbolId = -1;

    public const int STATE_ON_SPIN = 1;
    public const int STATE_NO_SPIN = 2;
    public int mState = STATE_NO_SPIN;

    public int mIndex = -1;

    #region arrCardName
    /// <summary>
    /// Static, so all cards share it and every SetSymbold call replaces it; SetState reads it, so
    /// it needs at least one earlier SetSymbold.
    /// </summary>
    private static string[] arrCardName;
    private static string[] arrCardName3 ={"sb_0", "sb_1", "sb_2", "sb_3", "sb_4",
                                    "sb_5", "sb_6","sb_7","sb_8","sb_9"};

    


    private static string[] arrCardName2 ={"sb_2_0", "sb_2_1", "sb_2_2", "sb_2_3", "sb_2_4",

                                    "sb_2_5", "sb_2_6","sb_2_7","sb_2_8","sb_2_9"};
    private static string[] arrCardName1 ={ "sb_1_0", "sb_1_1", "sb_1_2", "sb_1_3", "sb_1_4",
                                    "sb_5", "sb_6","sb_7","sb_1_8","sb_1_9"};
    #endregion

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
      
    }


    private bool onFirst = true;
    /// <summary>
    /// Each table has ten names, so aSymbolId must be 0 to 9. The first call loads the sprite
    /// through AssetLoader with the atlas; later calls only change the spriteName of the Symbol
    /// child.
    /// </summary>
    public void SetSymbold(int aSymbolId, int index)
    {
        mIndex = index;
         if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachine1"))
        {
            arrCardName = arrCardName1;
        }
        else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachine2"))
        {
            arrCardName = arrCardName2;
        }
        
        else 
        {
            arrCardName=arrCardName3;
        }
        mSymbolId = aSymbolId;
        string card = string.Empty;
        // Cases 1 and 2 are STATE_ON_SPIN and STATE_NO_SPIN; any other state leaves card empty.
        switch (mState)
        {
            case 1:
                card = arrCardName[mSymbolId] + "_s";
                 break;
            case 2:
                card = arrCardName[mSymbolId];
                break;
        }
        if (onFirst)
        {
            AssetLoader.GetInstance().SetImage(goSymbol, "SlotMachineSymbolsAtlas", card);
            onFirst = false;
        }
        else
        {
            gameObject.transform.Find("Symbol").GetComponent<UISprite>().spriteName = card; 
        }
    }

    /// <summary>
    /// Adds a win effect on each call and does not remove it here; symbol 0 also plays the jackpot
    /// effect and hides the symbol sprite until DestroyJackpot runs 1.5 seconds later.
    /// </summary>
    public void SetOnLine()
    {
        UnityEngine.Object obj = Resources.Load("SlotMachine/Effect/SymbolWin", typeof(UnityEngine.Object));
        if (obj == null)
        {
            return;
        }
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)obj);
        go.transform.localPosition = new Vector2(0, 0);
        if (mSymbolId == 0)
        {
            UnityEngine.Object objJackpot = Resources.Load("SlotMachine/Effect/JackpotAnim", typeof(UnityEngine.Object));
            if (objJackpot == null)
            {
                return;
            }
            GameObject goJackpot = NGUITools.AddChild(gameObject, (GameObject)objJackpot);
            goJackpot.transform.localPosition = new Vector2(0, 0);
            StartCoroutine(DestroyJackpot(goJackpot, 1.5f));
            this.gameObject.transform.Find("Symbol").gameObject.SetActive(false);
        }

    }

    private IEnumerator DestroyJackpot(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(go);
        this.gameObject.transform.Find("Symbol").gameObject.SetActive(true);
    }

    /// <summary>
    /// Only symbol 8 gets this effect; the name lets DestroyScatterAnim find it among the children.
    /// </summary>
    public void ShowScatterAnim()
    {
        if (mSymbolId != 8)
        {
            return;
        }
        UnityEngine.Object obj = Resources.Load("SlotMachine/Effect/ScatterAnim", typeof(UnityEngine.Object));
        if (obj == null)
        {
            return;
        }
        GameObject go = NGUITools.AddChild(gameObject, (GameObject)obj);
        go.name = "ScatterAnim";
        go.transform.localPosition = new Vector2(0, 0);
    }

    public void DestroyScatterAnim()
    {
        Transform animTransform = this.gameObject.transform.Find("ScatterAnim");
        GameObject anim = animTransform != null ? animTransform.gameObject : null;
        if (anim != null)
        {
            Destroy(anim);
        }
    }

    IEnumerator DestroyAnim(GameObject go)
    {
        yield return new WaitForSeconds(0.8f);
        Destroy(go);
    }

    /// <summary>
    /// Switches between the spinning and still sprite names of the current symbol without reloading
    /// the atlas.
    /// </summary>
    public void SetState(int state)
    {
        mState = state;
        switch (state)
        {
            case 1:
                transform.Find("Symbol").GetComponent<UISprite>().spriteName = arrCardName[mSymbolId] + "_s";
                break;
            case 2:
                transform.Find("Symbol").GetComponent<UISprite>().spriteName = arrCardName[mSymbolId];
                break;
        }
    }
}
