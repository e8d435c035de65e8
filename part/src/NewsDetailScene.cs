/*
 * Shows the title and content of the news item stored in StaticData.selectedNews by NewsScene. If
 * none is set, the labels keep their scene text. Back returns to "SceneNews".
 */
using rallator.proto;
using UnityEngine;

public class NewsDetailScene : BaseScene
{

    public NewsDetailScene()
    {
    }

    public override void Start()
    {
        base.Start();
        NewsInfo selectedNews = StaticData.selectedNews;
        if (selectedNews != null)
        {
            GameObject goTitle = GameObject.Find("LabelTitle");
            goTitle.GetComponent<UILabel>().text = selectedNews.title;

            GameObject goContent = GameObject.Find("LabelContent");
            goContent.GetComponent<UILabel>().text = selectedNews.content;
        }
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
        Application.LoadLevel("SceneNews");
    }

    #endregion
}
