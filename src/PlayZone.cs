/*
 * Part of the main in-game scene class: it declares the child windows, popup menus and bookkeeping
 * fields the scene keeps, and handles several server replies. Each text reply handler first passes
 * a field-count check to AssertNetworkException and returns if it fails, then parses the fields
 * with Convert and updates Global.Data.roleData or an open window. The activity data handler
 * instead decodes a binary payload, stores it in Global.Data, and then hands it to
 * ProcessHuoDongData, which decides whether to show the login-count and online-time gift wizards.
 * The role menus and money types are kept as pairs of parallel arrays whose entries match by
 * index.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using MELLALIA.Framework;
using Mellalia.Xml;
using UnityEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    public const int Error_In_Team = -2005;

    private const int PanelCount = 4;

    private int VIPTargetTask = -1;

    public AskRoleSelect RoleSelectDataEnum;

    protected bool FirstGetHuoDongData = true;

    private FuBenTongGuanData fuBenTongGuanData;

    private bool uiVisible = true;

    private MsgBoxUILogic mAddictionMsgBoxLogic;

    protected NotificationCenter center;

    /// <summary>
    /// Created empty with each instance; being public, other code may add to it or replace it.
    /// </summary>
    public List<GChildWindow> ChildWindowList = new List<GChildWindow>();

    protected List<NoTitleWindow> NoTitleWindowList = new List<NoTitleWindow>();

    protected Dictionary<int, NoTitleWindow> SystemWizardWinsDict = new Dictionary<int, NoTitleWindow>();

    private Dictionary<string, Point> WinTouchPosDict = new Dictionary<string, Point>();

    private bool FirstHintBuyDrugWizard = true;

    private bool FirstAutoFightHintDrugWizard = true;

    private int[] JuQingTaskID = new int[]
    {
        100,
        101,
        102,
        103,
        104,
        105,
        106
    };

    /// <summary>
    /// Static, so one reference is shared by every PlayZone instance rather than held per object.
    /// </summary>
    private static PlayZone m_instance;

    public UICtrlBar GameCtrlBar;

    protected UserControl GameTopAnchor;

    public ObjectRoleFacePart ObjectRoleFace;

    public RoleExpProgressBar LeaderExperience;

    protected SpriteSL RadarCanvas;

    protected DBBufferBox BufferBox;

    protected GChildWindow chuanSongShiWindow;

    protected GChildWindow dingWeiWindow;

    protected GChildWindow NPCDialogWindow;

    protected GChildWindow NPCLuaDialogWindow;

    protected GChildWindow NPCNewTaskWindow;

    protected GChildWindow LeaderAttributeWindow;

    protected GChildWindow OtherAttributeWindow;

    protected GChildWindow ParcelWindow;

    protected GChildWindow NPCTasksManagerWindow;

    protected GChildWindow NPCSaleWindow;

    protected GChildWindow JiFenHuiShouWindow;

    protected GChildWindow FriendsWindow;

    protected GChildWindow SubForgeWindow;

    protected GChildWindow TianShengXiLianWindow;

    protected GChildWindow GetThingWindow;

    protected GChildWindow FullScreenWindow;

    protected GChildWindow MallWindow;

    protected GChildWindow BaodianWindow;

    protected GChildWindow LianzhiWindow;

    protected GChildWindow SkipWindow;

    protected SkipPart skipPart;

    protected GChildWindow PetsWindow;

    protected GChildWindow PortableBagWindow;

    protected GChildWindow YijianChushouWindow;

    protected GChildWindow BiguanWindow;

    protected GChildWindow GiftBagsWindow;

    protected GChildWindow EnchaseBijouWindow;

    protected GChildWindow DigTreasureWindow;

    protected GChildWindow AppErrMessageWindow;

    protected GChildWindow RepetitionWindow;

    protected GChildWindow TopListWindow;

    protected GChildWindow GameChatBoxWindow;

    protected GChildWindow HuoDongWindow;

    protected GChildWindow DengluDaliWindow;

    protected GChildWindow VIPWindow;

    protected GChildWindow MUVipWindow;

    protected GChildWindow JingMaiWindow;

    protected GChildWindow YueduDazhunpanWindow;

    protected GChildWindow ShiLianTaWindow;

    protected GChildWindow MarkWindow;

    protected GChildWindow TeamWindow;

    protected GChildWindow AppExceptionWindow;

    protected GChildWindow YabiaoWindow;

    protected GChildWindow BattleHintWindow;

    protected GChildWindow ArenaBattleHintWindow;

    protected GChildWindow FamilyWindow;

    protected GChildWindow LianluWindow;

    protected GChildWindow WuxueWindow;

    protected GChildWindow FamilyListWindow;

    protected GChildWindow ZhengDuoGuizeWindow;

    protected GChildWindow FamilyHangChengWindow;

    protected GChildWindow ShengXiaoYunChenWindow;

    protected GChildWindow QizhenGeShuaxinWindow;

    protected GChildWindow FangChenMiWindow;

    protected GChildWindow LingLiGuanZhuWindow;

    protected GChildWindow BaokuWindow;

    protected GChildWindow XingYunZhiDuiHuanWindow;

    protected GChildWindow ZhuangBeiChuanChengWindow;

    protected GChildWindow ZaDanWindow;

    public GChildWindow MuDuiHuanWindow;

    protected GChildWindow HuiZhangHuiShouWindow;

    protected GChildWindow HunQiHuiShouWindow;

    protected GChildWindow DuiHuanWindow;

    public GChildWindow LowPowerWindow;

    public LowPowerPart lowPowerPart;

    public GChildWindow DialyTaskAlertWindow;

    protected TimeLimitBar SysTimeLimitBar;

    public NoTitleWindow AutoFightingNoDrugDialogBoxWindow;

    protected GongnengYugaoMgr yugao;

    public UISprite autoFightSprite;

    public CAnimation autoFindRoad;

    public UISprite followFightSprite;

    protected int autoFindCount;

    protected HSTextField AttackObjectInfo;

    protected GChildWindow m_ChatBoxFriendListWindow;

    protected ChatBoxFriendPart m_ChatBoxFriendListPart;

    protected GChildWindow m_ChatBoxWuPinWindow;

    protected GChildWindow m_OpenServerActiveWindow;

    protected GChildWindow m_JiaoYiSuoWindow;

    protected GameObject MapNamePromptPart;

    protected GChildWindow m_TuJianWindow;

    protected TuJianPart m_TuJianPart;

    protected GChildWindow m_BaodianGuideWindow;

    protected WebGongGao m_GonggaoPart;

    protected GChildWindow LibaoWindow;

    protected GChildWindow GongnengIconWindow;

    protected GChildWindow m_ShareWindow;

    protected GChildWindow m_LuolanchengzhanResultWindow;

    public GChildWindow adendaWindow;

    protected GChildWindow SetSecondPasswordWindow;

    protected GChildWindow BuffListWindow;

    public NPCDialogUILogic NpcDialogPart;

    protected NPCSalePart NpcSalePart;

    protected double HideLeaderAttributeWindowTicks;

    protected double MaxHideLeaderAttributeWindowTicks;

    protected double HideForgeWindowTicks;

    protected double HideSubForgeWindowTicks;

    protected double HideEnchanceWindowTicks;

    protected double TianShengWindowTicks;

    public GChildWindow familyRequestWindow;

    protected FangChenMiPart fangchenmiPart;

    protected GetGoodsHintPart getGoodsHintPart;

    protected GSpriteTypes ObjectFaceType;

    protected OtherFaceTypes OtherFaceType;

    protected int objectFaceID;

    private bool IsMeditateMsgBoxShowing;

    protected NoBorderWindow PVPMenuWindow;

    protected NoBorderWindow ChatChannelMenuWindow;

    protected NoBorderWindow OtherRolePopupMenuWindow;

    protected NoBorderWindow FormatedRoleMenuWindow;

    /// <summary>
    /// Pairs by index with OtherRoleMenuItemNames, and both hold ten entries. The IDs skip 9 and
    /// 10, so an ID is not always its index: the entry at index 9 has ID 11 and goes with the last
    /// name. Adding or removing an item means editing both arrays at the same position.
    /// </summary>
    protected int[] OtherRoleMenuItemIDs = new int[]
    {
        0,
        1,
        2,
        3,
        4,
        5,
        6,
        7,
        8,
        11
    };

    /// <summary>
    /// These names are looked up through TMLocalization.Get when the field initializers run, so
    /// they reflect the language active when the instance is created, not one chosen later.
    /// </summary>
    protected string[] OtherRoleMenuItemNames = new string[]
    {
        TMLocalization.Get("STR_CHAKANZHUANGBEI1160"),
        TMLocalization.Get("STR_SILIAO1143"),
        TMLocalization.Get("STR_YAOQINGZUDUI981"),
        TMLocalization.Get("STR_JIARUDUIWU3394"),
        TMLocalization.Get("STR_FUZHIMINGZI1165"),
        TMLocalization.Get("STR_JIAOYI545"),
        TMLocalization.Get("STR_JIAWEIHAOYOU1164"),
        TMLocalization.Get("STR_JIARUHEIMINGDAN3395"),
        TMLocalization.Get("STR_CHAKANTANWEI3056"),
        TMLocalization.Get("STR_FASONGYOUJIAN3084")
    };

    /// <summary>
    /// Holds the same ten IDs as the other-role menu, with the same gap at 9 and 10, and pairs by
    /// index with FormatedRoleMenuItemNames.
    /// </summary>
    protected int[] FormatedRoleMenuItemIDs = new int[]
    {
        0,
        1,
        2,
        3,
        4,
        5,
        6,
        7,
        8,
        11
    };

    protected string[] FormatedRoleMenuItemNames = new string[]
    {
        TMLocalization.Get("STR_CHAKANZHUANGBEI1160"),
        TMLocalization.Get("STR_SILIAO1143"),
        TMLocalization.Get("STR_YAOQINGZUDUI981"),
        TMLocalization.Get("STR_JIARUDUIWU3394"),
        TMLocalization.Get("STR_FUZHIMINGZI1165"),
        TMLocalization.Get("STR_JIAOYI545"),
        TMLocalization.Get("STR_JIAWEIHAOYOU1164"),
        TMLocalization.Get("STR_JIARUHEIMINGDAN3395"),
        TMLocalization.Get("STR_CHAKANTANWEI3056"),
        TMLocalization.Get("STR_FASONGYOUJIAN3084")
    };

    /// <summary>
    /// Three IDs, 0 to 2, which pair by index with the three names in LeaderMenuItemNames.
    /// </summary>
    protected int[] LeaderMenuItemIDs = new int[]
    {
        0,
        1,
        2
    };

    private string[] LeaderMenuItemNames = new string[]
    {
        TMLocalization.Get("STR_FUZHIMINGZI1165"),
        TMLocalization.Get("STR_JIESANDUIWU3396"),
        TMLocalization.Get("STR_TUICHUDUIWU3397")
    };

    public NumberKeyboardPart NumKeyboardPart;

    private double LastActivityTipCountInShowTimeTicks = 300.0;

    private double LastEquipStrongCheckTicks = 400.0;

    private int CurrMapCode = -1;

    // 自动吃药逻辑
    private bool CanAutoDrinkBlood = true;

    private bool CanAutoDrinkMagic = true;

    private long LastCurrentDayOfYearLastTick = 500L;

    protected long CurrentDayOfYear = -1L;

    /// <summary>
    /// These lists are created empty with each instance; apart from the first, which holds
    /// NewEquipGoodsInfo objects, they hold database IDs as long values.
    /// </summary>
    protected List<NewEquipGoodsInfo> NewEquipGoodsDbIDList = new List<NewEquipGoodsInfo>();

    protected List<long> NewSkillBookGoodsDbIDList = new List<long>();

    protected List<long> NewHorseGoodsDbIDList = new List<long>();

    protected List<long> NewPetGoodsDbIDList = new List<long>();

    protected List<long> NewTiShiGoodsDbIDList = new List<long>();

    protected SystemHelpPart systemHelpPart;

    private long LastShowNewTiShiGoodsWizardTick = 100L;

    private long LastShowTouBaoWizardTick = 200L;

    public List<GoodsData> ShowHeChengWizardList = new List<GoodsData>();

    public List<GoodsData> ShowHeChengWizardList2 = new List<GoodsData>();

    private long LastShowNewEquipGoodsWizardTick = 200L;

    protected List<int> SecondTaskHintList = new List<int>();

    private bool FirstLeaveSafeArea = true;

    private long LastUpdateFaceUITicks;

    private float lastBuyTime;

    private bool FirstSendPushMessageID = true;

    private string PushServerClientID = string.Empty;

    protected double LastJugeShowNewSkillBookGoodsWizard;

    protected double LastShowRolePropTextTicks;

    public ImageBrush bmpVipLingqu1;

    public ImageBrush bmpVipLingqu2;

    public ImageBrush bmpVip1;

    public ImageBrush bmpVip2;

    protected bool FirstShowDeepLink;

    private bool FirstShowTWGongGao;

    private GChildWindow NumKeyboardWindow;

    private long loginStartTimeSecBagGrid;

    private long loginStartTimeSecPortableGrid;

    private long loginStartTimeSecCangKuGrid;

    private long _LastExpandTicks;

    private int RequestPushMessageServerCount;

    /// <summary>
    /// Declared without an initializer, so it stays null until assigned. Each reply handler below
    /// has the matching signature, taking one MUSocketConnectEventArgs and returning nothing, so
    /// any of them can be stored as a value here.
    /// </summary>
    private Dictionary<int, Action<MUSocketConnectEventArgs>> mNetCommandCallbacks;

    public GChildWindow ZhuanZhiWindow;

    protected GChildWindow FuBenPassWindow;

    protected GChildWindow TaskOverWindow;

    public GChildWindow yanHuiWindow;

    private GChildWindow BloodCastleEndwindow;

    private int LastSystemHelpID = -1;

    private long LastSystemHelpTicks;

    /// <summary>
    /// Unity serializes public fields by default; NonSerialized keeps this style and the scroll
    /// position below out of that, so their values come from these initializers rather than saved
    /// scene data.
    /// </summary>
    [NonSerialized]
    public GUIStyle guiStyle = new GUIStyle();

    [NonSerialized]
    public Vector2 scrollPosition = Vector2.zero;

    /// <summary>
    /// These settings are held as text rather than numbers, so any code that uses one as a number
    /// has to parse it first and deal with text that does not parse.
    /// </summary>
    private string npcID = "60900";

    private string mapID = "6090";

    private string activeHelpID = "14";

    private string targetRoleName = string.Empty;

    private string DecoID = "127";

    private string UIDecoID = "5000";

    private string _ts_GoodsCount = "3";

    private string GonegNengID = "3";

    private string GoodsSoundID = "2000";

    private string MonsterID = "190";

    private string MonsterCount = "1";

    private string SetLevelZhuanSheng = "10";

    private string SetLevelLevel = "90";

    private string SetLevelPoint = string.Empty;

    /// <summary>
    /// The value 2000000000 still fits in a 32-bit int, whose maximum is 2147483647, so it can be
    /// parsed as either int or long.
    /// </summary>
    private string AddExprString = "2000000000";

    private string MainTaskID = string.Empty;

    public int nSetToTaskID = -1;

    private int PanelIndex;

    private string SetToTaskID = "6000";

    /// <summary>
    /// Pairs by index with moneyTypeIndexes, and both hold seven entries. For example the name at
    /// index 2 goes with the value 5, and the last name goes with 27, so the value is not the
    /// position in the list.
    /// </summary>
    private string[] moneyTypeNames = new string[]
    {
        TMLocalization.Get("STR_MainUI_ChengJiu"),
        TMLocalization.Get("STR_JIFEN1058"),
        TMLocalization.Get("STR_MOTIE1899"),
        TMLocalization.Get("STR_JUNGONG6106"),
        TMLocalization.Get("STR_SHENGWANG1969"),
        TMLocalization.Get("STR_SHENGWANGDENGJI6845"),
        TMLocalization.Get("STR_ZAIZAODIAN6846")
    };

    private int[] moneyTypeIndexes = new int[]
    {
        0,
        1,
        5,
        11,
        18,
        19,
        27
    };

    private string addValue = "100000";

    private string AddZhanGong = "10000";

    /// <summary>
    /// Twenty-five float slots, all 0 when the instance is created.
    /// </summary>
    private float[] lastF12Time = new float[25];

    private bool BattleSuccess = true;

    private int TestFlag = -1;

    private int[] ts_patterns = new int[]
    {
        0,
        0,
        0,
        1,
        1,
        1,
        0,
        0,
        0
    };

    private float curentFrameTime;

    private bool newFrame;

    private int oldmainTaskID;

    private int t_paramIndex;

    private bool showMenu;

    private bool lastShowMenu;

    private float menuKeyDownTime;

    private string _BHName;

    private GSprite roleSprite;

    /// <summary>
    /// Has no access modifier, so C# makes it private.
    /// </summary>
    Modal3DShow RoleModal;

    private int ts_flags;

    private float ts_key_start;

    private float ts_key_hold;

    public bool TestKeyPush = false;

    /// <summary>
    /// Handles the reply to an admire request. A result of 1 updates one open ranking window; the
    /// codes -10, -1 and -101 each show their own localized hint, and any other result shows
    /// nothing.
    /// </summary>
    private void ADMIREDPLAYERRespond(MUSocketConnectEventArgs e)
    {
        // Returns at once unless the reply carries exactly six fields; the actual count and the
        // command ID are passed along with the check.
        if (!this.AssertNetworkException(e.fields.Length == 6, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Convert.ToInt32 throws on text that is not a whole number or lies outside the int range,
        // and nothing in this method catches it.
        int result = Convert.ToInt32(e.fields[0]);
        int admireType = Convert.ToInt32(e.fields[1]);
        int roleID = Convert.ToInt32(e.fields[2]);
        int admireCount = Convert.ToInt32(e.fields[3]);
        int copper = Convert.ToInt32(e.fields[4]);
        int extraValue = Convert.ToInt32(e.fields[5]);
        if (result == 1)
        {
            // All eleven ranking windows are looked up before any is tested. The as cast gives
            // null when the instance is not a RankUILogic, and each branch below checks for null
            // before calling isOpen.
            RankUILogic fightRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_Fight) as RankUILogic;
            RankUILogic arenaRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_Arena) as RankUILogic;
            RankUILogic holyTowerRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_HolyTower) as RankUILogic;
            RankUILogic levelRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_Level) as RankUILogic;
            RankUILogic wingRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_Wing) as RankUILogic;
            RankUILogic shiLianRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_ShiLian) as RankUILogic;
            RankUILogic killRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RankKill) as RankUILogic;
            RankUILogic shengWangRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RankShengWang) as RankUILogic;
            RankUILogic yingJieRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank) as RankUILogic;
            RankUILogic jiaRenRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank) as RankUILogic;
            RankUILogic shenGeRankUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_ShenGe) as RankUILogic;
            // The chain stops at the first open window, so if two ranking windows were open only
            // the one tested earlier is updated, starting with the fight ranking. Each branch
            // passes its own fixed number to AddChongBai: 12 here, 5 for the level ranking and 24
            // for the last one.
            if (fightRankUI != null && fightRankUI.isOpen())
            {
                // The role is recorded through the shared ITopListUI.instance first; the window
                // then gets the copper and admire count, and after that the role ID.
                ITopListUI.instance.AddChongBai(12, roleID);
                fightRankUI.RefreshChongInfo(copper, admireCount);
                fightRankUI.RefreshChongBai(roleID);
            }
            else if (arenaRankUI != null && arenaRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(13, roleID);
                arenaRankUI.RefreshChongInfo(copper, admireCount);
                arenaRankUI.RefreshChongBai(roleID);
            }
            else if (holyTowerRankUI != null && holyTowerRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(14, roleID);
                holyTowerRankUI.RefreshChongInfo(copper, admireCount);
                holyTowerRankUI.RefreshChongBai(roleID);
            }
            else if (levelRankUI != null && levelRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(5, roleID);
                levelRankUI.RefreshChongInfo(copper, admireCount);
                levelRankUI.RefreshChongBai(roleID);
            }
            else if (wingRankUI != null && wingRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(15, roleID);
                wingRankUI.RefreshChongInfo(copper, admireCount);
                wingRankUI.RefreshChongBai(roleID);
            }
            else if (shiLianRankUI != null && shiLianRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(16, roleID);
                shiLianRankUI.RefreshChongInfo(copper, admireCount);
                shiLianRankUI.RefreshChongBai(roleID);
            }
            else if (killRankUI != null && killRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(17, roleID);
                killRankUI.RefreshChongInfo(copper, admireCount);
                killRankUI.RefreshChongBai(roleID);
            }
            else if (shengWangRankUI != null && shengWangRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(19, roleID);
                shengWangRankUI.RefreshChongInfo(copper, admireCount);
                shengWangRankUI.RefreshChongBai(roleID);
            }
            else if (yingJieRankUI != null && yingJieRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(22, roleID);
                yingJieRankUI.RefreshChongInfo(copper, admireCount);
                yingJieRankUI.RefreshChongBai(roleID);
            }
            else if (jiaRenRankUI != null && jiaRenRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(23, roleID);
                jiaRenRankUI.RefreshChongInfo(copper, admireCount);
                jiaRenRankUI.RefreshChongBai(roleID);
            }
            else if (shenGeRankUI != null && shenGeRankUI.isOpen())
            {
                ITopListUI.instance.AddChongBai(24, roleID);
                shenGeRankUI.RefreshChongInfo(copper, admireCount);
                shenGeRankUI.RefreshChongBai(roleID);
            }
        }
        else if (result == -10)
        {
            // The three failure codes use the same call and differ only in the localized string
            // they show.
            Super.HintMainText(TMLocalization.Get("STR_JINRICHONGBAICISHU4069"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_WUFACHONGBAIGAIJIAO150"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -101)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRIYIJINGCHONGBAI4070"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    /// <summary>
    /// Stores the one-field reply in OnceAwardFlag only when it is zero or more: a reply of 3 is
    /// stored, while -1 leaves the previous flag as it was.
    /// </summary>
    private void FETCHVIPONCEAWARDRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int awardFlag = Convert.ToInt32(e.fields[0]);
        if (awardFlag >= 0)
        {
            Global.Data.roleData.OnceAwardFlag = awardFlag;
        }
    }

    private void GETVIPAWARDRespond(MUSocketConnectEventArgs e)
    {
    }

    /// <summary>
    /// The whole of bytesData is decoded into one object. If decoding gives null, the earlier
    /// MyHuoDongData is kept and no gift check runs. The object is stored globally before
    /// ProcessHuoDongData runs, so that method and any other reader of Global.Data see the same
    /// data.
    /// </summary>
    private void GETHUODONGDATARespond(MUSocketConnectEventArgs e)
    {
        HuodongData huodongData = DataHelperEx.BytesToObject<HuodongData>(e.bytesData, 0, e.bytesData.Length);
        if (huodongData != null)
        {
            Global.Data.MyHuoDongData = huodongData;
            this.ProcessHuoDongData(huodongData);
        }
    }

    /// <summary>
    /// Public, so callers other than the reply handler can run the gift checks on any HuodongData.
    /// Nothing at all is checked while the gift bags window is showing.
    /// </summary>
    public void ProcessHuoDongData(HuodongData huodongData)
    {
        if (this.IsShowGiftBagsWindow())
        {
            return;
        }
        // 登录次数礼包
        int loginGiftState = huodongData.LoginGiftState;
        // Bits 1, 2 and 4 of LoginGiftState pair with login counts of 2, 4 and 7; the wizard opens
        // if any bit is still clear and its count is reached. For example state 1 with LoginNum 4
        // opens it, because bit 2 is clear and 4 >= 4. State 3 with LoginNum 5 does not, because
        // only bit 4 is clear and 5 < 7.
        if ((((loginGiftState & 1) != 1 && huodongData.LoginNum >= 2) || ((loginGiftState & 2) != 2 && huodongData.LoginNum >= 4)) || ((loginGiftState & 4) != 4 && huodongData.LoginNum >= 7))
        {
            this.ShowLoginTimesGiftWizard();
        }
        // 读配置登录时长礼包
        int timeOl = 0;
        // All three thresholds stay 0 if the XML is missing or has fewer than three Item elements.
        int timeOl2 = 0;
        int timeOl3 = 0;
        XElement isolateResXml = XmlManager.GetIsolateResXml("Config/Gifts/OnlieTimeGift.xml");
        if (isolateResXml != null)
        {
            List<XElement> xelementList = XmlManager.GetXElementList(isolateResXml, "Item");
            // Only the first three Item elements are read; any later ones are passed over by the
            // index checks.
            for (int i = 0; i < xelementList.Count; i++)
            {
                XElement element = xelementList[i];
                if (i == 0)
                {
                    timeOl = XmlManager.GetXElementAttributeInt(element, "TimeOl");
                }
                else if (i == 1)
                {
                    timeOl2 = XmlManager.GetXElementAttributeInt(element, "TimeOl");
                }
                else if (i == 2)
                {
                    timeOl3 = XmlManager.GetXElementAttributeInt(element, "TimeOl");
                }
            }
        }
        // 在线时长触发
        int onlineGiftState = huodongData.OnlineGiftState;
        // Works like the login check, using bits 1, 2 and 4 of OnlineGiftState and the three
        // TimeOl values read above. For example with a TimeOl of 1, a CurMTime of 3600 gives 3600
        // / 3600 = 1 >= 1. A threshold left at 0 is met by any CurMTime from 0 to 3599, so a clear
        // bit then opens the wizard. This check runs even when the login wizard was just shown, so
        // one call can open both.
        if ((((onlineGiftState & 1) != 1 && huodongData.CurMTime / 3600 >= timeOl) || ((onlineGiftState & 2) != 2 && huodongData.CurMTime / 3600 >= timeOl2)) || ((onlineGiftState & 4) != 4 && huodongData.CurMTime / 3600 >= timeOl3))
        {
            this.ShowOnlineTimeGiftWizard();
        }
    }

    private void GETWLOGINGIFTRespond(MUSocketConnectEventArgs e)
    {
        // Returns unless the reply carries exactly two fields; past the check, both fields are
        // parsed as ints.
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int giftValue = Convert.ToInt32(e.fields[1]);
    }

    private void GETLIMITTIMELOGINGIFTRespond(MUSocketConnectEventArgs e)
    {
        // The same pattern with exactly three fields, each parsed as an int.
        if (!this.AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int firstValue = Convert.ToInt32(e.fields[1]);
        int secondValue = Convert.ToInt32(e.fields[2]);
    }

    private void GETMTIMEGIFTRespond(MUSocketConnectEventArgs e)
    {
        // Requires exactly two fields before both are parsed as ints.
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int giftValue = Convert.ToInt32(e.fields[1]);
    }

    /// <summary>
    /// Handles the reply to a newcomer-step gift claim, which carries four fields. A negative
    /// result shows an error box; a zero or positive one stores the new step and its time in
    /// roleData.
    /// </summary>
    private void GETNEWSTEPGIFTRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int newStep = Convert.ToInt32(e.fields[2]);
        // The step time is parsed as a 64-bit value, unlike the three int fields before it.
        long stepTime = Convert.ToInt64(e.fields[3]);
        if (result < 0)
        {
            if (result == -200)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QINGZHENGLIBEIBAOQING4071"), new object[0]), 1, -1, -1, 0, 10000);
            }
            // Results below -10000 carry a wait in seconds: -10030 gives Math.Abs(-10030) - 10000
            // = 30, which is put into the message. A result of exactly -2147483648 would make
            // Math.Abs throw an OverflowException, since its positive form does not fit in an int.
            if (result < -10000)
            {
                int waitSeconds = Math.Abs(result) - 10000;
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_HUANCHAMIAOCAINENGLING4072"), new object[]
                {
                    waitSeconds
                }), 0, -1, -1, 0, 10000);
            }
            else
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LINGQUXINSHOUJIANMIAN4073"), new object[]
                {
                    result
                }), 0, -1, -1, 0, 10000);
            }
        }
        else
        {
            // Both values are written before ProcessNewStepGift runs, so anything it reads from
            // roleData already reflects this reply.
            Global.Data.roleData.NewStep = newStep;
            Global.Data.roleData.StepTime = stepTime;
            this.ProcessNewStepGift();
        }
    }
}
