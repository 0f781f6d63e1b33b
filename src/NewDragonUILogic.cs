/*
 * Runs the full-screen treasure-draw window, which switches between three modes (EquipItem, Pet
 * and ShiPin) through the static baoZangType. Open reads config into cost, point and award arrays
 * and sends the first server queries. OnUILoadFinish then builds the view for the current mode. A
 * draw button checks currency and warehouse space, records baoType, curIndex, curTime and isChou,
 * and starts an animation. Update sends the draw request once the mode's delay has passed. Server
 * replies arrive through HandleChouBack or ProcessShiPinDigAward, which fill awardDatas and show
 * the result panel. The free-draw countdown runs in the TickProc coroutine, which
 * RefreshByServerData and ProcessShiPinData restart from server data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Mellalia.Contract;
using Mellalia.Contract.Data;
using Server.Data;
using TMAudio;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using Server.Tools;

/// <summary>
/// Window logic built on TMUIBase. The window type and level overrides identify it to the UI
/// framework. The lifecycle overrides (Open, InitializeComponent, OnUILoadFinish, Close) drive the
/// setup and teardown that the rest of the class depends on.
/// </summary>
public class NewDragonUILogic : TMUIBase
{
    /// <summary>
    /// Constants from here down are mostly child object names passed to the GetGameObject,
    /// GetTMButton, GetLabel, GetSprite and GetGrid lookups. Renaming a node in the layout without
    /// updating its constant makes that lookup fail.
    /// </summary>
    private const string BANGZUAN = "Bangzuan";
    private const string JULONGB = "JuLongYB";
    private const string JINGLINGB = "LingJingBi";
    private const string DoubleObj = "DoubleObj";//双倍
    protected const string n_Collider = "Collider";
    private const string CenterItem = "CenterItem";
    private const string DuiHuanBtn = "DuiHuanBtn";
    private const string CloseBtn = "CloseBtn";
    private const string delong3 = "delong3";
    private const string ModalShow = "ModalShow";
    private const string BaoXiang = "BaoXiang";
    protected const string n_delong1 = "delong1";
    protected const string n_delong2 = "delong2";
    protected const string n_shiPinDelong = "shiPinDelong";
    protected const string n_NormalOneBtnBang = "NormalOneBtnBang";
    protected const string n_NormalTenBtnBang = "NormalTenBtnBang";
    protected const string n_NormalOneBtn = "NormalOneBtn";
    protected const string n_NormalTenBtn = "NormalTenBtn";
    protected const string n_FreeLab = "FreeLab";
    protected const string n_Grid = "Grid";
    private const string Right = "Right";
    private const string Center = "Center";
    private const string quanbu = "quanbu";
    private const string CancelBtn = "CancelBtn";
    private const string RetryBtn = "RetryBtn";
    private const string xunbaobaoxiang_kaiqi = "xunbaobaoxiang_kaiqi";
    private const string effect = "effect";
    private const string JuLongBaoZang_cangku_effect = "JuLongBaoZang_cangku_effect";
    private const string JuLongBaoZang_cangku_effect1 = "JuLongBaoZang_cangku_effect1";
    private const string JuLongBaoZang_cangku_effect2 = "JuLongBaoZang_cangku_effect2";
    private const string JuLongBaoZang_cangku_effect3 = "JuLongBaoZang_cangku_effect3";
    private const string GOODS = "GOODS";
    private const string bg = "bg";
    private const string huodong_deng1 = "huodong_deng1";
    private const string huodong_deng2 = "huodong_deng2";
    private const string huodong_deng3 = "huodong_deng3";
    private const string OneItem = "OneItem";
    private const string PanelOne = "PanelOne";
    private const string delong1RedPoint = "delong1RedPoint";
    private const string delong2RedPoint = "delong2RedPoint";
    private const string delong3RedPoint = "delong3RedPoint";
    private const string DoubleObj1 = "DoubleObj1";
    private const string DoubleObj2 = "DoubleObj2";
    protected const string n_LeftBar = "LeftBar";
    private const string jifenBtn = "jifenBtn";
    private const string bak = "bak";
    private const string ziTip = "ziTip";
    private const string xunbao_effect = "xunbao_effect";
    private const string newTip = "newTip";
    private const string RightUp = "RightUp";
    private const string ZuanShiLab = "ZuanShiLab";
    private const string BindZuanShiLab = "BindZuanShiLab";
    private const string backs = "backs";
    private const string OpenEffect = "OpenEffect";
    private const string ChouJiangEffect = "ChouJiangEffect";
    private const string center_01 = "center_01";
    private const string NeiZhuangShi = "NeiZhuangShi";
    private const string biaoTiLab = "biaoTiLab";
    private const string ZuanShiSprite = "ZuanShiSprite";
    protected const string n_normalOneTxt = "normalOneTxt";
    protected const string n_normalOneCount = "normalOneCount";
    protected const string n_normalTenTxt = "normalTenTxt";
    protected const string n_normalTenCount = "normalTenCount";
    protected const string n_normalOneBangTxt = "normalOneBangTxt";
    protected const string n_normalOneBangCount = "normalOneBangCount";
    protected const string n_normalTenBangTxt = "normalTenBangTxt";
    protected const string n_normalTenBangCount = "normalTenBangCount";
    protected const string n_normalOneIcon = "normalOneIcon";
    protected const string n_normalTenIcon = "normalTenIcon";
    protected const string n_normalOneBangIcon = "normalOneBangIcon";
    protected const string n_normalTenBangIcon = "normalTenBangIcon";
    private const string DoubleLab = "DoubleLab";
    private const string DoubleAwardBtn = "DoubleAwardBtn";
    protected const string n_probabilityBtn = "probabilityBtn";

    private const string TipLeft = "TipLeft";
    private const string TipRight = "TipRight";
    private const string MoneySprite = "MoneySprite";

    private const string GetJiFenOne = "GetJiFenOne";
    private const string GetJiFenTen = "GetJiFenTen";
    /// <summary>
    /// GetJiFen serves two roles: it is a child name looked up in GetChildConponent, and it is the
    /// system parameter name that LoadStaticInfo reads into jifenArray.
    /// </summary>
    private const string GetJiFen = "GetJiFen";
    private const string HelpPanel = "HelpPanel";
    private const string Tips = "Tips";

    private const string n_huodong_ShiPin = "huodong_ShiPin";//时装宝藏的灯笼
    private const string n_delongShiPinRedPoint = "delongShiPinRedPoint";
    private const string n_DoubleObjShiPin = "DoubleObjShiPin";//左上角的双倍
    private const string n_DiBian_Gray = "DiBian_Gray";
    private const string n_ShiPinBack = "ShiPinBack";//时装宝藏得到物品得背景

    /// <summary>
    /// Sprite names applied by SetBtnSpriteName. The lantern button for the active mode gets
    /// LIGHT_SPR_NAME and the other lantern buttons get DARK_SPR_NAME.
    /// </summary>
    public static readonly string LIGHT_SPR_NAME = "loght2";
    public static readonly string DARK_SPR_NAME = "light1";

    /// <summary>
    /// The numeric value of the current mode is sent to the server in SpriteExecuteImpetrateCmd and
    /// compared with spanType in HandleChouBack. Changing these numbers breaks the match between a
    /// request and its reply.
    /// </summary>
    public enum BaoType
    {
        Pet = 1,
        EquipItem = 2,
        ShiPin = 3,
    }

    /// <summary>
    /// Argument of RequestDoubleAwardTime. ShiPin (3) sends a binary STTOO_GetInfo request; the
    /// other values send a text command containing the role id and the type.
    /// </summary>
    public enum DoubleAwardBaoZangType
    {
        BaoZangJuLong = 1,
        BaoZhangPet = 2,
        ShiPin = 3,
    }

    /// <summary>
    /// State of the single free draw. None ends the TickProc loop, Free means a free draw is
    /// available now, and Zuan is set on each countdown tick while time remains.
    /// </summary>
    public enum QiFuOneTimeType
    {
        None = 0,
        Free = 1,
        BangZuan = 2,
        Zuan = 3,
    }

    GameObject m_Tips;
    GameObject m_DoubleObj;
    protected TMButton m_Collider;
    GameObject m_HelpPanel;

    GameObject m_GetJiFenOne;
    GameObject m_GetJiFenTen;
    TMButton m_DoubleAwardBtn;
    TMButton m_probabilityBtn;
    UILabel m_DoubleLab;
    UISprite m_ZuanShiSprite;
    GameObject m_CenterItem;
    UILabel m_biaoTiLab;

    TMButton m_DuiHuanBtn;

    TweenRotation neiZhuangTween;
    GameObject m_NeiZhuangShi;
    TweenRotation centerTween;
    GameObject m_center_01;
    GameObject m_ChouJiangEffect;
    GameObject m_backs;
    Animation openAnim;

    UILabel m_BindZuanShiLab;
    UILabel m_ZuanShiLab;
    GameObject m_CloseBtn;
    GameObject m_RightUp;
    UILabel m_newTip;
    GameObject m_ziTip;
    GameObject m_bak;
    TMButton m_jifenBtn;
    GameObject m_ModalShow;
    GameObject m_BaoXiang;
    protected GameObject m_LeftBar;
    protected Animation m_LeftBarAnim;

    GameObject m_delong1RedPoint;
    GameObject m_delong2RedPoint;
    GameObject m_delong3RedPoint;
    GameObject m_DoubleObj1;
    GameObject m_DoubleObj2;
    protected TMButton m_delong1;
    protected TMButton m_delong2;
    protected TMButton m_shiPinDelong;
    protected TMButton m_delong3;
    protected TMButton m_NormalOneBtnBang;
    protected TMButton m_NormalTenBtnBang;
    protected TMButton m_NormalOneBtn;
    protected TMButton m_NormalTenBtn;
    protected UILabel m_FreeLab;
    protected UIGrid m_Grid;

    GameObject m_Right;
    GameObject m_Center;
    UIGrid m_quanbu;
    TMButton m_CancelBtn;
    TMButton m_RetryBtn;
    GameObject m_GOODS;
    /// <summary>
    /// Four sparkle effects that PlayCangkuStarAnim turns on one after another and that ResetAnim
    /// and ResetCangKuAnim turn off. Every entry must be non-null before those loops run.
    /// </summary>
    GameObject[] cangKuEffects = new GameObject[4];
    Animation cangKuAnim;
    UISprite m_bg;
    GameObject m_huodong_deng1;
    GameObject m_huodong_deng2;
    GameObject m_huodong_deng3;
    GameObject m_OneItem;
    GameObject m_PanelOne;
    /// <summary>
    /// Ten result slots taken from the first ten children of GOODS, laid out as two rows of five.
    /// itemEffect holds the second child of each slot.
    /// </summary>
    Transform[] goodsItems = new Transform[10];
    GameObject[] itemEffect = new GameObject[10];
    GameObject m_OpenEffect;
    /// <summary>
    /// Static, so its value survives between openings of the window and is visible to other code.
    /// The jifen button copies it into BaoZangJiFenLogic.BaoType. Reset puts it back to EquipItem
    /// on Close.
    /// </summary>
    public static NewDragonUILogic.BaoType baoZangType = NewDragonUILogic.BaoType.EquipItem;
    /// <summary>
    /// Gate for the Retry and Cancel handlers. RefreshPanel2 clears it when a result is shown, and
    /// in the shown code only OnUILoadFinish sets it back to true.
    /// </summary>
    private bool canChou = true;
    protected UILabel m_normalOneTxt;
    protected UILabel m_normalOneCount;
    protected UILabel m_normalTenTxt;
    protected UILabel m_normalTenCount;
    protected UILabel m_normalOneBangTxt;
    protected UILabel m_normalOneBangCount;
    protected UILabel m_normalTenBangTxt;
    protected UILabel m_normalTenBangCount;
    protected GameObject m_normalOneIcon, m_normalTenIcon, m_normalOneBangIcon, m_normalTenBangIcon;
    GameObject m_DiBian_Gray;
    GameObject m_GetJiFen;

    UILabel m_TipLeft;
    UILabel m_TipRight;
    UISprite m_MoneySprite;
    UILabel m_HelpTitleLb;
    UITexture m_HelpBlurTex;

    GameObject m_huodong_ShiPin;
    GameObject m_delongShiPinRedPoint;
    GameObject m_DoubleObjShiPin;
    GameObject m_ShiPinBack;

    /// <summary>
    /// Draw-in-progress lock. A draw start sets it. It is cleared by ContinueClick, by switching to
    /// a different mode, or by opening the warehouse through Ondelong3Click. Update only sends a
    /// draw request while it is true.
    /// </summary>
    public bool isChou = false;

    /// <summary>
    /// Value of Time.realtimeSinceStartup when the current draw's wait began. Zero means no request
    /// is pending. Update resets it to 0 right after sending, so each draw is sent to the server
    /// once.
    /// </summary>
    public float curTime = 0;

    private List<GoodsData> awardGoodIds;
    private List<GoodsData> dragonAwardGoodIds;
    private List<GoodsData> shiPinAwardGoodsIds;//时装的宝藏
    /// <summary>
    /// Current free-draw state. It is written by RefreshByServerData, ProcessShiPinData and
    /// TickProc, and it is copied into chouType when a request is sent.
    /// </summary>
    private NewDragonUILogic.QiFuOneTimeType OneTimeType;

    /// <summary>
    /// Seconds until the next free Pet draw, as last reported by the server. Its setter also
    /// recomputes endTime.
    /// </summary>
    private int _remainTime = 0;
    public long _ShiPinFreeRemainTime = 0;


    /// <summary>
    /// Points earned for a single and a ten draw, read from the GetJiFen parameter. They are shown
    /// on the point labels when no multiplier is active.
    /// </summary>
    int[] jifenArray = new int[2];
    /// <summary>
    /// Cost layout, taken from how the draw buttons use it: [0] is a single draw paid with Gold,
    /// [1] a ten draw with Gold, [2] a single draw with DigMoney, and [3] a ten draw with DigMoney.
    /// </summary>
    int[] costMoney = new int[4];//用魔法币抽
    int[] qiFuDuiHuanMoney = new int[4];//积分兑换的奇符
    /// <summary>
    /// Discounts shown on the ten-draw buttons: [0] on the Gold ten button and [1] on the DigMoney
    /// ten button. shiPinZheKou keeps its initial 1 and 1 because no config value is read into it.
    /// </summary>
    float[] zheKouRate = new float[2];
    int[] costDragonMoney = new int[4];//用龙币抽
    float[] zheKouRateDragon = new float[2];
    int[] costShiPinMoney = new int[4];
    float[] shiPinZheKou = new float[] { 1, 1 };

    /// <summary>
    /// Absolute end of the Pet free-draw countdown in milliseconds of Global.GetCorrectLocalTime,
    /// or -1 before the first server value. mShiPinFreeEndTime is the ShiPin equivalent.
    /// </summary>
    long endTime = -1;
    long mShiPinFreeEndTime = -1;

    /// <summary>
    /// Stores the countdown as an absolute end time, so TickProc can recompute the seconds left on
    /// every tick. Example: value 90 at local time T ms gives endTime = T + 90000, so a late
    /// coroutine tick still reads the right remainder.
    /// </summary>
    public int RemainTime
    {
        get
        {
            return _remainTime;
        }

        set
        {
            _remainTime = value;
            endTime = Global.GetCorrectLocalTime() + _remainTime * 1000;
        }
    }

    /// <summary>
    /// ShiPin equivalent of RemainTime. ProcessShiPinData sets it from nTimeToNextFreeChance, and
    /// the setter converts those seconds into the millisecond end time mShiPinFreeEndTime.
    /// </summary>
    public long ShiPinFreeRemainTime
    {
        get { return _ShiPinFreeRemainTime; }
        set {
            _ShiPinFreeRemainTime = value;
            mShiPinFreeEndTime = Global.GetCorrectLocalTime() + _ShiPinFreeRemainTime * 1000;
        }
    }

    /// <summary>
    /// Built only on the first switch to ShiPin mode. mRealShiPinBack is a copy of m_ShiPinBack
    /// placed under m_Right, mShiPinChouJiangEffect is its first child, and mShiPinAnimator holds
    /// that child's animators. All three are null before then, which is why RefreshCurUI checks for
    /// null.
    /// </summary>
    GameObject mRealShiPinBack;
    GameObject mShiPinChouJiangEffect;
    Animator[] mShiPinAnimator;

    /// <summary>
    /// Currency code sent with a draw: 0 for the Gold buttons, 1 for DigMoney in EquipItem or
    /// ShiPin mode, and 2 for DigMoney in Pet mode. It is -1 until the first draw. The Retry
    /// handler reads it to choose a cost.
    /// </summary>
    protected int baoType = -1;

    /// <summary>
    /// Copies of the goods from the last result. HandleChouBack and ProcessShiPinDigAward rebuild
    /// it, and Retry reads its Count to choose between 1 and 10.
    /// </summary>
    protected List<GoodsData> awardDatas;

    private BaoZangLogic petBaoLogic;

    /// <summary>
    /// 1 for a single draw and 2 for a ten draw. It is sent to the server as the draw count
    /// argument and passed on to the result panel.
    /// </summary>
    protected int curIndex;

    /// <summary>
    /// Snapshot of OneTimeType taken when the request is sent, so the result panel sees the free
    /// state as it was when the draw was made.
    /// </summary>
    private NewDragonUILogic.QiFuOneTimeType chouType;

    private bool isSingle;

    /// <summary>
    /// Time.time of the last log request. Update sends a new one every 5 seconds.
    /// </summary>
    private float lastTime;

    /// <summary>
    /// New-year window read from the NewYearTime parameter. If the parameter is missing, both stay
    /// at the default DateTime, and newYearGood entries are used only when the current time falls
    /// inside this window.
    /// </summary>
    private DateTime startNewYearTime = new DateTime();
    private DateTime endNewYearTimeDate = new DateTime();

    /// <summary>
    /// Double-award window in local milliseconds from HandleTicks. RefreshDoubleAwardTip does
    /// nothing while either value is still -1.
    /// </summary>
    private long startTick = -1;

    private long endTick = -1;

    /// <summary>
    /// Display range from the DoubleTime parameter. Fields [2] and [3] are the shown dates, and
    /// beginTime is startTime moved back by the day count in field [0]. Example: a day count of 3
    /// puts beginTime three days before startTime.
    /// </summary>
    private DateTime startTime = new DateTime();
    private DateTime endTimeDate = new DateTime();

    private DateTime beginTime = new DateTime();
    private List<GameObject> iconList = new List<GameObject>();

    private long zuanShi = 0;

    /// <summary>
    /// The getter reads DigMoney live from role data, not from the backing field. The setter only
    /// stores the value and writes it to the label.
    /// </summary>
    public long ZuanShi
    {
        get { return Global.Data.roleData.DigMoney; }
        set
        {
            zuanShi = value;
            m_ZuanShiLab.text = zuanShi.ToString();
        }
    }

    private int bindZuanShi = 0;

    /// <summary>
    /// Same pattern as ZuanShi, applied to Gold and the bound-currency label.
    /// </summary>
    public int BindZuanShi
    {
        get { return Global.Data.roleData.Gold; }
        set
        {
            bindZuanShi = value;
            m_BindZuanShiLab.text = bindZuanShi.ToString();
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_NewDragonUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Reopening an already-open window closes it first, so all setup runs again from a clean
    /// state. LoadStaticInfo runs before the layout is loaded, filling the cost, point and award
    /// lists that the refresh methods read later.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadStaticInfo();
        LoadUIByPath(UIConst.UI_DRAGONBAONEW_PATH);
        OpenForm();
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenDragonTreasure", 1, 0);
    }

    /// <summary>
    /// Set by SetParam. When Context.IsDNY is true, OnUILoadFinish selects EquipItem for 0 and Pet
    /// for any other value.
    /// </summary>
    int link_index;

    /// <summary>
    /// A null param is ignored and the previous link_index is kept. Any other param must be a boxed
    /// int, or the cast throws InvalidCastException.
    /// </summary>
    public override void SetParam(object param)
    {
        if (param == null)
        {
            return;
        }
        link_index = (int)param;
    }

    private int _doubleAwardBaoZangType;

    /// <summary>
    /// True when the DragonOptiIsClose parameter is 0 or less. The lantern click handlers then
    /// ignore a click on the mode that is already active, unless the warehouse window is open.
    /// </summary>
    private bool isOptimizationCode;

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        isOptimizationCode = ConfigSystemParam.GetSystemParamIntNumByName("DragonOptiIsClose") <= 0;
        GetComponent();
    }

    /// <summary>
    /// Layout adjustments for the header sprite and, when the language is English, for the position
    /// of ziTip.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //最近十次 挪位置 字太长换行
        m_RightUp.transform.Find("Sprite").localPosition = new Vector3(-62, 0, 0);
        m_RightUp.transform.Find("Sprite").GetComponent<UISprite>().width = 410;
        //抽奖按钮 挪位置 字太长换行
        if(TMLocalization.CurLanguage == "en")
        {
            m_Right.transform.Find(ziTip).localPosition = new Vector3(51, -251, 0);
        }
    }

    /// <summary>
    /// The panel callback closes the window through DalbeNo.UI whenever it is called with false.
    /// The steps below run in order: reset animation states, register red points and request logs
    /// (RefreshStaticUI), show the dragon scene if needed (LoadLong), build the mode view
    /// (RefreshCurUI), and set the lanterns (RefreshDengLongShow).
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.Callback = (s) =>
            {
                if (!s)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_NewDragonUI, false, false, true, true);
                }
            };
        }
        // Opens the Retry and Cancel handlers again after the result panel cleared the flag in an
        // earlier session.
        CanChou = true;

        //初始化各个动画的状态
        PlayPetAnim(1, false);
        // Index 1 is the spinning draw effect and index 0 is the idle chest animation. Turning 1
        // off before turning 0 on leaves only the idle state visible.
        PlayPetAnim(0, true);//一开始就是摆宝藏的状态

        //1、刷新静态的UI
        RefreshStaticUI();

        LoadLong();

        //初始化上面的UI控件信息
        RefreshCurUI();
        RefreshDengLongShow();
        // Simulates a lantern click to pick the initial mode. The handlers ignore their GameObject
        // argument, so passing null is enough.
        if (Context.IsDNY)
        {
            if (link_index == 0)
            {
                m_delong1.MouseLeftButtonUp(null);
            }
            else
            {
                m_delong2.MouseLeftButtonUp(null);
            }
        }
    }

    /// <summary>
    /// Reset runs first: it unregisters tip handlers, stops coroutines and tears down the scene.
    /// Then the separate DragonRightLogic result window is closed, so it does not stay open without
    /// its parent.
    /// </summary>
    public override void Close()
    {
        Reset();
        DragonRightLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUIRight) as DragonRightLogic;
        NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("GongXiHuoDe_effect"), "Text", "_MainTex");
        if (logic != null && logic.isOpen())
        {
            logic.Close();
        }
        base.Close();
    }

    /// <summary>
    /// The type is stored before the connection checks, so it is kept even when nothing is sent.
    /// This method never changes baoZangType; callers set the mode themselves.
    /// </summary>
    private void RequestDoubleAwardTime(int doubleAwardBaoZangType)
    {
        this._doubleAwardBaoZangType = doubleAwardBaoZangType;
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        if (doubleAwardBaoZangType == (int)NewDragonUILogic.DoubleAwardBaoZangType.ShiPin)
        {
            STTOO_GetInfo t = new STTOO_GetInfo();
            t.nRoleID = Global.Data.roleData.RoleID;

            byte[] bytesData = DataHelperEx.ObjectToBytes<STTOO_GetInfo>(t);
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_TTOO_GETINFO, bytesData);
            return;
        }
        else
        {
            // Text request built from the current session's role id and the type, joined by
            // GetStringWithSplitStr with ':'.
            string dataStr = TMTools.GetStringWithSplitStr(":",
                    GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(),
                    doubleAwardBaoZangType);

            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_JULONG_MULTIPLE_TIME, dataStr);
        }
    }

    /// <summary>
    /// Sends the multiple-status query with only the role id, after the same play-state and network
    /// checks as RequestDoubleAwardTime.
    /// </summary>
    private void RequestIconIsDouble()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }

        string dataStr = TMTools.GetStringWithSplitStr(":",
                    GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString());

        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_MULTIPLE, dataStr);
    }

    /// <summary>
    /// Undoes the registrations and scene changes made while the window was open. It restores the
    /// static mode to EquipItem, so the next Open starts in that mode.
    /// </summary>
    private void Reset()
    {
        NewDragonUILogic.baoZangType = NewDragonUILogic.BaoType.EquipItem;
        if (aTmUIPanel != null)
        {
            aTmUIPanel.Callback = null;
        }
        ActivityTipManager.UnRegActivityTipItem((int)ActivityTipTypes.DragonChouJiang, Refreshpoint, true);
        // Here BaoZangChouJiang is registered again with a null handler, in place of the lambda
        // registered in RefreshStaticUI, while the other two tip types are unregistered.
        ActivityTipManager.RegActivityTipItem((int)ActivityTipTypes.BaoZangChouJiang, null);
        ActivityTipManager.UnRegActivityTipItem((int)ActivityTipTypes.ShiPinChouJiang, RefreshShiPinPoint, true);
        if (this.awardGoodIds != null)
        {
            this.awardGoodIds.Clear();
        }
        // The lists are dropped here. LoadStaticInfo creates and fills them again on the next
        // Open.
        this.awardGoodIds = null;
        if (this.dragonAwardGoodIds != null)
        {
            this.dragonAwardGoodIds.Clear();
        }
        this.dragonAwardGoodIds = null;
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            petBaoLogic.Close();
        }
        ClosePanel2();
        UISceneManager.Instance.DestroyDragonUIScene();
        if (UIManage.GetInstance().MainCamera != null)
        {
            UIManage.GetInstance().RefreshCameras(true);
        }
        // Releases the blur render texture created by the DoubleAwardBtn handler and clears the
        // reference, so the next click creates a new one.
        if (m_HelpBlurTex)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_HelpBlurTex.mainTexture as RenderTexture);
            m_HelpBlurTex.mainTexture = null;
        }
    }

    /// <summary>
    /// Hides the result panel if it exists and is showing. While m_Center is still null, nothing
    /// happens.
    /// </summary>
    protected void ClosePanel2()
    {
        if (m_Center != null)
        {
            if (m_Center.activeSelf)
            {
                m_Center.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Binds the controls of the warehouse-style result layout found under paretnObj and wires its
    /// Retry and Cancel buttons. Every child named below must exist, or later calls fail on null.
    /// </summary>
    private void GetChildConponent(GameObject paretnObj)
    {
        cangKuAnim = paretnObj.GetComponent<Animation>();
        m_OneItem = GetGameObject(OneItem, paretnObj);
        m_OneItem.transform.localPosition = new Vector3(5, 56, 0);
        m_TipLeft = GetLabel(TipLeft, paretnObj);
        m_TipRight = GetLabel(TipRight, paretnObj);
        m_MoneySprite = GetSprite(MoneySprite, paretnObj);
        m_GetJiFen = GetGameObject(GetJiFen, paretnObj);
        m_PanelOne = GetGameObject(PanelOne, paretnObj);
        m_GOODS = GetGameObject(GOODS, paretnObj);
        m_Tips = GetGameObject(Tips, paretnObj);
        m_quanbu = GetGrid(quanbu, paretnObj);
        m_CancelBtn = GetTMButton(CancelBtn, paretnObj);
        m_RetryBtn = GetTMButton(RetryBtn, paretnObj);
        m_bg = GetSprite(bg, paretnObj);
        Transform bgtran = m_bg.transform.FindChild("Sprite");
        if (bgtran != null)
        {
            bgtran.transform.localPosition = new Vector3(-16f, -229, 0);
        }
        // Slot layout: x = -201 + 102 * column. Indices 0 to 4 sit at y 103 and indices 5 to 9 at
        // y 9, so columns fall at x = -201, -99, 3, 105 and 207. ResetAnim repeats the same
        // formula.
        for (int i = 0; i < 10; i++)
        {
            goodsItems[i] = m_GOODS.transform.GetChild(i);
            if (i < 5)
            {
                goodsItems[i].transform.localPosition = new Vector3(-201 + 102 * i, 103, 0);
            }
            else
            {
                goodsItems[i].transform.localPosition = new Vector3(-201 + 102 * (i - 5), 9, 0);
            }
            itemEffect[i] = goodsItems[i].GetChild(1).gameObject;
        }
        // Guards: a draw is in flight, the result panel has locked draws, or the warehouse
        // animation is still enabled (ResetAnim disables it about 2 seconds later). In any of
        // these cases the click is ignored.
        m_RetryBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (isChou)
            {
                return;
            }
            if (!CanChou)
            {
                return;
            }
            if (cangKuAnim.enabled)
            {
                return;
            }
            int count;
            if (this.awardDatas != null)
            {
                // Repeats the last draw size: a one-item result counts as a single draw and
                // anything else as a ten draw. The warehouse must have room for that many items.
                count = awardDatas.Count == 1 ? 1 : 10;
                if (!GoodsManager.IsJingLingCangKuAvailable(count))
                {
                    Global.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), count));
                    return;
                }
            }

            // Cost table: curIndex 1 or 2 (single or ten) against baoType 0 (Gold, entries 0 and
            // 1) or 1 (DigMoney, entries 2 and 3).
            int cost = 0;
            if (curIndex == 1 && baoType == 0)
            {
                cost = costMoney[0];
            }
            else if (curIndex == 2 && baoType == 0)
            {
                cost = costMoney[1];
            }
            else if (curIndex == 1 && baoType == 1)
            {
                cost = costMoney[2];
            }
            else if (curIndex == 2 && baoType == 1)
            {
                cost = costMoney[3];
            }
            PlayAwardAnim();

            // A Gold retry starts at once. A DigMoney retry first asks for confirmation and shows
            // the ten-draw or single-draw price.
            if (baoType == 0)
            {
                if (Global.Data.roleData.Gold < cost)
                {
                    Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                    return;
                }

                // Setting curTime and isChou here, together with PlayAnim called by DelayPlayAnim
                // 1.2 seconds later, arms Update to send the request. DelayResetAnim restores the
                // warehouse layout after 2 seconds.
                curTime = Time.realtimeSinceStartup;
                isChou = true;
                PlayCangKuAnim();
                if (aTmUIPanel != null)
                {
                    StartCoroutine(DelayPlayAnim(), "NewDragonUILogic.DelayPlayAnim", false);
                    StartCoroutine(DelayResetAnim(), "NewDragonUILogic.DelayResetAnim", false);
                }
            }
            else if (baoType == 1 || baoType == 2)
            {
                if (Global.Data.roleData.DigMoney < cost)
                {
                    Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedDragonMoneyRe);
                    return;
                }

                DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUZAICIJINXING5685"), (g) =>
                {
                    curTime = Time.realtimeSinceStartup;
                    isChou = true;
                    PlayCangKuAnim();
                    if (aTmUIPanel != null)
                    {
                        StartCoroutine(DelayPlayAnim(), "NewDragonUILogic.DelayPlayAnim", false);
                        StartCoroutine(DelayResetAnim(), "NewDragonUILogic.DelayResetAnim", false);
                    }


                }, null, MsgBoxUILogic.MsgBoxBtnType.IsTen, 122, curIndex == 2 ? costMoney[3] : costMoney[2]);
            }
        };
        // Closes the result without drawing again. The cangku animation plays, the panel is hidden
        // after 1.2 seconds and the layout is reset after 2 seconds. Unlike Retry, it does not
        // check isChou.
        m_CancelBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (!CanChou)
            {
                return;
            }
            if (cangKuAnim.enabled)
            {
                return;
            }
            PlayAwardAnim();
            PlayCangKuAnim();
            if (aTmUIPanel != null)
            {
                StartCoroutine(DelayPlayCangAnim(), "NewDragonUILogic.DelayPlayCangAnim", false);
                StartCoroutine(DelayResetAnim(), "NewDragonUILogic.DelayResetAnim", false);
            }
        };
    }

    public bool CanChou
    {
        get { return canChou; }
        set { canChou = value; }
    }

    /// <summary>
    /// Turns off the four sparkle effects. It assumes cangKuEffects was filled by GetComponent.
    /// </summary>
    public void ResetCangKuAnim()
    {
        for (int i = 0; i < cangKuEffects.Length; i++)
        {
            cangKuEffects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Activates the first child of each of the ten GOODS slots. Each slot must have at least one
    /// child.
    /// </summary>
    private void PlayAwardAnim()
    {
        if (m_GOODS == null)
        {
            return;
        }
        for (int i = 0; i < 10; i++)
        {
            m_GOODS.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Binds every control by name and attaches the click handlers. InitializeComponent calls it
    /// after reading isOptimizationCode. Later code dereferences most of these fields without null
    /// checks, so a missing node surfaces as an exception here or later.
    /// </summary>
    private void GetComponent()
    {
        m_DoubleObj = GetGameObject(DoubleObj);
        m_Collider = GetTMButton(n_Collider);
        m_HelpPanel = GetGameObject(HelpPanel);

        m_GetJiFenOne = GetGameObject(GetJiFenOne);
        m_GetJiFenTen = GetGameObject(GetJiFenTen);
        m_DoubleAwardBtn = GetTMButton(DoubleAwardBtn);
        m_probabilityBtn = GetTMButton(n_probabilityBtn);
        m_DoubleLab = GetLabel(DoubleLab);
        m_ZuanShiSprite = GetSprite(ZuanShiSprite);
        m_CenterItem = GetGameObject(CenterItem);
        m_biaoTiLab = GetLabel(biaoTiLab);
        m_delong3RedPoint = GetGameObject(delong3RedPoint);

        m_DuiHuanBtn = GetTMButton(DuiHuanBtn);
        m_NeiZhuangShi = GetGameObject(NeiZhuangShi);
        neiZhuangTween = m_NeiZhuangShi.GetComponent<TweenRotation>();

        m_center_01 = GetGameObject(center_01);
        centerTween = m_center_01.GetComponent<TweenRotation>();
        m_ChouJiangEffect = GetGameObject(ChouJiangEffect);
        m_OpenEffect = GetGameObject(OpenEffect);

        m_backs = GetGameObject(backs);
        openAnim = m_backs.GetComponent<Animation>();

        m_BindZuanShiLab = GetLabel(BindZuanShiLab);
        m_ZuanShiLab = GetLabel(ZuanShiLab);
        m_CloseBtn = GetGameObject(CloseBtn);
        m_RightUp = GetGameObject(RightUp);
        m_newTip = GetLabel(newTip);
        m_ziTip = GetGameObject(ziTip);
        m_bak = GetGameObject(bak);

        m_jifenBtn = GetTMButton(jifenBtn);


        m_ModalShow = GetGameObject(ModalShow);
        m_BaoXiang = GetGameObject(BaoXiang);

        m_LeftBar = GetGameObject(n_LeftBar);
        m_delong1RedPoint = GetGameObject(delong1RedPoint);
        m_delong2RedPoint = GetGameObject(delong2RedPoint);
        m_DoubleObj1 = GetGameObject(DoubleObj1);
        m_DoubleObj2 = GetGameObject(DoubleObj2);
        m_huodong_deng1 = GetGameObject(huodong_deng1);
        m_huodong_deng2 = GetGameObject(huodong_deng2);
        m_huodong_deng3 = GetGameObject(huodong_deng3);
        m_delong1 = GetTMButton(n_delong1);
        m_delong2 = GetTMButton(n_delong2);
        m_shiPinDelong = GetTMButton(n_shiPinDelong);
        m_delong3 = GetTMButton(delong3);
        //抽取按钮
        m_NormalOneBtnBang = GetTMButton(n_NormalOneBtnBang);
        m_NormalTenBtnBang = GetTMButton(n_NormalTenBtnBang);
        m_NormalOneBtn = GetTMButton(n_NormalOneBtn);
        m_NormalTenBtn = GetTMButton(n_NormalTenBtn);
        m_FreeLab = GetLabel(n_FreeLab);

        m_Grid = GetGrid(n_Grid);

        m_Right = GetGameObject(Right);
        m_Center = GetGameObject(Center);
        m_normalOneIcon = GetGameObject(n_normalOneIcon);
        m_normalTenIcon = GetGameObject(n_normalTenIcon);
        m_normalOneBangIcon = GetGameObject(n_normalOneBangIcon);
        m_normalTenBangIcon = GetGameObject(n_normalTenBangIcon);

        m_DiBian_Gray = GetGameObject(n_DiBian_Gray);

        //时装得
        m_huodong_ShiPin = GetGameObject(n_huodong_ShiPin);
        m_delongShiPinRedPoint = GetGameObject(n_delongShiPinRedPoint);
        m_DoubleObjShiPin = GetGameObject(n_DoubleObjShiPin);
        m_ShiPinBack = GetGameObject(n_ShiPinBack);
        //NormalOneBtnBang中的
        m_normalOneTxt = GetLabel(n_normalOneTxt);
        m_normalOneCount = GetLabel(n_normalOneCount);
        m_normalTenTxt = GetLabel(n_normalTenTxt);
        m_normalTenCount = GetLabel(n_normalTenCount);
        //NormalTenBtnBang中的
        m_normalOneBangTxt = GetLabel(n_normalOneBangTxt);
        m_normalOneBangCount = GetLabel(n_normalOneBangCount);
        m_normalTenBangTxt = GetLabel(n_normalTenBangTxt);
        m_normalTenBangCount = GetLabel(n_normalTenBangCount);


        // The help title label sits at the fixed path Title/LblTitle under the help panel.
        m_HelpTitleLb = m_HelpPanel.transform.FindChild("Title/LblTitle").GetComponent<UILabel>();
        m_delong1.AudioName = UIAudioName.SpecailAudio;
        m_delong2.AudioName = UIAudioName.SpecailAudio;
        // Each lantern and draw button is wired to its handler here. The handlers do not use the
        // clicked object.
        m_Collider.MouseLeftButtonUp = OnColliderClick;
        m_delong1.MouseLeftButtonUp = Ondelong1Click;
        m_shiPinDelong.MouseLeftButtonUp = OnShiPinDelongClick;
        m_delong2.MouseLeftButtonUp = Ondelong2Click;
        m_delong3.MouseLeftButtonUp = Ondelong3Click;
        m_NormalOneBtnBang.MouseLeftButtonUp = OnNormalOneBtnBangClick;
        m_NormalTenBtnBang.MouseLeftButtonUp = OnNormalTenBtnBangClick;
        m_NormalOneBtn.MouseLeftButtonUp = OnNormalOneBtnClick;
        m_NormalTenBtn.MouseLeftButtonUp = OnNormalTenBtnClick;

        // Only the z of the help panel changes, to -2000. x and y keep their layout values.
        Vector3 pos = this.m_HelpPanel.transform.localPosition;
        m_HelpPanel.transform.localPosition = new Vector3(pos.x, pos.y, -2000);

        #region 获取组件且给组件添加点击事件
        //添加关闭监听点击事件
        if (m_CloseBtn != null)
        {
            UIEventListener.Get(m_CloseBtn).onClick = (GameObject s) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_NewDragonUI, false, true, true);
                // 巨龙宝藏的龙场景隐藏了主界面(RefreshCurUI), 关闭时显示回来
                GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = true;
                // SetCloseHandle moves a caller's close action into OnClickClose, so that action
                // runs only when the player presses this close button.
                if (this.OnClickClose != null)
                {
                    this.OnClickClose();
                }
            };
        }
        if (m_jifenBtn != null)
        {
            m_jifenBtn.MouseLeftButtonUp = (GameObject s) =>
            {
                // The points window reads the mode from its own static field, so the value is
                // copied before the window opens.
                BaoZangJiFenLogic.BaoType = baoZangType;
                DalbeNo.UI(E_UIWindows_Type.E_UIWIndows_BaoZangJiFen, true, false, true, true);
            };
        }
        m_LeftBarAnim = m_LeftBar.GetComponent<Animation>();
        AnimationClip clip;
        // Plays the intro clip of the left bar. DelayAnim then switches to the looping clip one
        // second after the intro ends; for example, a 2-second intro starts the loop at 3 seconds.
        if (m_LeftBarAnim)
        {
            m_LeftBarAnim.Play("HuoDong_DengLong");
            clip = m_LeftBarAnim.GetClip("HuoDong_DengLong");
            if (clip)
            {
                aTmUIPanel.StartCoroutine(DelayAnim(clip.length + 1f));
            }
        }

        // The collider keeps an alpha of 1/255, so it is practically invisible. OnColliderClick
        // hides the help panel when it is pressed.
        m_Collider.isMU2Normal = false;
        m_Collider.UsePressedColor = false;
        m_Collider.target.alpha = 1.0f / 255f;

        cangKuEffects[0] = GetGameObject(JuLongBaoZang_cangku_effect);
        cangKuEffects[1] = GetGameObject(JuLongBaoZang_cangku_effect1);
        cangKuEffects[2] = GetGameObject(JuLongBaoZang_cangku_effect2);
        cangKuEffects[3] = GetGameObject(JuLongBaoZang_cangku_effect3);

        // In Pet mode during a pending draw, curTime becomes 1. Update compares
        // realtimeSinceStartup - 1 against 3.5, so the request goes out on the next frame once the
        // game has run at least 4.5 seconds, which skips the rest of the wait.
        UIEventListener.Get(m_bak).onClick = (GameObject s) =>
        {
            if (baoZangType == BaoType.Pet && curTime > 0)
            {
                curTime = 1f;
            }
        };

        // Shows the help panel. On the first click it also builds a blurred background texture as
        // a child, sized to the first UIRoot's manual width and height. Reset releases that
        // texture on Close.
        m_DoubleAwardBtn.MouseLeftButtonUp = (GameObject s) =>
         {
             this.m_HelpPanel.SetActive(true);
             if (!m_HelpBlurTex)
             {
                 GameObject helpBlur = new GameObject("helpBlur");
                 Transform helpBlurTrans = helpBlur.transform;
                 helpBlurTrans.parent = m_HelpPanel.transform;
                 helpBlurTrans.localPosition = Vector3.zero;
                 helpBlurTrans.localScale = Vector3.one;
                 m_HelpBlurTex = helpBlur.AddComponent<UITexture>();
                 helpBlur.AddMissingComponent<TMUIAdaption>();
                 if (m_HelpBlurTex != null && m_HelpBlurTex.mainTexture == null)
                 {
                     m_HelpBlurTex.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
                     m_HelpBlurTex.height = UIRoot.list[0].manualHeight;
                     m_HelpBlurTex.width = UIRoot.list[0].manualWidth;
                 }
             }
         };

        // Blocked while a draw is in flight. Maps the current mode to a probability category
        // character; EquipItem and any unmatched value use the Dragon category.
        m_probabilityBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            if (isChou)
                return;
            char type = UIConst.Probability_Dragon;
            switch (baoZangType)
            {
                case BaoType.Pet:
                    type = UIConst.Probability_Sprite;
                    break;
                case BaoType.ShiPin:
                    type = UIConst.Probability_ShiPin;
                    break;
                case BaoType.EquipItem:
                    type = UIConst.Probability_Dragon;
                    break;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_PROBABILITY, true, false, true, true, type);

        };
        bool isOpenedProbablity = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Probablity, false, false);
        if (isOpenedProbablity)
        {
            ShowHideTool.SetObjEnable(m_probabilityBtn.gameObject, true);
        }
        else
        {
            ShowHideTool.SetObjEnable(m_probabilityBtn.gameObject, false);
        }
        // Copies the normalOneTxt label under m_Right at y 300 to show extra localized text.
        // UILocalize is disabled on the copy so it does not replace the text that is set directly.
        if (Context.IsTaiWan)
        {
            GameObject obj = NGUITools.AddChild(this.m_Right.gameObject, m_normalOneTxt.gameObject);
            if (obj != null)
            {
                obj.gameObject.transform.localPosition = new Vector3(0, 300f, 0);
                UILabel label = obj.gameObject.GetComponent<UILabel>();
                if (label != null)
                {
                    if (label.GetComponent<UILocalize>())
                        label.GetComponent<UILocalize>().enabled = false;
                    label.text = TMLocalization.Get("STR_Falv1");
                    label.fontSize = 20;
                }
            }
        }

        // Puts the same double-points sprite on the three lantern double badges.
        NetAtlasManagerEx.SetAtlasAndSprite(m_DoubleObj1.transform.FindChild("DoubleSprite").gameObject, "local_Atlas", "ShuangBeiJF_JL");
        NetAtlasManagerEx.SetAtlasAndSprite(m_DoubleObj2.transform.FindChild("DoubleSprite").gameObject, "local_Atlas", "ShuangBeiJF_JL");
        NetAtlasManagerEx.SetAtlasAndSprite(m_DoubleObjShiPin.transform.FindChild("DoubleSprite").gameObject, "local_Atlas", "ShuangBeiJF_JL");
        #endregion

    }

    private void OnColliderClick(GameObject go)
    {
        this.m_HelpPanel.SetActive(false);
    }

    /// <summary>
    /// Waits for the intro clip length plus one second, then starts the looping lantern clip.
    /// </summary>
    private IEnumerator DelayAnim(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_LeftBarAnim.Play("HuoDong_DengLong_XunHuan");
    }

    /// <summary>
    /// The 1.2-second delay lets the warehouse animation play before PlayAnim hides the panel and
    /// starts the next draw animation.
    /// </summary>
    private IEnumerator DelayPlayAnim()
    {
        yield return new WaitForSeconds(1.2f);
        PlayAnim();
    }

    public void PlayAnims()
    {
        if (aTmUIPanel != null)
        {
            StartCoroutine(DelayPlayAnim(), "NewDragonUILogic.DelayPlayAnim", false);
        }
    }

    /// <summary>
    /// Holds the running star sequence, so each new start can stop the previous one and two
    /// sequences do not switch effects on at the same time.
    /// </summary>
    private IEnumerator curCangKuIter;

    public void PlayCangKuStarAnim()
    {
        if (aTmUIPanel != null)
        {
            if (curCangKuIter != null)
            {
                aTmUIPanel.StopCoroutine(curCangKuIter);
            }
            curCangKuIter = PlayCangkuStarAnim();
            aTmUIPanel.StartCoroutine(curCangKuIter);
        }
    }

    /// <summary>
    /// Disables any SpringPanel first so it does not animate the panel away again. It then snaps
    /// the item strip to a fixed position and clip offset, which resets any scroll.
    /// </summary>
    private void RefreshCenterItem()
    {
        if (m_CenterItem == null)
        {
            return;
        }
        SpringPanel springPanel = m_CenterItem.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        m_CenterItem.transform.localPosition = new Vector3(-60, -335, 0);
        UIPanel panel = m_CenterItem.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = new Vector2(4, 0);
        }
    }

    private IEnumerator DelayPlayCangAnim()
    {
        yield return new WaitForSeconds(1.2f);
        ClosePanel2();
    }

    /// <summary>
    /// Returns the warehouse view to its idle layout. Disabling cangKuAnim also reopens the Retry
    /// and Cancel guards that check cangKuAnim.enabled.
    /// </summary>
    private void ResetAnim()
    {
        cangKuAnim.enabled = false;
        m_bg.color = Color.white;
        m_bg.transform.localScale = Vector3.one;
        m_RetryBtn.GetComponent<UISprite>().color = Color.white;
        m_CancelBtn.GetComponent<UISprite>().color = Color.white;
        for (int i = 0; i < cangKuEffects.Length; i++)
        {
            cangKuEffects[i].SetActive(false);
        }
        for (int i = 0; i < goodsItems.Length; i++)
        {
            goodsItems[i].gameObject.SetActive(true);
            if (i < 5)
            {
                goodsItems[i].transform.localPosition = new Vector3(-201 + 102 * i, 103, 0);
            }
            else
            {
                goodsItems[i].transform.localPosition = new Vector3(-201 + 102 * (i - 5), 9, 0);
            }
            goodsItems[i].transform.localScale = Vector3.one;
            itemEffect[i].SetActive(false);
        }
        m_PanelOne.SetActive(false);
        m_OneItem.transform.localPosition = new Vector3(5, 56, 0);
        m_OneItem.transform.localScale = Vector3.one;
        m_OneItem.SetActive(true);
    }

    private IEnumerator DelayResetAnim()
    {
        yield return new WaitForSeconds(2f);
        ResetAnim();
    }

    /// <summary>
    /// Enabling the Animation component is what the Retry and Cancel guards check. The clip and
    /// sound depend on isSingle, and the star sequence is restarted so it lines up with the new
    /// clip.
    /// </summary>
    private void PlayCangKuAnim()
    {
        cangKuAnim.enabled = true;
        if (isSingle)
        {
            cangKuAnim.Stop();
            cangKuAnim.Play("DragonUILogic_Right_02_legacy");
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Treasure_GetSingle", 1, 0);
        }
        else
        {
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Treasure_DecadeTakeback", 1, 0);
            cangKuAnim.Stop();
            cangKuAnim.Play("DragonUILogic_Right_01_legacy");
        }
        if (aTmUIPanel != null)
        {
            if (curCangKuIter != null)
            {
                aTmUIPanel.StopCoroutine(curCangKuIter);
            }
            curCangKuIter = PlayCangkuStarAnim();
            aTmUIPanel.StartCoroutine(curCangKuIter);
        }
    }

    /// <summary>
    /// After 0.7 seconds, the effects turn on at 0.2-second intervals: indices 0 to 3 light at
    /// about 0.7, 0.9, 1.1 and 1.3 seconds. With isSingle, indices above 0 are skipped together
    /// with their waits.
    /// </summary>
    private IEnumerator PlayCangkuStarAnim()
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < cangKuEffects.Length; i++)
        {
            if (isSingle && i > 0)
            {
                continue;
            }
            if (cangKuEffects[i] != null)
            {
                cangKuEffects[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Writes one sprite name to all four button states and the target, so the lantern keeps the
    /// same look on hover, press or disable.
    /// </summary>
    private void SetBtnSpriteName(TMButton btn, string name)
    {
        btn.normalSprite = name;
        btn.pressedSprite = name;
        btn.hoverSprite = name;
        btn.disabledSprite = name;
        btn.target.spriteName = name;
    }

    /// <summary>
    /// Hides the result panel and starts the draw animation for the current mode. EquipItem and
    /// ShiPin reset curTime here, so Update's delay counts from the start of the animation.
    /// </summary>
    private void PlayAnim()
    {
        ClosePanel2();
        switch (NewDragonUILogic.baoZangType)
        {
            case NewDragonUILogic.BaoType.Pet:
                {
                    PlayPetAnim(0, false);
                    PlayPetAnim(1, true);
                    TMAudio.TMAudioManager.Instance.PlaySound("HUD_Treasure_OpenBox", 1, 0);
                }
                break;
            case NewDragonUILogic.BaoType.EquipItem:
                {
                    UISceneManager.Instance.PlayDragonAttackAnim();
                    curTime = Time.realtimeSinceStartup;
                    TMAudio.TMAudioManager.Instance.PlaySound("HUD_Treasure_OpenDragonBox", 1, 0);
                }
                break;
            case BaoType.ShiPin:
                curTime = Time.realtimeSinceStartup;
                // The first activation starts the effect's animators by itself. After that, each
                // animator is replayed from normalized time 0 in its current state on layer 0.
                if (!mShiPinChouJiangEffect.activeSelf)
                {
                    mShiPinChouJiangEffect.SetActive(true);
                }
                else if (mShiPinAnimator != null)
                {
                    for (int i = 0; i < mShiPinAnimator.Length; i++)
                    {
                        Animator animator = mShiPinAnimator[i];
                        AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
                        animator.Play(currentState.fullPathHash, 0, 0);
                    }
                }
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// Index 0 toggles the idle open effect and its Animation. Index 1 toggles the draw effect and
    /// restarts both rotation tweens from the beginning when turned on. Any other index does
    /// nothing.
    /// </summary>
    private void PlayPetAnim(int index, bool isOpen)
    {
        if (index == 0)
        {
            m_OpenEffect.SetActive(isOpen);
            openAnim.enabled = isOpen;
            if (isOpen)
            {
                openAnim.Play(openAnim.clip.name);
            }
            else
            {
                openAnim.Stop();
            }
        }
        else if (index == 1)
        {
            centerTween.enabled = isOpen;
            neiZhuangTween.enabled = isOpen;
            m_ChouJiangEffect.SetActive(isOpen);
            if (isOpen)
            {
                centerTween.ResetToBeginning();
                centerTween.PlayForward();
                neiZhuangTween.ResetToBeginning();
                neiZhuangTween.PlayForward();
            }
        }
    }

    /// <summary>
    /// Handler for the DragonChouJiang tip. It mirrors the tip's active state on the warehouse
    /// lantern's red point.
    /// </summary>
    private void Refreshpoint(int type, ActivityTipItem args)
    {
        if (m_delong3RedPoint != null)
        {
            m_delong3RedPoint.SetActive(args.IsActive);
        }
    }

    /// <summary>
    /// Always updates the ShiPin lantern's red point. The red point on the single bound-currency
    /// button follows it only in ShiPin mode, because that button is shared by all modes.
    /// </summary>
    private void RefreshShiPinPoint(int type, ActivityTipItem args)
    {
        m_delongShiPinRedPoint.SetActive(args.IsActive);
        if (baoZangType == BaoType.ShiPin)
        {
            Transform redpoint = m_NormalOneBtnBang.transform.FindChild("RedPoint");
            if (redpoint != null)
            {
                redpoint.gameObject.SetActive(args.IsActive);
            }
        }
    }

    /// <summary>
    /// In ShiPin mode it only refreshes the multiplier display and returns, so the double-time
    /// parsing, the log request and the red-point registrations below are skipped.
    /// </summary>
    private void RefreshStaticUI()
    {
        string temp = string.Empty;
        if (baoZangType == BaoType.ShiPin)
        {
            RefreshShiPinMultiTime();
            return;
        }
        // The DoubleTime value must have exactly four comma-separated fields. DateTime.Parse and
        // int.Parse throw if a field is malformed.
        temp = ConfigSystemParam.GetSystemParamByName("DoubleTime", true);
        if (!string.IsNullOrEmpty(temp))
        {
            string[] temStr = temp.Split(',');
            if (temStr != null && temStr.Length == 4)
            {
                this.startTime = DateTime.Parse(temStr[2]);
                this.endTimeDate = DateTime.Parse(temStr[3]);
                int dateSpan = int.Parse(temStr[0]);
                this.beginTime = this.startTime.AddDays(-1 * dateSpan);
            }
        }
        m_DoubleLab.text = "[7ae47a]" + this.startTime.ToString(TMLocalization.Get("STR_NIANYUERI6780")) + "~" + this.endTimeDate.ToString(TMLocalization.Get("STR_NIANYUERI6780")) + TMLocalization.Get("STR_SHIYONGJULONGBIXUN259");
        m_GetJiFenOne.SetActive(true);
        m_GetJiFenTen.SetActive(true);
        m_GetJiFenOne.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[0].ToString();
        m_GetJiFenTen.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[1].ToString();
        m_DoubleObj.SetActive(false);
        RefreshDoubleAwardTip();
        RequestLog();
        RefreshLeftBtns(GongNengIDs.XunBao);
        RefreshLeftBtns(GongNengIDs.TreasureTroveOfOrnament);
        //注册小红点
        ActivityTipManager.RegActivityTipItem((int)AldaRix.GameFramework.Logic.ActivityTipTypes.BaoZangChouJiang, (type, args) =>
        {
            m_delong2RedPoint.SetActive(args.IsActive);
            Transform redpoint = m_NormalOneBtnBang.transform.FindChild("RedPoint");
            if (redpoint != null)
            {
                redpoint.gameObject.SetActive(args.IsActive && baoZangType == BaoType.Pet);
            }
        });
        //注册时装宝藏得小红点
        ActivityTipManager.RegActivityTipItem((int)AldaRix.GameFramework.Logic.ActivityTipTypes.ShiPinChouJiang, RefreshShiPinPoint);

        ActivityTipManager.RegActivityTipItem((int)AldaRix.GameFramework.Logic.ActivityTipTypes.DragonChouJiang, Refreshpoint);
    }

    /// <summary>
    /// Result of the last RefreshDoubleAwardTip check. It stays false until HandleTicks supplies a
    /// window.
    /// </summary>
    public bool IsOpenDoubleAward
    {
        get
        {
            return isOpenDoubleAward;
        }
    }

    private bool isOpenDoubleAward;

    /// <summary>
    /// Returns early in ShiPin mode and until both ticks are known. Otherwise the badge is shown
    /// when the corrected local time is inside [startTick, endTick], both ends included. Example:
    /// start 1000, end 5000 and now 5000 counts as open, so the point labels show x2.
    /// </summary>
    private void RefreshDoubleAwardTip(int doubleAwardBaozangType = 0)
    {
        if (baoZangType == BaoType.ShiPin)
        {
            RefreshShiPinMultiTime();
            return;
        }
        if (startTick < 0 || endTick < 0)
        {
            return;
        }
        bool isDouble = false;
        if (!beginTime.Equals(new DateTime()))
        {
            if (!endTimeDate.Equals(new DateTime()))
            {
                isDouble = DateTime.Compare(beginTime, Global.GetCorrectDateTime()) <= 0
                 && !(DateTime.Compare(Global.GetCorrectDateTime(), endTimeDate) > 0);
            }
        }
        isOpenDoubleAward = Global.GetCorrectLocalTime() >= startTick && Global.GetCorrectLocalTime() <= endTick;
        isDouble = isOpenDoubleAward;
        m_DoubleObj.SetActive(isDouble);

        if (isOpenDoubleAward)
        {
            m_GetJiFenOne.transform.GetChild(0).GetComponent<UILabel>().text = "x2";
            m_GetJiFenTen.transform.GetChild(0).GetComponent<UILabel>().text = "x2";
        }
        else
        {
            m_GetJiFenOne.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[0].ToString();
            m_GetJiFenTen.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[1].ToString();
        }
    }

    /// <summary>
    /// A lantern is shown only when its function is open. For XunBao the left bar animation is also
    /// enabled or disabled to match.
    /// </summary>
    private void RefreshLeftBtns(GongNengIDs ids)
    {
        bool isOpen = GongnengYugaoMgr.IsGongNengOpened(ids, false, false);
        if (ids == GongNengIDs.XunBao)
        {
            m_delong2.gameObject.SetActive(isOpen);
            m_LeftBarAnim.enabled = isOpen;
        }
        else if (ids == GongNengIDs.TreasureTroveOfOrnament)
        {
            m_shiPinDelong.gameObject.SetActive(isOpen);
        }
    }

    /// <summary>
    /// EquipItem uses the dragon cost and discount arrays, Pet uses costMoney and zheKouRate, and
    /// ShiPin uses costShiPinMoney with the fixed shiPinZheKou.
    /// </summary>
    private void RefreshDragonAwardInfo()
    {
        RefreshAwards(costDragonMoney, zheKouRateDragon, dragonAwardGoodIds);
    }

    private void RefreshPetAwardInfo()
    {
        RefreshAwards(costMoney, zheKouRate, awardGoodIds);
    }

    private void RefreshShiPinAwardInfo()
    {
        RefreshAwards(costShiPinMoney, shiPinZheKou, shiPinAwardGoodsIds);
    }

    /// <summary>
    /// Fills the prices, button texts, discounts and the reward preview grid for one mode. Prices
    /// [0] and [1] go to the Gold buttons and [2] and [3] to the DigMoney buttons.
    /// </summary>
    private void RefreshAwards(int[] costMone, float[] zheKou, List<GoodsData> awards)
    {
        //奇符
        m_normalOneBangCount.text = costMone[0].ToString();
        m_normalTenBangCount.text = costMone[1].ToString();
        //魔法币
        string[] qiFuDuiHuan = ConfigSystemParam.GetStringArray("QiFuDuiHuan", ',');

        // QiFuDuiHuan must have exactly four fields. Its entries [2] and [3] are substituted into
        // the Gold button texts; otherwise 0 is substituted.
        if (qiFuDuiHuan != null && qiFuDuiHuan.Length == 4)
        {
            //判断是龙宝藏还是魔法宝藏
            if (baoZangType != BaoType.EquipItem)
            {
                m_normalTenTxt.text = TMLocalization.Get("STR_XUNBAOCI5686");
                m_normalOneTxt.text = TMLocalization.Get("STR_XUNBAOCI5687");
            }
            else
            {
                m_normalTenTxt.text = TMLocalization.Get("STR_XUNBAOCI5686");
                m_normalOneTxt.text = TMLocalization.Get("STR_XUNBAOCI5687");
            }

            m_normalOneBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI316"), qiFuDuiHuan[2].ToString());
            m_normalTenBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI317"), qiFuDuiHuan[3].ToString());

        }
        else
        {
            if (baoZangType != BaoType.EquipItem)
            {
                m_normalOneBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI316"), 0);
                m_normalTenBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI317"), 0);
                m_normalOneTxt.text = TMLocalization.Get("STR_XUNBAOCI5687");
                m_normalTenTxt.text = TMLocalization.Get("STR_XUNBAOCI5686");
            }
            else
            {
                m_normalOneBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI316"), 0);
                m_normalTenBangTxt.text = string.Format(TMLocalization.Get("STR_DIANCIGOUMAIJINBI317"), 0);
                m_normalOneTxt.text = TMLocalization.Get("STR_XUNBAOCI5687");
                m_normalTenTxt.text = TMLocalization.Get("STR_XUNBAOCI5686");
            }
        }
        //龙币
        m_normalOneCount.text = costMone[2].ToString();
        m_normalTenCount.text = costMone[3].ToString();

        //奇符
        m_NormalTenBtnBang.transform.FindChild("ZheKouCount").GetComponent<UILabel>().text = zheKou[0] + TMLocalization.Get("STR_ZHE1037");
        //魔法币
        m_NormalTenBtn.transform.FindChild("ZheKouCount").GetComponent<UILabel>().text = zheKou[1] + TMLocalization.Get("STR_ZHE1037");
        //折扣在前面
        if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
        {
            //奇符
            m_NormalTenBtnBang.transform.FindChild("ZheKouCount").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZHE1037") + zheKou[0];
            //魔法币
            m_NormalTenBtn.transform.FindChild("ZheKouCount").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZHE1037") + zheKou[1];
        }
        // The grid is cleared and rebuilt with one icon per preview award. Any exception in this
        // block is swallowed, so a failure leaves the grid partly filled without an error.
        m_Grid.ClearListBox();
        try
        {
            if (awards != null && awards.Count > 0)
            {
                int count = awards.Count;
                for (int i = 0; i < count; i++)
                {
                    // icon is declared inside the loop body, so each click handler captures its
                    // own icon. A tip is attached only to goods that have a GoodVO config entry.
                    GoodsIcon icon = GetGoodsIcon();
                    icon.goodsData = awards[i];
                    icon.SetIconParent(m_Grid.transform);
                    icon.transform.localScale = Vector3.one * 0.8f;
                    icon.GoodImg.GetComponent<UITexture>().SetDimensions(74, 74);
                    icon.gameObject.AddComponent<UIDragScrollView>();
                    GoodVO data = ConfigVO<GoodVO>.Instance.GetData(icon.GoodData.GoodsID);
                    if (data != null)
                    {
                        icon.OnMouseButtonUp = (go) =>
                        {
                            TMTools.ShowTip(icon, TipTypes.GoodsText,
                                         GoodsOwnerTypes.SysGifts,
                                          icon.GetComponent<GoodsIcon>().goodsData,
                                          true, null, true, true);
                        };
                    }
                }
            }
            m_Grid.Reposition();
            List<Transform> list = m_Grid.GetChildList();
            if (list == null || list.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = list[i].gameObject;
                if (go.GetComponent<UIDragScrollView>())
                {
                    // Drag scrolling is enabled only when the grid holds more than four icons; for
                    // example, 4 icons stay fixed and 5 can scroll.
                    go.GetComponent<UIDragScrollView>().enabled = list.Count <= 4 ? false : true;
                }
            }
        }
        catch (Exception)
        { }
    }
    /// <summary>
    /// Requests the recent draw log with the role id as text. Update calls it again every 5 seconds
    /// and each draw reply calls it as well.
    /// </summary>
    private void RequestLog()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DIG_GET_DIGLOGINFO, Global.Data.RoleID.ToString());
    }

    #region 本地初始化
    /// <summary>
    /// Reads every config value this window uses, sends the first server queries, and builds the
    /// preview award lists for the role's level and rebirth range. It must run before RefreshCurUI,
    /// which reads these arrays.
    /// </summary>
    private void LoadStaticInfo()
    {
        string temp = ConfigSystemParam.GetSystemParamByName("NewYearTime", true);
        if (!string.IsNullOrEmpty(temp))
        {
            string[] temStr = temp.Split(',');
            if (temStr != null && temStr.Length == 2)
            {
                this.startNewYearTime = DateTime.Parse(temStr[0]);
                this.endNewYearTimeDate = DateTime.Parse(temStr[1]);
            }
        }
        #region 获得积分
        // GetJiFen must have exactly two fields; otherwise jifenArray keeps its earlier values.
        string jiFenStr = ConfigSystemParam.GetSystemParamByName(GetJiFen, true);
        if (!string.IsNullOrEmpty(jiFenStr))
        {
            string[] jifenAr = jiFenStr.Split(',');
            if (jifenAr != null && jifenAr.Length == 2)
            {
                this.jifenArray[0] = int.Parse(jifenAr[0]);
                this.jifenArray[1] = int.Parse(jifenAr[1]);
            }
        }
        #endregion
        RequestIconIsDouble();
        lastTime = Time.time;
        // The ShiPin double-time query is sent only when that function is open, because the other
        // request types do not cover it.
        GameInstance.Game.SpriteQueryImpetrateInfoCmd();
        RequestDoubleAwardTime((int)NewDragonUILogic.DoubleAwardBaoZangType.BaoZangJuLong);
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.TreasureTroveOfOrnament, false, false))
        {
            RequestDoubleAwardTime((int)NewDragonUILogic.DoubleAwardBaoZangType.ShiPin);
        }
        petBaoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
        if (this.awardGoodIds == null)
        {
            this.awardGoodIds = new List<GoodsData>();
        }
        if (this.dragonAwardGoodIds == null)
        {
            this.dragonAwardGoodIds = new List<GoodsData>();
        }
        if (this.shiPinAwardGoodsIds == null)
        {
            this.shiPinAwardGoodsIds = new List<GoodsData>();
        }
        #region 获取积分兑换奇符
        // Missing trailing fields leave the earlier values in place. Example: "10,90" gives
        // costMoney [10, 90, 0, 0] on the first load. costDragonMoney below reads the same
        // QiFuMoney value, so both arrays hold the same numbers.
        temp = ConfigSystemParam.GetSystemParamByName("QiFuMoney", true);
        string[] tempStrArray;
        if (!string.IsNullOrEmpty(temp))
        {
            tempStrArray = temp.Split(',');
            if (tempStrArray.Length > 0)
            {
                costMoney[0] = int.Parse(tempStrArray[0]);
            }
            if (tempStrArray.Length > 1)
            {
                costMoney[1] = int.Parse(tempStrArray[1]);
            }
            if (tempStrArray.Length > 2)
            {
                costMoney[2] = int.Parse(tempStrArray[2]);
            }
            if (tempStrArray.Length > 3)
            {
                costMoney[3] = int.Parse(tempStrArray[3]);
            }
        }
        #endregion
        #region 积分兑换龙币
        temp = ConfigSystemParam.GetSystemParamByName("QiFuMoney", true);
        if (!string.IsNullOrEmpty(temp))
        {
            tempStrArray = temp.Split(',');
            if (tempStrArray.Length > 0)
            {
                costDragonMoney[0] = int.Parse(tempStrArray[0]);
            }
            if (tempStrArray.Length > 1)
            {
                costDragonMoney[1] = int.Parse(tempStrArray[1]);
            }
            if (tempStrArray.Length > 2)
            {
                costDragonMoney[2] = int.Parse(tempStrArray[2]);
            }
            if (tempStrArray.Length > 3)
            {
                costDragonMoney[3] = int.Parse(tempStrArray[3]);
            }
        }
        #endregion
        #region 积分兑换奇符
        temp = ConfigSystemParam.GetSystemParamByName("QiFuDuiHuan", true);
        string[] tempStringArray;
        if (!string.IsNullOrEmpty(temp))
        {
            tempStringArray = temp.Split(',');
            if (tempStringArray.Length > 0)
            {
                qiFuDuiHuanMoney[0] = int.Parse(tempStringArray[0]);
            }
            if (tempStringArray.Length > 1)
            {
                qiFuDuiHuanMoney[1] = int.Parse(tempStringArray[1]);
            }
            if (tempStringArray.Length > 2)
            {
                qiFuDuiHuanMoney[2] = int.Parse(tempStringArray[2]);
            }
            if (tempStringArray.Length > 3)
            {
                qiFuDuiHuanMoney[3] = int.Parse(tempStringArray[3]);
            }
        }
        #endregion
        #region 积分兑换时装
        temp = ConfigSystemParam.GetSystemParamByName("ShiPinMoney", true);
        if (!string.IsNullOrEmpty(temp))
        {
            tempStringArray = temp.Split(',');
            if (tempStringArray.Length > 0)
            {
                costShiPinMoney[0] = int.Parse(tempStringArray[0]);
            }
            if (tempStringArray.Length > 1)
            {
                costShiPinMoney[1] = int.Parse(tempStringArray[1]);
            }
            if (tempStringArray.Length > 2)
            {
                costShiPinMoney[2] = int.Parse(tempStringArray[2]);
            }
            if (tempStringArray.Length > 3)
            {
                costShiPinMoney[3] = int.Parse(tempStringArray[3]);
            }
        }
        #endregion
        #region 获取折扣
        // Exactly two discount fields are required. float.Parse follows the current culture's
        // decimal separator.
        temp = ConfigSystemParam.GetSystemParamByName("QiFuMoneyZK", true);
        string[] zheKouArray;
        if (!string.IsNullOrEmpty(temp))
        {
            zheKouArray = temp.Split(',');
            if (zheKouArray != null && zheKouArray.Length == 2)
            {
                zheKouRate[0] = float.Parse(zheKouArray[0]);
                zheKouRate[1] = float.Parse(zheKouArray[1]);
            }
        }
        #endregion
        #region 获取龙币折扣
        temp = ConfigSystemParam.GetSystemParamByName("QiFuMoneyZK", true);
        string[] zheKouArrayDragon;
        if (!string.IsNullOrEmpty(temp))
        {
            zheKouArrayDragon = temp.Split(',');
            if (zheKouArrayDragon != null && zheKouArrayDragon.Length == 2)
            {
                zheKouRateDragon[0] = float.Parse(zheKouArrayDragon[0]);
                zheKouRateDragon[1] = float.Parse(zheKouArrayDragon[1]);
            }
        }
        #endregion

        // Each DigTypeVO row whose level and rebirth ranges both include the role contributes
        // goods. Inside the new-year window, newYearGood entries come first, followed by the
        // regular Goods entries, all split on '|'.
        ListView<DigTypeVO> listData = ConfigVO<DigTypeVO>.Instance.GetDataList();
        ListView<DigTypeVO>.Enumerator start = listData.GetEnumerator();
        while (start.MoveNext())
        {
            DigTypeVO data = start.Current;
            int maxLv = data.MaxLevel;
            int minLv = data.MinLevel;
            int maxZh = data.MaxZhuanSheng;
            int minZh = data.MinZhuanSheng;
            if (Global.Data.roleData.ChangeLifeCount >= minZh &&
                Global.Data.roleData.Level >= minLv &&
                Global.Data.roleData.ChangeLifeCount <= maxZh &&
                Global.Data.roleData.Level <= maxLv)
            {
                string goods = data.Goods;
                string[] goodIdsArray = null;
                string newGoods = data.newYearGood;
                if (!string.IsNullOrEmpty(newGoods) &&
                    Global.GetCorrectDateTime() >= startNewYearTime &&
                    Global.GetCorrectDateTime() <= endNewYearTimeDate)
                {
                    string[] temStrArry = newGoods.Split('|');
                    if (temStrArry != null && temStrArry.Length > 0)
                    {
                        goodIdsArray = temStrArry;
                    }
                }
                if (goodIdsArray != null)
                {
                    List<string> goodsList = new List<string>(goodIdsArray);
                    if (!string.IsNullOrEmpty(goods))
                    {
                        string[] goodsStrArray1 = goods.Split('|');
                        if (goodsStrArray1 != null && goodsStrArray1.Length > 0)
                        {
                            for (int index = 0; index < goodsStrArray1.Length; index++)
                            {
                                goodsList.Add(goodsStrArray1[index]);
                            }
                        }
                        goodIdsArray = goodsList.ToArray();
                    }
                }
                else if (!string.IsNullOrEmpty(goods))
                {
                    string[] goodsStrArray1 = goods.Split('|');
                    goodIdsArray = goodsStrArray1;
                }
                if (goodIdsArray == null || goodIdsArray.Length <= 0)
                {
                    // A matching row that yields no goods ends the scan of all remaining rows, not
                    // just this one.
                    break;
                }
                for (int i = 0; i < goodIdsArray.Length; i++)
                {
                    // Item fields are comma-separated: [0] goods id, [3] and [4] passed as iVal
                    // and strengthen level, optional [5] bind state (default 0), optional [6]
                    // count (default -1). Example: "1001,0,0,2,3" gives id 1001, iVal 2,
                    // strengthen 3, bind 0, count -1. Fewer than five fields throws
                    // IndexOutOfRangeException.
                    string[] goodIdsArray1 = goodIdsArray[i].Split(',');
                    if (goodIdsArray1.Length > 0)
                    {
                        int goodsId = System.Convert.ToInt32(goodIdsArray1[0]);
                        int iVal = System.Convert.ToInt32(goodIdsArray1[3]);
                        int strengthenLevel = System.Convert.ToInt32(goodIdsArray1[4]);
                        int gcount = -1;
                        if (goodIdsArray1.Length > 6)
                        {
                            gcount = System.Convert.ToInt32(goodIdsArray1[6]);
                        }
                        int bindState = 0;
                        if (goodIdsArray1.Length > 5)
                        {
                            bindState = System.Convert.ToInt32(goodIdsArray1[5]);
                        }
                        GoodsData goodDataP = GoodsManager.GetDummyGoodsDataMu(goodsId, iVal, strengthenLevel, gcount,
                            bindState, 0, 0, 0, null, "1900-01-01 12:00:00", "1900-01-01 12:00:00");
                        goodDataP.nIdentified = 1;
                        // TypeOne rows keep the dummy built from the parsed fields. TypeTwo and
                        // Shipin rows replace it with GetDummyGoodsData on the whole item string.
                        if (data.ID == (int)ChouJiangType.TypeOne)
                        {
                            awardGoodIds.Add(goodDataP);
                        }
                        else if (data.ID == (int)ChouJiangType.TypeTwo)
                        {
                            goodDataP = GoodsManager.GetDummyGoodsData(goodIdsArray[i]);
                            this.dragonAwardGoodIds.Add(goodDataP);
                        }
                        else if (data.ID == (int)ChouJiangType.Shipin)
                        {
                            goodDataP = GoodsManager.GetDummyGoodsData(goodIdsArray[i]);
                            this.shiPinAwardGoodsIds.Add(goodDataP);
                        }
                    }
                }
            }
        }

    }
    #endregion

    #region 初始化控件
    /// <summary>
    /// 初始化龙
    /// </summary>
    private void RefreshCurUI()
    {
        RefreshCenterItem();
        m_DiBian_Gray.SetActive(baoZangType == BaoType.EquipItem);
        if (null != mShiPinChouJiangEffect)
        {
            mShiPinChouJiangEffect.SetActive(false);
        }
        if (baoZangType == BaoType.EquipItem)
        {
            UISceneManager.Instance.ShowDragonUIScene();
            UISceneManager.Instance.UIShadowCaster.SetActive(false);
            GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = false;
        }
        else if (baoZangType == BaoType.Pet)
        {
            UISceneManager.Instance.DestroyDragonUIScene();
            UISceneManager.Instance.ShowUIScene(false);
            if (UIManage.GetInstance().MainCamera != null)
            {
                UIManage.GetInstance().RefreshCameras(false);
            }
            if (UISceneManager.Instance.SceneRoot != null)
            {
                UISceneManager.Instance.SceneRoot.SetActive(false);
            }
            UISceneManager.Instance.UIShadowCaster.SetActive(false);
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            UISceneManager.Instance.DestroyDragonUIScene();
            UISceneManager.Instance.ShowUIScene(false);
            if (UIManage.GetInstance().MainCamera != null)
            {
                UIManage.GetInstance().RefreshCameras(false);
            }
            if (UISceneManager.Instance.SceneRoot != null)
            {
                UISceneManager.Instance.SceneRoot.SetActive(false);
            }
            UISceneManager.Instance.UIShadowCaster.SetActive(false);
        }
        // RightUp is shown for all three modes.
        m_RightUp.SetActive(baoZangType == BaoType.Pet || baoZangType == BaoType.EquipItem || baoZangType == BaoType.ShiPin);
        m_bak.SetActive(baoZangType == BaoType.Pet);
        m_ziTip.SetActive(baoZangType == BaoType.Pet);
        m_backs.SetActive(baoZangType == BaoType.Pet);
        if (null != mRealShiPinBack)
        {
            mRealShiPinBack.SetActive(baoZangType == BaoType.ShiPin);
        }
        // The Pet-only chest animations are stopped whenever another mode is shown.
        if (baoZangType == BaoType.EquipItem || baoZangType == BaoType.ShiPin)
        {
            PlayPetAnim(0, false);
            PlayPetAnim(1, false);
        }
        if (baoZangType == BaoType.Pet)
        {
            RefreshPetAwardInfo();
        }
        else if (baoZangType == BaoType.EquipItem)
        {
            RefreshDragonAwardInfo();
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            RefreshShiPinAwardInfo();
        }
        SetPublicUITitle();
        RefreshRedPoint();
        RefreshBtnLabel();
        RefreshMoney();
        m_ZuanShiSprite.spriteName = JULONGB;
    }

    /// <summary>
    /// 播放左上角按钮上的邓荣动画
    /// </summary>
    /// <param name="go"></param>
    private void Ondelong1Click(GameObject go)
    {
        if (isOptimizationCode)
        {
            BaoZangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
            if (logic != null && logic.isOpen() == true)
            {
            }
            else if (baoZangType == BaoType.EquipItem)
            {
                return;
            }
        }
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenDragonTreasure", 1, 0);
        if (baoZangType != BaoType.EquipItem)
        {
            isChou = false;
        }
        NewDragonUILogic.baoZangType = BaoType.EquipItem;
        RequestDoubleAwardTime(1);
        m_huodong_deng2.SetActive(false);
        m_huodong_deng1.SetActive(true);
        m_huodong_ShiPin.SetActive(false);
        SetBtnSpriteName(m_shiPinDelong, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong1, LIGHT_SPR_NAME);
        m_Right.SetActive(true);
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            petBaoLogic.Close();
        }
        RefreshCurUI();
    }

    /// <summary>
    /// 播放左侧按钮上的精灵宝藏动画
    /// </summary>
    /// <param name="go"></param>
    private void Ondelong2Click(GameObject go)
    {
        if (isOptimizationCode)
        {
            BaoZangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
            if (logic != null && logic.isOpen() == true)
            {
            }
            else if (baoZangType == BaoType.Pet)
            {
                return;
            }
        }

        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTreasure", 1, 0);

        if (baoZangType != BaoType.Pet)
        {
            isChou = false;
        }
        RequestDoubleAwardTime((int)NewDragonUILogic.DoubleAwardBaoZangType.BaoZhangPet);
        NewDragonUILogic.baoZangType = BaoType.Pet;
        PlayPetAnim(0, true);
        PlayPetAnim(1, false);
        m_huodong_ShiPin.SetActive(false);
        m_huodong_deng2.SetActive(true);
        m_huodong_deng1.SetActive(false);
        SetBtnSpriteName(m_shiPinDelong, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong2, LIGHT_SPR_NAME);
        SetBtnSpriteName(m_delong1, DARK_SPR_NAME);
        m_Right.SetActive(true);
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            petBaoLogic.Close();
        }
        RefreshCurUI();
    }

    // 时装宝藏
    private void OnShiPinDelongClick(GameObject obj)
    {
        if (isOptimizationCode)
        {
            BaoZangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
            if (logic != null && logic.isOpen() == true)
            {
            }
            else if (baoZangType == BaoType.ShiPin)
            {
                return;
            }
        }
        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTreasure", 1, 0);

        if (baoZangType != BaoType.ShiPin)
        {
            isChou = false;
        }
        RequestDoubleAwardTime((int)NewDragonUILogic.DoubleAwardBaoZangType.ShiPin);
        NewDragonUILogic.baoZangType = BaoType.ShiPin;
        m_huodong_ShiPin.SetActive(true);
        m_huodong_deng2.SetActive(false);
        m_huodong_deng1.SetActive(false);
        SetBtnSpriteName(m_shiPinDelong, LIGHT_SPR_NAME);
        SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong1, DARK_SPR_NAME);
        m_Right.SetActive(true);
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            petBaoLogic.Close();
        }

        if (null == mRealShiPinBack)
        {
            mRealShiPinBack = NGUITools.AddChild(m_Right, m_ShiPinBack);
            mRealShiPinBack.transform.localPosition = new Vector3(70, 0, 0);
            mRealShiPinBack.GetComponent<UIPanel>().depth = WindowDepth + 1;
            mShiPinChouJiangEffect = mRealShiPinBack.transform.GetChild(0).gameObject;
            mShiPinAnimator = mShiPinChouJiangEffect.GetComponentsInChildren<Animator>();
        }

        RefreshCurUI();
    }
    /// <summary>
    /// Sets the lanterns and Pet animations for the starting mode. ShiPin has no branch here, so in
    /// that mode only m_Right is shown and the warehouse window is closed.
    /// </summary>
    private void RefreshDengLongShow()
    {
        if (baoZangType == BaoType.EquipItem)
        {
            m_huodong_deng2.SetActive(false);
            m_huodong_deng1.SetActive(true);

            SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
            SetBtnSpriteName(m_delong1, LIGHT_SPR_NAME);
        }
        else if (baoZangType == BaoType.Pet)
        {
            PlayPetAnim(0, true);
            PlayPetAnim(1, false);

            m_huodong_deng2.SetActive(true);
            m_huodong_deng1.SetActive(false);

            SetBtnSpriteName(m_delong2, LIGHT_SPR_NAME);
            SetBtnSpriteName(m_delong1, DARK_SPR_NAME);
        }
        m_Right.SetActive(true);
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            petBaoLogic.Close();
        }
    }

    /// <summary>
    /// EquipItem has no tip type here, so in that mode the shared button's red point is hidden.
    /// </summary>
    private void RefreshRedPoint()
    {
        bool isAct = false;
        ActivityTipItem item = null;
        if (baoZangType == NewDragonUILogic.BaoType.Pet)
        {
            item = ActivityTipManager.GetActivityTipItem(ActivityTipTypes.DragonChouJiang);
        }
        else if (baoZangType == NewDragonUILogic.BaoType.ShiPin)
        {
            item = ActivityTipManager.GetActivityTipItem(ActivityTipTypes.ShiPinChouJiang);
        }
        if (item != null)
        {
            isAct = item.IsActive;
        }
        Transform redpoint = m_NormalOneBtnBang.transform.FindChild("RedPoint");
        if (redpoint != null)
        {
            redpoint.gameObject.SetActive(isAct);
        }
    }

    /// <summary>
    /// Opens the warehouse window and hides the right-hand draw panel and the dragon scene.
    /// baoZangType is left unchanged, so clicking that mode's lantern passes the isOptimizationCode
    /// check while the warehouse is open. For Pet and ShiPin the warehouse is told which pet button
    /// to show.
    /// </summary>
    private void Ondelong3Click(GameObject go)
    {
        isChou = false;

        m_huodong_deng1.SetActive(false);
        m_huodong_deng2.SetActive(false);
        m_Right.SetActive(false);
        ClosePanel2();
        SetBtnSpriteName(m_delong2, DARK_SPR_NAME);
        SetBtnSpriteName(m_delong1, DARK_SPR_NAME);

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DragonCangku, true, false, true, true);
        petBaoLogic = GameUIFrameLogic.GetInstance().
            GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
        if (petBaoLogic != null && petBaoLogic.isOpen() == false)
        {
            petBaoLogic.Open();
        }
        if (petBaoLogic != null && petBaoLogic.isOpen())
        {
            if (baoZangType == BaoType.Pet || baoZangType == BaoType.ShiPin)
            {
                petBaoLogic.ShowPetBtn(baoZangType);
            }
        }
        UISceneManager.Instance.DestroyDragonUIScene();
        UISceneManager.Instance.ShowUIScene(false);
        m_biaoTiLab.text = TMLocalization.Get("STR_Backpack_BtnHouse");
    }

    #region 抽取按钮上的操作
    //折扣
    private void OnNormalOneBtnBangClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Global.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (baoZangType == BaoType.Pet)
        {
            //魔法币获取不到，或者是倒计时没有结束，都为免费
            if (Global.Data.roleData.Gold < costMoney[0] && OneTimeType != QiFuOneTimeType.Free && OneTimeType != QiFuOneTimeType.None && RemainTime > 0)
            {
                //连应该积分都不够的提示框
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            if (Global.Data.roleData.Gold < costMoney[0] && OneTimeType != QiFuOneTimeType.Free && OneTimeType != QiFuOneTimeType.None && ShiPinFreeRemainTime > 0)
            {
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }
        else if (baoZangType == BaoType.EquipItem)
        {
            if (dragRet != -1 && Global.Data.roleData.Gold < costDragonMoney[0])
            {
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }
        if (isChou)
        {
            return;
        }

        if (!GoodsManager.IsJingLingCangKuAvailable(1))
        {
            Global.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), 1));
            return;
        }
        // baoType 0 and curIndex 1 tell Update and the server that this is a single Gold draw.
        // PlayAnim starts the animation, and Update sends the request after the mode's delay.
        baoType = 0;
        curIndex = 1;
        curTime = Time.realtimeSinceStartup;
        isChou = true;
        PlayAnim();
    }

    /// <summary>
    /// Ten draw paid with Gold. There is no free path here, and the warehouse needs room for ten
    /// items.
    /// </summary>
    private void OnNormalTenBtnBangClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Global.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (baoZangType == BaoType.Pet)
        {
            if (Global.Data.roleData.Gold < costMoney[1])
            {
                //连应该积分都不够的提示框
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            if (Global.Data.roleData.Gold < costMoney[1])
            {
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }
        else if (baoZangType == BaoType.EquipItem)
        {
            if (Global.Data.roleData.Gold < costDragonMoney[1])
            {
                Global.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                return;
            }
        }

        if (isChou == true)
        {
            return;
        }
        if (!GoodsManager.IsJingLingCangKuAvailable(10))
        {
            Global.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), 10));
            return;
        }

        curTime = Time.realtimeSinceStartup;
        isChou = true;
        baoType = 0;
        curIndex = 2;
        PlayAnim();
    }

    //魔法币
    private void OnNormalOneBtnClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Global.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (Global.Data.roleData.DigMoney < costMoney[2])
        {
            DalbeNo.MessageBox(TMLocalization.Get("STR_NINDANGQIANJULONGBI5691"), (s1) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, true, false, true, true, TYPE_GIFT_BUY.DragonMoney.ToString());
                LiBaoDetailUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GiftDragon) as LiBaoDetailUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.SetCurCount(1);
                }
            }, null, string.Empty, string.Empty, true);
            return;
        }
        if (isChou)
        {
            return;
        }

        if (!GoodsManager.IsJingLingCangKuAvailable(1))
        {
            Global.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), 1));
            return;
        }

        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUJINXINGYICI5692"), (g) =>
        {
            curTime = Time.realtimeSinceStartup;
            isChou = true;
            if (NewDragonUILogic.baoZangType == BaoType.Pet)
            {
                baoType = 2;
            }
            else if (NewDragonUILogic.baoZangType == BaoType.EquipItem)
            {
                baoType = 1;
            }
            else if (NewDragonUILogic.baoZangType == BaoType.ShiPin)
            {
                baoType = 1;
            }
            curIndex = 1;
            PlayAnim();

        }, null, MsgBoxUILogic.MsgBoxBtnType.IsTen, 122, costMoney[2]);
    }

    /// <summary>
    /// Ten draw paid with DigMoney. It follows the single-draw flow, with the purchase window
    /// preset to 10 and a warehouse check for ten slots.
    /// </summary>
    private void OnNormalTenBtnClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Global.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }
        if (Global.Data.roleData.DigMoney < costMoney[3])
        {
            DalbeNo.MessageBox(TMLocalization.Get("STR_NINDANGQIANJULONGBI5691"), (s1) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, true, false, true, true, TYPE_GIFT_BUY.DragonMoney.ToString());
                LiBaoDetailUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GiftDragon) as LiBaoDetailUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.SetCurCount(10);
                }
            }, null, string.Empty, string.Empty, true);
            return;
        }
        if (isChou == true)
        {
            return;
        }

        if (!GoodsManager.IsJingLingCangKuAvailable(10))
        {
            Global.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), 10));
            return;
        }

        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUJINXINGSHICI5693"), (g) =>
        {
            curTime = Time.realtimeSinceStartup;
            isChou = true;
            if (NewDragonUILogic.baoZangType == BaoType.Pet)
            {
                baoType = 2;
            }
            else if (NewDragonUILogic.baoZangType == BaoType.EquipItem)
            {
                baoType = 1;
            }
            else if (NewDragonUILogic.baoZangType == BaoType.ShiPin)
            {
                baoType = 1;
            }
            curIndex = 2;
            PlayAnim();

        }, null, MsgBoxUILogic.MsgBoxBtnType.IsTen, 122, costMoney[3]);
    }
    #endregion
    #endregion

    /// <summary>
    /// Sends the pending draw after a mode-specific wait measured from curTime. Pet waits 3.5
    /// seconds; after a Retry, which sets curTime 1.2 seconds before PlayAnim runs, that is about
    /// 2.3 seconds after the animation starts. EquipItem waits dragonAttackAnim - 1.3, for example
    /// 2.7 seconds for a 4-second attack. ShiPin waits 1.5 seconds.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (baoZangType == BaoType.Pet)
        {
            if (isChou && curTime > 0 && Time.realtimeSinceStartup - curTime >= 3.5f)
            {
                PlayPetAnim(1, false);
                chouType = OneTimeType;
                GameInstance.Game.SpriteExecuteImpetrateCmd(curIndex, baoType, (int)NewDragonUILogic.baoZangType);
                // Clearing curTime makes the condition false on later frames. isChou stays true,
                // which keeps new draws blocked until ContinueClick or a mode change.
                curTime = 0;
            }
        }
        else if (baoZangType == BaoType.EquipItem)
        {
            if (isChou && curTime > 0 && Time.realtimeSinceStartup - curTime >= UISceneManager.Instance.dragonAttackAnim - 1.3f)
            {
                chouType = OneTimeType;
                GameInstance.Game.SpriteExecuteImpetrateCmd(curIndex, baoType, (int)NewDragonUILogic.baoZangType);
                curTime = 0;
            }
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            if (isChou && curTime > 0 && curTime > 0 && Time.realtimeSinceStartup - curTime >= 1.5f)
            {
                SendShiPinDigMsg();
                chouType = OneTimeType;
                curTime = 0;
            }
        }

        // Independently of draws, the log request and the double-award check repeat every 5
        // seconds of Time.time.
        if (Time.time - lastTime >= 5)
        {
            RequestLog();
            lastTime = Time.time;
            RefreshDoubleAwardTip();
        }

    }

    /// <summary>
    /// Releases the draw lock so the next draw button press is accepted.
    /// </summary>
    public void ContinueClick()
    {
        isChou = false;
    }

    private IEnumerator tickProcIEnumerator;

    /// <summary>
    /// Updates the free-draw label every 0.5 seconds from the stored end time. Integer division
    /// truncates toward zero, so anywhere from 999 ms remaining to 999 ms overdue yields 0. Only
    /// once the end is at least 1000 ms past does the value become negative and take the branch
    /// that marks Pet or ShiPin as Free and stops the coroutine.
    /// </summary>
    IEnumerator TickProc()
    {
        while (OneTimeType != QiFuOneTimeType.None)
        {
            int remainTime = 0;
            if (baoZangType == BaoType.ShiPin)
            {
                remainTime = (int)((mShiPinFreeEndTime - Global.GetCorrectLocalTime()) / 1000);
            }
            else
            {
                remainTime = (int)((endTime - Global.GetCorrectLocalTime()) / 1000);
            }
            if (remainTime >= 0)
            {
                // A countdown text is shown only while seconds remain and never in EquipItem mode.
                // Example: 90 seconds left shows UIHelper.FormatSecs2(90) followed by the
                // localized suffix.
                if (remainTime <= 0 || baoZangType == NewDragonUILogic.BaoType.EquipItem)
                {
                    m_FreeLab.text = "";
                }
                else
                {
                    this.m_FreeLab.text = "[7AE47AFF]" + UIHelper.FormatSecs2(remainTime, "00:00:00") + "[-]" + TMLocalization.Get("STR_HOUMIANFEI5694");
                }
                OneTimeType = QiFuOneTimeType.Zuan;
                if (baoZangType == NewDragonUILogic.BaoType.Pet)
                {
                    RefreshPetInfo(remainTime);
                }
                else if (baoZangType == BaoType.EquipItem)
                {
                    RefreshDragonInfo();
                }
                else if (baoZangType == BaoType.ShiPin)
                {
                    RefreshShiPinInfo(remainTime);
                }
            }
            else//时间有问题
            {
                if (baoZangType == NewDragonUILogic.BaoType.Pet)
                {
                    m_FreeLab.text = "";
                    RefreshPetInfo(0);
                    if (aTmUIPanel != null && tickProcIEnumerator != null)
                    {
                        aTmUIPanel.StopCoroutine(tickProcIEnumerator);
                    }
                    OneTimeType = QiFuOneTimeType.Free;
                }
                else if (baoZangType == BaoType.ShiPin)
                {
                    m_FreeLab.text = "";
                    RefreshShiPinInfo(0);
                    if (aTmUIPanel != null && tickProcIEnumerator != null)
                    {
                        aTmUIPanel.StopCoroutine(tickProcIEnumerator);
                    }
                    OneTimeType = QiFuOneTimeType.Free;
                }
                else
                {
                    RefreshDragonInfo();
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Has effect only in ShiPin mode. Zero or less shows the free-draw text and hides the price
    /// text and icon. Otherwise costShiPinMoney[0] is shown.
    /// </summary>
    private void RefreshShiPinInfo(int remainTime)
    {
        if (baoZangType != BaoType.ShiPin)
        {
            return;
        }
        if (remainTime <= 0)
        {
            m_FreeLab.text = "";
            m_normalOneBangCount.text = TMLocalization.Get("STR_MIANFEIXUNBAO5695");
            m_normalOneBangTxt.gameObject.SetActive(false);
            m_normalOneBangIcon.gameObject.SetActive(false);
        }
        else
        {
            m_normalOneBangCount.text = costShiPinMoney[0].ToString();
            m_normalOneBangTxt.gameObject.SetActive(true);
            m_normalOneBangIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pet version of RefreshShiPinInfo, showing costMoney[0] as the price.
    /// </summary>
    private void RefreshPetInfo(int remainTime)
    {
        if (baoZangType != BaoType.Pet)
        {
            return;
        }
        if (remainTime <= 0)
        {
            m_FreeLab.text = "";
            m_normalOneBangCount.text = TMLocalization.Get("STR_MIANFEIXUNBAO5695");
            m_normalOneBangTxt.gameObject.SetActive(false);
            m_normalOneBangIcon.gameObject.SetActive(false);
        }
        else
        {
            m_normalOneBangCount.text = costMoney[0].ToString();
            m_normalOneBangTxt.gameObject.SetActive(true);
            m_normalOneBangIcon.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Server state for the EquipItem single draw, where -1 is treated as a free draw. Set through
    /// RefreshDragonData and passed on to the result panel.
    /// </summary>
    private int dragRet = -1;

    /// <summary>
    /// Not limited to a mode. With dragRet -1 the shared single button shows the free text and
    /// hides the price; any other value shows costMoney[0].
    /// </summary>
    private void RefreshDragonInfo()
    {
        m_FreeLab.text = "";
        if (dragRet == -1)
        {
            m_normalOneBangCount.text = TMLocalization.Get("STR_MIANFEIXUNBAO5695");
            m_normalOneBangTxt.gameObject.SetActive(false);
            m_normalOneBangIcon.gameObject.SetActive(false);
        }
        else
        {
            m_normalOneBangCount.text = costMoney[0].ToString();
            m_normalOneBangTxt.gameObject.SetActive(true);
            m_normalOneBangIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reduces the countdown to a flag: 0 (free) when OneTimeType is Free or no time remains,
    /// otherwise 1. That flag is passed to the label refresh for the mode.
    /// </summary>
    private void RefreshBtnLabel()
    {
        if (baoZangType == BaoType.EquipItem)
        {
            RefreshDragonInfo();
            return;
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            int remTim = 0;
            if (!(OneTimeType == QiFuOneTimeType.Free || ShiPinFreeRemainTime <= 0))
            {
                remTim = 1;
            }
            RefreshShiPinInfo(remTim);
            return;
        }
        int remainTime = 0;
        if (!(OneTimeType == QiFuOneTimeType.Free || RemainTime <= 0))
        {
            remainTime = 1;
        }
        RefreshPetInfo(remainTime);

    }

    /// <summary>
    /// Shows the 3D dragon scene before the first RefreshCurUI when the window opens in EquipItem
    /// mode.
    /// </summary>
    private void LoadLong()
    {
        if (baoZangType == NewDragonUILogic.BaoType.EquipItem)
        {
            UISceneManager.Instance.ShowDragonUIScene();
        }
    }

    /// <summary>
    /// Locks Retry and Cancel, then shows the result panel. On first use it opens the
    /// DragonRightLogic window and moves its panel under m_Right as m_Center. If that window does
    /// not open, m_Center stays null and the next result tries again. The award sound plays only
    /// when the panel goes from hidden to shown.
    /// </summary>
    private void RefreshPanel2(bool isDouble = false, int spanType = -1)
    {
        CanChou = false;
        TMUIModulePanel panel;

        if (m_Center == null)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_NewDragonUIRight, true, false, true, true);
            DragonRightLogic logicTemp = null;
            panel = null;
            logicTemp = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUIRight) as DragonRightLogic;
            NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("GongXiHuoDe_effect"), "Text", "_MainTex");
            if (logicTemp != null && logicTemp.isOpen())
            {
                panel = logicTemp.aTmUIPanel;
            }
            if (panel != null)
            {
                m_Center = panel.gameObject;
                U3DUtils.AddChild(m_Right, m_Center, false, false);
            }
        }

        if (m_Center != null)
        {
            if (!m_Center.activeSelf)
            {
                m_Center.SetActive(true);
                TMAudioManager.Instance.PlaySound("HUD_Game_GetAward", 1, 0);
            }
        }

        DragonRightLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUIRight) as DragonRightLogic;
        NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("GongXiHuoDe_effect"), "Text", "_MainTex");
        if (logic != null && logic.isOpen())
        {
            logic.RefreshUI(baoType, isDouble, curIndex, spanType, chouType, dragRet, awardDatas);
        }
    }

    /// <summary>
    /// If the caller's close action landed in OnClose, it is moved to OnClickClose and OnClose is
    /// cleared. The close button handler in GetComponent invokes OnClickClose.
    /// </summary>
    public override void SetCloseHandle(Action closeAct)
    {
        base.SetCloseHandle(closeAct);
        if (OnClose != null && OnClickClose == null)
        {
            OnClickClose = OnClose;
            OnClose = null;
        }
    }

    /// <summary>
    /// 刷新界面的抽取记录
    /// </summary>
    private void RefreshJiLu()
    {
    }

    /// <summary>
    /// 提取出开放双倍的开始时间结束时间
    /// </summary>
    public void HandleTicks(long startTick, long endTick, int doubleAwardBaozangType)
    {
        this.startTick = startTick;
        this.endTick = endTick;
        RefreshDoubleAwardTip(doubleAwardBaozangType);
    }

    /// <summary>
    /// Shows or hides the double badges on the first two lanterns, skipping any badge that was not
    /// found.
    /// </summary>
    public void SetIconIsDouble(bool firstIsDouble, bool secondIsDouble)
    {
        if (m_DoubleObj1 != null)
        {
            m_DoubleObj1.SetActive(firstIsDouble);
        }
        if (m_DoubleObj2 != null)
        {
            m_DoubleObj2.SetActive(secondIsDouble);
        }
    }

    /// <summary>
    /// Assigns through the ZuanShi and BindZuanShi setters, which write both amounts to their
    /// labels.
    /// </summary>
    public void RefreshMoney()
    {
        ZuanShi = Global.Data.roleData.DigMoney;
        BindZuanShi = Global.Data.roleData.Gold;
    }

    public void RefreshDragonData(int ret)
    {
        this.dragRet = ret;
        RefreshDragonInfo();
    }

    /// <summary>
    /// 根据协议刷新内容
    /// </summary>
    public void RefreshByServerData(bool isFirst, int remainTime)
    {
        int remainTimeTemp;
        if (isFirst || remainTime <= 0)
        {
            remainTimeTemp = 0;
        }
        else
        {
            remainTimeTemp = 1;
        }
        RefreshPetInfo(remainTimeTemp);
        if (isFirst && baoZangType == BaoType.Pet)
        {
            OneTimeType = QiFuOneTimeType.Free;
        }
        else
        {
            OneTimeType = QiFuOneTimeType.Zuan;
            m_FreeLab.text = "";
        }
        this.RemainTime = remainTime;
        if (aTmUIPanel != null && aTmUIPanel.isActiveAndEnabled)
        {
            if (tickProcIEnumerator != null)
            {
                aTmUIPanel.StopCoroutine(tickProcIEnumerator);
            }
            tickProcIEnumerator = TickProc();
            aTmUIPanel.StartCoroutine(tickProcIEnumerator);
        }
    }

    private void SetPublicUITitle()
    {
        if (baoZangType == BaoType.Pet)
        {
            m_biaoTiLab.text = TMLocalization.Get("STR_JINGLINGBAOCANG5700");
        }
        else if (baoZangType == BaoType.EquipItem)
        {
            m_biaoTiLab.text = TMLocalization.Get("STR_JULONGBAOCANG294");
        }
        else if (baoZangType == BaoType.ShiPin)
        {
            m_biaoTiLab.text = TMLocalization.Get("STR_SHIPINBAOCANG348");
        }
    }

    /// <summary>
    /// A used free draw (OneTimeType Free or dragRet -1) triggers a new query of the free-draw
    /// info. awardDatas is cleared before the spanType check, so a reply for another mode leaves an
    /// empty list and shows no panel.
    /// </summary>
    public void HandleChouBack(int qiFuType, List<long> goodsStr, int spanType, List<int> goodsCount, bool isDouble = false)
    {
        if (OneTimeType == QiFuOneTimeType.Free || dragRet == -1)
        {
            GameInstance.Game.SpriteQueryImpetrateInfoCmd();
        }

        RequestLog();
        if (awardDatas == null)
        {
            awardDatas = new List<GoodsData>();
        }
        awardDatas.Clear();
        if (spanType != (int)NewDragonUILogic.baoZangType)
        {
            return;
        }
        if (goodsStr == null)
        {
            return;
        }


        for (int i = 0; i < goodsStr.Count; i++)
        {
            // Each id is looked up first in JinDanGoodsDataList, then with null as a fallback. Ids
            // not found in either are skipped.
            GoodsData goodData = GoodsManager.GetGoodsDataByDbID(goodsStr[i], Global.Data.JinDanGoodsDataList);
            if (goodData == null)
            {
                goodData = GoodsManager.GetGoodsDataByDbID(goodsStr[i], null);
            }
            if (goodData != null)
            {
                // A copy is taken so that the count override does not change the stored goods.
                // Example: ids [a, b] with counts [5] set a's count to 5 and leave b's own count.
                GoodsData goodDataCount = goodData.Clone();
                if (goodsCount != null && goodsCount.Count > i)
                {
                    goodDataCount.GCount = goodsCount[i];
                }
                awardDatas.Add(goodDataCount);
            }
        }
        RefreshPanel2(isDouble, spanType);
    }

    /// <summary>
    /// Static check for other code: true only when the framework has an instance of this window and
    /// it is open.
    /// </summary>
    public static bool IsOpen()
    {
        NewDragonUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
        if (logic != null && logic.isOpen())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins one line per entry with newlines, with none after the last. A null or empty list
    /// leaves the previous text in place.
    /// </summary>
    public void AddLog(List<DigLog> logList)
    {
        if (logList == null || logList.Count <= 0)
        {
            return;
        }
        string str = string.Empty;
        for (int i = 0; i < logList.Count; i++)
        {
            str += GetStrByDigLog(logList[i]);
            if (i != logList.Count - 1)
            {
                str += "\n";
            }
        }
        m_newTip.text = str;
    }

    /// <summary>
    /// Returns an empty string for a null entry or an unknown goods id; AddLog still joins such
    /// entries as lines. The item title is wrapped in the quality color and the count follows.
    /// </summary>
    private string GetStrByDigLog(DigLog log)
    {
        string str = string.Empty;
        if (log == null)
        {
            return str;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(log.goodsId);
        if (vo != null)
        {
            int quality = vo.GoodsQuality;
            string color = GoodsManager.GetGoodsQualityColor(quality);
            str = "[8dacc8]" + SplitName(log.roleName) + TMLocalization.Get("STR_HUODE5701") + color + "][" + vo.Title + "][-] X"
                + log.count + "[-]";
        }
        return str;
    }

    /// <summary>
    /// Masks every character except the first and last. Example: "ab" becomes "a*" and "abcde"
    /// becomes "a***e". Lengths 0 and 1 are returned unchanged, and a null name throws at
    /// name.Length.
    /// </summary>
    private string SplitName(string name)
    {
        string newName = name;
        int length = name.Length;
        if (length == 2)
        {
            newName = name[0] + "*";
        }
        else if (length >= 3)
        {
            string str = string.Empty;
            for (int i = 0; i < length - 2; i++)
            {
                str += "*";
            }
            newName = name[0] + str + name[length - 1];
        }
        return newName;
    }
    /// <summary>
    /// Last ShiPin info reply. IsShiPinMultiTime and RefreshShiPinMultiTime read it, and it stays
    /// null until the first reply.
    /// </summary>
    STTOO_GetInfo_Ret mSTTOO_GetInfo_Ret;
    /// <summary>
    /// Applies the ShiPin info reply. The seconds until the next free draw become an absolute end
    /// time, and free is shown when the reply has a free chance or no time is left. OneTimeType
    /// becomes Free only in ShiPin mode. TickProc is restarted, which also stops a countdown
    /// started by RefreshByServerData, because both share tickProcIEnumerator.
    /// </summary>
    public void ProcessShiPinData(STTOO_GetInfo_Ret data)
    {
        if (data == null)
        {
            return;
        }
        mSTTOO_GetInfo_Ret = data;
        ShiPinFreeRemainTime = data.nTimeToNextFreeChance;
        int remainTimeTemp;
        if (data.bHaveFreeOneDigChance || ShiPinFreeRemainTime <= 0)
        {
            remainTimeTemp = 0;
        }
        else
        {
            remainTimeTemp = 1;
        }
        RefreshShiPinInfo(remainTimeTemp);
        if (data.bHaveFreeOneDigChance && baoZangType == BaoType.ShiPin)
        {
            OneTimeType = QiFuOneTimeType.Free;
        }
        else
        {
            OneTimeType = QiFuOneTimeType.Zuan;
            m_FreeLab.text = "";
        }
        if (aTmUIPanel != null && aTmUIPanel.isActiveAndEnabled)
        {
            if (tickProcIEnumerator != null)
            {
                aTmUIPanel.StopCoroutine(tickProcIEnumerator);
            }
            tickProcIEnumerator = TickProc();
            aTmUIPanel.StartCoroutine(tickProcIEnumerator);
        }
        RefreshShiPinMultiTime();
    }
    /// <summary>
    /// A used free draw triggers a new STTOO_GetInfo request through type ShiPin. Unlike
    /// HandleChouBack, the item counts are not overridden, and the result panel gets the reply's
    /// double flag with span ShiPin.
    /// </summary>
    public void ProcessShiPinDigAward(STTOO_DIG_RET data)
    {
        if (OneTimeType == QiFuOneTimeType.Free)
        {
            RequestDoubleAwardTime((int)DoubleAwardBaoZangType.ShiPin);
        }
        RequestLog();
        if (awardDatas == null)
        {
            awardDatas = new List<GoodsData>();
        }
        awardDatas.Clear();

        if (baoZangType != BaoType.ShiPin)
        {
            return;
        }
        if (data == null)
        {
            return;
        }
        for (int i = 0; i < data.ltDigAwardItemDBID.Count; i++)
        {
            GoodsData goodData = GoodsManager.GetGoodsDataByDbID(data.ltDigAwardItemDBID[i], Global.Data.JinDanGoodsDataList);
            if (goodData == null)
            {
                goodData = GoodsManager.GetGoodsDataByDbID(data.ltDigAwardItemDBID[i], null);
            }
            if (goodData != null)
            {
                GoodsData goodDataCount = goodData.Clone();
                awardDatas.Add(goodDataCount);
            }
        }
        RefreshPanel2(data.bIsDouble, (int)DoubleAwardBaoZangType.ShiPin);
    }
    /// <summary>
    /// Sends baoType as the money type and curIndex (1 or 2) as the draw count field. Update calls
    /// it when the ShiPin wait has passed.
    /// </summary>
    void SendShiPinDigMsg()
    {
        STTOO_DIG data = new STTOO_DIG();
        data.nDigMoneyType = baoType;
        data.nDigTimes = curIndex;

        byte[] bytesData = DataHelperEx.ObjectToBytes<STTOO_DIG>(data);
        SendMessage(TCPGameServerCmds.CMD_CTOS_TTOO_DIG, bytesData);
    }

    /// <summary>
    /// Shows the multiplier from the stored reply while the window is active. Otherwise it hides
    /// the main double badge, even outside ShiPin mode, where SetShiPinIsMulti returns before
    /// touching that badge.
    /// </summary>
    private void RefreshShiPinMultiTime()
    {
        if (IsShiPinMultiTime())
        {
            SetShiPinIsMulti(true, mSTTOO_GetInfo_Ret.fMultipValue);
        }
        else
        {
            m_DoubleObj.SetActive(false);
            this.SetShiPinIsMulti(false, 0);
        }
    }

    /// <summary>
    /// Needs a stored reply with bMultipScore_Enable set. Both ends of the window are excluded:
    /// with start 100 and end 200, a time of 100 gives false and 150 gives true.
    /// </summary>
    private bool IsShiPinMultiTime()
    {
        long utcNow = Global.GetStandardTimeStamp();
        if (mSTTOO_GetInfo_Ret != null && mSTTOO_GetInfo_Ret.bMultipScore_Enable)
        {
            if (utcNow > mSTTOO_GetInfo_Ret.nMultipScroe_UnixStamp_StartTime && utcNow < mSTTOO_GetInfo_Ret.nMultipScroe_UnixStamp_EndTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The lantern's multiplier badge is always updated, but the main badge and point labels change
    /// only in ShiPin mode. When active, the labels read "x" followed by the multiplier, for
    /// example x1.5. When ShiPinDoubleTime has four fields, its date range is shown and beginTime
    /// is overwritten.
    /// </summary>
    private void SetShiPinIsMulti(bool isDouble, double multi = 0)
    {
        if (m_DoubleObjShiPin)
        {
            m_DoubleObjShiPin.SetActive(isDouble);
        }
        if (baoZangType != BaoType.ShiPin)
        {
            return;
        }

        m_DoubleObj.SetActive(isDouble);
        if (isDouble)
        {
            string temp = ConfigSystemParam.GetSystemParamByName("ShiPinDoubleTime", true);
            if (!string.IsNullOrEmpty(temp))
            {
                string[] temStr = temp.Split(',');
                if (temStr != null && temStr.Length == 4)//显示时间段
                {
                    DateTime startTime = DateTime.Parse(temStr[2]);
                    DateTime endTimeDate = DateTime.Parse(temStr[3]);
                    int dateSpan = int.Parse(temStr[0]);
                    this.beginTime = startTime.AddDays(-1 * dateSpan);
                    m_DoubleLab.text = "[7ae47a]" + startTime.ToString(TMLocalization.Get("STR_NIANYUERI6780")) + "~" + endTimeDate.ToString(TMLocalization.Get("STR_NIANYUERI6780")) + TMLocalization.Get("STR_SHIYONGJULONGBIXUN259");
                }
            }
            m_GetJiFenOne.transform.GetChild(0).GetComponent<UILabel>().text = "x" + multi;
            m_GetJiFenTen.transform.GetChild(0).GetComponent<UILabel>().text = "x" + multi;
        }
        else
        {
            m_GetJiFenOne.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[0].ToString();
            m_GetJiFenTen.transform.GetChild(0).GetComponent<UILabel>().text = jifenArray[1].ToString();
        }
    }
}
