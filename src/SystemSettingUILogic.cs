/*
 * Runs the system settings window. InitializeComponent looks up its NGUI controls by name and
 * seeds each toggle and slider, either from Global.Data.SysSetting or from CopyAutoFightData, a
 * working copy of the auto-fight data. It then attaches onChange and onClick delegates. Game-tab
 * controls write to the shared settings at once. Auto-fight controls only edit the copy, which
 * SaveSettings (run from Close) writes back into Global.Data.AutoFightData and persists. Network
 * check output arrives through IcmpCallback and IcmpOverCallback and is reported on the next
 * Update. Static helpers tear down UI and scene state when leaving a game, sell collected
 * equipment when the bag is full, and stop or resume music.
 */
using System;
using System.Collections.Generic;
using Server;
using Server.Data;
using Server.Tools;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.JavaPlugins;
using Msdk;
using System.Text;
using TMAudio;

/// <summary>
/// A TMUIBase window. It reports itself as the SystemSettingUI type at message-box level, and other
/// code finds its instance through GameUIFrameLogic by that type.
/// </summary>
public class SystemSettingUILogic : TMUIBase
{
    /// <summary>
    /// The three auto-fight radii picked by the dingdian, benditu and dangqiantu toggles.
    /// UpdateData snaps any stored radius onto one of them: 4 becomes 5, 7 becomes 10, and 12
    /// becomes 15.
    /// </summary>
    public const int FightRadiu0 = 5;
    public const int FightRadiu1 = 10;
    public const int FightRadiu2 = 15;

    const string BtnJueSe = "BtnJueSe";
    const string BtnLieBiao = "BtnLieBiao";
    const string BtnQuitGame = "BtnQuitGame";
    const string BtnppCenter = "BtnppCenter";
    const string BtnInfo = "BtnInfo";

    const string RadioCheckHuaZhi = "RadioCheckHuaZhi";
    const string RadioCheckHuaZhiZhong = "RadioCheckHuaZhiZhong";
    const string RadioCheckLiuChang = "RadioCheckLiuChang";
    const string AutoRadioCheck = "AutoRadioCheck";
    const string WanJiaSlider = "WanJiaSlider";
    const string PlayerCount = "PlayerCount";
    const string lblVip = "lblVip";
    const string lblLevel = "lblLevel";
    const string lblName = "lblName";
    const string lblUID = "lblUID";
    const string lblServer = "lblServer";

    const string ChkDuiWu = "ChkDuiWu";
    const string ChkJiaoYi = "ChkJiaoYi";
    const string ChkFlowerEffect = "ChkFlowerEffect";
    const string ChkSiLiao = "ChkSiLiao";
    const string ChkLiaoTian = "ChkLiaoTian";
    const string ChkPingBiWanJia = "ChkPingBiWanJia";
    const string ChkPingBiTeXiao = "ChkPingBiTeXiao";
    const string ChkBangHuiJoin_Btn = "ChkBangHuiJoin_Btn";
    const string ChkDingWei = "ChkDingWei";
    const string ChkMusic = "ChkMusic";
    const string ChkSound = "ChkSound";
    const string SiLiao = "SiLiao";
    const string HaoYou = "HaoYou";
    const string DuiWu = "DuiWu";
    const string BangPai = "BangPai";

    const string BtnClose = "BtnClose";
    const string BtnGame = "BtnGame";
    const string BtnGuaji = "BtnGuaji";

    #region 挂机设置控件

    protected const string fuhuoshi = "fuhuoshi";
    protected const string jingyingboss = "jingyingboss";
    protected const string fanji = "fanji";
    protected const string zengyi = "zengyi";
    protected const string yaopin = "yaopin";
    protected const string cailiao = "cailiao";
    protected const string zisezhuangbei = "ziseZhuangbei";
    protected const string chengseyishang = "chengseyishang";
    protected const string baisezhuangbei = "baiseZhuangbei";
    protected const string lvsezhuangbei = "lvseZhuangbei";
    protected const string hongseyishang = "hongseyishang";
    protected const string other = "other";
    protected const string tujianSuipian = "tujianSuipian";
    protected const string lanseZhuangbei = "lanseZhuangbei";
    protected const string dingdian = "dingdian";
    protected const string dangqiantu = "dangqiantu";
    protected const string benditu = "benditu";
    protected const string PanelQuit = "PanelQuit";
    protected const string PnlGame = "PnlGame";
    protected const string PnlGuaji = "PnlGuaji";
    protected const string Slider1 = "Slider1";
    protected const string Slider2 = "Slider2";
    protected const string attr1 = "attr1";
    protected const string attr2 = "attr2";
    protected const string LabelGame = "LabelGame";
    protected const string LabelGuaji = "LabelGuaji";
    protected const string RenderTitle = "RenderTitle";

    #endregion

    const string Backgrund = "Backgrund";
    protected const string texPersonImg = "texPersonImg";
    const string ContactTal = "ContactTal";

    /// <summary>
    /// Raised with an ID for the owner to act on: 103 from BtnJueSe, 104 from BtnLieBiao, 105 from
    /// the quit button, 106 from the close button, and 0 after every SaveSettings.
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    /// <summary>
    /// Radius chosen in the auto-fight panel. It starts at 15, is reloaded from the copy by
    /// UpdateData(false), is changed by the radius toggles, and is written back into the copy by
    /// UpdateData(true).
    /// </summary>
    int FightRadius = FightRadiu2;
    /// <summary>
    /// Working copy of the global auto-fight data, created by InitPartSize. While it is null,
    /// UpdateData and SaveSettings return early, and the auto-fight click handlers would
    /// dereference null.
    /// </summary>
    LocalAutoFightData CopyAutoFightData;

    /// <summary>
    /// Collects text from the network check callbacks. It is created lazily by either callback and
    /// set back to null once Update has sent it.
    /// </summary>
    System.Text.StringBuilder stringBuilder;
    /// <summary>
    /// Set by IcmpOverCallback and consumed by Update, so the hint and the feedback call happen on
    /// the frame loop rather than inside the callback.
    /// </summary>
    bool isCheckOver = false;
    bool checkNetResult;
    int viplevel = 0;

    private UILabel m_ContactTal;
    protected UILabel m_RenderTitle;

    private UILabel m_PlayerCount;

    private UILabel m_lblVip;
    private UILabel m_lblUID;
    private UILabel m_lblLevel;
    private UILabel m_lblName;
    private UILabel m_lblServer;

    protected UILabel m_LabelGame;
    protected UILabel m_LabelGuaji;

    #region 挂机设置控件

    protected UIToggle m_fuhuoshi = null;
    protected UIToggle m_jingyingboss = null;
    protected UIToggle m_fanji = null;
    protected UIToggle m_zengyi = null;
    protected UIToggle m_yaopin = null;
    protected UIToggle m_cailiao = null;
    protected UIToggle m_other = null;
    protected UIToggle m_tujianSuipian = null;
    protected UIToggle m_lanseZhuangbei = null;
    protected UIToggle m_zisezhuangbei = null;
    protected UIToggle m_chengseyishang = null;
    protected UIToggle m_baiseZhuangbei = null;
    protected UIToggle m_lvseZhuangbei = null;
    protected UIToggle m_hongseyishang = null;

    #endregion

    private UISlider m_WanJiaSlider = null;

    private ShowNetImage m_texPersonImg = null;

    #region 挂机设置控件

    protected UIToggle m_dingdian = null;
    protected UIToggle m_dangqiantu = null;
    protected UIToggle m_benditu = null;
    protected GameObject m_PanelQuit = null;
    protected GameObject m_PnlGame = null;
    protected GameObject m_PnlGuaji = null;
    protected UISlider m_Slider1 = null;
    protected UISlider m_Slider2 = null;
    protected UILabel m_attr1 = null;
    protected UILabel m_attr2 = null;

    #endregion

    private UITexture m_Backgrund = null;
    private TMButton m_BtnJueSe = null;
    private TMButton m_BtnLieBiao = null;
    private TMButton m_BtnQuitGame = null;
    private TMButton m_BtnppCenter = null;
    private TMButton m_BtnInfo = null;
    private TMButton m_BtnClose;
    private UISprite m_BtnGame;
    private UISprite m_BtnGuaji;

    private UIToggle m_RadioCheckHuaZhi = null;
    private UIToggle m_RadioCheckHuaZhiZhong = null;
    private UIToggle m_RadioCheckLiuChang = null;
    private UIToggle m_AutoRadioCheck = null;

    private UIToggle m_ChkDuiWu = null;
    private UIToggle m_ChkJiaoYi = null;
    private UIToggle m_ChkFlowerEffect = null;
    private UIToggle m_ChkSiLiao = null;
    private UIToggle m_ChkLiaoTian = null;
    private UIToggle m_ChkPingBiWanJia = null;
    private UIToggle m_ChkPingBiTeXiao = null;
    private UIToggle m_ChkBangHuiJoin_Btn = null;
    private UIToggle m_ChkDingWei = null;
    private UIToggle m_ChkMusic = null;
    private UIToggle m_ChkSound = null;
    private UIToggle m_SiLiao = null;
    private UIToggle m_HaoYou = null;
    private UIToggle m_DuiWu = null;
    private UIToggle m_BangPai = null;
    private GChildWindow m_SettingWindow;
    public static TMButton btnCustomerService;
    private static string _TaiWanCustomerService = "0";
    private static string _TaiWanCustomerServiceRed = "0";
    /// <summary>
    /// Stores the switch, then shows btnCustomerService only when the value is exactly "1". Any
    /// other value hides it. When the button exists the value must not be null, because Equals is
    /// called on it.
    /// </summary>
    public static string TaiWanCustomerService
    {
        get
        {
            return _TaiWanCustomerService;
        }
        set
        {
            _TaiWanCustomerService = value;
            if(btnCustomerService != null)
            {
                btnCustomerService.gameObject.SetActive(value.Equals("1"));
            }
        }
    }
    /// <summary>
    /// A value of "1" adds a sprite named HongDianTiXing to btnCustomerService. No branch here
    /// removes that sprite, so setting any other value leaves an existing one in place.
    /// </summary>
    public static string TaiWanCustomerServiceRed
    {
        get
        {
            return _TaiWanCustomerServiceRed;
        }
        set
        {
            _TaiWanCustomerServiceRed = value;
            if(btnCustomerService != null && value.Equals("1"))
            {
                NGUITools.AddSprite(btnCustomerService.gameObject, btnCustomerService.target.atlas,"HongDianTiXing");
            }
        }
    }
    private TMButton btn_ChangeLanguage;

    /// <summary>
    /// Visibility flag for the user-center button. Update reapplies it every frame, so a change
    /// made while the window is open shows at once.
    /// </summary>
    public static bool IsBtnppCenter = false;

    /// <summary>
    /// Cleared whenever code is about to move the player slider. The slider's next onChange is then
    /// swallowed instead of being treated as a user drag.
    /// </summary>
    private bool isDrag;
    /// <summary>
    /// Upper and lower player-count bounds, computed in InitContrlMsg. The quality radio handlers
    /// reuse them to place the slider.
    /// </summary>
    private int mMaxVisiblePlayerSetting;
    private int mMinVisiblePlayerSetting;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SystemSettingUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    /// <summary>
    /// Hides an open game guide first. If the window is already open it is closed, which saves
    /// settings and unhooks handlers. The prefab is then loaded again and the opening sound plays.
    /// </summary>
    public override void Open()
    {
        if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic != null && GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.isOpen() == true)
        {
            GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.SetUnVisible();
        }
        // Marks this window as not full-screen before base.Open runs.
        m_bIsFullScreenUI = false;       

        if (this.isOpen() == true)
        {
            this.Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_SYSTEMSETTING_PATH);
        OpenForm();

        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Mainmenu_OpenSetting");
    }

    /// <summary>
    /// Undoes what opening set up: it removes the voice-room join and quit handlers added in
    /// InitContrlMsg and hides the child window. It commits the auto-fight edits through
    /// SaveSettings, then hands the blurred background texture back to UIManage.
    /// </summary>
    public override void Close()
    {
        EventDelegate.Remove(GFMPlugin.Instance.joinOKHandler, OnGFMJoin);
        EventDelegate.Remove(GFMPlugin.Instance.quitOKHandler, OnGFMQuit);

        if(m_SettingWindow != null)
        {
            m_SettingWindow.Visibility = false;
        }

        SaveSettings();
        // Both checks use Unity's implicit null test. Setting mainTexture to null afterwards stops
        // a second Close from releasing the same render texture again.
        if (m_Backgrund && m_Backgrund.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Backgrund.mainTexture as RenderTexture, false);
            m_Backgrund.mainTexture = null;
        }

        base.Close();
    }
    /// <summary>
    /// Appends one chunk of network check output. Chunks build up until IcmpOverCallback marks the
    /// check finished.
    /// </summary>
    public void IcmpCallback(string content)
    {
        if (stringBuilder == null)
        {
            stringBuilder = new System.Text.StringBuilder();
        }
        stringBuilder.Append(content);
    }

    /// <summary>
    /// Runs every frame. It keeps the user-center button matched to IsBtnppCenter. When a network
    /// check has finished, it shows a localized result hint, passes all collected text to
    /// WGFeedback, and resets the builder and flag for the next check.
    /// </summary>
    public override void Update(float deltaTime)
    {
        GetTMButton(BtnppCenter).gameObject.SetActive(IsBtnppCenter);
        if (isCheckOver)
        {
            if (checkNetResult)
            {
                Super.HintMainText(TMLocalization.Get("STR_JIANCEWANGLUOJIESHU6744"));
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_JIANCEWANGLUOJIESHU6745"));
            }
            // stringBuilder cannot be null here, because IcmpOverCallback creates it before it
            // sets isCheckOver.
            WGPlatform.Instance.WGFeedback(stringBuilder.ToString());
            stringBuilder = null;
            isCheckOver = false;
        }
    }
    /// <summary>
    /// Ends a network check. It records the result, appends a success or failure marker to the
    /// collected text, and raises isCheckOver so Update reports it.
    /// </summary>
    public void IcmpOverCallback(bool ok)
    {
        if (stringBuilder == null)
        {
            stringBuilder = new System.Text.StringBuilder();
        }
        checkNetResult = ok;
        if (ok)
        {
            stringBuilder.Append("=============>success");
        }
        else
        {
            stringBuilder.Append("=============>failed");
        }
        isCheckOver = true;
    }
    /// <summary>
    /// Binds every field to its control by name, then wires the links: each opens the URL from a
    /// system parameter, or a built-in one when that parameter is empty. Button2 and Button3 show
    /// when the second comma field of YinSiFuWuOpenState is above zero ("x,1" shows, "x,0" hides;
    /// one field leaves them as they are). The feedback button shows only when FanKuiOpen is "1",
    /// and BtnKeFu only when KeFuSwitch is above zero; int.Parse throws on non-numeric values.
    /// After that come InitContrlMsg, InitState, InitPartSize, InitUserActorInfo and
    /// CreateChangeLanguageBtn, in that order. When IsDNY is set, some controls are hidden.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        m_ContactTal = GetLabel(ContactTal);
        m_WanJiaSlider = GetSlider(WanJiaSlider);
        m_PlayerCount = GetLabel(PlayerCount);

        m_lblVip = GetLabel(lblVip);
        m_lblLevel = GetLabel(lblLevel);
        m_lblName = GetLabel(lblName);
        m_lblUID = GetLabel(lblUID);
        m_lblServer = GetLabel(lblServer);

        m_BtnJueSe = GetTMButton(BtnJueSe);
        m_BtnLieBiao = GetTMButton(BtnLieBiao);
        m_BtnQuitGame = GetTMButton(BtnQuitGame);
        m_BtnppCenter = GetTMButton(BtnppCenter);
        m_BtnInfo = GetTMButton(BtnInfo);
        m_BtnClose = GetTMButton(BtnClose);
        m_BtnGame = GetSprite(BtnGame);
        m_BtnGuaji = GetSprite(BtnGuaji);

        m_Backgrund = GetUITexture(Backgrund);
        m_texPersonImg = GetNetImage(texPersonImg);

        m_RadioCheckHuaZhi = GetToggle(RadioCheckHuaZhi);
        m_RadioCheckHuaZhiZhong = GetToggle(RadioCheckHuaZhiZhong);
        m_RadioCheckLiuChang = GetToggle(RadioCheckLiuChang);
        m_AutoRadioCheck = GetToggle(AutoRadioCheck);

        m_ChkDuiWu = GetToggle(ChkDuiWu);
        m_ChkJiaoYi = GetToggle(ChkJiaoYi);
        m_ChkFlowerEffect = GetToggle(ChkFlowerEffect);
        m_ChkSiLiao = GetToggle(ChkSiLiao);
        m_ChkLiaoTian = GetToggle(ChkLiaoTian);
        m_ChkPingBiWanJia = GetToggle(ChkPingBiWanJia);
        m_ChkPingBiTeXiao = GetToggle(ChkPingBiTeXiao);
        m_ChkBangHuiJoin_Btn = GetToggle(ChkBangHuiJoin_Btn);
        m_ChkDingWei = GetToggle(ChkDingWei);
        m_ChkMusic = GetToggle(ChkMusic);
        m_ChkSound = GetToggle(ChkSound);

        m_SiLiao = GetToggle(SiLiao);
        m_HaoYou = GetToggle(HaoYou);
        m_DuiWu = GetToggle(DuiWu);
        m_BangPai = GetToggle(BangPai);

        #region 挂机设置

        m_fuhuoshi = GetToggle(fuhuoshi);
        m_jingyingboss = GetToggle(jingyingboss);
        m_fanji = GetToggle(fanji);
        m_zengyi = GetToggle(zengyi);
        m_yaopin = GetToggle(yaopin);
        m_cailiao = GetToggle(cailiao);
        m_baiseZhuangbei = GetToggle(baisezhuangbei);
        m_lvseZhuangbei = GetToggle(lvsezhuangbei);
        m_lanseZhuangbei = GetToggle(lanseZhuangbei);
        m_zisezhuangbei = GetToggle(zisezhuangbei);
        m_chengseyishang = GetToggle(chengseyishang);
        m_hongseyishang = GetToggle(hongseyishang);
        m_other = GetToggle(other);
        m_tujianSuipian = GetToggle(tujianSuipian);

        m_dingdian = GetToggle(dingdian);
        m_dangqiantu = GetToggle(dangqiantu);
        m_benditu = GetToggle(benditu);

        m_PanelQuit = GetGameObject(PanelQuit);
        m_PnlGame = GetGameObject(PnlGame);
        m_PnlGuaji = GetGameObject(PnlGuaji);
        m_Slider1 = this.GetSlider(Slider1);
        m_Slider2 = this.GetSlider(Slider2);
        m_attr1 = this.GetLabel(attr1);
        m_attr2 = this.GetLabel(attr2);
        m_LabelGame = GetLabel(LabelGame);
        m_LabelGuaji = GetLabel(LabelGuaji);

        #endregion

        m_RenderTitle = GetLabel(RenderTitle);


        TMButton tm = GetTMButton("Button1");
        tm.MouseLeftButtonUp = (s) =>
        {
            const string url = "http://game.publisher.example/contract.shtml";
            WGPlatform.Instance.WGOpenUrl(!string.IsNullOrEmpty(ConfigSystemParam.GetSystemParamByName("XuKeXieYiURL")) ? ConfigSystemParam.GetSystemParamByName("XuKeXieYiURL") : url);
        };
        string[] FuWuArr = ConfigSystemParam.GetSystemParamByName("YinSiFuWuOpenState").Split(',');
        if (FuWuArr != null && FuWuArr.Length > 0 && FuWuArr.Length > 1)
        {
            if (int.Parse(FuWuArr[1]) > 0)
            {
                this.GetTMButton("Button2").gameObject.SetActive(true);
                this.GetTMButton("Button3").gameObject.SetActive(true);
            }
            else
            {
                this.GetTMButton("Button2").gameObject.SetActive(false);
                this.GetTMButton("Button3").gameObject.SetActive(false);
            }
        }
        TMButton yinSiTMButton = GetTMButton("Button2");
        yinSiTMButton.MouseLeftButtonUp = (s) =>
        {
            const string url = "http://www.publisher.example/privacypolicy.shtml";
            WGPlatform.Instance.WGOpenUrl(!string.IsNullOrEmpty(ConfigSystemParam.GetSystemParamByName("YinSiURL")) ? ConfigSystemParam.GetSystemParamByName("YinSiURL") : url);
        };
        TMButton fuWuButton = GetTMButton("Button3");
        fuWuButton.MouseLeftButtonUp = (s) =>
        {
            const string url = "http://www.publisher.example/termsofservice.shtml";
            WGPlatform.Instance.WGOpenUrl(!string.IsNullOrEmpty(ConfigSystemParam.GetSystemParamByName("ServiceURL")) ? ConfigSystemParam.GetSystemParamByName("ServiceURL") : url);
        };
        GetTMButton("BtnFanKui").gameObject.SetActive(false);
        if (ConfigSystemParam.GetSystemParamByName("FanKuiOpen") == "1")
        {
            GetTMButton("BtnFanKui").gameObject.SetActive(true);
            TMButton fanKuiButton = GetTMButton("BtnFanKui");
            fanKuiButton.MouseLeftButtonUp = (s) =>
            {
                const string url = "https://bbs.publisher.example/forum.php?mod=forumdisplay&fid=57724&ADTAG=game.app.qjjx";
                WGPlatform.Instance.WGOpenUrl(!string.IsNullOrEmpty(ConfigSystemParam.GetSystemParamByName("FanKuiURL")) ? ConfigSystemParam.GetSystemParamByName("FanKuiURL") : url);
            };
        }
        string KefuSwitchs = ConfigSystemParam.GetSystemParamByName("KeFuSwitch");
        if (KefuSwitchs != null)
        {
            if (int.Parse(KefuSwitchs) > 0)
            {
                this.GetTMButton("BtnKeFu").gameObject.SetActive(true);
            }
            else
            {
                this.GetTMButton("BtnKeFu").gameObject.SetActive(false);
            }
        }
        TMButton kefuTMButton = GetTMButton("BtnKeFu");
        kefuTMButton.MouseLeftButtonUp = (s) => 
        {
            WGPlatform.Instance.WGOpenUrl(ConfigSystemParam.GetSystemParamByName("KeFuURL"));
        };
        TMButton tuiSongTMButton = GetTMButton("BtnTuiSong");
        tuiSongTMButton.MouseLeftButtonUp = (s) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_PushSettingUI, true, false, true, true);
        };
        TMButton newGongNengTMButton = GetTMButton("BtnNewGongNeng");
        newGongNengTMButton.MouseLeftButtonUp = (s) =>
        {

        };
        viplevel = ConfigSystemParam.GetSystemParamIntNumByName("VIPZiDongHuiShouShip");
        InitContrlMsg();
        InitState();
        InitPartSize(0, 0);
        InitUserActorInfo();
        CreateChangeLanguageBtn();

        if(Context.IsDNY)
        {
            GetTMButton("Button1").gameObject.SetActive(false);
            PlatSDKMgr.GetEnableInterface();
            GetTMButton(BtnppCenter).gameObject.SetActive(IsBtnppCenter);
            MUDebug.Log("设置GetTMButton(BtnppCenter)显示==" + GetTMButton(BtnppCenter).gameObject.activeSelf);
            GetTMButton("BtnTuiSong").gameObject.SetActive(false);
            m_ContactTal.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Lays the four bottom buttons out in one row at y -537, each 240 wide, at x -780, -540, -300
    /// and -60, so each sits 240 from the next. It uses btn_ChangeLanguage, which only
    /// CreateChangeLanguageBtn assigns, so it must run after InitializeComponent.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnLieBiao.pixelSnap = false;
        btn_ChangeLanguage.pixelSnap = false;
        m_BtnppCenter.pixelSnap = false;
        m_BtnJueSe.pixelSnap = false;
        m_BtnLieBiao.transform.localPosition = new Vector3(-300f, -537f, 0f);
        btn_ChangeLanguage.transform.localPosition = new Vector3(-60f, -537f, 0f);
        m_BtnppCenter.transform.localPosition = new Vector3(-780f, -537f, 0f);
        m_BtnJueSe.transform.localPosition = new Vector3(-540f, -537f, 0f);
        m_BtnLieBiao.target.width = 240;
        btn_ChangeLanguage.target.width = 240;
        m_BtnppCenter.target.width = 240;
        m_BtnJueSe.target.width = 240;
        m_ChkSound.transform.localPosition = new Vector3(92f, 75f, 0f);
        m_ChkJiaoYi.transform.localPosition = new Vector3(0f, 42f, 0f);
        m_ChkFlowerEffect.transform.localPosition = new Vector3(300f, 42f, 0f);
    }
    /// <summary>
    /// Clones BtnLieBiao to make the language button under the same parent, at x -344.4 and on the
    /// same row. Reparenting through transform.parent keeps the world transform, so local position
    /// and scale are set again afterwards. On confirmation it deletes the LastLanguage preference
    /// and quits, so the next launch has no stored language.
    /// </summary>
    private void CreateChangeLanguageBtn()
    {
        btn_ChangeLanguage = GameObject.Instantiate(m_BtnLieBiao);
        btn_ChangeLanguage.transform.parent = m_BtnLieBiao.transform.parent;
        btn_ChangeLanguage.transform.localPosition = new Vector3(-344.4f, m_BtnLieBiao.transform.localPosition.y, m_BtnLieBiao.transform.localPosition.z);
        btn_ChangeLanguage.transform.localScale = Vector3.one;
        btn_ChangeLanguage.gameObject.name = "BtnChangeLanguage";
        btn_ChangeLanguage.Label.text = TMLocalization.Get("STR_QIEHUANYUYAN8");
        btn_ChangeLanguage.MouseLeftButtonUp = (s) =>
        {
            string tips = TMLocalization.Get("STR_QIEHUANYUYANXUYAO9");
            DalbeNo.MessageBox(tips, delegate(GameObject p)
            {
                PlayerPrefs.DeleteKey("LastLanguage");
                Application.Quit();
            }, null, "Yes", "No");
        };
    }

    /// <summary>
    /// Tears down in-game UI and per-session data when leaving a map or the game. ntype 3 keeps the
    /// camera background colour, the anti-addiction data and the function-preview window. ntype 5
    /// passes false to KuaFuGoToMapManager.ClearData. Any other value, including the default -1,
    /// does the full teardown.
    /// </summary>
    public static void LeaveGame(int ntype = -1)
    {
        if (3 != ntype)     //快速移动不需要顺便改背景颜色  ntype ==3//
        {
            Global.MainCamera.backgroundColor = Color.black;
        }

        if (GameUIFrameLogic.GetInstance() != null)
        {
            if (GameUIFrameLogic.GetInstance().GetCurOpenWindow() != null)
            {
                // The current window's close callback is cleared, so whatever closes it later
                // during teardown does not run that callback.
                GameUIFrameLogic.GetInstance().GetCurOpenWindow().OnClose = null;
            }

            PublicTopUILogic topUI = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (topUI != null && topUI.isOpen() == true)
            {
                // The top UI's callbacks are cleared before it is closed further down, so its
                // close and action callbacks do not run as part of leaving.
                topUI.OnTopCloseOver = null;
                topUI.OnActionFinishCallBack = null;
                topUI.OnCloseReturnCallBack = null;
            }
        }
        ChongZhiUILogic.curType = 0;
        ActivityHintUILogic actHint = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ActivityHintUI) as ActivityHintUILogic;
        if (actHint != null && actHint.isOpen())
        {
            actHint.Close();
        }
        GoodIconTip goodTip = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip) as GoodIconTip;
        if (goodTip != null && goodTip.isOpen())
        {
            goodTip.Close();
        }

        //关闭副本结算界面
        CopyJieSuanUILogic copyJieSuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
        if (copyJieSuan != null && copyJieSuan.isOpen())
        {
            copyJieSuan.Close();
        }

        //关闭铁血结算界面
        TieXueJieSuanUILogic tiexueJieSuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI) as TieXueJieSuanUILogic;
        if (tiexueJieSuan != null && tiexueJieSuan.isOpen() == true)
        {
            tiexueJieSuan.Close();
        }
        //关闭切磋UI
        QieCuoLogic qiecuoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_QieCuoUI) as QieCuoLogic;
        if (qiecuoLogic != null && qiecuoLogic.isOpen() == true)
        {
            qiecuoLogic.Close();
        }
        //红包UI
        RedBagUILogic redBagUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagUI) as RedBagUILogic;
        if (redBagUILogic != null && redBagUILogic.isOpen() == true)
        {
            redBagUILogic.Close();
        }
        //发送红包UI
        RedBagSendUILogic sendRedBagUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagSendUI) as RedBagSendUILogic;
        if (sendRedBagUILogic != null && sendRedBagUILogic.isOpen() == true)
        {
            sendRedBagUILogic.Close();
        }
        //红包物品UI
        RedBagItemUILogic redBagItemUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagItemUI) as RedBagItemUILogic;
        if (redBagItemUILogic != null && redBagItemUILogic.isOpen() == true)
        {
            redBagItemUILogic.Close();
        }
        //红包记录UI
        RedBagRecordUILogic redBagRecordUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RedBagRecordUI) as RedBagRecordUILogic;
        if (redBagRecordUILogic != null && redBagRecordUILogic.isOpen() == true)
        {
            redBagRecordUILogic.Close();
        }
        // Closing this settings window through the shared instance also runs its Close, so pending
        // auto-fight edits are saved during teardown.
        SystemSettingUILogic systemsettingLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemSettingUI) as SystemSettingUILogic;
        if (systemsettingLogic != null && systemsettingLogic.isOpen() == true)
        {
            systemsettingLogic.Close();
        }
        GameStoreBaseUILogic baseStoreLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
        if (baseStoreLogic != null && baseStoreLogic.isOpen() == true)
        {
            // OnClose is cleared first, so the store's own close callback does not run when it is
            // shut here.
            baseStoreLogic.OnClose = null;
            baseStoreLogic.Close();
        }

        NPCDialogUILogic npc = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
        if (npc != null && npc.isOpen())
        {
            npc.Close();
        }
        if (3 != ntype)
        {
            // Skipped for ntype 3, so a quick move keeps the anti-addiction notice and its data.
            LoadingMapUILogic.SetAntiAddiction(null);
            if (Global.Data != null)
            {
                Global.Data.AntiAddictDataList.Clear();
            }

        }

        // 加载界面
        LoadingMapUILogic loadingMapUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI) as LoadingMapUILogic;
        // The loading screen is left open when multi-language mode is on. Otherwise it is closed
        // if open.
        if (!Context.IsMultiLanguage && loadingMapUI != null && loadingMapUI.isOpen())
        {
            loadingMapUI.Close();
        }

        if (GameUIFrameLogic.GetInstance().m_iPublicUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_iPublicUILogic.Close();
        }
        // The frame reference is dropped even when it was already null, so later code sees no
        // public UI until it is created again.
        GameUIFrameLogic.GetInstance().m_iPublicUILogic = null;

        if (GameUIFrameLogic.GetInstance().m_iPublicLeftUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_iPublicLeftUILogic.Close();
        }
        GameUIFrameLogic.GetInstance().m_iPublicLeftUILogic = null;

        if (GameUIFrameLogic.GetInstance().m_iPublicTopUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.Close();
            GameUIFrameLogic.GetInstance().m_iPublicTopUILogic = null;
        }
        if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic != null)
		{
			GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.Close();
			GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic = null;
		}


        TakePhotoUILogic.ForceClose();


        if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic != null)
        {
            GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.Close();

        }
        int debug = ConfigSystemParam.GetSystemParamIntNumByName("RunJoyDebug");

        // A RunJoyDebug value of -1 or any positive value closes the NPC dialog at this point as
        // well.
        if (debug == -1 || debug > 0)
        {
            NPCDialogUILogic npcDialog = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
            if (npcDialog != null && npcDialog.isOpen() == true)
            {
                npcDialog.Close();
            }
        }

        BoxAwardUILogic boxAward = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BoxAwardUI) as BoxAwardUILogic;
        if (boxAward != null && boxAward.isOpen())
        {
            boxAward.Close();
        }

        P2PTradeUILogic p2pTrade = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
        if (p2pTrade != null && p2pTrade.isOpen())
        {
            p2pTrade.Close();
        }

        // The guide reference is nulled whether or not a guide was open above.
        GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic = null;

        // The LianZhan reference is nulled only when that window was open and has just been
        // closed.
        if (GameUIFrameLogic.GetInstance().m_LianZhanUILogic != null && GameUIFrameLogic.GetInstance().m_LianZhanUILogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_LianZhanUILogic.Close();
            GameUIFrameLogic.GetInstance().m_LianZhanUILogic = null;
        }

        var chuangonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ChuanGong);
        if (chuangonUI != null && chuangonUI.isOpen())
        {
            // The ChuanGong window is closed through DalbeNo.UI with false as its second argument,
            // not through a direct Close call.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ChuanGong, false, false, true, true);
        }

        if (GameUIFrameLogic.GetInstance().m_CaiJiLogic != null)
        {
            GameUIFrameLogic.GetInstance().m_CaiJiLogic.Close();
        }

        if (PlayZone.GetInstance().autoFindRoad != null)
        {
            PlayZone.GetInstance().autoFindRoad.gameObject.SetActive(false);
        }

        if (PlayZone.GetInstance().autoFightSprite != null)
        {
            PlayZone.GetInstance().autoFightSprite.gameObject.SetActive(false);
        }

        PlayZone.GetInstance().HideZuduiFubenDamageBox();

        TeamUIManager.CloseTeamUI();

        //断线重连UI
        LostTowerInfoUILogic.CheckReconnectState();

        GameUIFrameLogic.GetInstance().CloseNormalFullScreenUI();

        RelifeLogic.CloseRelife();

        GameUIFrameLogic.GetInstance().CloseNormalTop();// 隐藏导航按钮...

        Super.ClearHintDatas();

        FlowerEffectUILogic.HideAllEffect();

        if (Global.Data != null && Global.Data.PortableGoodsDataList != null)
        {
            Global.Data.PortableGoodsDataList.Clear();
        }

        // The function-preview window stays open for ntype 3, like the other quick-move
        // exceptions.
        if (GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic != null && ntype != 3 && GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.bIsOpen == true)
        {
            //关闭新功能预告
            GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.Close();
        }

        if (Super.CgCtrl != null)
        {
            Super.CgCtrl.ClearCgItems(true);
        }

        if (GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic != null && GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.isOpen() == true)
        {
            GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.Close();
        }

        LevelPTLogic plantformTowerLayer = LevelPTLogic.Instance;
        if (plantformTowerLayer != null && plantformTowerLayer.isOpen())
        {
            plantformTowerLayer.Close();
        }

        SlowMotionEffect.EndEffect();//慢动作关闭

        SkillUILogic.ResetSkillData(); //返回主界面时刷新主界面技能按钮为自动战斗技能

        FightTeamManagerLogic.LastRecuritTime = 0;

        Super.GData.isShowDead = false;

        MUVoiceManager.GetInstance().ExitRealTimeScene();

        PlayZone.GetInstance().CloseAllWindows();

        // ClearData receives false only when ntype is 5, and true for every other type.
        KuaFuGoToMapManager.ClearData(5 != ntype);

        if (Camera.main != null)
        {
            // Any SkyBox under the main camera is destroyed, so the next scene does not inherit
            // it.
            SkyBox sky = Camera.main.GetComponentInChildren<SkyBox>();
            if (sky != null && sky.gameObject != null)
            {
                GameObject.Destroy(sky.gameObject);
            }
        }

        // Per-session flags and cached lists on Global.Data are reset. iLevel goes to -1 and two
        // goods lists go to null, so nothing from this session survives into the next one.
        if (Global.Data != null)
        {
            Global.Data.xinFuKuangHuanIsOpen = false;

            Global.Data.firstState = null;
            Global.Data.leijiState = null;
            Global.Data.iLevel = -1;
            Global.Data.ClearMsgLock();

            Global.Data.JingLianTips = false;
            Global.Data.NewCangKuGoodsDataList = null;
        }
    }
    /// <summary>
    /// Fills the name, VIP, level, UID and server labels from the current role. It does nothing
    /// unless a game is being played. VIP level 0 or below shows an empty label and level 3 shows
    /// "v3". The server label is empty when there is no last-server record.
    /// </summary>
    private void InitUserActorInfo()
    {
        if (Global.Data.PlayGame == false)
            return;

        SetUserPicInfo();
        this.m_lblName.text = Global.Data.roleData.RoleName;
        this.m_lblVip.text = Global.Data.roleData.VIPLevel <= 0 ? string.Empty : string.Format("v{0}", Global.Data.roleData.VIPLevel);
        this.m_lblLevel.text = Global.Data.roleData.UiLevel;
        this.m_lblUID.text = string.Format("UID {0}", Global.Data.roleData.RoleID);
        if (Global.Data.ServerData != null && Global.Data.ServerData.LastServer != null)
        {
            this.m_lblServer.text = Global.Data.ServerData.LastServer.strServerName;
        }
        else
        {
            this.m_lblServer.text = string.Empty;
        }
    }

    public void SetUserPicInfo()
    {
        // Draws the role's head icon at 80 by 80. The occupation is first passed through
        // CalcOriginalOccupationID, and the role's openid and head-icon URL go along to
        // SetHeadIconTex.
        SetHeadIconTex(m_texPersonImg.gameObject, Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation), Global.Data.roleData.openid, Global.Data.roleData.headIconURL, 80, 80, 5, true, true);
    }


    /// <summary>
    /// Attaches every handler for the game tab, the tab switch and the quality choices. Each
    /// control is skipped when its prefab lookup returned null. For each settings toggle the stored
    /// value is set before its onChange handler is added, so seeding the toggle never runs the
    /// handler.
    /// </summary>
    private void InitContrlMsg()
    {
        if (this.m_Backgrund)
        {
            // The background shows a blurred copy of the scene, and clicking it closes the window,
            // which also saves.
            m_Backgrund.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
            UIEventListener.Get(m_Backgrund.gameObject).onClick = (s) =>
            {
                Close();
            };
        }

        if (null != this.m_BtnJueSe)
        {
            m_BtnJueSe.MouseLeftButtonUp = (s) =>
            {
                // Close sits inside the subscriber check, so without a DPSelectedItem subscriber
                // this button does nothing at all.
                if (null != DPSelectedItem) { DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 103 }); Close(); }
            };
        }
        if (null != this.m_BtnClose)
        {
            m_BtnClose.MouseLeftButtonUp = (s) =>
            {
                if (null != DPSelectedItem) { DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 106 }); Close(); }
            };
        }

        if (null != this.m_BtnGame)
        {
            // Switches to the game tab: title, panel visibility, tab sprites and label offsets. It
            // also refreshes the role info, because InitUserActorInfo may have returned early when
            // the window opened.
            UIEventListener.Get(m_BtnGame.gameObject).onClick = (s) =>
            {
                m_RenderTitle.text = TMLocalization.Get("STR_YOUXISHEZHI937");
                NGUITools.SetActive(m_PnlGame.gameObject, true);
                NGUITools.SetActive(m_PnlGuaji.gameObject, false);
                m_BtnGame.spriteName = "2JiYeQian_01";
                m_BtnGuaji.spriteName = "2JiYeQian_02";
                m_LabelGame.gameObject.transform.localPosition = new Vector3(10f, -2f, -1f);
                m_LabelGuaji.gameObject.transform.localPosition = new Vector3(22f, -2f, -1f);

                this.InitUserActorInfo();
            };
        }
        if (null != this.m_BtnGuaji)
        {
            // Switches to the auto-fight tab. It produces the same state as OpenGuaJi.
            UIEventListener.Get(m_BtnGuaji.gameObject).onClick = (s) =>
            {
                m_RenderTitle.text = TMLocalization.Get("STR_GUAJISHEZHI971");
                NGUITools.SetActive(m_PnlGame.gameObject, false);
                NGUITools.SetActive(m_PnlGuaji.gameObject, true);
                m_BtnGame.spriteName = "2JiYeQian_02";
                m_BtnGuaji.spriteName = "2JiYeQian_01";
                m_LabelGame.gameObject.transform.localPosition = new Vector3(22f, -2f, -1f);
                m_LabelGuaji.gameObject.transform.localPosition = new Vector3(10f, -2f, -1f);
            };
        }

        if (null != this.m_BtnLieBiao)
        {
            m_BtnLieBiao.MouseLeftButtonUp = (s) =>
            {
                if (null != DPSelectedItem) { DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 104 }); Close(); }
            };
        }
        // The user-center button is visible only when IsBtnppCenter is set. Its click handler is
        // attached when that flag or IsDNY is set. Under IsDNY it opens the platform SDK centre;
        // otherwise it opens the UserCenter parameter, or the built-in address when that parameter
        // was empty at setup time.
        if (null != this.m_BtnppCenter)
        {
            if(Context.IsDNY)
            {
                m_BtnppCenter.SetButtonBackgroundSprite("AnNiu01_2ZI");
            }
            var userCentenURL = ConfigSystemParam.GetSystemParamByName("UserCenter");
            bool hasUserCenter = !string.IsNullOrEmpty(userCentenURL);   
            m_BtnppCenter.gameObject.SetActive(IsBtnppCenter);
            MUDebug.Log("设置m_BtnppCenter显示==" + m_BtnppCenter.gameObject.activeSelf);
            if (IsBtnppCenter || Context.IsDNY )
            {
                m_BtnppCenter.MouseLeftButtonUp = (s) =>
                {
                    if(Context.IsDNY)
                    {
                        MUDebug.Log("打开用户中心");
                        PlatSDKMgr.ShowUserCenter();
                    }
                    else
                    {
                        const string defaultUserCenterURL = "https://bbs.publisher.example/forum.php?mod=forumdisplay&fid=57723&ADTAG=game.app.qjjx";
                        WGPlatform.Instance.WGOpenUrl(hasUserCenter ? ConfigSystemParam.GetSystemParamByName("UserCenter") : defaultUserCenterURL);
                    }

                };
            }
        }

        if (null != this.m_BtnQuitGame)
        {
            m_BtnQuitGame.MouseLeftButtonUp = (s) =>
            {
                // Unlike the other bottom buttons, quit raises ID 105 without closing the window,
                // so the owner decides what follows.
                if (null != DPSelectedItem) { DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 105 }); };
            };
        }

        if (null != this.m_ChkMusic)
        {
            // The toggle component is disabled, so its own click cannot flip the check.
            // OnMusicBtnClick and RefreshMusicState drive the check by changing its sprite's alpha
            // instead.
            UIEventListener.Get(m_ChkMusic.gameObject).onClick = OnMusicBtnClick;
            m_ChkMusic.enabled = false;
            RefreshMusicState();

            // These handlers keep the check in step when a voice room is joined or left. Close
            // removes them again.
            EventDelegate.Add(GFMPlugin.Instance.joinOKHandler, OnGFMJoin);
            EventDelegate.Add(GFMPlugin.Instance.quitOKHandler, OnGFMQuit);
        }

        if (null != this.m_ChkSound)
        {
            // A checked sound box means game audio is off. Checking it stops playing sounds, but
            // only when the setting was not already off.
            if (Global.Data.SysSetting.mCloseGameAudio)
            {
                this.m_ChkSound.value = true;
            }
            EventDelegate.Add(m_ChkSound.onChange, () =>
            {
                if (m_ChkSound.value == true)
                {
                    if (Global.Data.SysSetting.mCloseGameAudio == false)
                    {
                        Global.Data.SysSetting.mCloseGameAudio = true;
                        TMAudioManager.Instance.StopPlaySound();
                    }
                }
                else
                {
                    if (Global.Data.SysSetting.mCloseGameAudio == true)
                    {
                        Global.Data.SysSetting.mCloseGameAudio = false;
                    }
                }
            });
        }

        if (null != this.m_ChkDuiWu)
        {
            // Checked means RefuseTeamRequest is true. The flag is written straight through on
            // every change. The same pattern repeats for trading, flower effects and private chat
            // below.
            if (Global.Data.SysSetting.RefuseTeamRequest)
            {
                m_ChkDuiWu.value = true;
            }
            EventDelegate.Add(m_ChkDuiWu.onChange, () =>
            {
                Global.Data.SysSetting.RefuseTeamRequest = m_ChkDuiWu.value;
            });
        }

        if (null != this.m_ChkJiaoYi)
        {
            if (Global.Data.SysSetting.RefuseExchangeRequest)
            {
                m_ChkJiaoYi.value = true;
            }
            EventDelegate.Add(m_ChkJiaoYi.onChange, () =>
            {
                Global.Data.SysSetting.RefuseExchangeRequest = m_ChkJiaoYi.value;
            });
        }

        if (null != this.m_ChkFlowerEffect)
        {
            if (Global.Data.SysSetting.RefuseShowFlowerEffect)
            {
                m_ChkFlowerEffect.value = true;
            }
            EventDelegate.Add(m_ChkFlowerEffect.onChange, () =>
            {
                Global.Data.SysSetting.RefuseShowFlowerEffect = m_ChkFlowerEffect.value;
            });
        }

        if (null != this.m_ChkSiLiao)
        {
            if (Global.Data.SysSetting.RefusePrivateChat)
            {
                m_ChkSiLiao.value = true;
            }
            EventDelegate.Add(m_ChkSiLiao.onChange, () =>
            {
                Global.Data.SysSetting.RefusePrivateChat = m_ChkSiLiao.value;
            });
        }

        if (null != this.m_ChkPingBiWanJia)
        {
            if (Global.Data.SysSetting.HideOtherRoles)
            {
                m_ChkPingBiWanJia.value = true;
            }
            // Besides storing HideOtherRoles, this saves system settings at once, refreshes the
            // main UI's hide icon when that UI is open, and updates which other roles the scene
            // shows.
            EventDelegate.Add(m_ChkPingBiWanJia.onChange, () =>
            {
                Global.Data.SysSetting.HideOtherRoles = m_ChkPingBiWanJia.value;
                if (GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
                {
                    GameUIFrameLogic.GetInstance().m_MainUILogic.RefreshHideIcon();
                }
                Global.SaveSystemSettings();
                Global.Data.GameScene.UpdateOtherRoleVisible();
            });
        }

        if (null != this.m_WanJiaSlider)
        {
            // The visible-player maximum comes from MaxSeenPlayer. It is replaced by the first
            // render-setting value when the CPU reports under 2200 MHz, or when the GPU level is
            // anything but Low.
            var deviceLevel =LGQualityManager.DeviceLevel;
            mMaxVisiblePlayerSetting = ConfigSystemParam.GetSystemParamIntNumByName("MaxSeenPlayer");
            if (SystemInfo.processorFrequency < 2200 || LGQualityManager.GPULevel != TMDeviceLevel.Low)
            {
                mMaxVisiblePlayerSetting = LGQualityManager.mRenderSettings.MaxVisiblePlayer[0];
            }
            mMinVisiblePlayerSetting = ConfigSystemParam.GetSystemParamIntNumByName("MinSeenPlayer");
            int maxNum= mMaxVisiblePlayerSetting - mMinVisiblePlayerSetting;
            // The slider is wired only when the range is not negative and the minimum is not
            // negative. Otherwise it keeps its prefab state.
            if (maxNum >= 0 && mMinVisiblePlayerSetting >= 0)
            {
                // A stored count of zero or below is replaced by MaxVisiblePlayer + 1. The label
                // shows one more than the quality manager's MaxVisiblePlayer value.
                if (Global.Data.SysSetting.PlayerNum <= 0)
                {
                    this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                    Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                }
                else
                {
                    this.m_PlayerCount.text = Global.Data.SysSetting.PlayerNum + TMLocalization.Get("STR_REN6746");
                }

                if (maxNum != 0)
                {
                    // Slider position is (count − min) / range. With min 5, max 25 and count 15
                    // that is 10 / 20 = 0.5. A count below the minimum gives 0, and a zero range
                    // pins the slider at 0.
                    this.m_WanJiaSlider.value = (Global.Data.SysSetting.PlayerNum >= mMinVisiblePlayerSetting ? Global.Data.SysSetting.PlayerNum - mMinVisiblePlayerSetting : 0) / (float)(maxNum);
                }
                else
                {
                    this.m_WanJiaSlider.value = 0f;
                }
                // The value was already assigned from code above, so the first onChange after this
                // flag is cleared is treated as coming from code and ignored.
                isDrag = false;
                EventDelegate.Add(this.m_WanJiaSlider.onChange, () =>
                {
                    if (!isDrag)
                    {
                        isDrag = true;
                        return;
                    }
                    // The slider value is turned back into a count by truncation. With value 0.49,
                    // range 20 and min 5, that gives (int)9.8 + 5 = 14.
                    int num = ((int)(m_WanJiaSlider.value * maxNum)) + mMinVisiblePlayerSetting;
                    if (num < mMinVisiblePlayerSetting)
                    {
                        return;
                    }
                    if (Global.Data.SysSetting.PlayerNum <= 0)
                    {
                        this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                        Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                    }
                    else
                    {
                        Global.Data.SysSetting.PlayerNum = num;
                        this.m_PlayerCount.text = (Global.Data.SysSetting.PlayerNum) + TMLocalization.Get("STR_REN6746");
                        // The quality manager keeps one less than the displayed count, matching
                        // the +1 used when the label is filled from it.
                        LGQualityManager.MaxVisiblePlayer = Global.Data.SysSetting.PlayerNum - 1;
                    }
                });
            }
        }

        if (null != this.m_ChkPingBiTeXiao)
        {
            if (Global.Data.SysSetting.HideGameEffect)
            {
                m_ChkPingBiTeXiao.value = true;
            }
            EventDelegate.Add(m_ChkPingBiTeXiao.onChange, () =>
            {
                // Hiding effects sets HideGameEffect, hides other roles' effects and turns
                // particles off. Unchecking reverses all three.
                if (m_ChkPingBiTeXiao.value)
                {
                    Global.Data.SysSetting.HideGameEffect = true;
                    Global.HideOtherRoleEffect(!Global.Data.SysSetting.HideGameEffect);
                    LGQualityManager.ParticleEnabled = false;
                }
                else
                {
                    Global.Data.SysSetting.HideGameEffect = false;
                    Global.HideOtherRoleEffect(!Global.Data.SysSetting.HideGameEffect);
                    LGQualityManager.ParticleEnabled = true;
                }
            });
        }

        if (null != this.m_ChkBangHuiJoin_Btn)
        {
            // This flag is stored inverted: a checked box means BangHuiJoin is false, and the
            // handler writes back the negated value.
            if (!Global.Data.SysSetting.BangHuiJoin)
            {
                m_ChkBangHuiJoin_Btn.value = true;
            }
            EventDelegate.Add(m_ChkBangHuiJoin_Btn.onChange, () =>
            {
                Global.Data.SysSetting.BangHuiJoin = !m_ChkBangHuiJoin_Btn.value;
            });
        }
        

        if (null != this.m_SiLiao)
        {
            // Each of the four voice toggles mirrors one boolean in SysSetting. It is set to
            // checked only when that boolean is true, so false keeps the prefab's default.
            if (Global.Data.SysSetting.SiLiaoYuYin)
                m_SiLiao.value = true;
            EventDelegate.Add(m_SiLiao.onChange, () =>
            {
                Global.Data.SysSetting.SiLiaoYuYin = m_SiLiao.value;

            });
        }

        if (null != this.m_HaoYou)
        {
            if (Global.Data.SysSetting.HaoYouYuYin)
                m_HaoYou.value = true;

            EventDelegate.Add(m_HaoYou.onChange, () =>
            {
                Global.Data.SysSetting.HaoYouYuYin = m_HaoYou.value;
            });
        }

        if (null != this.m_DuiWu)
        {
            if (Global.Data.SysSetting.DuiWuYuYin)
                m_DuiWu.value = true;

            EventDelegate.Add(m_DuiWu.onChange, () =>
            {
                Global.Data.SysSetting.DuiWuYuYin = m_DuiWu.value;
            });
        }

        if (null != this.m_BangPai)
        {
            if (Global.Data.SysSetting.BangHuiYuYin)
                m_BangPai.value = true;
            EventDelegate.Add(m_BangPai.onChange, () =>
            {
                Global.Data.SysSetting.BangHuiYuYin = m_BangPai.value;
            });
        }




        // The radio that matches the current quality setting is preselected before the quality
        // handlers are added below. Opening the window therefore does not reset the player count.
        if (LGQualityManager.QualitySetting == TMQualitySetting.High)
        {
            if (null != this.m_RadioCheckHuaZhi && m_RadioCheckHuaZhi.value == false)
            {
                m_RadioCheckHuaZhi.value = true;
            }
        }
        else if (LGQualityManager.QualitySetting == TMQualitySetting.Low)
        {
            if (null != this.m_RadioCheckLiuChang && m_RadioCheckLiuChang.value == false)
            {
                m_RadioCheckLiuChang.value = true;
            }
        }
        else if (LGQualityManager.QualitySetting == TMQualitySetting.Middle)
        {
            if (null != this.m_RadioCheckHuaZhiZhong && m_RadioCheckHuaZhiZhong.value == false)
            {
                m_RadioCheckHuaZhiZhong.value = true;
            }
        }
        else if (LGQualityManager.QualitySetting == TMQualitySetting.Auto)
        {
            if (null != this.m_AutoRadioCheck && m_AutoRadioCheck.value == false)
            {
                m_AutoRadioCheck.value = true;
            }
        }

        // Picking a quality level, High here, resets the player count to MaxVisiblePlayer + 1 and
        // moves the slider to match. isDrag is cleared first, so that slider move is not written
        // back as a user drag. A value of false from the radio being deselected is ignored.
        if (null != this.m_RadioCheckHuaZhi)
        {
            EventDelegate.Add(m_RadioCheckHuaZhi.onChange, () =>
            {
                if (m_RadioCheckHuaZhi.value == true)
                {
                    LGQualityManager.QualitySetting = TMQualitySetting.High;
                    this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                    Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                    isDrag = false;
                    this.m_WanJiaSlider.value = (Global.Data.SysSetting.PlayerNum >= mMinVisiblePlayerSetting ? Global.Data.SysSetting.PlayerNum - mMinVisiblePlayerSetting : 0) / (float)(mMaxVisiblePlayerSetting - mMinVisiblePlayerSetting);
                }
            });
        }

        if (null != this.m_RadioCheckLiuChang)
        {
            EventDelegate.Add(m_RadioCheckLiuChang.onChange, () =>
            {
                if (m_RadioCheckLiuChang.value == true)
                {
                    LGQualityManager.QualitySetting = TMQualitySetting.Low;
                    this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                    Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                    isDrag = false;
                    this.m_WanJiaSlider.value = (Global.Data.SysSetting.PlayerNum >= mMinVisiblePlayerSetting ? Global.Data.SysSetting.PlayerNum - mMinVisiblePlayerSetting : 0) / (float)(mMaxVisiblePlayerSetting - mMinVisiblePlayerSetting);
                }
            });
        }

        if (null != this.m_RadioCheckHuaZhiZhong)
        {
            EventDelegate.Add(m_RadioCheckHuaZhiZhong.onChange, () =>
            {
                if (m_RadioCheckHuaZhiZhong.value == true)
                {
                    LGQualityManager.QualitySetting = TMQualitySetting.Middle;
                    this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                    Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                    isDrag = false;
                    this.m_WanJiaSlider.value = (Global.Data.SysSetting.PlayerNum >= mMinVisiblePlayerSetting ? Global.Data.SysSetting.PlayerNum - mMinVisiblePlayerSetting : 0) / (float)(mMaxVisiblePlayerSetting - mMinVisiblePlayerSetting);
                }
            });
        }

        if (null != this.m_AutoRadioCheck)
        {
            EventDelegate.Add(m_AutoRadioCheck.onChange, () =>
            {
                if (m_AutoRadioCheck.value == true)
                {
                    LGQualityManager.QualitySetting = TMQualitySetting.Auto;
                    this.m_PlayerCount.text = (LGQualityManager.MaxVisiblePlayer + 1) + TMLocalization.Get("STR_REN6746");
                    Global.Data.SysSetting.PlayerNum = LGQualityManager.MaxVisiblePlayer + 1;
                    isDrag = false;
                    this.m_WanJiaSlider.value = (Global.Data.SysSetting.PlayerNum >= mMinVisiblePlayerSetting ? Global.Data.SysSetting.PlayerNum - mMinVisiblePlayerSetting : 0) / (float)(mMaxVisiblePlayerSetting - mMinVisiblePlayerSetting);
                }
            });
        }
        // Copies the role name to the clipboard and shows a localized hint.
        if (m_BtnInfo != null)
        {
            UIEventListener.Get(m_BtnInfo.gameObject).onClick = s =>
                {
                    Super.HintMainText(TMLocalization.Get("STR_YICHENGGONGJIANGJIAOSE5948"));
                    QMQJJava.SetClipBoardData(Global.Data.roleData.RoleName);
                };
        }
    }

    #region 挂机设置UI

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Fills the contact label from the ServerPhoneNum system parameter once the UI has loaded.
        m_ContactTal.text = ConfigSystemParam.GetSystemParamByName("ServerPhoneNum");

    }

    /// <summary>
    /// Hooks each auto-fight toggle's UIButton click so that the toggle's value is copied into
    /// CopyAutoFightData. Each onClick list is cleared first, so running this again does not stack
    /// handlers. The handlers read CopyAutoFightData when clicked, so they rely on InitPartSize
    /// having created it. Afterwards the window opens on the game tab.
    /// </summary>
    private void InitState()
    {
        UIButton yaopin = null;
        if (m_yaopin != null)
        {
            yaopin = m_yaopin.gameObject.GetComponent<UIButton>();
        }

        UIButton cailiao = null;
        if (m_cailiao != null)
        {
            cailiao = m_cailiao.gameObject.GetComponent<UIButton>();
        }

        UIButton tujianSuipian = null;
        if (m_tujianSuipian != null)
        {
            tujianSuipian = m_tujianSuipian.gameObject.GetComponent<UIButton>();
        }

        UIButton baiseZhuangbei = null;
        if (m_baiseZhuangbei != null)
        {
            baiseZhuangbei = m_baiseZhuangbei.gameObject.GetComponent<UIButton>();
        }

        UIButton lvseZhuangbei = null;
        if (m_lvseZhuangbei != null)
        {
            lvseZhuangbei = m_lvseZhuangbei.gameObject.GetComponent<UIButton>();
        }

        UIButton lanseZhuangbei = null;
        if (m_lanseZhuangbei != null)
        {
            lanseZhuangbei = m_lanseZhuangbei.gameObject.GetComponent<UIButton>();
        }

        UIButton zisezhuangbei = null;
        if (m_zisezhuangbei != null)
        {
            zisezhuangbei = m_zisezhuangbei.gameObject.GetComponent<UIButton>();
        }

        UIButton chengseyishang = null;
        if (m_chengseyishang != null)
        {
            chengseyishang = m_chengseyishang.gameObject.GetComponent<UIButton>();
        }

        UIButton hongseyishang = null;
        if (m_hongseyishang != null)
        {
            hongseyishang = m_hongseyishang.gameObject.GetComponent<UIButton>();
        }

        UIButton other = null;
        if (m_other != null)
        {
            other = m_other.gameObject.GetComponent<UIButton>();
        }

        UIButton fuhuoshi = null;
        if (m_fuhuoshi != null)
        {
            fuhuoshi = m_fuhuoshi.gameObject.GetComponent<UIButton>();
        }

        UIButton jingyingboss = null;
        if (m_jingyingboss != null)
        {
            jingyingboss = m_jingyingboss.gameObject.GetComponent<UIButton>();
        }

        UIButton fanji = null;
        if (m_fanji != null)
        {
            fanji = m_fanji.gameObject.GetComponent<UIButton>();
        }

        UIButton zengyi = null;
        if (m_zengyi != null)
        {
            zengyi = m_zengyi.gameObject.GetComponent<UIButton>();
        }

        // The handlers are attached to the button's onClick, not to the toggle's onChange. Toggle
        // values set from code, as UpdateData does, do not run them.
        if (m_yaopin != null && yaopin != null)
        {
            yaopin.onClick.Clear();
            EventDelegate.Add(yaopin.onClick, () =>
            {
                if (m_yaopin != null)
                {
                    CopyAutoFightData.YaoPin = m_yaopin.value;
                }
            });
        }

        if (m_cailiao != null && cailiao != null)
        {
            cailiao.onClick.Clear();
            EventDelegate.Add(cailiao.onClick, () =>
            {
                CopyAutoFightData.CaiLiao = m_cailiao.value;
            });
        }

        if (m_tujianSuipian != null && tujianSuipian != null)
        {
            tujianSuipian.onClick.Clear();
            EventDelegate.Add(tujianSuipian.onClick, () =>
            {
                CopyAutoFightData.TuJianSuiPian = m_tujianSuipian.value;
            });
        }

        if (m_baiseZhuangbei != null && baiseZhuangbei != null)
        {
            baiseZhuangbei.onClick.Clear();
            EventDelegate.Add(baiseZhuangbei.onClick, () =>
            {
                if (m_baiseZhuangbei != null)
                {
                    CopyAutoFightData.Color_Bai = m_baiseZhuangbei.value;
                    //屏蔽白绿蓝装备同时影响
                    CopyAutoFightData.Color_Lv = m_baiseZhuangbei.value;
                    CopyAutoFightData.Color_Lan = m_baiseZhuangbei.value;
                }
            });
        }

        if (m_lanseZhuangbei != null && lanseZhuangbei != null)
        {
            lanseZhuangbei.onClick.Clear();
            EventDelegate.Add(lanseZhuangbei.onClick, () =>
            {
                if (m_lanseZhuangbei != null)
                {
                }
            });
        }

        if (m_zisezhuangbei != null && zisezhuangbei != null)
        {
            zisezhuangbei.onClick.Clear();
            EventDelegate.Add(zisezhuangbei.onClick, () =>
            {
                if (m_zisezhuangbei != null)
                {
                    CopyAutoFightData.Color_Zi = m_zisezhuangbei.value;
                }
            });
        }

        if (m_chengseyishang != null && chengseyishang != null)
        {
            chengseyishang.onClick.Clear();
            EventDelegate.Add(chengseyishang.onClick, () =>
            {
                if (m_chengseyishang != null)
                {
                    CopyAutoFightData.Color_Cheng = m_chengseyishang.value;
                }
            });
        }

        if (m_hongseyishang != null && hongseyishang != null)
        {
            hongseyishang.onClick.Clear();
            EventDelegate.Add(hongseyishang.onClick, () =>
            {
                if (m_hongseyishang != null)
                {
                    CopyAutoFightData.Color_Hong = m_hongseyishang.value;
                }
            });
        }

        if (m_other != null && other != null)
        {
            other.onClick.Clear();
            EventDelegate.Add(other.onClick, () =>
            {
                if (m_other != null)
                {
                    CopyAutoFightData.QiTaDaoJu = m_other.value;
                }
            });
        }

        if (m_fuhuoshi != null && fuhuoshi != null)
        {
            fuhuoshi.onClick.Clear();
            EventDelegate.Add(fuhuoshi.onClick, () =>
            {
                if (m_fuhuoshi != null)
                {
                    CopyAutoFightData.AutoRealive = m_fuhuoshi.value;
                }
            });
        }

        if (m_jingyingboss != null && jingyingboss != null)
        {
            jingyingboss.onClick.Clear();
            EventDelegate.Add(jingyingboss.onClick, () =>
            {
                if (m_jingyingboss != null)
                {
                    CopyAutoFightData.DontAttackBigBoss = m_jingyingboss.value;
                }
            });
        }

        if (m_fanji != null && fanji != null)
        {
            fanji.onClick.Clear();
            EventDelegate.Add(fanji.onClick, () =>
            {
                if (m_fanji != null)
                {
                    CopyAutoFightData.AutoAntiAttack = m_fanji.value;
                }
            });
        }

        if (m_zengyi != null && zengyi != null)
        {
            zengyi.onClick.Clear();
            EventDelegate.Add(zengyi.onClick, () =>
            {
                // Turning this toggle on is gated by VIP level. VIPZiDongMaiYao holds two levels,
                // for example "3,5", and the lower one (3) is the entry bar. At VIP 4 the life
                // flag follows the toggle while the magic flag stays false. At VIP 2, or with
                // fewer than two configured values, the toggle is forced off, both flags are
                // cleared and saved, and the recharge window opens.
                if (m_zengyi != null)
                {
                    if (m_zengyi.value)
                    {
                        int[] levelVIP = ConfigSystemParam.GetSystemParamIntArrayByName("VIPZiDongMaiYao", ',');   //VIP等级要求
                        int levelVIPMin = 0;
                        if (levelVIP.Length>1)
                        {
                            levelVIPMin = levelVIP[0];
                            if (levelVIP[1] < levelVIPMin)
                                levelVIPMin = levelVIP[1];
                        }
                        if (levelVIP.Length>1 && Global.Data.roleData.VIPLevel >= levelVIPMin)  //大于最低等级要求
                        {
                            if (Global.Data.roleData.VIPLevel >= levelVIP[0])   //满足第一等级要求
                                CopyAutoFightData.LifeLessThanXDoByVIP = m_zengyi.value;
                            else                                                //否则按钮状态设置为关闭
                                CopyAutoFightData.LifeLessThanXDoByVIP = false;

                            if (Global.Data.roleData.VIPLevel >= levelVIP[1])   //满足第二等级要求
                                CopyAutoFightData.MagicLessThanXDoByVIP = m_zengyi.value;
                            else                                                //否则按钮状态设置为关闭
                                CopyAutoFightData.MagicLessThanXDoByVIP = false;
                        }
                        else    //否则提示需要充值
                        {
                            m_zengyi.value = false;
                            CopyAutoFightData.LifeLessThanXDoByVIP = m_zengyi.value;
                            CopyAutoFightData.MagicLessThanXDoByVIP = m_zengyi.value;
                            SaveSettings();
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true);
                            int nWndTpye = (int)E_UIWindows_Type.E_UIWindows_ChongZhi;
                            // When the recharge window closes, the settings UI is shown again
                            // through PlayZone and, if it is open, switched back to the auto-fight
                            // tab.
                            DalbeNo.SetUICloseCallBack((E_UIWindows_Type)nWndTpye, () =>
                            {
                                PlayZone.GetInstance().ShowUI(ChuanQiUI.Setting);
                                SystemSettingUILogic systemSettingUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemSettingUI) as SystemSettingUILogic;
                                if (systemSettingUILogic != null && systemSettingUILogic.isOpen())
                                {
                                    systemSettingUILogic.OpenGuaJi();
                                }
                            });
                        }
                    }
                    else
                    {
                        CopyAutoFightData.LifeLessThanXDoByVIP = m_zengyi.value;
                        CopyAutoFightData.MagicLessThanXDoByVIP = m_zengyi.value;
                    }
                }
            });
        }

        // Slider changes are turned straight into HP and MP percentages on the copy. That includes
        // changes made from code, such as InitPartSize positioning the sliders.
        if (m_Slider1 != null)
        {
            EventDelegate.Add(m_Slider1.onChange, () =>
            {
                _LifeLessThanXScrollonChange();
            });
        }

        if (m_Slider2 != null)
        {
            EventDelegate.Add(m_Slider2.onChange, () =>
            {
                _MagicLessThanXScrollonChange();
            });
        }

        // Every fresh load starts on the game tab, using the same tab state as the game-tab click.
        NGUITools.SetActive(this.m_PnlGame.gameObject, true);
        NGUITools.SetActive(this.m_PnlGuaji.gameObject, false);
        m_BtnGame.spriteName = "2JiYeQian_01";
        m_BtnGuaji.spriteName = "2JiYeQian_02";
        m_LabelGame.gameObject.transform.localPosition = new Vector3(10f, -2f, -1f);
        m_LabelGuaji.gameObject.transform.localPosition = new Vector3(22f, -2f, -1f);
    }

    /// <summary>
    /// Shows the auto-fight tab. Outside code, such as the recharge close callback, uses it to
    /// return the user to that panel.
    /// </summary>
    public void OpenGuaJi()
    {
        m_RenderTitle.text = TMLocalization.Get("STR_GUAJISHEZHI971");
        NGUITools.SetActive(this.m_PnlGame.gameObject, false);
        NGUITools.SetActive(this.m_PnlGuaji.gameObject, true);
        m_BtnGame.spriteName = "2JiYeQian_02";
        m_BtnGuaji.spriteName = "2JiYeQian_01";
        m_LabelGame.gameObject.transform.localPosition = new Vector3(22f, -2f, -1f);
        m_LabelGuaji.gameObject.transform.localPosition = new Vector3(10f, -2f, -1f);
    }

    public void CheckChange()
    {
    }

    public void _LifeLessThanXScrollonChange()
    {
        UISlider slider = this.m_Slider1;
        // The slider maps to a percentage from 0 to 99: 0.25 × 99 = 24.75 rounds to 25, shown as
        // "25%". InitPartSize applies the reverse, dividing by 99, so the stored value
        // round-trips.
        CopyAutoFightData.LifeLessThanX = Mathf.RoundToInt(slider.value * 99);
        m_attr1.text = CopyAutoFightData.LifeLessThanX + "%";
    }

    public void _MagicLessThanXScrollonChange()
    {
        UISlider slider = this.m_Slider2;
        // Same 0 to 99 mapping as the HP slider, stored as MagicLessThanX.
        CopyAutoFightData.MagicLessThanX = Mathf.RoundToInt(slider.value * 99);
        m_attr2.text = CopyAutoFightData.MagicLessThanX + "%";
    }

    #endregion

    public AldaRix.GameEngine.Brush BodyBackground
    {
        set
        {
        }
    }

    /// <summary>
    /// Clamps a text box to a whole number from 1 to 1000. The cap drops to 500 when the country
    /// parameter is "korea". Text that does not parse is logged and becomes 1, and "2500" is
    /// rewritten as "1000".
    /// </summary>
    private void TextBox_TextChanged(object sender, object e)
    {
        TextBox textbox = sender as TextBox;
        if (null == textbox)
        {
            return;
        }
        int MaxNum = 1000;
        string cou = Global.GetXapParamByName("country", string.Empty);
        if ("korea" == cou)
        {
            MaxNum = 500;
        }

        int xcm = 0;
        try
        {
            xcm = Convert.ToInt32(textbox.Text);
            if (xcm >= MaxNum)
            {
                xcm = MaxNum;
            }

            if (xcm <= 1)
            {
                xcm = 1;
            }
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
            xcm = 1;
        }
        textbox.Text = xcm.ToString();
    }

    /// <summary>
    /// Same clamping as TextBox_TextChanged, except the upper bound is 9999 unless the country
    /// parameter is "korea".
    /// </summary>
    [Obsolete("目前先保留自动速度设置，可能之后会用到，用日常界面内的数量替换用!", false)]
    private void TextBox_TextChanged2(object sender, object e)
    {
        TextBox textbox = sender as TextBox;
        if (null == textbox)
        {
            return;
        }
        int MaxNum = 9999;
        string cou = Global.GetXapParamByName("country", string.Empty);
        if ("korea" == cou)
        {
            MaxNum = 500;
        }

        int xcm = 0;
        try
        {
            xcm = Convert.ToInt32(textbox.Text);
            if (xcm >= MaxNum)
            {
                xcm = MaxNum;
            }

            if (xcm <= 1)
            {
                xcm = 1;
            }
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
            xcm = 1;
        }
        textbox.Text = xcm.ToString();
    }

    public void AutoFightNotify(int fighting)
    {

    }

    /// <summary>
    /// Pulls the toggles into the copy, then makes the copy the global auto-fight data and persists
    /// both settings files. If the radius shrinks during auto-fighting (15 to 5, say), the fight
    /// centre moves to the leader's current tile. After this the window's copy and
    /// Global.Data.AutoFightData are the same object, so later clicks edit the global data
    /// directly.
    /// </summary>
    public void SaveSettings()
    {
        UpdateData(true);

        if (CopyAutoFightData == null)
        {
            Global.GameDebugError(TMLocalization.Get("STR_WEILIAOJIEJUETEJIA6078"));
            return;
        }

        if ((Global.Data.AutoFightData.FightRadius > CopyAutoFightData.FightRadius) && Global.IsAutoFighting())    //挂机半径变小，重置挂机中心点
            Global.Data.AutoFightData.FightPoint = new AldaRix.Drawing.Point(Global.Data.GameScene.Leader.Coordinate.X, Global.Data.GameScene.Leader.Coordinate.Y);

        Global.Data.AutoFightData = CopyAutoFightData;
        Global.GameDebugError("为了解决JIRA 特加日志跟踪  http://jira.example:8080/browse/MUII-3137  SystemSettingUIlogic Global.Data.AutoFightData = CopyAutoFightData;  内部变量CopyAutoFightData赋值给全局变量");
        Global.SaveAutoFightSettings();
        Global.SaveSystemSettings();
        // Sends the HP and MP thresholds for automatic drinking once the new data is in place.
        GameInstance.Game.SpriteModAutoDrink(CopyAutoFightData.LifeLessThanX, CopyAutoFightData.MagicLessThanX);

        if (null != DPSelectedItem)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 0, IDType = 0 });
        }
    }

    /// <summary>
    /// Moves data in one of two directions. With save=true, toggle values go into the copy, several
    /// pickup flags are fixed, and the combined pickup bitmask is computed, stored and sent. With
    /// save=false, the stored bitmask is expanded into booleans and pushed into the toggles. The
    /// toggles are used without null checks, so the prefab must contain all of them.
    /// </summary>
    public void UpdateData(bool save = false)
    {
        if (CopyAutoFightData == null)
        {
            return;
        }

        if (save)
        {
            CopyAutoFightData.YaoPin = m_yaopin.value;
            CopyAutoFightData.QiTaDaoJu = m_other.value;
            CopyAutoFightData.CaiLiao = m_cailiao.value;
            CopyAutoFightData.TuJianSuiPian = m_tujianSuipian.value;
            // The white-equipment toggle feeds the white, green and blue flags together, matching
            // its click handler.
            CopyAutoFightData.Color_Bai = m_baiseZhuangbei.value;
            CopyAutoFightData.Color_Lv = m_baiseZhuangbei.value;
            CopyAutoFightData.Color_Lan = m_baiseZhuangbei.value;
            CopyAutoFightData.Color_Zi = m_zisezhuangbei.value;
            CopyAutoFightData.Color_Cheng = m_chengseyishang.value;
            CopyAutoFightData.Color_Hong = m_hongseyishang.value;
            CopyAutoFightData.FightRadius = FightRadius;
            CopyAutoFightData.BaoShi = true;
            CopyAutoFightData.YuMao = true;
            CopyAutoFightData.MenPiaoCaiLiao = true;
            CopyAutoFightData.AutoCollectBlue = false;
            CopyAutoFightData.AutoCollectPurple = false;
            // The bitmask is built from the flags just set. It is stored on the copy so that the
            // load branch can expand it again next time.
            int autoGet = Global.GetAutoGetThingsFlag(CopyAutoFightData);
            // 下次打开时按它重建各项
            CopyAutoFightData.AutoPickThingFlags = autoGet;
            GameInstance.Game.SpriteUpdateGetThingFlagCmd(autoGet);
            Global.GameDebugError("为了解决JIRA 特加日志跟踪  http://jira.example:8080/browse/MUII-3137  Ui数据给内存数据赋值   CopyAutoFightData.Color_Lan：{0}", CopyAutoFightData.Color_Lan);
        }
        else
        {
            // Rebuilds the individual pickup booleans from AutoPickThingFlags before they are
            // shown, so the toggles reflect the last saved bitmask.
            Global.SetAutoGetThingsValus(CopyAutoFightData, CopyAutoFightData.AutoPickThingFlags);

            m_yaopin.value = CopyAutoFightData.YaoPin;
            m_other.value = CopyAutoFightData.QiTaDaoJu;
            m_cailiao.value = CopyAutoFightData.CaiLiao;
            m_tujianSuipian.value = CopyAutoFightData.TuJianSuiPian;
            m_baiseZhuangbei.value = CopyAutoFightData.Color_Bai;
            m_lanseZhuangbei.value = CopyAutoFightData.Color_Lan;
            Global.GameDebugError("为了解决JIRA 特加日志跟踪  http://jira.example:8080/browse/MUII-3137  把内存数据赋值给UI   CopyAutoFightData.Color_Lan：{0}", CopyAutoFightData.Color_Lan);
            m_zisezhuangbei.value = CopyAutoFightData.Color_Zi;
            m_chengseyishang.value = CopyAutoFightData.Color_Cheng;
            m_hongseyishang.value = CopyAutoFightData.Color_Hong;
            FightRadius = CopyAutoFightData.FightRadius;
            // The stored radius is snapped to 5, 10 or 15 and the matching radio is checked. A
            // value of 0 or below also falls into the 5 group.
            if (FightRadius <= FightRadiu0)
            {
                CopyAutoFightData.FightRadius = FightRadiu0;
                m_dingdian.value = true;
            }
            else if (FightRadius <= FightRadiu1)
            {
                CopyAutoFightData.FightRadius = FightRadiu1;
                m_benditu.value = true;
            }
            else
            {
                CopyAutoFightData.FightRadius = FightRadiu2;
                m_dangqiantu.value = true;
            }
        }
    }

    /// <summary>
    /// Called from InitializeComponent. It creates CopyAutoFightData from the global data, seeds
    /// the combat toggles and both threshold sliders, and attaches the radius radio handlers. It
    /// then fixes the auto-fight skill and loads the pickup toggles through UpdateData(false). The
    /// radius handlers are added before UpdateData(false) checks a radio, so FightRadius stays
    /// consistent with whatever radio ends up selected.
    /// </summary>
    public void InitPartSize(int width, int height)
    {
        //自动战斗设置
        CopyAutoFightData = Global.CopyAutoFight(Global.Data.AutoFightData);
        // The single zengyi toggle is seeded from the magic flag only, even though its handler can
        // set the life flag as well.
        m_zengyi.value = CopyAutoFightData.MagicLessThanXDoByVIP;
        m_fuhuoshi.value = CopyAutoFightData.AutoRealive;
        m_fanji.value = CopyAutoFightData.AutoAntiAttack;
        m_jingyingboss.value = CopyAutoFightData.DontAttackBigBoss;

        if (m_attr1 != null && m_Slider1 != null)
        {
            m_attr1.text = CopyAutoFightData.LifeLessThanX.ToString() + "%";
            m_Slider1.value = CopyAutoFightData.LifeLessThanX / 99f;
        }
        if (m_attr2 != null && m_Slider2 != null)
        {
            m_attr2.text = CopyAutoFightData.MagicLessThanX.ToString() + "%";
            m_Slider2.value = CopyAutoFightData.MagicLessThanX / 99f;
        }

        if (m_dingdian != null)
        {
            EventDelegate.Add(m_dingdian.onChange, () =>
            {
                if (m_dingdian.value)
                {
                    FightRadius = FightRadiu0;
                }
            });
        }

        if (m_benditu != null)
        {
            EventDelegate.Add(m_benditu.onChange, () =>
            {
                if (m_benditu.value)
                {
                    FightRadius = FightRadiu1;
                }
            });
        }

        if (m_dangqiantu != null)
        {
            EventDelegate.Add(m_dangqiantu.onChange, () =>
            {
                if (m_dangqiantu.value)
                {
                    FightRadius = FightRadiu2;
                }
            });
        }

        RefreshSkillIcon();
        UpdateData(false);
        SystemHelpMgr.OnAction(UIObjIDs.AutoPart, HelpStateEvents.Actived);
    }

    /// <summary>
    /// Replaces a stored skill that is not an auto-fight skill with SkillManager's default
    /// auto-fight skill. It then makes that skill the scene's default skill.
    /// </summary>
    private void RefreshSkillIcon()
    {
        if (!SkillManager.IsAutoFightSkill(CopyAutoFightData.SkillID))
        {
            CopyAutoFightData.SkillID = SkillManager.GetAutoFightSkillID();
        }
        MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(304);
        int resID = vo == null ? -1 : vo.MagicIcon;
        Global.Data.GameScene.SetDefaultSkillID(CopyAutoFightData.SkillID);
    }


    /// <summary>
    /// Shows a hot error message for a server result. Type 0 inserts the given message into its
    /// template, and types 1, 2 and 4 show fixed texts. Type 3 first tries CollectItems and shows
    /// the full-bag message only when nothing was sent for sale. Other types are ignored.
    /// </summary>
    public static void NotifyResult(int type, string message, params string[] param0)
    {
        switch (type)
        {
            case 0:
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_NINBEIJIBAIQINGLI505"), message));
                    break;
                }
            case 1:
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LIXIANGUAJISHIJIAN447")));
                    break;
                }
            case 2:
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LIXIANGUAJIJINGYAN448")));
                    break;
                }
            case 3:
                {
                    if (!CollectItems())
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_NINDEBEIBAOYIMAN6742")));
                    }
                    break;
                }
            case 4:
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_SHIYONGLIXIANGUAJI449")));
                    break;
                }
        }
    }
    /// <summary>
    /// Sells collected equipment, and only when auto-fighting with a full bag and at least one
    /// candidate from LoadAllEquip. Candidate IDs are joined with commas, for example "101,102",
    /// and sent in one quick-sale request. It returns true once that request is sent.
    /// </summary>
    public static bool CollectItems()
    {
        if (!Global.IsAutoFighting())
        {
            return false;
        }

        if (!GoodsManager.IsBagFull())
        {
            return false;
        }

        List<GoodsData> vec_ItemDelList = LoadAllEquip();
        if (vec_ItemDelList.Count <= 0)
        {
            return false;
        }


        int nCategorie = 0;
        string GoodsId = string.Empty;

        for (int i = 0; i < vec_ItemDelList.Count; i++)
        {
            GoodsData gd = vec_ItemDelList[i];

            if (gd == null)
            {
                continue;
            }

            if (GoodsId.Length > 0)
            {
                GoodsId += ",";
            }
            GoodsId += gd.Id;
            GoodVO goodData = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            nCategorie = GoodVOLogic.GetCategoriyByGoodsID(gd.GoodsID);
        }
        if (GoodsId != string.Empty)
        {
            // nCategorie holds the category of the last item in the loop. Categories 9 and 10
            // select sale mode 3 and all others mode 2.
            if (nCategorie == 9 || nCategorie == 10)
            {
                // 勇气背包
                GameInstance.Game.SpriteOneKeyQuickSaleOut(3, GoodsId, 1);
            }
            else
            {
                // 普通背包
                GameInstance.Game.SpriteOneKeyQuickSaleOut(2, GoodsId, 1);
            }

            vec_ItemDelList.Clear();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Lists bag items that may be auto-sold. Each has a positive count, passes CanSaleOutGoods,
    /// has a category from 0 to 32 other than 9 or 10, is not in use and has a GoodVO. It is then
    /// matched against the global pickup flags by its excellence-attribute count: 0 counts as
    /// white, 1–2 as green, 3–4 as blue and 5 or more as purple. An item with 2 attributes is
    /// listed only when AutoCollectGreen is set.
    /// </summary>
    private static List<GoodsData> LoadAllEquip()
    {
        List<GoodsData> vecList = new List<GoodsData>();
        GoodsData gd = null;
        int categorie = -1;

        if (Global.Data.roleData.GoodsDataList != null)
        {
            if (Global.Data.roleData.GoodsDataList == null)
                return vecList;

            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                gd = Global.Data.roleData.GoodsDataList[i];
                if (gd == null)
                {
                    continue;
                }

                if (gd.GCount <= 0)
                {
                    continue;
                }

                categorie = GoodVOLogic.GetCategoriyByGoodsID(gd.GoodsID);

                // 只有时效、跨服、等级、超过回合数的物品会返回FALSE,其他情况返回TRUE
                if (!Super.CanSaleOutGoods(gd))
                {
                    continue;
                }
                //装备
                if (categorie >= 0 && categorie < 33)
                {
                    // 魔石暂时不处理..MUII-8718
                    if (categorie == 9 || categorie == 10)
                    {
                        continue;
                    }
                    else
                    {
                        if (gd.Using > 0)
                            continue;

                        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);

                        if (vo == null)
                            continue;

                        //白色装备
                        if (Global.Data.AutoFightData.AutoCollectWhite && EquipManager.GetZhuoyueAttributeCount(gd.ExcellenceDic) == 0)
                        {
                            vecList.Add(gd);
                        }

                        int count = EquipManager.GetZhuoyueAttributeCount(gd);
                        // 绿色
                        if (Global.Data.AutoFightData.AutoCollectGreen && count > 0 && count < 3)
                        {
                            vecList.Add(gd);
                        }
                        // 蓝色
                        if (Global.Data.AutoFightData.AutoCollectBlue && count >= 3 && count < 5)
                        {
                            vecList.Add(gd);
                        }

                        // 紫色
                        if (Global.Data.AutoFightData.AutoCollectPurple && count >= 5)
                        {
                            vecList.Add(gd);
                        }
                    }
                }
            }
        }

        return vecList;
    }

    public void ShowHelpAnim(int id, int state = 0)
    {
        if (state > 0)
        {
            if (id == 0)
            {
            }
            else if (id == 1)
            {

            }
        }
        else
        {
            // A state of 0 or below hides the help mask.
            SystemHelpPart.HideMask();
        }

    }

    /// <summary>
    /// 主要用于重置一个角色有无进入过游戏的数据：如游戏中的引导 
    /// </summary>
    public static void ResetPlayerPrefs(int roleID)
    {
        // The key is the role ID followed by "NewUser", so role 1234 writes "1234NewUser" = 0.
        PlayerPrefs.SetInt(roleID + "NewUser", 0);
    }

    #region 微端静音设置

    /// <summary>
    /// Music counts as off when the user closed it, or while the voice plugin reports being in a
    /// room.
    /// </summary>
    private static bool gameMusicCloseState
    {
        get
        {
            var cl = Global.Data.SysSetting.CloseGameMusic;
            var inRoom = GFMPlugin.Instance.InRoom;
            return cl || inRoom;
        }
    }

    void RefreshMusicState()
    {
        // Alpha 1 shows the check and alpha 0 hides it. This stands in for the toggle state,
        // because the toggle component is disabled.
        m_ChkMusic.activeSprite.alpha = gameMusicCloseState ? 1 : 0;
    }

    void OnGFMJoin()
    {
        RefreshMusicState();
    }

    void OnGFMQuit()
    {
        RefreshMusicState();
    }

    void OnMusicBtnClick(GameObject go)
    {
        // While in a voice room the music setting cannot change. A message box is shown and the
        // click has no other effect.
        if (GFMPlugin.Instance.InRoom)
        {
            DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_WEIBAOZHENGDIANTAISHOU6747"));
            return;
        }

        // The stored setting is flipped and the check fades to the new state over 0.15 seconds.
        // Turning music off stops background, ambient and NPC talk sounds. Turning it on starts
        // the current map's background music and resumes ambient sound.
        bool val = !Global.Data.SysSetting.CloseGameMusic;
        TweenAlpha.Begin(m_ChkMusic.activeSprite.gameObject, 0.15f, val ? 1.0f : 0.0f);
        Global.Data.SysSetting.CloseGameMusic = val;

        if (val)
        {
            TMAudioManager.Instance.StopBackGroundSound();
            TMAudioManager.Instance.StopAllAmbSound();
            TMAudioManager.Instance.StopNPCTalkSound();
        }
        else
        {
            TMAudioManager.Instance.PlayBackgroundSound(SettingMapVOLogic.GetMapMusicFileByCode(Global.Data.roleData.MapCode));
            TMAudioManager.Instance.StopAllAmbSound(false);
        }
    }

    /// <summary>
    /// Stops all music without changing the stored setting, so ResumeMusic can later restore it.
    /// </summary>
    public static void StopMusic()
    {
        TMAudioManager.Instance.StopBackGroundSound();
        TMAudioManager.Instance.StopAllAmbSound();
        TMAudioManager.Instance.StopNPCTalkSound();
    }

    /// <summary>
    /// Reapplies the stored setting. It keeps everything stopped when music is closed, and
    /// otherwise restarts the current map's background music and ambient sound.
    /// </summary>
    public static void ResumeMusic()
    {
        if (Global.Data.SysSetting.CloseGameMusic)
        {
            TMAudioManager.Instance.StopBackGroundSound();
            TMAudioManager.Instance.StopAllAmbSound();
            TMAudioManager.Instance.StopNPCTalkSound();
        }
        else
        {
            TMAudioManager.Instance.PlayBackgroundSound(SettingMapVOLogic.GetMapMusicFileByCode(Global.Data.roleData.MapCode));
            TMAudioManager.Instance.StopAllAmbSound(false);
        }
    }

    #endregion
}
