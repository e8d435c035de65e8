/*
 * Starts the app. It shows a loading box, stores the device id, loads the default server and fills
 * the support phone and version labels. Once the session connects it requests the init config, and
 * the INIT_CONFIG reply stores the SMS recover-password syntax before loading SceneLogin. Update
 * watches countConnect and reacts once when it reaches 4. Back, like the connection-error
 * callback, quits the app.
 */
using System;
using System.Collections;
using UnityEngine;
using System.IO;
using rallator.proto;

public class SplashScene : BaseScene
{
    private float mTimeLoadConfig;
    private bool loadedConfig;
    /// <summary>
    /// Set the first time countConnect reaches 4, so that block runs at most once.
    /// </summary>
    private bool mShowConnectionError;

    public override void Start()
    {
        base.Start();
        ShowLoadingBox();
        RallatorContext.GetInstance().mInfo.deviceId = RallatorUtil.GetDeviceId();
        Debug.Log("---------- LOAD CONFIG ---------");
        mTimeLoadConfig = 0;

        ServerManager.GetInstance().LoadDefaultServer();

        UILabel lbPhones = GameObject.Find("AnchorTopLeft/LabelPhones").GetComponent<UILabel>();
        string supportPhone = CommonPreference.GetInstance().GetSupportPhones();
        if (supportPhone == string.Empty)
        {
            supportPhone = string.Empty;
        }
        lbPhones.text = supportPhone;

        UILabel version = GameObject.Find("AnchorTopLeft/LabelVersion").GetComponent<UILabel>();
        version.text = "Phiên bản 1.4.3";

        mShouldShowLoadingWhenReconnect = false;
    }

    /// <summary>
    /// Reads the CP code from the first line of cp_info.txt in streaming assets. An empty or blank
    /// first line keeps the existing RallatorConstants.CP_CODE.
    /// </summary>
    public IEnumerator LoadCpInfo()
    {
        yield return null;
        string fileCpInfo = Path.Combine(Application.streamingAssetsPath, "cp_info.txt");
        Debug.Log("---- file cp info:" + fileCpInfo);

        string cpInfo = string.Empty;

        Debug.Log("------------ Content file cp info:" + cpInfo);
        if (cpInfo == null)
        {
            cpInfo = string.Empty;
        }

        string seperator = "\r\n";
        string[] arrInfo = cpInfo.Split(new string[] { seperator }, StringSplitOptions.None);
        if (arrInfo != null && arrInfo.Length > 0)
        {
            string readedCP = arrInfo[0];
            if(!readedCP.Trim().Equals(string.Empty))
            {
                RallatorConstants.CP_CODE = readedCP;
                Debug.Log("------ CP read from config: " + readedCP);
            }
        }
    }

    public override void OnKeyBack()
    {
        Application.Quit();
    }

    public override void OnConnectSuccess()
    {
        print("Connect success splash");
        // Asks for the init config as soon as the connection succeeds.
        RallatorContext.GetInstance().session.RequestInitConfig();
    }

    public override void OnDispatch(KEvent kEvent)
    {
        base.OnDispatch(kEvent);
        print("----- On Dispatch Splash");
        switch (kEvent.eventId)
        {
            case (int)KEventID.INIT_CONFIG:
                {
                    rallator.proto.InitInfoResponse info = (rallator.proto.InitInfoResponse)kEvent.dataObject;
                    // Stored in the RallatorContext singleton, which lives on after the scene load
                    // on the next line.
                    RallatorContext.GetInstance().mSyntaxRecoverPwd = info.smsRecoverPwd;
                    Application.LoadLevel("SceneLogin");

                    break;
                }
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        // The flag keeps this block from repeating while countConnect stays at 4.
        if (countConnect == 4 && !mShowConnectionError)
        {
            ConfirmBoxCallback confirmCallback = new ConfirmBoxCallback(this.ConfirmErrorConnectionCallback);

            mShowConnectionError = true;
        }

        base.Update();
    }

    public void ConfirmErrorConnectionCallback(int boxId, bool yesClick)
    {
        // Quits whichever button was pressed; boxId and yesClick are ignored.
        Application.Quit();
    }

}
