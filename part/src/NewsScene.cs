/*
 * Lists news cells in the "goScrollEvent" scroll view and opens the detail scene for a tapped
 * cell. Start first adds the stored server messages and then requests notify content. Reply 3507
 * adds those items and calls SetData, which builds one cell per item. A tap stores the item in
 * StaticData for NewsDetailScene.
 */
using System;
using System.Collections.Generic;
using rallator.proto;
using UnityEngine;

public class NewsScene : BaseScene
{
    /// <summary>
    /// Vertical step between news cells in SetData.
    /// </summary>
    private const float H_CELL = 70;
    public GameObject goScrollEvent;
    UIScrollView uiScrollEventView;
    private List<NewsInfo> mListNews = new List<NewsInfo>();
    private List<GameObject> mLstGoNews = new List<GameObject>();
    public NewsScene()
    {
    }

    public override void Start()
    {
        base.Start();

        uiScrollEventView = goScrollEvent.GetComponent<UIScrollView>();

        // Server messages filled in by LoginScene event 139 are added first, with flags (true,
        // false). Items from reply 3507 are added after them with (false, true).
        foreach(ServerMessage send in RallatorContext.GetInstance().lstServerMsg)
        {
            NewsInfo info = new NewsInfo(send.title, send.content, true, false);
            mListNews.Add(info);
        }
        RallatorContext.GetInstance().session.GetNotifyContent();
    }

    #region InternalControl
    public override void OnKeyBack()
    {
        ButtonBackClick();
    }

    #endregion

    #region Button Click

    public void ButtonBackClick()
    {
        Application.LoadLevel("SceneGames");
    }

    #endregion

    #region Network

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        switch (kEvent.eventId)
        {
            case 3507:
            {
                //da co content
                CommonVectorValue commonVect = (CommonVectorValue)kEvent.dataObject;
                // Strings come in title/content pairs. An odd trailing string is ignored.
                for (int i = 0; i < commonVect.lstStringValue.Count / 2; i++)
                {
                    Debug.Log("title = " + commonVect.lstStringValue[i * 2]);
                    Debug.Log("conent = " + commonVect.lstStringValue[i * 2 + 1]);
                    NewsInfo info = new NewsInfo(commonVect.lstStringValue[i * 2], commonVect.lstStringValue[i * 2 + 1], false, true);
                    mListNews.Add(info);
                }
                SetData();
                break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Creates a CellNews prefab for every item currently in mListNews. Cells run down from y = 143
    /// by H_CELL: 143, 73, 3, and so on. Each cell's index is the number of cells created so far,
    /// so indices keep rising across calls.
    /// </summary>
    protected void SetData()
    {
        UIPanel pn = goScrollEvent.GetComponent<UIPanel>();
        float h = pn.GetViewSize().y;
        float cellGap = 39;
        float x = 170;
        float yStart = 143;
        float xPos = 0 ;
        foreach (NewsInfo news in mListNews)
        {
            UnityEngine.Object prefab = Resources.Load("CellNews", typeof(UnityEngine.Object));
            GameObject goRank = null;
            goRank = NGUITools.AddChild(goScrollEvent, (GameObject)prefab);
            CellNews cmpnRank = goRank.GetComponent<CellNews>();
            int index = mLstGoNews.Count;
            cmpnRank.SetUserGameInfo(news, index);
            cmpnRank.SetPosition(new Vector2(xPos, yStart));
            ButtonBaseScript btBase = goRank.GetComponent<ButtonBaseScript>();
            btBase.callback = new ButtonBaseCallback(TableCellPlayerVipClick);
            yStart -= H_CELL;
            mLstGoNews.Add(goRank);
        }
    }

    /// <summary>
    /// Marks the cell read before storing its news in StaticData.selectedNews. NewsDetailScene
    /// reads that field on Start.
    /// </summary>
    public void TableCellPlayerVipClick(GameObject go)
    {
        CellNews cell = go.GetComponent<CellNews>();
        cell.Read();
        NewsInfo news = cell.news;
        StaticData.selectedNews = news;
        Application.LoadLevel("SceneNewsDetail");
    }
}
