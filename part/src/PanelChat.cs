/*
 * Builds and runs a chat popup with three switchable groups: a message log, a fixed quick-phrase
 * list, and an emotion grid that also holds quick phrases chosen by game code and game state.
 * Start lays out the emotion grid and quick list from prefabs loaded with Resources.Load, and
 * AddLogChat appends rows to the log and springs its scroll view to the newest entry. Each send
 * path first hands the text or emotion id to the optional callback, then passes it to
 * SendChatMessage on the shared session, then closes the popup. SetChatType must run before Start,
 * because the game state it stores is read only once, while the emotion group is built.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelChat : PopupBase
{
    /// <summary>
    /// Values for SetChatType's type argument; any other value hides and shows nothing.
    /// </summary>
    public const int TYPE_TEXT = 1;
    public const int TYPE_EMOTION = 2;

    /// <summary>
    /// Receives the outgoing text or emotion sprite name just before it is sent to the session; it
    /// may stay null.
    /// </summary>
    public delegate void PanelChatDelegate(string msg);
    public PanelChatDelegate callback = null;

    /// <summary>
    /// Vertical spacing of rows in InitQuickChat; InitEmotionChat declares its own local of the
    /// same name, so changing this field does not move the emotion grid.
    /// </summary>
    private float CELL_HEIGHT = 68;
    /// <summary>
    /// Vertical spacing of each log row, used both to place rows and to decide when the log
    /// overflows its view.
    /// </summary>
    private float CELL_LOG_HEIGHT = 75;
    public GameObject goScrollQuickChat;
    public GameObject goScrollLogChat;
    public GameObject goScrollEmotionChat;

    public GameObject goFocusChatLog;
    public GameObject goFocusChatQuick;
    public GameObject goFocusChatEmotion;

    public GameObject goGroupChatLog;
    public GameObject goGroupChatQuick;
    public GameObject goGroupChatEmotion;
    
    /// <summary>
    /// Every entry already laid out in the log; its count decides how far down the next batch
    /// starts.
    /// </summary>
    List<ChatInfo> mLstLogChat = new List<ChatInfo>();

    private static float mLastUseDefaultChat = 0;

    /// <summary>
    /// Panel offset captured when the log tab opens, added to the spring target in AddLogChat; it
    /// stays at zero if the log tab button was never pressed.
    /// </summary>
    private Vector3 startingScrollPosition = new Vector2(0, 0);


    public void Start()
    {
        InitEmotionChat();
        InitQuickChat();
    }

    /// <summary>
    /// Overwritten with the emotion list's count in InitEmotionChat, so the initial value is not
    /// used for layout.
    /// </summary>
    int TOTAL = 15;
    /// <summary>
    /// Each id serves as the sprite name in the atlas, the button's GameObject name, and the text
    /// sent over chat; AddLogChat treats any message equal to one of these ids as an emotion.
    /// </summary>
    List<string> mLstEmotion = new List<string>() {"em_1", "em_2", "em_3", "em_4", "em_5", "em_6", "em_7", "em_8", "em_9", "em_10", "em_11", "em_12", "em_13", "em_14" };
    /// <summary>
    /// Fallback quick phrases, used only when the current game code matches none of the codes
    /// checked in InitEmotionChat.
    /// </summary>
    List<string> mLstDefault = new List<string>() { "Này thì Xoắn", "Tất tay đi", "Zo đi cưng", "Cân hết", "Đen quá", "Theo Tôi", "X.Lỗi đời quá đen", "Đen thôi đỏ quên đi", "Nhục rồi", "Ông kia hên vãi", "Vãi cầu, sống sao?", "Cứu, cứu...", "Biết thế nghỉ", "Nghỉ tay này, đen vãi", "Nam mô, nam mô", "Giờ phải làm sao?", "Anh em bình tĩnh nào !", "Đỏ không được bỏ", "chơi tiếp đi, Xoắn", "Hên Vãi", "Cảm ơn nhé !", "Còn xanh và non lắm", "Phải biết chơi" };
    
    /// <summary>
    /// Per-game phrase lists come in groups of four, picked by game state 1, 2, 3 or 4 in
    /// InitEmotionChat's switch.
    /// </summary>
    List<string> mLstDefaultXocdiaBeforeStart = new List<string>()
    {
		"Chẵn đi Anh em",
		"Tất tay đi",
		"Lẻ đi anh em",
		"Chẵn đi Anh em",
		"Lẻ đi anh em",
		"Tất tay đi",
		"Đỏ không được bỏ",
		"Dám cân không ?",
		"Mạnh tay Chẵn",
		"Mạnh tay Lẻ",
		"Tứ tử  trình làng ! Kaka",
		"Pang Cái"
	};

    List<string> mLstDefaultXocdiaPlaying = new List<string>()
    {
		"Chẵn đi Anh em",
		"Tất tay đi",
		"Lẻ đi anh em",
		"Chẵn đi Anh em",
		"Lẻ đi anh em",
		"Tất tay đi",
		"Đỏ không được bỏ",
		"Dám cân không ?",
		"Mạnh tay Chẵn",
		"Mạnh tay Lẻ",
		"Tứ tử  trình làng ! Kaka",
		"Pang Cái"
	};

    List<string> mLstDefaultXocdiaEndWin = new List<string>()
    {
       "Này thì Xoắn",
		"Tất tay đi",
		"Zo đi cưng",
		"Cân hết",
		"Đen quá",
		"Theo Tôi",
		"X.Lỗi đời quá đen",
		"Đen thôi đỏ quên đi",
		"Nhục rồi",
		"Ông kia hên vãi",
		"Vãi cầu, sống sao?",
		"Cứu, cứu...",
		"Biết thế nghỉ",
		"Nghỉ tay này, đen vãi",
		"Nam mô, nam mô",
		"Giờ phải làm sao?",
		"Anh em bình tĩnh nào !",
		"Đỏ không được bỏ",
		"chơi tiếp đi, Xoắn",
		"Hên Vãi",
		"Cảm ơn nhé !",
		"Còn xanh và non lắm",
		"Phải biết chơi"
    };

    List<string> mLstDefaultXocdiaEndLoose = new List<string>()
    {
		"X.Lỗi đời quá đen",
		"Đen thôi đỏ quên đi",
		"Nốt tay CHẴN",
		"Nốt Tay Lẻ",
		"Chẵn hay lẻ A.e",
		"Nhục rồi",
		"Ông kia hên vãi",
		"Vãi cầu, sống sao?",
		"Cứu, cứu…",
		"Biết thế nghỉ",
		"Nghỉ tay này, đen vãi",
		"Nam mô, nam mô",
		"Giờ phải làm sao?"
	};

    // BlackJack
    List<string> mLstDefaultBlackjackBeforeStart = new List<string>(){
        "Xin chào !",
        "Black Jack nào !",
        "Phải biết chơi",
        "Trả lại tiền cho tôi",
        "Ván này tất tay",
        "Mạnh tay vào Ông ơi",
        "Đỏ không được bỏ"
    };

    List<string> mLstDefaultBlackjackPlaying = new List<string>(){
        "Đừng rút thêm",
        "Rút thêm đi",
        "Quắc nào !",
        "Hên vãi",
        "Đỏ thế ai chơi",
        "Vãi bài",
        "Đỏ không được bỏ",
        "Ván này tất tay",
        "Black Jack nào !",
        "Mạnh tay vào Ông ơi",
        "Mạnh như rồng",
        "Phải biết chơi"
    };

    List<string> mLstDefaultBlackjackEndWin = new List<string>(){
        "Mạnh như rồng",
        "Black Jack nào !",
        "Hên vãi",
        "Pang Cái",
        "Đỏ không được bỏ",
        "Phải biết chơi",
        "Theo tôi đi"
    };

    List<string> mLstDefaultBlackjackEndLoose = new List<string>(){
        "Lại xịt",
        "Đen thôi đỏ quên đi",
        "Làm lại từ đầu",
        "Giờ phải làm sao?",
        "Trả lại tiền cho tôi",
        "Pang nó"
    };

    List<string> mLstDefaultRouletteBeforeStart = new List<string>(){
        "Chẵn hay lẻ A/e",
        "Chọn 1ST",
        "Chọn 2nd",
        "Chọn 3rd",
        "Làm lại từ đầu",
        "Trả lại tiền cho tôi",
        "Không biết đánh gì?",
        "Theo tôi đi A/e",
        "Chơi tiếp đi, Xoắn"
    };

    List<string> mLstDefaultRoulettePlaying = new List<string>(){
        "Mạnh tay vào Ông ơi",
        "Phải biết chơi",
        "Hên vãi",
        "Đỏ không được bỏ",
        "Lẻ đi",
        "Chẵn đi"
    };

    List<string> mLstDefaultRouletteEndWin = new List<string>(){
        "Hên vãi",
        "Mạnh như rồng",
        "Theo tôi đi",
        "Phải biết chơi"
    };

    List<string> mLstDefaultRouletteEndLoose = new List<string>(){
        "Lại xịt",
        "Đen thôi đỏ quên đi",
        "Làm lại từ đầu",
        "Giờ phải làm sao?",
        "Trả lại tiền cho tôi",
        "Pang nó"

    };

    List<string> mLstDefaultPhomBeforeStart = new List<string>(){
        "Sẵn sàng đê",
        "Đánh rắn nhé",
        "Pang nó",
        "Mình xin",
        "Nó đỏ thôi rồi",
        "Không cạ nào ?..",
        "Phải Ngoan"
    };
    List<string> mLstDefaultPhomPlaying = new List<string>(){
        "Bài đen vãi",
        "Dek biết đánh còn gì ?",
        "Đánh rắn vãi",
        "Ông kia đỏ vãi !",
        "Ăn vào mắt !",
        "Đánh đi",
        "Chết nè",
        "Lỗi tại tôi !",
        "Ù Rồi nè",
        "Ăn đi",
        "Mình xin",
        "Xin cây chốt",
        "Xin một cây"
    };
    List<string> mLstDefaultPhomEndWin = new List<string>(){
        "Bắt móm … Ngon",
        "Kém vãi",
        "Phải biết chơi",
        "HiHi… Nhất thông"
    };

    List<string> mLstDefaultPhomEndLoose = new List<string>(){
        "Ông kia đỏ vãi !",
        "Dek có bài",
        "Trả lại tiền cho tôi",
        "Thả ván đê",
        "Phá bạc"
    };

    List<string> mLstDefaultTLBeforeStart = new List<string>(){
        "Sẵn Sàng đê",
        "Chơi đẹp nhé",
        "Chờ tí",
        "Còn ai nữa không?",
        "Pang Nó",
        "Tôi sẽ thắng"
    };
    List<string> mLstDefaultTLPlaying = new List<string>(){
        "Đánh hay",
        "Sợ chưa",
        "Mạnh như rồng",
        "Cận thận Thối 2",
        "Bài có Hàng",
        "Chờ tí",
        "Vãi bài",
        "Đỏ vậy",
        "Bắt nó !",
        "Nhanh đi"
    };
    List<string> mLstDefaultTLEndWin = new List<string>(){
        "Phải biết chơi",
        "Mình xin",
        "Cả làng ra tiền"
    };

    List<string> mLstDefaultTLEndLoose = new List<string>(){
        "Đánh hay vãi",
        "Trả lại tiền tôi",
        "Tha tôi ván",
        "Đánh kém vãi",
        "Dek biết chơi à.",
        "Phá bạc"
    };

    /// <summary>
    /// Game state passed to SetChatType; 0 or any value outside 1–4 leaves a recognised game with
    /// no quick phrases.
    /// </summary>
    private int mGameState = 0;

    /// <summary>
    /// Stores the state for InitEmotionChat and shows only the log or only the emotion group; it
    /// leaves the tab focus markers unchanged.
    /// </summary>
    public void SetChatType(int type, int state)
    {
        mGameState = state;
        if (type == TYPE_TEXT)
        {
            goGroupChatQuick.SetActive(false);
            goGroupChatLog.SetActive(true);
            goGroupChatEmotion.SetActive(false);
        }
        else if (type == TYPE_EMOTION)
        {
            goGroupChatQuick.SetActive(false);
            goGroupChatLog.SetActive(false);
            goGroupChatEmotion.SetActive(true);
        }
    }
    /// <summary>
    /// Lays out a batch of messages below those already shown, then records them and scrolls to the
    /// end. An empty batch adds no rows but may still trigger the scroll.
    /// </summary>
    public void AddLogChat(List<ChatInfo> lstLogChat)
    {
        UIPanel panel = goScrollLogChat.GetComponent<UIPanel>();
        float totalViewHeight = panel.GetViewSize().y;

        // The first new row starts below all existing rows. For example, with a view height of 400
        // and 2 rows already present: 200 − 37.5 − 150 = 12.5.
        float startY = totalViewHeight / 2 - CELL_LOG_HEIGHT / 2 - mLstLogChat.Count * CELL_LOG_HEIGHT;

        float currY = startY;
        float currX = 0;
        foreach (ChatInfo item in lstLogChat)
        {
            // Messages equal to an emotion id get the emotion cell; all others get a text cell
            // showing "sender:" and the message.
            if (mLstEmotion.Contains(item.message))
            {
                Object originalObj = (Object)Resources.Load("CellChatEmotionLog");
                GameObject goInstance = null;
                goInstance = NGUITools.AddChild(goScrollLogChat, (GameObject)originalObj);
                CellChatEmotionLog script = goInstance.GetComponent<CellChatEmotionLog>();
                goInstance.transform.localPosition = new Vector2(currX, currY);

                script.SetEmotion(item.sender, item.message);
            }
            else
            {
                Object originalObj = (Object)Resources.Load("CellChatLog");
                GameObject goInstance = null;
                ButtonBaseScript script = null;
                goInstance = NGUITools.AddChild(goScrollLogChat, (GameObject)originalObj);
                script = goInstance.GetComponent<ButtonBaseScript>();
                script.SetPostion(new Vector2(currX, currY));

                GameObject goTitle = (GameObject)goInstance.transform.Find("LabelTitle").gameObject;
                goTitle.GetComponent<UILabel>().text = item.message;

                GameObject goUserName = (GameObject)goInstance.transform.Find("LabelUsername").gameObject;
                goUserName.GetComponent<UILabel>().text = item.sender + ":";
            }

            // Rows stack downward in arrival order, 75 units apart.
            currY = currY - CELL_LOG_HEIGHT;


        }

        // Must follow the layout loop, because startY above is computed from the count before this
        // batch is added.
        mLstLogChat.AddRange(lstLogChat);

        // Focus to last item

        if (mLstLogChat.Count * CELL_LOG_HEIGHT > totalViewHeight)
        {
            Vector3 position;
            // For a single new row the target is pulled up a further half row. For example, with a
            // view height of 400 and 6 old rows, currY ends at −362.5, giving y = −200 + 362.5 −
            // 37.5 = 125.
            if (lstLogChat.Count > 1)
            {
                position = new Vector3(47, -totalViewHeight / 2 - currY, 0);
            }
            else
            {
                position = new Vector3(0, -totalViewHeight / 2 - currY - CELL_LOG_HEIGHT / 2, 0);
            }

            // Each link in the scroll view → panel → GameObject chain is checked, so a missing
            // component skips the scroll instead of throwing.
            if (goScrollLogChat != null
                                    && goScrollLogChat.GetComponent<UIScrollView>() != null
                                    && goScrollLogChat.GetComponent<UIScrollView>().panel != null
                                    && goScrollLogChat.GetComponent<UIScrollView>().panel.cachedGameObject != null)
            {
                // Springs the panel toward the captured start offset plus the computed target,
                // with strength 10.
                SpringPanel.Begin(goScrollLogChat.GetComponent<UIScrollView>().panel.cachedGameObject, startingScrollPosition + position, 10f);
            }
        }
    }

    /// <summary>
    /// Lays out the emotion buttons seven per row, then continues on the next row with quick-phrase
    /// buttons two per row, all under the emotion scroll object. The phrase list is chosen from the
    /// current game code and mGameState.
    /// </summary>
    public void InitEmotionChat()
    {
        // Khởi tạo danh sách emotion
        
        UIPanel panel = goScrollEmotionChat.GetComponent<UIPanel>();
        float totalViewHeight = panel.GetViewSize().y;

        // Biến config
        float CELL_HEIGHT = 70;
        float CELL_WIDTH = 70;
        TOTAL = mLstEmotion.Count;
        int numberItemPerLine = 7;

        // Columns run from −215 in steps of 70, so a full row of seven ends at −215 + 6 × 70 =
        // 205.
        float START_Y = totalViewHeight / 2 - CELL_HEIGHT / 2;
        float START_X = -215;

        for (int i = 0; i < TOTAL; i++)
        {
            Object originalObj = (Object)Resources.Load("ChatEmotion");
            GameObject goInstance = null;
            ButtonBaseScript script = null;
            goInstance = NGUITools.AddChild(goScrollEmotionChat, (GameObject)originalObj);

            // The sprite name is set on the button and used as its GameObject name;
            // ButtonDefaultEmotionClick sends the name and ButtonEmtionChatClick sends the sprite.
            AssetLoader.GetInstance().SetImage(goInstance, "EmotionAtlas", mLstEmotion[i]);
            goInstance.name = mLstEmotion[i];
            goInstance.GetComponent<UISprite>().spriteName = mLstEmotion[i];
            script = goInstance.GetComponent<ButtonBaseScript>();
            script.callback = new ButtonBaseCallback(ButtonDefaultEmotionClick);
            script.SetPostion(new Vector2(START_X, START_Y));

            // Wraps after every seventh item. With 14 emotions, the last item (i = 13) wraps, so
            // START_Y already points one row below the grid when the quick phrases begin.
            if ((i + 1) % numberItemPerLine == 0)
            {
                START_Y = START_Y - CELL_HEIGHT;
                START_X = -215;
            }
            else
            {
                START_X = START_X + CELL_WIDTH;
            }
        }


        // Khoi tao qickChat theo game
        // Config
        int CELL_HEIGHT_QUICK = 70;
        int CELL_WIDTH_QUICK = 250;
        int NUMBER_ITEM_PER_LINE = 2;
        // Two columns, at −125 and 125; START_Y carries on from the emotion grid.
        START_X = -125;


        // Stays empty when a recognised game code meets a state outside 1–4, and then no quick
        // buttons are added.
        List<string> mLstQuickChatString = new List<string>();

        // Codes are compared with case-sensitive Equals; the first match wins.
        if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("xocdia"))
        {
            switch (mGameState)
            {
                case 1:
                    mLstQuickChatString = mLstDefaultXocdiaBeforeStart;
                    break;
                case 2:
                    mLstQuickChatString = mLstDefaultXocdiaPlaying;
                    break;
                case 3:
                    mLstQuickChatString = mLstDefaultXocdiaEndWin;
                    break;
                case 4:
                    mLstQuickChatString = mLstDefaultXocdiaEndLoose;
                    break;
                default:
                    break;
            }
        }
        else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("blackjack"))
        {
            switch (mGameState)
            {
                case 1:
                    mLstQuickChatString = mLstDefaultBlackjackBeforeStart;
                    break;
                case 2:
                    mLstQuickChatString = mLstDefaultBlackjackPlaying;
                    break;
                case 3:
                    mLstQuickChatString = mLstDefaultBlackjackEndWin;
                    break;
                case 4:
                    mLstQuickChatString = mLstDefaultBlackjackEndLoose;
                    break;
                default:
                    break;
            }
        }
        else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("roulette"))
        {
            switch (mGameState)
            {
                case 1:
                    mLstQuickChatString = mLstDefaultRouletteBeforeStart;
                    break;
                case 2:
                    mLstQuickChatString = mLstDefaultRoulettePlaying;
                    break;
                case 3:
                    mLstQuickChatString = mLstDefaultRouletteEndWin;
                    break;
                case 4:
                    mLstQuickChatString = mLstDefaultRouletteEndLoose;
                    break;
                default:
                    break;
            }
        }
        else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("phom"))
        {
            switch (mGameState)
            {
                case 1:
                    mLstQuickChatString = mLstDefaultPhomBeforeStart;
                    break;
                case 2:
                    mLstQuickChatString = mLstDefaultPhomPlaying;
                    break;
                case 3:
                    mLstQuickChatString = mLstDefaultPhomEndWin;
                    break;
                case 4:
                    mLstQuickChatString = mLstDefaultPhomEndLoose;
                    break;
                default:
                    break;
            }
        }
        else if (RallatorContext.GetInstance().mInfo.currentGameCode.Equals("tienlenmn") || RallatorContext.GetInstance().mInfo.currentGameCode.Equals("tienlenmndc") || RallatorContext.GetInstance().mInfo.currentGameCode.Equals("sam"))
        {
            switch (mGameState)
            {
                case 1:
                    mLstQuickChatString = mLstDefaultTLBeforeStart;
                    break;
                case 2:
                    mLstQuickChatString = mLstDefaultTLPlaying;
                    break;
                case 3:
                    mLstQuickChatString = mLstDefaultTLEndWin;
                    break;
                case 4:
                    mLstQuickChatString = mLstDefaultTLEndLoose;
                    break;
                default:
                    break;
            }
        }
        else
        {
            mLstQuickChatString = mLstDefault;
        }

        // Add
        for (int i = 0; i < mLstQuickChatString.Count; i++)
        {
            Object originalObj = (Object)Resources.Load("CellChatQuick");
            GameObject goInstance = null;
            ButtonBaseScript script = null;
            // Parented to the emotion scroll, not the quick scroll, so these phrases appear inside
            // the emotion group.
            goInstance = NGUITools.AddChild(goScrollEmotionChat, (GameObject)originalObj);
            script = goInstance.GetComponent<ButtonBaseScript>();
            script.callback = new ButtonBaseCallback(ButtonDefaultChatClick);
            script.SetPostion(new Vector2(START_X, START_Y));

            GameObject goTitle = (GameObject)goInstance.transform.Find("LabelTitle").gameObject;
            goTitle.GetComponent<UILabel>().text = mLstQuickChatString[i];

            // A new row starts after every second phrase; with an odd count, the last row holds
            // one button.
            if ((i + 1) % NUMBER_ITEM_PER_LINE == 0)
            {
                START_Y = START_Y - CELL_HEIGHT_QUICK;
                START_X = -125;
            }
            else
            {
                START_X = START_X + CELL_WIDTH_QUICK;
            }
        }

    }

    /// <summary>
    /// Sends the button's GameObject name, which InitEmotionChat set to the emotion id.
    /// </summary>
    public void ButtonDefaultEmotionClick(GameObject goBtn)
    {
        string spriteName = goBtn.name;

        if (callback != null)
        {
            callback(spriteName);
        }

        RallatorContext.GetInstance().session.SendChatMessage(spriteName);

        // Closing follows the send, so the popup closes even when no callback is set.
        ClosePopup();
    }

    /// <summary>
    /// Lays out six fixed phrases in one column in the quick group, each 68 units below the last,
    /// starting half a row below the top of the view.
    /// </summary>
    public void InitQuickChat()
    {
        // 1 Add nội dung vào
        List<string> lstData = new List<string>();
        lstData.Add("Chào mọi người!");
        lstData.Add("Kết bạn chơi cùng nhé!");
        lstData.Add("Tưởng thế nào!");
        lstData.Add("Nhanh đi đợi dài cả cổ!");
        lstData.Add("Được đấy!");
        lstData.Add("Cược to lên,sao phải xoắn!");

        UIPanel panel = goScrollQuickChat.GetComponent<UIPanel>();
        float totalViewHeight = panel.GetViewSize().y;

        float startY = totalViewHeight / 2 - CELL_HEIGHT / 2;

        float currY = startY;
        float currX = 0;
        foreach (string strItem in lstData)
        {
            Object originalObj = (Object)Resources.Load("CellChatQuick");
            GameObject goInstance = null;
            ButtonBaseScript script = null;
            goInstance = NGUITools.AddChild(goScrollQuickChat, (GameObject)originalObj);
            script = goInstance.GetComponent<ButtonBaseScript>();
            script.callback = new ButtonBaseCallback(ButtonDefaultChatClick);
            script.SetPostion(new Vector2(currX, currY));

            GameObject goTitle = (GameObject)goInstance.transform.Find("LabelTitle").gameObject;
            goTitle.GetComponent<UILabel>().text = strItem;

            currY = currY - CELL_HEIGHT;
        }
    }

    /// <summary>
    /// Reads the text back from the clicked cell's LabelTitle child, so any cell built from the
    /// CellChatQuick prefab can use this handler.
    /// </summary>
    public void ButtonDefaultChatClick(GameObject goBtn)
    {
        string strLabel = goBtn.transform.Find("LabelTitle").GetComponent<UILabel>().text;

        if (callback != null)
        {
            callback(strLabel);
        }

        RallatorContext.GetInstance().session.SendChatMessage(strLabel);

        ClosePopup();
    }

    /// <summary>
    /// Sends the button's sprite name rather than its GameObject name; for grid buttons the two are
    /// set to the same id.
    /// </summary>
    public void ButtonEmtionChatClick(GameObject goBtn)
    {
        string spriteName = goBtn.GetComponent<UISprite>().spriteName;

        if (callback != null)
        {
            callback(spriteName);
        }
        RallatorContext.GetInstance().session.SendChatMessage(spriteName);

        ClosePopup();
    }

    /// <summary>
    /// Dismisses the popup without sending anything.
    /// </summary>
    public void BackgroundClick()
    {
        Debug.Log("Background click");
        ClosePopup();
    }

    public void ButtonSendClick()
    {
        // Finds the input label by hierarchy path across the scene instead of through an assigned
        // field.
        GameObject goTextChat = GameObject.Find("TextChat/Label");
        UILabel text = goTextChat.GetComponent<UILabel>();
        string msg = text.text;
        // Empty input is not sent, but the popup still closes.
        if (msg != string.Empty)
        {
            if (callback != null)
            {
                callback(msg);
            }

            RallatorContext.GetInstance().session.SendChatMessage(msg);
        }

        ClosePopup();
    }

    /// <summary>
    /// Each tab button shows only its own group and hides the focus marker of the selected tab
    /// while showing the other two markers.
    /// </summary>
    public void ButtonChatQuickClick()
    {
        goFocusChatQuick.SetActive(false);
        goFocusChatLog.SetActive(true);
        goFocusChatEmotion.SetActive(true);

        goGroupChatQuick.SetActive(true);
        goGroupChatLog.SetActive(false);
        goGroupChatEmotion.SetActive(false);
    }

    public void ButtonChatLogClick()
    {
        goFocusChatQuick.SetActive(true);
        goFocusChatLog.SetActive(false);
        goFocusChatEmotion.SetActive(true);

        goGroupChatQuick.SetActive(false);
        goGroupChatLog.SetActive(true);
        goGroupChatEmotion.SetActive(false);

        // Captures the log panel's current offset so that later AddLogChat scroll targets are
        // measured from it.
        startingScrollPosition = goScrollLogChat.GetComponent<UIScrollView>().panel.cachedTransform.localPosition;
    }

    public void ButtonChatEmotionClick()
    {
        goFocusChatQuick.SetActive(true);
        goFocusChatLog.SetActive(true);
        goFocusChatEmotion.SetActive(false);

        goGroupChatQuick.SetActive(false);
        goGroupChatLog.SetActive(false);
        goGroupChatEmotion.SetActive(true);
    }

    public GameObject goLabelChat = null;
    /// <summary>
    /// Sends the text of the assigned label, skipping empty text and text equal to the fixed string
    /// checked below; the popup closes either way.
    /// </summary>
    public void ButtonChatClick()
    {
        string text = goLabelChat.GetComponent<UILabel>().text;

        if (text != string.Empty && !text.Equals("Nhập nội dung"))
        {
            if (callback != null)
            {
                callback(text);
            }
            RallatorContext.GetInstance().session.SendChatMessage(text);
        }

        ClosePopup();
    }
}

/// <summary>
/// One log entry; AddLogChat shows the sender name and either the message text or, if the message
/// equals an emotion id, that emotion.
/// </summary>
public class ChatInfo
{
    public string sender = string.Empty;
    public string message = string.Empty;

    public ChatInfo(string sender, string mess)
    {
        this.sender = sender;
        message = mess;
    }
}
