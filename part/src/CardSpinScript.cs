/*
 * Shows a playing card on a UISprite: an id from 0 to 51 picks a name from arrCardName, and any
 * other id shows "card_back". The first call sets the image through AssetLoader with the
 * "CardsAtlas" atlas, and later calls only change the sprite name.
 */
using UnityEngine;

public class CardSpinScript : MonoBehaviour {

    public int mCardId = -1;
    public int mIndex = -1;
    /// <summary>
    /// Stays true until the first SetCardId call, so the atlas image is set once and afterwards
    /// only the sprite name changes.
    /// </summary>
    bool onFirst = true;

    /// <summary>
    /// Ordered rank by rank from the ace, with four suits per rank in the order s, c, h, d, so id /
    /// 4 gives the rank position and id % 4 the suit; for example, id 5 gives 5 / 4 = 1 and 5 % 4 =
    /// 1, which is "card_2_c".
    /// </summary>
    static string[] arrCardName = new string[] {
		"card_a_s",
		"card_a_c",
		"card_a_h",
		"card_a_d",
		"card_2_s",
		"card_2_c",
		"card_2_h",
		"card_2_d",
		"card_3_s",
		"card_3_c",
		"card_3_h",
		"card_3_d",
		"card_4_s",
		"card_4_c",
		"card_4_h",
		"card_4_d",
		"card_5_s",
		"card_5_c",
		"card_5_h",
		"card_5_d",
		"card_6_s",
		"card_6_c",
		"card_6_h",
		"card_6_d",
		"card_7_s",
		"card_7_c",
		"card_7_h",
		"card_7_d",
		"card_8_s",
		"card_8_c",
		"card_8_h",
		"card_8_d",
		"card_9_s",
		"card_9_c",
		"card_9_h",
		"card_9_d",
		"card_t_s",
		"card_t_c",
		"card_t_h",
		"card_t_d",
		"card_j_s",
		"card_j_c",
		"card_j_h",
		"card_j_d",
		"card_q_s",
		"card_q_c",
		"card_q_h",
		"card_q_d",
		"card_k_s",
		"card_k_c",
		"card_k_h",
		"card_k_d"
	};

    /// <summary>
    /// Also records the slot index. An id below 0 or above 51, such as the default -1, shows the
    /// card back.
    /// </summary>
    public void SetCardId(int aCardId, int index)
    {
        mIndex = index;
        mCardId = aCardId;
        if (mCardId >= 0 && mCardId <= 51)
        {
            string spName = arrCardName[mCardId];
            if (onFirst) {
                AssetLoader.GetInstance ().SetImage (gameObject, "CardsAtlas", spName);
                onFirst = false;
            } else {
                gameObject.GetComponent<UISprite> ().spriteName = spName;
            }
        }
        else
        {
            string spName = "card_back";
            if (onFirst) {
                AssetLoader.GetInstance ().SetImage (gameObject, "CardsAtlas", spName);
                onFirst = false;
            } else {
                gameObject.GetComponent<UISprite> ().spriteName = spName;
            }
        }
    }

    /// <summary>
    /// Leaves mIndex unchanged, so it stays -1 if no index was ever given.
    /// </summary>
    public void SetCardId(int aCardId)
    {
        mCardId = aCardId;
        if (mCardId >= 0 && mCardId <= 51)
        {
            string spName = arrCardName[mCardId];
            if (onFirst) {
                AssetLoader.GetInstance ().SetImage (gameObject, "CardsAtlas", spName);
                onFirst = false;
            } else {
                gameObject.GetComponent<UISprite> ().spriteName = spName;
            }
        }
        else
        {
            string spName = "card_back";
            if (onFirst) {
                AssetLoader.GetInstance ().SetImage (gameObject, "CardsAtlas", spName);
                onFirst = false;
            } else {
                gameObject.GetComponent<UISprite> ().spriteName = spName;
            }
        }
    }
}
