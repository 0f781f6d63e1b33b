/*
 * Drives the gift-code redemption panel of the welfare window, choosing between an in-game code
 * entry form and an embedded web page based on the H5_CDK_URL system parameter. Open goes through
 * the parent welfare window when that window is not open; otherwise it loads this panel's own UI.
 * InitializeComponent then fixes the mode once in _currentCDKMode, and OnUILoadFinish and Close
 * branch on that stored value. In game mode the button either passes the code to the game client
 * or posts an MD5-signed JSON request over HTTP, whose integer reply ActiveCodeCallBack turns into
 * a hint message. In web mode a UniWebView on the panel is loaded and shown, then hidden and shown
 * again as stage changes make the panel inactive or active.
 */
using System;
using System.Collections;
using Server.Tools;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

/// <summary>
/// Redemption mode produced by CurrentCDKMode; with NULL, InitializeComponent hides the code form
/// and sets up no web view, so the panel offers neither path.
/// </summary>
public enum CD_KEY_Mode
{
    NULL = 0,
    GAME = 1,
    H5 = 2
}

public class FuLiPartJiHuoMaLogic : TMUIBase
{
    private enum PingTaiId
    {
        Android = 20,
        IOS = 21,
        YueYuIOS = 22
    }



    /// <summary>
    /// Child object names looked up in the loaded panel by InitializeComponent and
    /// initComponentByGame.
    /// </summary>
    protected const string n_CDKeyParent = "OldCDKey";
    protected const string n_BtnGet = "BtnGet";
    protected const string n_Input = "Input";
    protected const string n_PCdes = "pcdes";

    private GameObject m_GameCDKeyParent;
    private CD_KEY_Mode _currentCDKMode;
    protected TMButton m_BtnGet;
    protected UIInput m_Input;
    private UILabel m_LabelPCDes;

    /// <summary>
    /// Reads H5_CDK_URL afresh on every access: empty gives GAME, text that parses as an integer
    /// (for example "0") gives NULL, and any other text gives H5. Because the result can change
    /// with configuration, InitializeComponent caches it in _currentCDKMode so that Close and
    /// OnUILoadFinish match the UI that was built.
    /// </summary>
    public static CD_KEY_Mode CurrentCDKMode
    {
        get
        {
            string CDKeyStr = H5_CDK_URL;
            if(string.IsNullOrEmpty(CDKeyStr))
            {
                return CD_KEY_Mode.GAME;    // 无H5兑换码配置，默认使用游戏自身兑换码
            }
            int result = 0;
            if(int.TryParse(CDKeyStr, out result))
            {
                return CD_KEY_Mode.NULL;
            }
            else
            {
                if(!CDKeyStr.StartsWith("http://") && !CDKeyStr.StartsWith("https://"))
                {
                    CDKeyStr = "http://" + CDKeyStr;
                }
                return CD_KEY_Mode.H5;      // 使用H5兑换礼包方式
            }
        }
    }

    /// <summary>
    /// Never returns null: a missing or empty parameter becomes string.Empty, which callers test
    /// with IsNullOrEmpty.
    /// </summary>
    public static string H5_CDK_URL
    {
        get
        {
            string url = ConfigSystemParam.GetSystemParamByName("H5_CDK_URL", true);
            if(string.IsNullOrEmpty(url))
                url = string.Empty;
            return url;
        }
    }

    // 获取当前可用的兑换码URL
    public static string GetTencentCDKUrl()
    {
        // An empty parameter is returned as the empty string without any further changes.
        string CDKUrl = H5_CDK_URL;
        if(!string.IsNullOrEmpty(CDKUrl))
        {
            if(!CDKUrl.StartsWith("http://") && !CDKUrl.StartsWith("https://"))
            {
                CDKUrl = "http://" + CDKUrl;
            }
            // Only the ePlatform_QQ and ePlatform_Weixin MSDK platforms get the login type and app
            // id appended as query parameters; every other platform receives the plain address.
            if(PlatSDKMgr.MsdkPlatform.Equals(Msdk.ePlatform.ePlatform_QQ) || PlatSDKMgr.MsdkPlatform.Equals(Msdk.ePlatform.ePlatform_Weixin))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(CDKUrl);
                // Picks the joining character so the parameters extend any existing query: an
                // address without ? ends up as ...?logtype=qq&appid=N, and one that already has a
                // query ends up as ...&logtype=qq&appid=N.
                if(!CDKUrl.Contains("?"))
                {
                    sb.Append("?");
                }
                else
                {
                    sb.Append("&");
                }
                if(PlatSDKMgr.MsdkPlatform.Equals(Msdk.ePlatform.ePlatform_QQ))
                {
                    sb.Append("logtype=qq").Append("&");
                }
                else if(PlatSDKMgr.MsdkPlatform.Equals(Msdk.ePlatform.ePlatform_Weixin))
                {
                    sb.Append("logtype=wx").Append("&");
                }
                sb.Append(string.Format("appid={0}", Msdk.WGPlatformUnity.AppId.ToString()));
                CDKUrl = sb.ToString();
                sb = null;
            }
        }
        return CDKUrl;
    }

    /// <summary>
    /// Full-screen level, which matches the m_bIsFullScreenUI flag that Open sets before loading
    /// the panel.
    /// </summary>
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemJiHuoMa;
    }

    public override void Open()
    {
        // This panel is shown inside the welfare window. When that window is missing or closed,
        // the request is redirected: this panel's type is recorded in FuLiBaseLogic.DefaultEnum,
        // and the welfare window is opened instead of this panel.
        var instance = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
        if(null == instance || false == instance.isOpen())
        {
            FuLiBaseLogic.DefaultEnum = (int)this.UIWinowsType();
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, false, true, true);
        }
        else
        {
            this.m_bIsFullScreenUI = true;
            // An instance that is already open is closed first, so the stage-change subscription
            // and web view from the earlier opening are released before the UI loads again.
            if(isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_FULI_ItemJiHuoMa);
            OpenForm();
        }
    }

    /// <summary>
    /// Runs after the UI load and acts only in H5 mode. It reads _currentCDKMode and webView, both
    /// of which InitializeComponent sets up.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        if(_currentCDKMode == CD_KEY_Mode.H5)
        {
            // Set to true because openH5CDKeyURL is about to show the page; Handler_NewStage
            // relies on this flag to skip repeated Show or Hide calls.
            isShowWebView = true;
            TMUIBase.onNewSatge += Handler_NewStage;
            openH5CDKeyURL();
        }
    }

    /// <summary>
    /// Teardown follows the cached mode, so the unsubscription matches the subscription made in
    /// OnUILoadFinish. In H5 mode webView is hidden and dropped, and the next load fetches it again
    /// in initComponentByH5.
    /// </summary>
    public override void Close()
    {
        base.Close();

        if(_currentCDKMode == CD_KEY_Mode.GAME)
        {
            m_BtnGet = null;
            m_Input = null;
        }
        else if(_currentCDKMode == CD_KEY_Mode.H5)
        {
            TMUIBase.onNewSatge -= Handler_NewStage;
            if(null != webView)
            {
                webView.Hide();
                webView = null;
            }
            isShowWebView = false;
        }

        m_GameCDKeyParent = null;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        _currentCDKMode = CurrentCDKMode;
        MUDebug.Log(new string[] { "age H5_CDK_URL:" + H5_CDK_URL, });

        m_GameCDKeyParent = GetGameObject(n_CDKeyParent);
        m_GameCDKeyParent.SetActive(_currentCDKMode == CD_KEY_Mode.GAME);
        m_LabelPCDes = GetLabel(n_PCdes);
        m_LabelPCDes.gameObject.SetActive(false);
        switch(_currentCDKMode)
        {
            case CD_KEY_Mode.GAME:
                initComponentByGame();
                break;
            case CD_KEY_Mode.H5:
                initComponentByH5();
                break;
        }
    }

    /// <summary>
    /// Wires the redeem button. A code that is empty or only whitespace shows a prompt hint, and
    /// any other code is sent on after trimming.
    /// </summary>
    private void initComponentByGame()
    {
        m_BtnGet = GetTMButton(n_BtnGet);
        m_Input = GetUIInput(n_Input);
        m_Input.defaultText = TMLocalization.Get("STR_QINGZAICISHURUJI359");
        if(null != m_BtnGet)
        {
            m_BtnGet.MouseLeftButtonUp = (GameObject e) =>
            {
                MUDebug.Log(new string[] { "礼品兑换" });
                if(m_Input.value.Trim() != string.Empty)
                {

                    // ActiveCodeIsOpen is read on every click: a value above zero hands the code
                    // to the game client, while zero or below uses the HTTP validation request in
                    // SendPlamtMsg.
                    bool isOpen = ConfigSystemParam.GetSystemParamIntByName("ActiveCodeIsOpen") > 0;
                    if(isOpen)
                    {
                        GameInstance.Game.SpriteDuiHuanGift(m_Input.value.Trim());
                    }
                    else
                    {
                        SendPlamtMsg();
                    }

                }
                else
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QINGSHURULIPINMA2911"), 0);
                }
            };
        }
    }

    /// <summary>
    /// Builds the signature by joining platform id, local time, the trimmed code and Md5Key with no
    /// separators, then MD5-hashing that text. For example, platId 3, time 1000 and code ABC give
    /// the hashed text "31000ABC" followed by the key.
    /// </summary>
    private void SendPlamtMsg()
    {
        int platId = PlatId;
        string ChannelId = this.ChannelId;
        int appId = AppId;
        string codeNo = m_Input.value.Trim();
        // lTime is read only once, so the signed text and the lTime field in the payload always
        // carry the same value.
        long lTime =Global.GetCorrectLocalTime();
        string mdkey = Md5Key;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(platId);
        sb.Append(lTime);
        sb.Append(codeNo);
        sb.Append(mdkey);
        string stringToEncode = sb.ToString();
        sb = null;

        string sign = MD5Helper.get_md5_string(stringToEncode);
        // The payload fields are encoded as JSON and sent as UTF-8 bytes in the body of the POST.
        Hashtable sendData = new Hashtable();
        sendData["codeNo"] = codeNo;
        sendData["zoneId"] = Global.Data.roleData.ZoneID;
        sendData["roleId"] = Global.Data.roleData.RoleID;
        sendData["userId"] = Global.Data.UserID;
        sendData["channelId"] = ChannelId;
        sendData["lTime"] = lTime;
        sendData["appId"] = appId;
        sendData["ptId"] = platId;
        sendData["sign"] = sign;

        string sendJsonStr = MUJson.jsonEncode(sendData); ;

        if(MUDebug.IsOpenDebug)
        {
            MUDebug.LogError(new string[] { "sendJsonStr:" + sendJsonStr });
        }

        var datas = System.Text.Encoding.UTF8.GetBytes(sendJsonStr);

        // The target address comes from the ActiveCodeURL parameter, with a fixed fallback when
        // that parameter is empty; the reply is handled by ActiveCodeCallBack.
        string url = ConfigSystemParam.GetSystemParamByName("ActiveCodeURL", true);
        if(String.IsNullOrEmpty(url))
        {
            url = "http://192.168.0.60:10098/validate.php";
        }
        HttpRequestManager.Instance.HttpPost(url, null, datas, ActiveCodeCallBack, 10f);
    }

    /// <summary>
    /// Platform id, channel id and app id are read from system parameters each time the property is
    /// used; PlatId and AppId come from numeric parameters.
    /// </summary>
    int PlatId
    {
        get
        {
            int platformID = ConfigSystemParam.GetSystemParamIntNumByName("PlatId");

            return platformID;
        }
    }

    string ChannelId
    {
        get
        {
            string platformChannelId = ConfigSystemParam.GetSystemParamByName("ChannelId", true);

            return platformChannelId;
        }
    }

    int AppId
    {
        get
        {
            int platformAppId = ConfigSystemParam.GetSystemParamIntNumByName("AppId");

            return platformAppId;
        }
    }

    /// <summary>
    /// Fixed key, always appended last to the signed text in SendPlamtMsg.
    /// </summary>
    string Md5Key
    {
        get
        {
            string md5key = "YOUR_ACTIVE_CODE_SIGN_KEY";

            return md5key;
        }
    }

    /// <summary>
    /// Treats the response body as an integer status code. Negative values map to specific hint
    /// texts, and Success and BeiBaoKongJiaMan each get their own hint. Any other non-negative
    /// value shows nothing. A request that comes back with an error string is only logged.
    /// </summary>
    private void ActiveCodeCallBack(WWW data)
    {
        if(null != data && string.IsNullOrEmpty(data.error))
        {
            int codeVal = Global.SafeConvertToInt32(data.text);
            if(codeVal < 0)
            {
                switch(codeVal)
                {
                    case (int)ActiveCodeCallBackStatusCode.CanShuCuoWu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU4133"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.QingQiuChao:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIBAOMAQINGQIUCHAO6050"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.YiJingShiYong:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIBAOMAYIJINGSHI378"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.ChouShu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YANZHENGCISHUGUODUO4074"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.FuWuQiFenQu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_DANGQIANQUFUBUKE142"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.JiHuoMaChaoShi:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIHUOMAYIGUOQI143"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.JiHuoMaBuDuimei:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIHUOMASHIYONGSHI144"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.FenLeiWei7:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIHUOMASHIYONGSHI145"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.YiJingShiYongGongGemail:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIJINGSHIYONGGUOGAI146"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.LiPinMaYongJinChao:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIPINMAYIJINGCHAO4080"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.LiPinMaBuCunZai:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIPINMABUCUNZAI4081"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatusCode.LiPinMaCuoWu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIPINMACUOWUQING4082"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatus.LiBaoMaBuKeYong:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LIBAOMABUKEYONG4083"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatus.QiTaRenZhengZaiXiao:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QITARENZHENGZAIXIAO4084"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatus.FuWuQiCuoWu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_FUWUQICUOWU4085"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatus.GongNengWeiKaiQi:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0);
                        break;
                    case (int)ActiveCodeCallBackStatus.LingQuHuoDongLiWu:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LINGQUHUODONGLIWU4086"), 0);
                        break;

                    // Negative codes not listed above reuse the LingQuHuoDongLiWu hint text.
                    default:
                        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_LINGQUHUODONGLIWU4086"), 0);
                        break;
                }

            }
            else if(codeVal == (int)ActiveCodeCallBackStatusCode.Success)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIHUOCHENGGONGJIANGLI360"), 0);
            }
            else if(codeVal == (int)ActiveCodeCallBackStatus.BeiBaoKongJiaMan)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIMANJIANG4087"), 0);
            }
        }
        else if(null != data)
        {
            MUDebug.LogError(new string[] { data.error });
        }
    }

    #region 兑换码webView
    /// <summary>
    /// Taken from the panel in initComponentByH5 and set to null in Close.
    /// </summary>
    private UniWebView webView = null;
    /// <summary>
    /// Records whether webView was last shown, so Handler_NewStage calls Show or Hide only when the
    /// state actually changes.
    /// </summary>
    bool isShowWebView = false;
    /// <summary>
    /// Takes the UniWebView component from the panel, turns it on, and hooks up the load-complete
    /// and screen-inset callbacks.
    /// </summary>
    private void initComponentByH5()
    {
        webView = this.aTmUIPanel.GetComponent<UniWebView>();
        webView.enabled = true;
        webView.OnLoadComplete += OnLoadComplete;
        webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
    }

    /// <summary>
    /// Clears cache and cookies before every load, so each opening starts without earlier session
    /// data. It then sets the address from GetTencentCDKUrl and shows the view. Zoom is off while
    /// loading and turned on afterwards, and the back button stays disabled.
    /// </summary>
    void openH5CDKeyURL()
    {
        if(webView != null)
        {
            webView.CleanCache();
            webView.CleanCookie();
            webView.zoomEnable = false;
            webView.SetSpinnerLabelText("Loading...");

            webView.url = GetTencentCDKUrl();

            webView.Load();
            webView.zoomEnable = true;
            webView.backButtonEnable = false;
            webView.Show();
        }
    }

    /// <summary>
    /// Shows the view again once a load succeeds; a failed load is only logged. The log prints the
    /// configured parameter, not the final address with its added query.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        MUDebug.Log(new string[] { "webview load result=" + success + "  loadCompleteStr:" + H5_CDK_URL });
        if(success && webView != null)
        {
            webView.Show();
        }
    }

    /// <summary>
    /// Returns the same four inset values for every orientation; Global.InsetsForScreenOreitation
    /// decides how those values are used.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        if(null == webView) return null;

        return Global.InsetsForScreenOreitation(
            165, 258, 40, 90        // fix webview show
            );
    }

    /// <summary>
    /// Called on stage changes while subscribed. It hides the page when the panel is no longer
    /// active in the hierarchy and shows it again when the panel becomes active. If the panel is
    /// already gone, it does nothing.
    /// </summary>
    void Handler_NewStage(bool isShow)
    {
        if(this.aTmUIPanel == null)
        {
            return;
        }

        if(null != webView)
        {
            if(aTmUIPanel.gameObject.activeInHierarchy)
            {
                if(!isShowWebView)
                {
                    webView.Show();
                    isShowWebView = true;
                }
            }
            else
            {
                if(isShowWebView)
                {
                    webView.Hide();
                    isShowWebView = false;
                }
            }
        }
    }
    #endregion
}
