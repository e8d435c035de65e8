using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class PanelWebviewScript : PopupBase {
	private UILabel status;
	public string Url;
	public GameObject goLabelBalance;
	private WebViewObject webViewObject;

	public PanelWebviewScript() {

	}

	void OnEnable() {
		// Read from the shared context each time the popup is enabled, so the label shows the
		// current balance.
		goLabelBalance.GetComponent<UILabel>().text = RallatorUtil.FormatCurrency(RallatorContext.GetInstance().mInfo.balance);
		this.Init();
	}

	private void Init() {
		// Transform.Find returns null for a missing path, so a renamed child makes the .gameObject
		// access throw here.
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box").gameObject, "BgrHomeAtlas", "BgHome1500x1000");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonInbox").gameObject, "SlotMachineCommonAtlas", "bt_HopThu");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonRuler").gameObject, "SlotMachineCommonAtlas", "bt_LuatChoi");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonSetting").gameObject, "SlotMachineCommonAtlas", "bt_CaiDat");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopLeft/ButtonBack").gameObject, "SlotMachineCommonAtlas", "bt_BackSetting");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonRuler/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/AnchorTopRight/ButtonSetting/Sprite").gameObject, "SlotMachineCommonAtlas", "LinePhanCach");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header/ButtonBalance").gameObject, "SlotMachineCommonAtlas", "img_TienNguoiChoi");
		AssetLoader.GetInstance().SetImage(gameObject.transform.Find("Box/AnchorTop/Header").gameObject, "SlotMachineCommonAtlas", "img_TopMenuBG");
	}

	/// <summary>
	/// Must be started with StartCoroutine, because the Android branch yields while WWW reads the
	/// file.
	/// </summary>
	public IEnumerator SetUrl(string u)
	{
		Debug.Log("Webview = "+u);
		this.Url = u;

		webViewObject = (WebViewObject)this.gameObject.GetComponent<WebViewObject>();
		// The message and error handlers update status only when it is non-null; otherwise they
		// just log.
		webViewObject.Init(
				(msg) =>
				{
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
			if (status != null) {
				status.text = msg;
				status.GetComponent<Animation>().Play();
			}
		},false,"Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
              (msg) =>
				{
			Debug.Log(string.Format("CallOnError[{0}]", msg));
			if (status != null) {
				status.text = msg;
				status.GetComponent<Animation>().Play();
			}
		},
			(msg) =>
				{
			Debug.Log(string.Format("CallOnLoaded[{0}]", msg));
        }
        , true);


		// Top margin of one seventh of screen height, so on a 1400-pixel screen the page starts
		// 200 pixels down, below the header.
		webViewObject.SetMargins(0, Screen.height / 7, 0, 0);
		webViewObject.SetVisibility(true);

        // Covers both http and https; spaces are encoded as %20 before loading.
        if (Url.StartsWith("http"))
        {
		webViewObject.LoadURL(Url.Replace(" ", "%20"));
	}else
    {
			// For "help/page.html", copies "help/page.jpg" first, then "help/page.html", and loads
			// the html copy.
			string[] exts = new string[]{".jpg", ".html"};
			foreach (var ext in exts) {
				var url = Url.Replace(".html", ext);
				var src = System.IO.Path.Combine(Application.streamingAssetsPath, url);
				var dst = System.IO.Path.Combine(Application.persistentDataPath, url);
				byte[] result = null;
				// On Android the streaming assets path is a "://" URL inside the package, so it is
				// read through WWW; elsewhere it is read as a plain file.
				if (src.Contains("://")) {  // for Android
					var www = new WWW(src);
					yield return www;
					result = www.bytes;
				} else {
					result = System.IO.File.ReadAllBytes(src);
				}
				// The target folder is created first, because WriteAllBytes needs the directory to
				// exist.
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(dst));
				System.IO.File.WriteAllBytes(dst, result);
				// Only the html copy is loaded; break stops the loop once it is written.
				if (ext == ".html") {
					webViewObject.LoadURL("file://" + dst.Replace(" ", "%20"));
					break;
				}
			}
		}
		yield break;
	}

	void OnGUI() {
	}
}
