/*
 * Displays one player's entry in the slot-machine top-player list: rank, name, formatted points
 * and avatar, on a background sprite chosen by the current game code. SetPlayerInfo fills the
 * entry the first time, and UpdatePlayerInfo refreshes it but reloads the avatar only when the
 * image string differs from the one kept in lastImage. Move drives the attached TweenPosition and
 * stores the destination in nextTo, which TranslateDone applies after rewinding the tween.
 * SetPlayerGetSpecial spawns a temporary win effect as a child, and the onEffect flag keeps a
 * second effect from starting while one is running.
 */
using UnityEngine;
using System.Collections;

public class AvatarSlotTop : MonoBehaviour {
    /// <summary>
    /// Win type codes accepted by SetPlayerGetSpecial; any other value maps to no effect prefab.
    /// </summary>
    public const int WIN_BONUS = 1;
    public const int WIN_SCATTER = 2;
    public const int WIN_BIG = 3;
    public const int WIN_BOOM = 4;

    /// <summary>
    /// Destination of the last Move call, kept so TranslateDone can place the transform there after
    /// the tween is rewound.
    /// </summary>
    Vector2 nextTo;
    public SlotMachineTopPlayer player;
    public int index;

    public GameObject goLabelRank;
    public GameObject goLabelName;
    public GameObject goLabelPoint;

    public GameObject goDefaultAvatar;
    public GameObject goTextureAvatar;
    public GameObject goBoxRank;
    public GameObject goAvatarBorder;

    /// <summary>
    /// The effect currently shown; AddEffect destroys it after its delay, and UpdatePlayerInfo
    /// destroys it when the avatar changes.
    /// </summary>
    GameObject goEffect;
    /// <summary>
    /// Set when an effect coroutine starts and cleared when it ends; while set, further
    /// SetPlayerGetSpecial calls do nothing.
    /// </summary>
    bool onEffect = false;
    /// <summary>
    /// Avatar image of the shown player, compared in UpdatePlayerInfo to decide whether the avatar
    /// must be reloaded.
    /// </summary>
    string lastImage = "-1";

    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        // The puzzle variant uses a different atlas sprite for the entry background; the border
        // and rank box sprites below are the same for every game code.
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")) {
            AssetLoader.GetInstance().SetImage(gameObject, "CandyCommonAtlas", "avatarsize");
        }
        else {
            AssetLoader.GetInstance().SetImage(gameObject, "SlotMachineGambAtlas", "RankBG");
        }

        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("SpriteAvatarBorder").gameObject, "SlotMachineCommonAtlas", "AvatarKhung");
        AssetLoader.GetInstance().SetImage(gameObject.transform.Find("BoxRank").gameObject, "SlotMachineGambAtlas", "RankNumber");

    }
    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Maps the win type to an effect prefab path; unknown types leave prefab empty, so no effect
    /// starts.
    /// </summary>
    public void SetPlayerGetSpecial(int type) {
        string prefab = string.Empty;
        switch (type) {
            case WIN_BIG:
                prefab = "SlotMachine/EffectBigWin";
                break;
            case WIN_BONUS:
                prefab = "SlotMachine/EffectBonus";
                break;
            case WIN_BOOM:
                prefab = "SlotMachine/EffectJackpot";
                break;
            case WIN_SCATTER:
                prefab = "SlotMachine/EffectScatter";
                break;
        }
        if (!prefab.Equals(string.Empty) && !onEffect) {
            onEffect = true;
            StartCoroutine(AddEffect(prefab));
        }
    }

    IEnumerator AddEffect(string e) {
        // When the entry belongs to the local player, matched by screen name, the effect waits
        // four seconds before it is added.
        if (player.screename.Equals(RallatorContext.GetInstance().mInfo.screenname)) {
            yield return new WaitForSeconds(4);
        }
        Object prefab = Resources.Load(e, typeof(Object));
        // The effect becomes a child of this entry, and its local offset depends on whether the
        // puzzle variant is active.
        goEffect = NGUITools.AddChild(gameObject, (GameObject)prefab);
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")) {
            goEffect.transform.localPosition = new Vector2(-48, -5);
        }
        else {
            goEffect.transform.localPosition = new Vector2(-65, -5);
        }
        goEffect.name = "EFFECT";


        // The effect lives three seconds; the null check covers an effect already destroyed by
        // UpdatePlayerInfo, and onEffect is cleared either way.
        yield return new WaitForSeconds(3);
        if (goEffect != null) {
            Destroy(goEffect);
        }
        onEffect = false;
    }

    /// <summary>
    /// Layers the entry's widgets at fixed offsets from the base depth: background +0, name +1,
    /// border +3, default avatar +4, avatar texture +5, rank box +6, rank label +7, points +8. For
    /// example, a base of 10 puts the texture at 15, above the placeholder at 14, so a loaded image
    /// covers it.
    /// </summary>
    public void SetDepth(int depth) {
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        sprite.depth = depth;

        UILabel labelname = goLabelName.GetComponent<UILabel>();
        labelname.depth = depth + 1;

        UILabel labelpoint = goLabelPoint.GetComponent<UILabel>();
        labelpoint.depth = depth + 8;

        UISprite avtborder = goAvatarBorder.GetComponent<UISprite>();
        avtborder.depth = depth + 3;

        UISprite defaultAvatar = goDefaultAvatar.GetComponent<UISprite>();
        defaultAvatar.depth = depth + 4;

        UITexture texture = goTextureAvatar.GetComponent<UITexture>();
        texture.depth = depth + 5;

        UISprite boxrank = goBoxRank.GetComponent<UISprite>();
        boxrank.depth = depth + 6;

        UILabel label_rank = goLabelRank.GetComponent<UILabel>();
        label_rank.depth = depth + 7;
    }

    public void SetPlayerInfo(SlotMachineTopPlayer p) {
        this.player = p;

        goLabelRank.GetComponent<UILabel>().text = p.stt + "";
        goLabelName.GetComponent<UILabel>().text = p.screename;
        goLabelPoint.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(p.point);
        // The local user's own row, matched by user id, gets an alternate background sprite,
        // except in the puzzle variant; nothing here switches it back.
        if (RallatorContext.GetInstance().mInfo.user != null && RallatorContext.GetInstance().mInfo.user.id == p.userid && !RallatorContext.GetInstance().mInfo.currentGameCode.Equals("slotmachinepuzzle")) {
            gameObject.GetComponent<UISprite>().spriteName = "RankBG2";
        }

        // Gender 1 and 2 each pick a placeholder sprite; any other value leaves the current sprite
        // as it is.
        int gender = (int)p.gender;
        if (gender == 1) {
            goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
        }
        else if (gender == 2) {
            goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
        }

        // Recording the image lets later UpdatePlayerInfo calls skip reloading an unchanged
        // avatar.
        lastImage = p.avatar;
        StartCoroutine(RallatorUtil.LoadImage(goTextureAvatar, lastImage));
    }

    public void UpdatePlayerInfo(SlotMachineTopPlayer p) {
        this.player = p;

        goLabelRank.GetComponent<UILabel>().text = p.stt + "";
        goLabelPoint.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(p.point);
        goLabelName.GetComponent<UILabel>().text = p.screename;
        string image = p.avatar;
        // Only when the image string changed: the old texture is cleared so the previous picture
        // does not show while the new one loads, and any running effect is removed.
        if (!lastImage.Equals(image)) {
            int gender = (int)p.gender;
            if (gender == 1) {
                goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_boy";
            }
            else if (gender == 2) {
                goDefaultAvatar.GetComponent<UISprite>().spriteName = "ava_girl";
            }
            goTextureAvatar.GetComponent<UITexture>().mainTexture = null;
            lastImage = image;
            StartCoroutine(RallatorUtil.LoadImage(goTextureAvatar, image));
            if (goEffect != null) {
                Destroy(goEffect);
            }
        }
    }
    /// <summary>
    /// Picks the tween duration from the travel distance: under 120 units takes 0.3 s, under 320
    /// takes 0.4 s, and anything farther takes 0.5 s. For example, moving from (0,0) to (0,-200)
    /// covers 200 units and takes 0.4 s.
    /// </summary>
    public void Move(Vector2 from, Vector2 to) {

        float distance = Vector2.Distance(from, to);
        float duration = 0.5f;
        if (distance < 120) {
            duration = 0.3f;
        }
        else if (distance < 320) {
            duration = 0.4f;
        }
        Move(from, to, duration);
    }

    public void Move(Vector2 from, Vector2 to, float duration) {
        TweenPosition tp = GetComponent<TweenPosition>();
        tp.from = from;
        tp.to = to;
        tp.duration = duration;
        nextTo = to;
        tp.PlayForward();
    }

    /// <summary>
    /// Rewinds the tween, then places the entry at nextTo so the rewind does not leave it at the
    /// start position.
    /// </summary>
    public void TranslateDone() {//animdone
        TweenPosition tp = GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        this.transform.localPosition = new Vector3(nextTo.x, nextTo.y, 0);
    }
}
