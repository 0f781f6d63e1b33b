/*
 * Drives the full-screen role window, which has three tabs kept in tabList order. The ShuXing tab
 * shows role stats, experience, PK value and a detail list. The JiaDian tab lets the player stage
 * strength, intelligence, dexterity and constitution points in readyJiadianArr, then confirm them,
 * wash them or take a recommended split; the GuoShi tab spends four item types toward per-level
 * caps, including a press-and-hold batch. Open loads the prefab, InitializeComponent wires every
 * control through GetComponenet, and OnUILoadFinish draws the tab held in selectTag. Server
 * results come back through public methods such as RefreshUI, NotifyResult and SetPKValues,
 * several of which check selectTag first, while CalcPoint refreshes static point totals that the
 * static recommendation code shares.
 */
using AldaRix;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Msdk;
using Server.Data;
using Server.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMAudio;
using UnityEngine;

/// <summary>
/// Derives from TMUIBase. The string constants below are child object names passed to
/// GetGameObject, GetLabel and the other lookups, so renaming a prefab child means changing the
/// matching constant.
/// </summary>
public class RoleUILogic : TMUIBase
{
    private const string RightAnchor = "RightAnchor";

    private const string ShuXingBtn = "ShuXingBtn";
    private const string JiaDianBtn = "JiaDianBtn";
    private const string GuoShiBtn = "GuoShiBtn";
    private const string ShuXingPanel = "ShuXingPanel";
    private const string ClearBtn = "ClearBtn";
    private const string DetailBtn = "DetailBtn";
    private const string DetailShowBtn = "DetailShowBtn";

    private const string BasicBtn = "BasicBtn";
    private const string combatvalue = "combatvalue";
    private const string PeiOuValue = "PeiOuValue";
    private const string PKValue = "PKValue";
    private const string BasicPropertyPanel = "BasicPropertyPanel";
    private const string DetailPropertyPanel = "DetailPropertyPanel";
    private const string Down = "Down";
    private const string Items = "Items";
    private const string LevelValue = "LevelValue";
    private const string LevelBar = "LevelBar";
    private const string basicPropertyItem = "basicPropertyItem";
    private const string DetailedPropertyItem = "DetailedPropertyItem";
    private const string Role3DModal = "Role3DModal";
    private const string Name_Label = "Name_Label";
    private const string Item1 = "Item1";
    private const string Item2 = "Item2";
    private const string effect = "effect";
    private const string anim = "anim";
    private const string Up = "Up";

    //add 20150209////////////////////////////////////////
    private const string AddPointPanel = "AddPointPanel";
    private const string ClearPoint = "ClearPoint";
    private const string tuijianAdd = "tuijianAdd";
    private const string PointItem = "PointItem";
    private const string AddPointItem = "AddPointItem";
    private const string AutoAddPoint = "AutoAddPoint";

    private const string PropertyGrid = "PropertyGrid";
    private const string PointPropertyGrid = "PointPropertyGrid";
    private const string lastPointValue = "lastPointValue";
    private const string ClearPointTipPanel = "ClearPointTipPanel";
    private const string RightPart_Tip = "RightPart_Tip";

    /// <summary>
    /// 转职图片
    /// </summary>
    protected const string n_ZhuanZhiImg = "ZhuanZhiImg";
    /// <summary>
    /// 转职结构
    /// </summary>
    protected const string n_ZhuanZhiTable = "ZhuanZhiTable";
    private const string Exp = "Exp";

    //GuoShi
    private const string GuoShiRedPoint = "GuoShiRedPoint";
    private const string GuoShiPartUI = "GuoShiPartUI";
    private const string n_GetBtn = "GetBtn";
    private const string n_TiShiLb = "TiShiLb";

    private const string n_LiLiangItemCount = "LiLiangItemCount";
    private const string n_MinJieItemCount = "MinJieItemCount";
    private const string n_ShengMingItemCount = "ShengMingItemCount";
    private const string n_ZhiLiItemCount = "ZhiLiItemCount";

    private const string n_GuoShiLiLiangItem = "GuoShiLiLiangItem";
    private const string n_GuoShiMinJieItem = "GuoShiMinJieItem";
    private const string n_GuoShiShengMingItem = "GuoShiShengMingItem";
    private const string n_GuoShiZhiLiItem = "GuoShiZhiLiItem";
    private TMButton m_GetBtn;
    private UILabel m_TiShiLb;
    private UILabel m_LiLiangItemCount;
    private UILabel m_MinJieItemCount;
    private UILabel m_ShengMingItemCount;
    private UILabel m_ZhiLiItemCount;
    private GameObject m_GuoShiLiLiangItem;
    private GameObject m_GuoShiMinJieItem;
    private GameObject m_GuoShiShengMingItem;
    private GameObject m_GuoShiZhiLiItem;
    /// <summary>
    /// Grid that holds the GuoShi tab's stat rows; ShowBasicPropertyForGuoShi clears it and refills
    /// it on each draw.
    /// </summary>
    private UIGrid m_UpGuoShi;
    private const string AddPointHongDian = "AddPointHongDian";
    private const string FruittHongDian = "FruittHongDian";

    /// <summary>
    /// The four MiJiItem components taken from the GuoShi rows. LiLiang, MinJie, ZhiLi and
    /// ShengMing fill in their cap, current value and button state, and InitGuoShiPart hooks up
    /// their click and press handlers.
    /// </summary>
    private MiJiItem _LiLangItem;
    private MiJiItem _MinJieItem;
    private MiJiItem _ShengMingItem;
    private MiJiItem _ZhiLiItem;
    /// <summary>
    /// True from the start of a press-and-hold in SetPressState until ForceStopPress. While it is
    /// set, the single-click handlers return early and Update adds to _timeDelta.
    /// </summary>
    private bool _isCounting = false;
    /// <summary>
    /// Seconds of press time added up by Update. The timer is only driven once this reaches 1.5,
    /// and ForceStopPress sets it back to 0.
    /// </summary>
    private float _timeDelta = .0f;
    /// <summary>
    /// Passed to the TimerCounter constructor when StartCounter first builds the counter.
    /// </summary>
    private const float _timeInterval = 0.1f;
    /// <summary>
    /// Ticks counted during the current hold. ForceStopPress sends this many items in one request
    /// and then sets it back to zero.
    /// </summary>
    private int _useGuoShiCount = 0;
    private TimerCounter _timerCounter;
    /// <summary>
    /// The row and the count label captured when a hold begins. The timer tick writes to these two,
    /// not to a fixed row, so one timer serves all four rows.
    /// </summary>
    private MiJiItem _curPressItem;
    private UILabel _curPressItemCount;
    /// <summary>
    /// Local copy of the owned item count, read when the press starts. Each tick lowers it, so the
    /// label drops before anything is sent to the server.
    /// </summary>
    private int _totalItemCount;

    /// <summary>
    /// 国士向上箭头容器
    /// </summary>
    private const string n_UpGuoShi = "UpGuoShi";

    /// <summary>
    /// 经智点击次数1个
    /// </summary>
    private const int _adderPerTime = 1;

    /// <summary>
    /// Experience text beside the level bar, written by ShowProperty.
    /// </summary>
    private UILabel m_Exp;
    private GameObject m_AddPointHongDian;
    private GameObject m_FruittHongDian;
    private GameObject m_TuiJianAddPointHongDian;
    private const string YunShiIcon = "YunShiIcon";

    private const string YunShiName = "YunShiName";
    private const string Yunshi = "Yunshi";

    private const string ShiMingZhiLabel = "ShiMingZhiLabel"; // GAME-22568【实名制】玩家信息界面要求展示实名制验证情况
    /// <summary>
    /// 鲜花增加的智力
    /// </summary>
    private const string meilizhi = "meilizhi";

    private const string TuiJianAddPointHongDian = "TuiJianAddPointHongDian";
    private const string RemovePKNumPanel = "RemovePKNumPanel";
    private const string Remain_Label = "Remain_Label";
    private const string ClearPKReduceData = "ClearPKReduceData";
    private const string RemovePKNumAll_Button = "RemovePKNumAll_Button";
    private const string AttributePanel = "AttributePanel";
    protected const string n_AttributeLabel = "AttributeLabel";
    protected const string n_AttributeTop = "AttributeTop";
    protected const string n_AttributeBg = "AttributeBg";
    protected const string n_AttributeGrid = "AttributeGrid";
    private const int MaxPKValue = 1000;

    private GameObject m_RightAnchor;
    private GameObject m_ShuXingBtn;
    private GameObject m_JiaDianBtn;
    private GameObject m_GuoShiBtn;
    private GameObject m_ShuXingPanel;
    private TMButton m_ClearBtn;
    private TMButton m_DetailBtn;
    private TMButton m_DetailShowBtn;
    private TMButton m_BasicBtn;
    private UILabel m_combatvalue;
    private UILabel m_PeiOuValue;
    private UILabel m_PKValue;
    private GameObject m_BasicPropertyPanel;
    private GameObject m_DetailPropertyPanel;
    private UIGrid m_Down;
    private UIGrid m_Items;
    private UIGrid m_Up;
    private UILabel m_LevelValue;
    private UISlider m_LevelBar;
    private GameObject m_Item1;
    private GameObject m_Item2;
    private GameObject m_effect;
    protected ShowNetImage m_ZhuanZhiImg;
    protected UITable m_ZhuanZhiTable;
    protected GameObject m_LunchFromCenterParent;
    private LunchFromGameCenterComponent m_LunchCenter;
    protected GameObject m_TencentVedioVIPParent;
    private LunchFromGameCenterComponent m_TencentVideoLunchCenter;
    protected UISprite m_QQVip;
    protected UISprite m_TencentVedioVip;
    private Modal3DShow RoleModal;
    private AutomaticResetTweenToBeginning m_AutomaticResetTweenToBeginning;
    private UILabel m_Name_Label;
    private GameObject m_DetailedPropertyItem;
    private GameObject m_basicPropertyItem;
    private GameObject m_GuoShiRedPoint;
    private TweenPosition m_anim;
    private GameObject m_AddPointPanel;
    private GameObject m_GuoShiPartUI;
    private GameObject m_AttributePanel;
    private UIButton m_ClearPoint;
    private UIButton m_tuijianAdd;
    private GameObject m_PointItem;
    private GameObject m_AddPointItem;
    private UIToggle m_AutoAddPoint;
    private UIGrid m_PropertyGrid;
    private UIGrid m_PointPropertyGrid;
    private UILabel m_lastPointValue;
    private GameObject m_ClearPointTipPanel;
    /// <summary>
    /// The wash confirmation component on the tip panel. The ClearPoint handler fills its labels
    /// and assigns its request callback each time the dialog opens.
    /// </summary>
    private WashPointPart washPointPart;
    private GameObject m_RemovePKNumPanel;
    private UILabel m_Remain_Label;
    private TMButton m_RemovePKNumAll_Button;
    private TMButton m_CloseRemovePK_Button;
    private TMButton m_BoomIconButton;
    private GameObject m_ClearPKReduceData;
    private UILabel m_ClearPKNeedNum;
    private GameObject m_RightPart_Tip;
    private UISprite m_YunShiIcon;
    private UILabel m_YunShiName;
    private GameObject m_Yunshi;
    private UILabel m_ShiMingZhiLabel;
    private UILabel m_meilizhi;

    /// <summary>
    /// Index of the shown tab in tabList order: 0 is ShuXing, 1 is JiaDian, 2 is GuoShi.
    /// OnSelectBtn sets it and Reset returns it to 0. RefreshUI, SetPKValues and UpdatePropertyInfo
    /// read it to decide what to redraw.
    /// </summary>
    private int selectTag;
    /// <summary>
    /// Sum of the staged slots after the last change was accepted. The confirm button sends only
    /// when this is above 0 and not above nRemainPoint.
    /// </summary>
    private int readyJiadianCount;
    private int LeftPoint;
    /// <summary>
    /// Row position of the shield entry in m_Items. ShowDetailPanel records it and
    /// RefreshHolyShieldValue reads it.
    /// </summary>
    private int holyShieldIndex;
    /// <summary>
    /// True while staged points are pending. In that mode ClearPoint acts as Cancel and tuijianAdd
    /// acts as Sure. Only SetAddPointNormal changes it.
    /// </summary>
    private bool IsNormalAdd;
    /// <summary>
    /// Static results of EncodingRecommendPointString. They are static because SendMsgAutoAddPoint
    /// reads them without an instance.
    /// </summary>
    private static int addStrengthPoint;
    private static int addIntelligencePoint;
    private static int addDexterityPoint;
    private static int addConstitutionPoint;
    private static int iOccupation;
    private ZhuanShengAddPointVO ZhuanShengAddPointVO;
    private int OnceDiamond;
    private int AllDiamond;
    private double totalPoint;
    /// <summary>
    /// The coroutine started by ShowJiaDianProperty; Reset stops it when the window closes.
    /// </summary>
    private IEnumerator itr;
    /// <summary>
    /// Static snapshot written by CalcPoint: the unassigned points and the four assigned totals
    /// below. EncodingRecommendPointString and the click handlers read these, so they are only as
    /// fresh as the last CalcPoint call.
    /// </summary>
    private static int nRemainPoint;
    private static int nStrengthPoint;
    private static int nIntelligencePoint;
    private static int nDexterityPoint;
    private static int nConstitutionPoint;
    /// <summary>
    /// Gate for press-and-hold use; SetPressState does nothing while this is false.
    /// </summary>
    private bool openPressUse = true;
    /// <summary>
    /// Filled in GetComponenet in ShuXing, JiaDian, GuoShi order. SwicthTab picks a panel by
    /// position in this list, so the order must match the selectTag values.
    /// </summary>
    private List<GameObject> tabList = new List<GameObject>();
    /// <summary>
    /// Property id mapped to a display string that is already formatted. LoadStaticInfo clears and
    /// rebuilds it before each draw of the basic rows.
    /// </summary>
    private Dictionary<int, string> basicProsDir = new Dictionary<int, string>();
    private Dictionary<int, string> detailProsDir = new Dictionary<int, string>();
    /// <summary>
    /// Derived-stat strings for the JiaDian tab (attack range, defences, life and two more keys),
    /// rebuilt by LoadJiaDianProperty.
    /// </summary>
    private Dictionary<int, string> addPointProsDir = new Dictionary<int, string>();
    /// <summary>
    /// The four assigned totals keyed by ExtProp. LoadAddPoint rebuilds it, and ShowAddPoint uses
    /// it to create or rename the point rows.
    /// </summary>
    private Dictionary<int, string> newAddPointDir = new Dictionary<int, string>();
    /// <summary>
    /// Staged points indexed directly by the ExtProp values of strength, intelligence, dexterity
    /// and constitution, so those values must fall in 0..3. Reset sets this to null and
    /// InitializeComponent allocates a new array.
    /// </summary>
    private int[] readyJiadianArr = new int[4];
    /// <summary>
    /// One AddPointItem per stat, created once by SetAddPointItem and reused on every later redraw.
    /// </summary>
    private Dictionary<int, AddPointItem> pointItemDir = new Dictionary<int, AddPointItem>();
    /// <summary>
    /// Points that would remain if the last TryAddPoint request were applied; a negative value
    /// means the request overshot.
    /// </summary>
    private int tryHavePoint = -1;
    /// <summary>
    /// Derived-stat rows keyed by id. ShowTryAddAttri finds rows here to show increases, and
    /// ShowJiaDianProperty creates only the ids that are missing.
    /// </summary>
    private Dictionary<int, GameObject> addPointObjDir = new Dictionary<int, GameObject>();
    /// <summary>
    /// Row objects keyed by property id so they can be refreshed in place. Each rebuild clears them
    /// first, because Dictionary.Add throws on a repeated key.
    /// </summary>
    private Dictionary<int, GameObject> basicDir = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> DetailDir = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> basicDirGuoShi = new Dictionary<int, GameObject>();
    private Dictionary<int, string> basicProsDirForGuoShi = new Dictionary<int, string>();


    /// <summary>
    /// If the window is already open it is closed first, which runs Reset and the releases in
    /// Close. The reopen therefore starts clean on tab 0 before the prefab at
    /// UIConst.UI_NEWROLEUI_PATH is loaded and OpenForm runs.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_NEWROLEUI_PATH);
        OpenForm();

        TMAudioManager.Instance.PlaySound("INTERFACE_Mainmenu_OpenRole");
    }

    protected override void SetVisible(bool bVisible)
    {
        base.SetVisible(bVisible);
    }

    /// <summary>
    /// Reset stops the point coroutine before the PK blur texture is released. Clearing mainTexture
    /// afterwards makes UpdateClearPKPanel fetch a new blur next time. Both activity tip callbacks
    /// are removed by registering null, so they no longer touch this window's red dots.
    /// </summary>
    public override void Close()
    {
        Reset();
        UIManage.GetInstance().ReleaseBlurSceneBackground(GetUITexture("ClearPKBackGround").mainTexture as RenderTexture);
        GetUITexture("ClearPKBackGround").mainTexture = null;
        ActivityTipManager.RegActivityTipItem((int)E_ActivityTipType.E_Promote_Point, null);
        ActivityTipManager.RegActivityTipItem((int)E_ActivityTipType.E_RoleChangeEquipPage, null);
        base.Close();
    }

    /// <summary>
    /// Reset nulls readyJiadianArr on close, so a new four-slot array is allocated here after the
    /// controls are looked up.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponenet();
        readyJiadianArr = new int[4];
    }

    /// <summary>
    /// Fixed layout offsets for the local variant: moves the level bar and the rename button.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_LevelBar.transform.localPosition = new Vector3(-200, 17, 0);
        GetTMButton("ChangeNameBtn").transform.localPosition = new Vector3(110, 292, 0);
    }

    /// <summary>
    /// Runs after the prefab loads. It draws the remembered tab through RefreshStaticInfo and greys
    /// out item icons that are not available. It then lets the RoleChangeEquipPage tip toggle the
    /// GuoShi red dot, whose starting state comes from GoodsManager.haveFruit so it is right before
    /// the first callback.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticInfo();
        RefreshItemState();
        ActivityTipManager.RegActivityTipItem((int)E_ActivityTipType.E_RoleChangeEquipPage,
            delegate(int showid, ActivityTipItem aItem)
            {
                m_GuoShiRedPoint.SetActive(aItem.IsActive);
            }
        );
        m_GuoShiRedPoint.SetActive(GoodsManager.haveFruit());


        ForbidentMinXiang();
    }

    /// <summary>
    /// Closes the MingXiang award bar window when an instance exists and is open.
    /// </summary>
    private void ForbidentMinXiang()
    {
        MingXiangAwardBarUILogic mingXiang = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar) as MingXiangAwardBarUILogic;
        if (mingXiang != null)
        {
            if (mingXiang.isOpen())
            {
                mingXiang.Close();
            }
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RoleUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Returning selectTag to 0 makes the next open start on the ShuXing tab. readyJiadianArr stays
    /// null until InitializeComponent runs again. The coroutine is stopped only when both the panel
    /// and itr exist.
    /// </summary>
    private void Reset()
    {
        ActivityTipManager.RegActivityTipItem((int)E_ActivityTipType.E_RoleChangeEquipPage, null);
        selectTag = 0;
        readyJiadianArr = null;
        if ((aTmUIPanel != null) && (itr != null))
        {
            aTmUIPanel.StopCoroutine(itr);
        }
        
    }

    /// <summary>
    /// Finds every control by child name under its parent and wires all handlers. It must run
    /// before any Show method, since those dereference these fields. The tab buttons go into
    /// tabList here in the order SwicthTab relies on.
    /// </summary>
    private void GetComponenet()
    {
        //add 20150209///////////////////////////////////////
        m_GuoShiRedPoint = GetGameObject(GuoShiRedPoint);
        // RightAnchor is the parent of the tab buttons, the effect and the three tab panels, so it
        // must be found first.
        m_RightAnchor = GetGameObject(RightAnchor);
        m_ShuXingBtn = GetGameObject(ShuXingBtn, m_RightAnchor);
        m_JiaDianBtn = GetGameObject(JiaDianBtn, m_RightAnchor);
        m_GuoShiBtn = GetGameObject(GuoShiBtn, m_RightAnchor);
        m_ShuXingPanel = GetGameObject(ShuXingPanel, m_RightAnchor);

        tabList.Add(m_ShuXingBtn);
        tabList.Add(m_JiaDianBtn);
        tabList.Add(m_GuoShiBtn);

        m_ClearBtn = GetTMButton(ClearBtn, m_ShuXingPanel);
        m_DetailBtn = GetTMButton(DetailBtn, m_ShuXingPanel);
        m_DetailShowBtn = GetTMButton(DetailShowBtn, m_ShuXingPanel);
        m_BasicBtn = GetTMButton(BasicBtn, m_ShuXingPanel);
        m_combatvalue = GetLabel(combatvalue, m_ShuXingPanel);
        m_PeiOuValue = GetLabel(PeiOuValue, m_ShuXingPanel);
        m_PKValue = GetLabel(PKValue, m_ShuXingPanel);
        m_BasicPropertyPanel = GetGameObject(BasicPropertyPanel, m_ShuXingPanel);
        m_DetailPropertyPanel = GetGameObject(DetailPropertyPanel, m_ShuXingPanel);
        m_LevelBar = GetSlider(LevelBar, m_ShuXingPanel);

        m_Exp = GetLabel(Exp, m_ShuXingPanel);

        m_Down = GetGrid(Down, m_ShuXingPanel);
        m_Up = GetGrid(Up, m_ShuXingPanel);
        m_Items = GetGrid(Items, m_ShuXingPanel);
        m_LevelValue = GetLabel(LevelValue, m_ShuXingPanel);
        m_basicPropertyItem = GetGameObject(basicPropertyItem, m_ShuXingPanel);
        m_DetailedPropertyItem = GetGameObject(DetailedPropertyItem, m_ShuXingPanel);
        RoleModal = GetGameObject(Role3DModal).GetComponent<Modal3DShow>();
        m_Name_Label = GetLabel(Name_Label);
        m_Item1 = GetGameObject(Item1, m_ShuXingPanel);
        m_Item2 = GetGameObject(Item2, m_ShuXingPanel);
        m_effect = GetGameObject(effect, m_RightAnchor);
        // Slides between the basic and detail views: the Detail button plays it forward and the
        // Basic button plays it in reverse.
        m_anim = GetGameObject(anim, m_ShuXingPanel).GetComponent<TweenPosition>();

        //转职适配
        m_ZhuanZhiImg = GetNetImage(n_ZhuanZhiImg);
        m_ZhuanZhiTable = GetTable(n_ZhuanZhiTable);

        //清理杀戮

        m_RemovePKNumPanel = GetGameObject(RemovePKNumPanel);
        // Hidden until the clear button opens it while the PK value is positive.
        m_RemovePKNumPanel.SetActive(false);
        m_Remain_Label = GetLabel(Remain_Label);

        m_ClearPKReduceData = GetGameObject(ClearPKReduceData);

        m_CloseRemovePK_Button = GetTMButton("CloseRemovePK_Button");
        m_RemovePKNumAll_Button = GetTMButton(RemovePKNumAll_Button);

        m_BoomIconButton = GetTMButton("BoomIcon");

        m_ClearPKNeedNum = GetLabel("ClearPKNeedNum");

        m_YunShiName = GetLabel(YunShiName);
        m_YunShiIcon = GetSprite(YunShiIcon);

        m_Yunshi = GetGameObject(Yunshi);

        m_ShiMingZhiLabel = GetLabel(ShiMingZhiLabel);

        m_meilizhi = GetLabel(meilizhi);

        //多层腾讯视频会员图标
        m_LunchFromCenterParent = GetGameObject("LunchFromCenterParent");
        m_TencentVedioVIPParent = GetGameObject("TencentVedioVIPParent");
        m_QQVip = GetSprite("QQVip");
        m_TencentVedioVip = GetSprite("TencentVedioVip");
        // The boom button shows only when its function is not forbidden, role data exists and
        // WorldExpAdd is above 0. When the function is forbidden no click handler is attached.
        bool forbitBoom = Global.IsForbidFun((int)eFuncForibidType.Dopa);
        m_BoomIconButton.gameObject.SetActive(!forbitBoom && Global.Data != null && Global.Data.WorldExpAdd > 0);
        if (!forbitBoom)
        {
            m_BoomIconButton.MouseLeftButtonUp = (GameObject s) =>
            {
                BoomUILogic boomUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BoomUI) as BoomUILogic;
                if (boomUi == null || !boomUi.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BoomUI);
                }
            };
        }

        //清理杀戮按钮
        m_CloseRemovePK_Button.MouseLeftButtonUp = (GameObject s) => { HanderCloseRemovePKNumPanel(s); };

        // The rename button is hidden unless the EnableChangeRoleName system parameter is exactly
        // 1. The click handler is attached either way and refuses to act outside normal map
        // scenes.
        if (GetTMButton("ChangeNameBtn") != null)
        {
            if (ConfigSystemParam.GetSystemParamIntByName("EnableChangeRoleName") != 1)
            {
                GetTMButton("ChangeNameBtn").gameObject.SetActive(false); // 从客户端隐藏改名活动
            }
            GetTMButton("ChangeNameBtn").MouseLeftButtonUp = (GameObject s) =>
            {
                if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.Normal)
                {
                    Super.HintMainText(TMLocalization.Get("STR_GAICHANGJINGBUZHICHI437"));
                    return;
                }
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChangeNameUI);
            };
        }
        // 魔魂觉醒(人物身上的魔魂之火)
        GetTMButton("MoHunBtn").MouseLeftButtonUp = (GameObject s) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Mohun, true, true, true, true);
        };
        m_RemovePKNumAll_Button.MouseLeftButtonUp = (GameObject s) => { HanderClearPKBtnClick01(s); };
        // Clicking the blurred backdrop behind the PK panel releases the blur render texture and
        // clears it before hiding the panel, the same release Close performs.
        UIEventListener.Get(GetUITexture("ClearPKBackGround").gameObject).onClick = (GameObject s) =>
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(GetUITexture("ClearPKBackGround").mainTexture as RenderTexture);
            GetUITexture("ClearPKBackGround").mainTexture = null;
            HanderCloseRemovePKNumPanel(s);
        };
        //杀戮按钮结束
        //

        //AddPint//
        m_AddPointPanel = GetGameObject(AddPointPanel, m_RightAnchor);
        m_RightPart_Tip = GetGameObject(RightPart_Tip, m_ShuXingPanel);
        m_ClearPoint = GetButton(ClearPoint, m_AddPointPanel);
        m_tuijianAdd = GetButton(tuijianAdd, m_AddPointPanel);
        m_PointItem = GetGameObject(PointItem, m_AddPointPanel);
        m_AddPointItem = GetGameObject(RoleUILogic.AddPointItem, m_AddPointPanel);
        m_AutoAddPoint = GetToggle(AutoAddPoint, m_AddPointPanel);
        m_PropertyGrid = GetGrid(PropertyGrid, m_AddPointPanel);
        m_PointPropertyGrid = GetGrid(PointPropertyGrid, m_AddPointPanel);
        m_lastPointValue = GetLabel(lastPointValue, m_AddPointPanel);
        m_ClearPointTipPanel = GetGameObject(ClearPointTipPanel, m_AddPointPanel);
        // The wash dialog's component is taken once here; the ClearPoint handler fills it in each
        // time.
        washPointPart = m_ClearPointTipPanel.GetComponent<WashPointPart>();

        //国士部分代码
        m_GuoShiPartUI = GetGameObject(GuoShiPartUI, m_RightAnchor);
        m_AttributePanel = GetGameObject(AttributePanel, m_RightAnchor);
        m_GetBtn = GetTMButton(n_GetBtn, m_GuoShiPartUI);
        m_TiShiLb = GetLabel(n_TiShiLb, m_GuoShiPartUI);

        m_LiLiangItemCount = GetLabel(n_LiLiangItemCount, m_GuoShiPartUI);
        m_MinJieItemCount = GetLabel(n_MinJieItemCount, m_GuoShiPartUI);
        m_ShengMingItemCount = GetLabel(n_ShengMingItemCount, m_GuoShiPartUI);
        m_ZhiLiItemCount = GetLabel(n_ZhiLiItemCount, m_GuoShiPartUI);

        m_GuoShiLiLiangItem = GetGameObject(n_GuoShiLiLiangItem, m_GuoShiPartUI);
        m_GuoShiMinJieItem = GetGameObject(n_GuoShiMinJieItem, m_GuoShiPartUI);
        m_GuoShiShengMingItem = GetGameObject(n_GuoShiShengMingItem, m_GuoShiPartUI);
        m_GuoShiZhiLiItem = GetGameObject(n_GuoShiZhiLiItem, m_GuoShiPartUI);
        m_UpGuoShi = GetGrid(n_UpGuoShi, m_GuoShiPartUI);

        _LiLangItem = m_GuoShiLiLiangItem.GetComponent<MiJiItem>();
        _MinJieItem = m_GuoShiMinJieItem.GetComponent<MiJiItem>();
        _ShengMingItem = m_GuoShiShengMingItem.GetComponent<MiJiItem>();
        _ZhiLiItem = m_GuoShiZhiLiItem.GetComponent<MiJiItem>();

        m_AddPointHongDian = GetGameObject(AddPointHongDian);
        m_TuiJianAddPointHongDian = GetGameObject(TuiJianAddPointHongDian, m_AddPointPanel);
        // The Promote_Point tip state turns the JiaDian tab dot and the recommend button dot on
        // and off together.
        ActivityTipManager.RegActivityTipItem((int)E_ActivityTipType.E_Promote_Point,
            delegate(int showid, ActivityTipItem aItem)
            {
                m_TuiJianAddPointHongDian.SetActive(aItem.IsActive);
                m_AddPointHongDian.SetActive(aItem.IsActive);
            }
        );
        //

        //国士控件
        InitGuoShiPart();
        //鲜花增加的成就智力加成显示
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower, false, false))
        {
            int num = 0;
            Global.Data.roleData.RoleCommonUseIntPamams.TryGetValue((int)eRoleCommonUseIntParamsType.Flower, out num);
            m_meilizhi.text = TMLocalization.Get("STR_MEILIZHI460") + num;
        }
        else
        {
            m_meilizhi.text = string.Empty;
        }
        // Plays the click sound and refuses while Qianghua is closed. It opens the effect tips
        // window only when that window is not already open, and then asks it for character
        // equipment tips.
        UIEventListener.Get(m_Item1).onClick = delegate(GameObject s)
        {
            TMTools.PlaySoundAudio(42);
            if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua) == false)
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI6481"));
                return;
            }

            if (EffectTipsLogic.Instance == null || !EffectTipsLogic.Instance.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EffectTipsUI);
                EffectTipsLogic.Instance.QiangHuaTips(false, QiangHuaType.CharacterEquip);
            }
        };
        // The stone function being forbidden takes priority and shows its hint. Otherwise gem tips
        // open only when BaoShiEquip is open.
        UIEventListener.Get(m_Item2).onClick = delegate(GameObject s)
        {
            if (Global.IsForbidFun((int)eFuncForibidType.Stone))
            {
                Super.HintMainText(TMLocalization.Get("STR_BAOSHIDIANSHUGONGNENG459"));
                return;
            }
            //判断宝石功能开启了没
            if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip, true, false) == true)
            {
                GemStoneEffectTipsLogic.ShowGemStoneEffectTips(true, true);
            }
        };

        //属性显示
        UIEventListener.Get(m_ShuXingBtn).onClick = delegate(GameObject s)
        {
            if (selectTag == 0)
            {
                return;
            }
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Button_ClickTab");
            SwicthTab(m_ShuXingBtn);
            OnSelectBtn(0);
            ShowDetailPanel();
        };
        //加点
        UIEventListener.Get(m_JiaDianBtn).onClick = delegate(GameObject s)
        {
            if (selectTag == 1)
            {
                return;
            }
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Button_ClickTab");
            SwicthTab(m_JiaDianBtn);
            OnSelectBtn(1);
            RefreshPoint();
        };
        //国士
        UIEventListener.Get(m_GuoShiBtn).onClick = delegate (GameObject s)
        {
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Button_ClickTab");
            SwicthTab(m_GuoShiBtn);
            OnSelectBtn(2);
        };

        //红名功能

        ChangeClearBtn(Global.Data.roleData.PKPoint > 0);
        m_ClearBtn.gameObject.SetActive(false);
        // Opens and fills the PK clear panel only while PKPoint is positive; otherwise it keeps
        // the panel hidden and shows a hint.
        m_ClearBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            //弹出清除界面
            if (Global.Data.roleData.PKPoint > 0)
            {
                if (m_RemovePKNumPanel != null)
                {
                    m_RemovePKNumPanel.SetActive(true);
                }
                UpdateClearPKPanel();
            }
            else
            {
                if (m_RemovePKNumPanel != null)
                {
                    m_RemovePKNumPanel.SetActive(false);
                }
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBAOLIZHIYI325"));
            }
        };

        // ResetToEnd before PlayForward or PlayReverse makes every click start the slide from a
        // fixed end instead of from wherever a previous slide stopped.
        m_DetailBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            m_anim.ResetToEnd();
            m_anim.PlayForward();
            ShowDetailPanel();
        };


        m_DetailShowBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            ShowAttributePanel();
        };

        m_BasicBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            m_anim.ResetToEnd();
            m_anim.PlayReverse();
            ShowBasicProperty();
        };

        // While staged points are pending (IsNormalAdd), this button is Cancel: leaving pending
        // mode also clears the staged slots. Otherwise it opens the wash dialog for the totals
        // last read by CalcPoint.
        if (null != m_ClearPoint)
            UIEventListener.Get(m_ClearPoint.gameObject).onClick = delegate(GameObject s)
            {
                TMTools.PlaySoundAudio(42);
                if (IsNormalAdd)
                {
                    SetAddPointNormal(!IsNormalAdd);
                }
                else
                {
                    int nFeeXidian = 0;
                    // Sum of the static assigned totals; for example 10+5+3+2 gives 20, shown as
                    // the wash count. A sum of 0 or less means there is nothing to wash.
                    int total = nStrengthPoint + nIntelligencePoint + nDexterityPoint + nConstitutionPoint;
                    double total1 = Global.GetCurrentRolePropOutGuoShi(3, 23) + Global.GetCurrentRolePropOutGuoShi(3, 24) +
                                    Global.GetCurrentRolePropOutGuoShi(3, 25) + Global.GetCurrentRolePropOutGuoShi(3, 26);

                    if (total <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NINHUANMEIYOUJIADIAN6652"));
                        return;
                    }

                    washPointPart.gameObject.SetActive(true);
                    washPointPart.LastTimes.text = "[8daccb]" + TMLocalization.Get("STR_JIADIAN_WASHTIMES") + "[-]" + Mathf.Max(0, total);

                    // Roles above the MianFeiXiDian level pay ConfigSystemParam.GetClearPointCost.
                    // The fee is drawn in one colour when UserMoney covers it and in another when
                    // it does not. At or below that level the fee is 0 and the free-level title is
                    // shown. The two branches also resize the OK button sprite and collider and
                    // move its label.
                    long freeVal = ConfigSystemParam.GetSystemParamIntByName("MianFeiXiDian");
                    if (Global.Data.roleData.Level > freeVal)
                    {
                        nFeeXidian = ConfigSystemParam.GetClearPointCost();
                        washPointPart.ReduceVal.text = nFeeXidian.ToString();
                        washPointPart.CostObj.SetActive(true);
                        washPointPart.XiDianLb2.gameObject.SetActive(false);

                        if (Global.Data.roleData.UserMoney >= nFeeXidian)
                        {
                            washPointPart.ReduceVal.color = NGUIText.ParseColor("ffffff");
                        }
                        else
                        {
                            washPointPart.ReduceVal.color = NGUIText.ParseColor("f94f4f");
                        }

                        washPointPart.FreeLb.gameObject.SetActive(false); // 新需求：永久显示扣除洗点的绑元
                        washPointPart.Grid.cellHeight = 54; //花费数值，文字上移.
                        washPointPart.Grid.repositionNow = true;
                        washPointPart.OkBtn.transform.GetChild(1).GetComponent<UISprite>().SetDimensions(208, 58);
                        washPointPart.OkBtn.GetComponent<BoxCollider>().size = new Vector3(208, 58, 0);  //点击区域大小
                        washPointPart.OkBtn.transform.GetChild(2).localPosition = new Vector3(47, 0, 0);
                    }
                    else
                    {
                        nFeeXidian = 0;
                        washPointPart.CostObj.SetActive(false);
                        washPointPart.XiDianLb2.gameObject.SetActive(true);
                        washPointPart.FreeLb.gameObject.SetActive(false);
                        washPointPart.Title.text = TMLocalization.Get("STR_JIANGSUOYOUSHUXINGDIAN6653") + string.Format(TMLocalization.Get("STR_JIQIANMIANFEI6654"), freeVal);
                        washPointPart.Grid.cellHeight = 60; //没有花销，文字下移
                        washPointPart.Grid.repositionNow = true;
                        washPointPart.OkBtn.transform.GetChild(1).GetComponent<UISprite>().SetDimensions(133, 58);
                        washPointPart.OkBtn.GetComponent<BoxCollider>().size = new Vector3(133, 58, 0);  //点击区域大小
                        washPointPart.OkBtn.transform.GetChild(2).localPosition = Vector3.zero;
                    }

                    // The fee is captured when the dialog opens. On confirm, automatic assignment
                    // is switched off first and reported through OnCheckChanged. The ClearPoint
                    // collider is then disabled until NotifyResult or RefreshUI turns it back on,
                    // and the wash request is sent. Without enough money the currency guide opens
                    // instead.
                    washPointPart.WashPointReqeust = delegate(object s1, MouseEvent e)
                    {
                        int me = Global.Data.roleData.UserMoney;
                        if (me >= nFeeXidian)
                        {
                            //如果自动加点没取消，那么现取消
                            if (m_AutoAddPoint.value == true)
                            {
                                m_AutoAddPoint.value = false;
                                OnCheckChanged();
                            }
                            m_ClearPoint.GetComponent<BoxCollider>().enabled = false;
                            GameInstance.Game.SpriteClearPoint();
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                        }
                    };
                }
            };


        // In pending mode this button is Sure. It sends the four staged slots only when
        // readyJiadianCount is above 0 and not above nRemainPoint; otherwise it shows an error and
        // redraws through SetProItemTxt. Outside pending mode it computes a recommended split of
        // the remaining points and stages each stat through AddPro, which enters pending mode.
        if (null != m_tuijianAdd)
            UIEventListener.Get(m_tuijianAdd.gameObject).onClick = delegate(GameObject s)
            {
                TMTools.PlaySoundAudio(42);
                if (IsNormalAdd == true)
                {
                    if ((readyJiadianCount > 0) && (readyJiadianCount <= nRemainPoint))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JIADIANCHENGGONGNINDE6655"));
                        GameInstance.Game.SpriteRecommendPoint(readyJiadianArr[0], readyJiadianArr[1], readyJiadianArr[2], readyJiadianArr[3]);
                    }
                    else
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, TMLocalization.Get("STR_JIADIAN_INPUTPOINT"));
                        SetProItemTxt();
                    }
                }
                else
                {
                    if (CalcPoint() <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANWUSHENGYUDIAN6656"));
                    }
                    else
                    {
                        //点击推荐加点按钮，推荐加点
                        string strength;
                        string intelligence;
                        string dexterity;
                        string constitution;

                        // Passing 0 makes the recommendation take the remaining count from
                        // CalcPoint. The formatted strings are not used here, only the static add
                        // values.
                        EncodingRecommendPointString(0, out strength, out intelligence, out dexterity, out constitution);

                        AddPointItem item = null;
                        if (pointItemDir.TryGetValue((int)ExtProp.strength, out item))
                        {
                            // An id of 1 takes the id-not-zero branches in AddPro, so the staged
                            // value shows as active and the quiet return for repeated zero-point
                            // presses does not apply. The type1 value 2 is passed through to
                            // setProVal.
                            AddPro(item, 1, addStrengthPoint, (int)ExtProp.strength, 2);
                        }

                        if (pointItemDir.TryGetValue((int)ExtProp.dexterity, out item))
                        {
                            AddPro(item, 1, addDexterityPoint, (int)ExtProp.dexterity, 2);
                        }

                        if (pointItemDir.TryGetValue((int)ExtProp.constitution, out item))
                        {
                            AddPro(item, 1, addConstitutionPoint, (int)ExtProp.constitution, 2);
                        }

                        if (pointItemDir.TryGetValue((int)ExtProp.intelligence, out item))
                        {
                            AddPro(item, 1, addIntelligencePoint, (int)ExtProp.intelligence, 2);
                        }
                    }
                }
            };
        if(m_AutoAddPoint != null)
        {
            UIEventListener.Get(m_AutoAddPoint.gameObject).onClick = delegate (GameObject s)
                {
                    OnCheckChanged();
                };
        }

        // Starting with the ShuXing toggle on keeps the tab visuals in step with selectTag 0.
        m_ShuXingBtn.GetComponent<UIToggle>().value = true;

        // The YunShi block and its click binding exist only while GeRenYunShi is open;
        // RefreshYunShi repeats the same setup later.
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GeRenYunShi, false, false))
        {
            m_Yunshi.SetActive(true);
            UIEventListener.Get(m_YunShiIcon.gameObject).onClick = FightTeamJinRiYunShiLogic.OpenChangeYunShiUI;
            FightTeamJinRiYunShiLogic.SetYunShi(m_YunShiIcon, m_YunShiName);
        }
        else
        {
            m_Yunshi.SetActive(false);
        }


        // GAME-22568【实名制】玩家信息界面要求展示实名制验证情况
        if (m_ShiMingZhiLabel != null)
        {
            // The label stays empty unless role data exists and the MSDK platform is neither Guest
            // nor None.
            m_ShiMingZhiLabel.text = string.Empty;
            if (Global.Data != null)
            {
                if (PlatSDKMgr.MsdkPlatform != ePlatform.ePlatform_Guest && PlatSDKMgr.MsdkPlatform != ePlatform.ePlatform_None)
                {
                    m_ShiMingZhiLabel.text = DalbeNo.GetStringByLocalization("STR_SHIMINGZHI_SHOW");
                }
            }
        }
        // GAME-20720【UI】调整标题图标和文字格式
        NetAtlasManagerEx.SetAtlasAndSprite(m_combatvalue.transform.parent.Find("Label").gameObject, "local_Atlas", "zhandouli");
        NetAtlasManagerEx.SetAtlasAndSprite(GetTMButton("ChangeNameBtn").transform.Find("RenameIcon").gameObject, "local_Atlas", "Button_GaiMing");
    }


    /// <summary>
    /// Writes the same sprite to all four button states and to the target, so the button does not
    /// change look on hover or press. isYellow true picks AnNiu03_2 and false picks
    /// QiangHua_ButtonBG01.
    /// </summary>
    public void ChangeClearBtn(bool isYellow)
    {
        string spriteName = "QiangHua_ButtonBG01";
        if (isYellow)
        {
            spriteName = "AnNiu03_2";
        }
        else
        {
            spriteName = "QiangHua_ButtonBG01";
        }
        m_ClearBtn.normalSprite = spriteName;
        m_ClearBtn.hoverSprite = spriteName;
        m_ClearBtn.pressedSprite = spriteName;
        m_ClearBtn.disabledSprite = spriteName;
        m_ClearBtn.target.spriteName = spriteName;
    }


    /// <summary>
    /// Writes the formatted role name, five spaces and UiLevel, but only while the window is open
    /// and the label exists.
    /// </summary>
    public void RefreshRoleNameLabel()
    {
        if ((m_Name_Label != null) && (isOpen()))
        {
            m_Name_Label.text = Global.FormatRoleName(Global.Data.roleData) + "     " + Global.Data.roleData.UiLevel;
        }
    }

    /// <summary>
    /// Repeats the YunShi setup from GetComponenet: the block is shown and the icon click rebound
    /// only while GeRenYunShi is open, and hidden otherwise.
    /// </summary>
    public void RefreshYunShi()
    {
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GeRenYunShi, false, false))
        {
            m_Yunshi.SetActive(true);
            UIEventListener.Get(m_YunShiIcon.gameObject).onClick = FightTeamJinRiYunShiLogic.OpenChangeYunShiUI;
            FightTeamJinRiYunShiLogic.SetYunShi(m_YunShiIcon, m_YunShiName);
        }
        else
        {
            m_Yunshi.SetActive(false);
        }
    }


    /// <summary>
    /// Sends SpriteSetAutoAssignPropertyPointCmd only when the toggle differs from the server flag
    /// AutoAssignPropertyPoint, where nonzero means on. A click that leaves them equal sends
    /// nothing. The PlayerPrefs key RoleID plus "autoaddpoint" is set to 1 on every change,
    /// whichever way it goes.
    /// </summary>
    private void OnCheckChanged()
    {
        bool real = !(Global.Data.roleData.AutoAssignPropertyPoint == 0);
        if (real != m_AutoAddPoint.value)
        {
            //客户端自行存储
            PlayerPrefs.SetInt(Global.Data.roleData.RoleID + "autoaddpoint", 1);
            int ldwFlag = (m_AutoAddPoint.value == false) ? 0 : 1;
            GameInstance.Game.SpriteSetAutoAssignPropertyPointCmd(ldwFlag);
            if (m_AutoAddPoint.value)
            {
                Super.HintMainText(TMLocalization.Get("STR_MEICISHENGJIZIDONG6657"));
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENGJIBUZAIZIDONG6658"));
            }
        }
    }

    /// <summary>
    /// Fills the PK clear panel: the blurred backdrop (fetched only when none is set), the current
    /// PK value, an item icon with the owned count, and the number of items needed. The panel hides
    /// itself again when PKPoint has reached 0.
    /// </summary>
    public void UpdateClearPKPanel()
    {
        if (m_RemovePKNumPanel == null)
        {
            return;
        }

        UITexture pBackgroundUITexture = GetUITexture("ClearPKBackGround");
        if (pBackgroundUITexture != null)
        {
            if (pBackgroundUITexture.mainTexture == null)
            {
                pBackgroundUITexture.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            }
        }
        if (m_Remain_Label != null)
        {
            m_Remain_Label.text = Global.Data.roleData.PKPoint.ToString();
        }

        if (Global.Data.roleData.PKPoint <= 0)
        {
            if (m_RemovePKNumPanel != null)
            {
                m_RemovePKNumPanel.SetActive(false);
            }
        }

        // Reuses the GoodsIcon already under m_ClearPKReduceData and creates one only on first
        // use.
        GoodsIcon icon = m_ClearPKReduceData.GetComponentInChildren<GoodsIcon>();
        if (icon == null)
        {
            icon = GetGoodsIcon(null);
        }
        icon.SetIconParent(m_ClearPKReduceData.transform);

        // PKClearItem is a comma list: the first value is the item id, and the optional second is
        // how much PK value one item clears, which is 1 when absent.
        string param = ConfigSystemParam.GetSystemParamByName("PKClearItem", true); //读了配置表中物品数量
        string[] values = param.Split(',');
        int costCount = 0; // 道具花费数量
        Server.Data.GoodsData data = GoodsManager.GetDummyGoodsData(Global.SafeConvertToInt32(values[0])); // 取物品数据（物品包中共有物品ID）
        // When the item id resolves, the icon carries the owned count. When it does not, costCount
        // stays 0 and the count shows 0 in the shortage colour.
        if (data != null)
        {
            costCount = GoodsManager.GetTotalGoodsCountByID(data.GoodsID); // 取数据包中共有的该物品数量
            data.GCount = costCount;
            icon.goodsData = data;
        }
        if (costCount <= 0)
        {
            icon.GoodsNum.text = "0";
            icon.GoodsNum.color = DalbeNo.HexToColorEx((uint)GoodsQuality.CheMin); // 暗红
            icon.GoodsNum.gameObject.SetActive(true);
        }
        else
        {
            icon.GoodsNum.color = DalbeNo.HexToColorEx((uint)GoodsQuality.LiangBai); // 白色
        }

        icon.OnMouseButtonUp = delegate(GameObject s)
        {
            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true, null, true, true);
        };

        int clearCostCount = 1; // 清除单位宝力值道具扣除数量，取服务器配置
        if (values.Length > 1)
        {
            clearCostCount = Global.SafeConvertToInt32(values[1]);
        }
        string numColor = "[f94f4f]";
        if (costCount >= clearCostCount) // 道具够清除所有宝力值
        {
            numColor = "[7ae47a]";
        }

        ChangeClearBtn(Global.Data.roleData.PKPoint > 0);


        // Needed items equal ceil(PKPoint / per-item value). For example, PKPoint 7 with 3 cleared
        // per item gives ceil(2.33) = 3.
        m_ClearPKNeedNum.text = TMLocalization.Get("STR_QINGKONGBAOLIZHIXIAO326") + numColor + Mathf.CeilToInt(Global.Data.roleData.PKPoint * 1.0f / clearCostCount) + "[-]";
    }

    private void HanderCloseRemovePKNumPanel(GameObject _obj)
    {
        if (m_RemovePKNumPanel != null)
        {
            m_RemovePKNumPanel.SetActive(false);
        }
    }

    private void HanderClearPKBtnClick01(GameObject _obj)
    {
        OnClearPKBtnClick();
    }

    /// <summary>
    /// Uses the same PKClearItem config. With enough items it sends exactly the needed count. With
    /// too few it sends the owned count when above 0 and also opens the guide for that item.
    /// Example: PKPoint 10 with 4 per item needs 3; owning 2 sends 2 and opens the guide.
    /// </summary>
    private void OnClearPKBtnClick()
    {
        int[] pkClearItems = ConfigSystemParam.GetSystemParamIntArrayByName("PKClearItem", ',');
        int ownCount = GoodsManager.GetTotalGoodsCountByID(pkClearItems[0]);
        int itemCount = 1;
        if (pkClearItems.Length > 1)
        {
            itemCount = pkClearItems[1];
        }

        itemCount = Mathf.CeilToInt(Global.Data.roleData.PKPoint * 1.0f / itemCount);

        if (ownCount < itemCount) // 如果拥有的数量是小于消除掉面杀戮值 就带数量走
        {
            if (ownCount > 0)
            {
                SpriteClearPKValue(ownCount);
            }
            Super.ShowGuideWindow(pkClearItems[0]);
        }
        else
        {
            SpriteClearPKValue(itemCount);
        }
    }

    /// <summary>
    /// Sends CMD_SPR_CLEANUP_POINT with a body joined by ":" from the session role id and the item
    /// count. It returns without sending when the game is not in play or there is no session.
    /// </summary>
    private void SpriteClearPKValue(int pkVal)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        string body = string.Empty;
        if (GameUIFrameLogic.GetInstance().GetCurrentSession() == null)
        {
            return;
        }

        body = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().GetCurrentSession().RoleID.ToString(),
            pkVal);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_CLEANUP_POINT, body);
    }

    /// <summary>
    /// Splits the remaining points by the occupation's PointToShuXingVO weights, so each weighted
    /// stat's final total approaches total × weight / weightSum. A stat already at or above its
    /// share is dropped by setting its weight to 0, and the loop restarts without its points or
    /// weight. Each restart removes one weight, so the loop ends after at most four. Shares are
    /// truncated, and the leftover goes to the first still-weighted stat of constitution, strength,
    /// intelligence, dexterity.
    /// </summary>
    private static void EncodingRecommendPointString(int avalidPoint, out string str1, out string str2, out string str3, out string str4, bool bAutoAddPoint = false)
    {
        addStrengthPoint = 0;
        addIntelligencePoint = 0;
        addDexterityPoint = 0;
        addConstitutionPoint = 0;

        float fLiLiang = 0.0f;
        float fZhiLi = 0.0f;
        float fMinJie = 0.0f;
        float fTiLi = 0.0f;

        int nOccupation = Global.Data.roleData.Occupation;

        PointToShuXingVO toShuXingvo = ConfigVO<PointToShuXingVO>.Instance.GetData(nOccupation);

        // With no PointToShuXingVO row every weight stays 0, so no stat gets a share or the
        // leftover and all four add values end at 0.
        if (toShuXingvo != null)
        {
            fLiLiang = toShuXingvo.liliang;
            fZhiLi = toShuXingvo.zhili;
            fMinJie = toShuXingvo.minjie;
            fTiLi = toShuXingvo.tili;
        }

        // A positive avalidPoint is used as given and CalcPoint is skipped, so the static per-stat
        // totals must already be current. A value of 0 or less recomputes everything through
        // CalcPoint.
        if (avalidPoint > 0)
        {
            nRemainPoint = avalidPoint;
        }
        else
        {
            nRemainPoint = CalcPoint();
        }

        // Example: weights 2/0/1/1 for strength, intelligence, dexterity, constitution; totals
        // 10/0/2/0; 8 remaining. Pass 1: total 20, strength share 20×2/4 = 10 ≤ 10, so strength is
        // dropped. Pass 2: total 8+2+0 = 10 and weight sum 2; dexterity share 5 > 2 and
        // constitution share 5 > 0, so dexterity gets +3, constitution +5, and the leftover is 0.
        while (true)
        {
            int nTotalPoint = nRemainPoint;

            if (fLiLiang > 0)
                nTotalPoint += nStrengthPoint;

            if (fZhiLi > 0)
                nTotalPoint += nIntelligencePoint;

            if (fMinJie > 0)
                nTotalPoint += nDexterityPoint;

            if (fTiLi > 0)
                nTotalPoint += nConstitutionPoint;

            // 先将所有累加属性为0的点撤掉
            if (fTiLi > 0 && ((nTotalPoint * fTiLi) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) <= nConstitutionPoint)
            {
                fTiLi = 0;
                continue;
            }
            if (fLiLiang > 0 && ((nTotalPoint * fLiLiang) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) <= nStrengthPoint)
            {
                fLiLiang = 0;
                continue;
            }
            if (fZhiLi > 0 && ((nTotalPoint * fZhiLi) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) <= nIntelligencePoint)
            {
                fZhiLi = 0;
                continue;
            }
            if (fMinJie > 0 && ((nTotalPoint * fMinJie) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) <= nDexterityPoint)
            {
                fMinJie = 0;
                continue;
            }

            // 增加属性点的计算
            if (fLiLiang > 0)
                addStrengthPoint = (int)((nTotalPoint * fLiLiang) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) - nStrengthPoint;

            if (fZhiLi > 0)
                addIntelligencePoint = (int)((nTotalPoint * fZhiLi) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) - nIntelligencePoint;

            if (fMinJie > 0)
                addDexterityPoint = (int)((nTotalPoint * fMinJie) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) - nDexterityPoint;

            if (fTiLi > 0)
                addConstitutionPoint = (int)((nTotalPoint * fTiLi) / (fTiLi + fLiLiang + fZhiLi + fMinJie)) - nConstitutionPoint;

            // Truncation leaves a remainder. For example, 7 points split evenly between two
            // weighted stats at 0 gives each 3, and the final 1 goes to the first weighted stat in
            // the order below.
            int nDespiseCount = nRemainPoint - (addStrengthPoint + addIntelligencePoint + addDexterityPoint + addConstitutionPoint);

            if (fTiLi > 0)
                addConstitutionPoint += nDespiseCount;
            else if (fLiLiang > 0)
                addStrengthPoint += nDespiseCount;
            else if (fZhiLi > 0)
                addIntelligencePoint += nDespiseCount;
            else if (fMinJie > 0)
                addDexterityPoint += nDespiseCount;

            break;
        }

        // Each string is the current total followed by the addition, wrapped in NGUI colour tags.
        str1 = string.Format("[ffffff]{0}[-][06ff00] +{1}[-]", nStrengthPoint, addStrengthPoint);
        str2 = string.Format("[ffffff]{0}[-][06ff00] +{1}[-]", nIntelligencePoint, addIntelligencePoint);
        str3 = string.Format("[ffffff]{0}[-][06ff00] +{1}[-]", nDexterityPoint, addDexterityPoint);
        str4 = string.Format("[ffffff]{0}[-][06ff00] +{1}[-]", nConstitutionPoint, addConstitutionPoint);
    }

    /// <summary>
    /// Greys Item1 while Qianghua is closed, and Item2 while stones are forbidden or BaoShiEquip is
    /// closed. These are the same checks the two click handlers make.
    /// </summary>
    private void RefreshItemState()
    {
        CQQiangHuaBuffVO data = ConfigVO<CQQiangHuaBuffVO>.Instance.GetData((int)eConditionType.Tips2);
        if (data != null)
        {
            List<int> forgeLvs = EveryPosForgeLv(false);
            Color them = (isFitCondition(forgeLvs, data.Value_1, data.Value_2)) ? new Color((255.0f / 255.0f), (255.0f / 255.0f), (255.0f / 255.0f), 1.0f) : new Color((0.0f / 255.0f), (0.0f / 255.0f), (0.0f / 255.0f), 1.0f);
        }

        m_Item1.GetComponent<UISprite>().GrayScale = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua) == false;
        m_Item2.GetComponent<UISprite>().GrayScale = Global.IsForbidFun((int)eFuncForibidType.Stone) || GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip)==false;


        int nVipLevel = 0;

        if (Global.Data.roleData != null)
        {
            nVipLevel = Global.Data.roleData.VIPLevel;
        }

        Color color = (nVipLevel > 0) ? new Color((255.0f / 255.0f), (255.0f / 255.0f), (255.0f / 255.0f), 1.0f) : new Color((0.0f / 255.0f), (0.0f / 255.0f), (0.0f / 255.0f), 1.0f);
    }

    /// <summary>
    /// Collects forge levels, or Zhuling levels when isZhuiJia is true, for slots from Weapon up to
    /// EquipPointMax - 1 inclusive. Empty slots are skipped, so the list can be shorter than the
    /// slot range.
    /// </summary>
    private List<int> EveryPosForgeLv(bool isZhuiJia = false)
    {
        List<int> result = new List<int>();
        for (int pos = (int)EquipPointIndex.Weapon; pos <= (int)EquipPointIndex.EquipPointMax - 1 /* 宠物装备排除 */; pos++)
        {
            if (Global.Data.roleData.RoleEquipPartDataDic.ContainsKey(pos))
            {
                if (!isZhuiJia)
                {
                    result.Add(Global.Data.roleData.RoleEquipPartDataDic[pos].byForge_lv);
                }
                else
                {
                    result.Add(Global.Data.roleData.RoleEquipPartDataDic[pos].byZhuling_lv);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// True when at least count entries are at or above level. Levels [5,3,7] with level 5 and
    /// count 2 give two matches, so true. A count of 0 is always met.
    /// </summary>
    private bool isFitCondition(List<int> ForgeLv, int count, int level)
    {
        int index = 0;
        for (int i = 0; i < ForgeLv.Count; i++)
        {
            if (ForgeLv[i] >= level)
            {
                index = index + 1;
            }
        }
        if (index >= count)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Refreshes the recommend button sprite and moves the highlight effect to the tab position
    /// plus (24,16). The chosen label is drawn flat and the others with a gradient. The chosen
    /// panel's alpha and stretch tweens replay from the start. The panel is picked by index in
    /// tabList, so that order must match these branches.
    /// </summary>
    private void SwicthTab(GameObject curTab)
    {
        SetBtnTuiJianJiaDian();

        m_effect.transform.localPosition = curTab.transform.localPosition + new Vector3(24, 16, 0);
        TweenAlpha ta = null;
        TweenPanelStretch tp = null;

        for (int i = 0; i < tabList.Count; i++)
        {
            // Each tab button's label is its second child.
            UILabel label = tabList[i].transform.GetChild(1).gameObject.GetComponent<UILabel>();
            if (tabList[i] == curTab)
            {
                label.color = DalbeNo.HexToColorEx(0xFFFFFF);
                label.applyGradient = false;
                if (i == 0)
                {
                    ta = m_ShuXingPanel.GetComponent<TweenAlpha>();
                    tp = m_ShuXingPanel.GetComponent<TweenPanelStretch>();
                }
                else if (i == 1)
                {
                    ta = m_AddPointPanel.GetComponent<TweenAlpha>();
                    tp = m_AddPointPanel.GetComponent<TweenPanelStretch>();
                }
                else if (i == 2)
                {
                    ta = m_GuoShiPartUI.GetComponent<TweenAlpha>();
                    tp = m_GuoShiPartUI.GetComponent<TweenPanelStretch>();
                }

                if (ta != null)
                {
                    ta.delay = 0;
                    ta.ResetToBeginning();
                    ta.PlayForward();
                }

                if (tp != null)
                {
                    tp.delay = 0;
                    tp.ResetToBeginning();
                    tp.PlayForward();
                }
            }
            else
            {
                label.applyGradient = true;
                label.color = DalbeNo.HexToColorEx(0xFFFFFF);
                label.gradientTop = DalbeNo.HexToColorEx(0xFFFFFF);
                label.gradientBottom = DalbeNo.HexToColorEx(0xA8B5C5);
            }
        }
    }

    /// <summary>
    /// selectTag is stored before drawing, so refresh methods that run during the draw already see
    /// the new tab.
    /// </summary>
    private void OnSelectBtn(int index)
    {
        selectTag = index;
        switch (index)
        {
            case 0:
                ShowProperty();
                break;
            case 1:
                ShowJiaDianProperty();
                break;
            case 2:
                ShowGuoShiPart();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rebuilds newAddPointDir, then for each of the four stats either renames the existing
    /// AddPointItem or creates it on first use. pointItemDir therefore holds each stat once for the
    /// window's lifetime.
    /// </summary>
    private void ShowAddPoint()   //展示洗点界面
    {
        LoadAddPoint();
        if ((newAddPointDir != null) && (newAddPointDir.Count > 0))
        {
            Dictionary<int, string>.Enumerator iter = newAddPointDir.GetEnumerator();
            while (iter.MoveNext())
            {
                AddPointItem itemP;
                if (pointItemDir.TryGetValue(iter.Current.Key, out itemP))
                {
                    {
                        switch (iter.Current.Key)
                        {
                            case (int)ExtProp.strength:
                                RefreshAddPointItem(itemP, TMLocalization.Get("STR_LILIANG907"));
                                break;
                            case (int)ExtProp.intelligence:
                                RefreshAddPointItem(itemP, TMLocalization.Get("STR_ZHILI6660"));
                                break;
                            case (int)ExtProp.dexterity:
                                RefreshAddPointItem(itemP, TMLocalization.Get("STR_MINJIE6661"));
                                break;
                            case (int)ExtProp.constitution:
                                RefreshAddPointItem(itemP, TMLocalization.Get("STR_TILI6662"));
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    {
                        switch (iter.Current.Key)
                        {
                            case (int)ExtProp.strength:
                                SetAddPointItem(iter.Current.Key, TMLocalization.Get("STR_LILIANG907"));
                                break;
                            case (int)ExtProp.intelligence:
                                SetAddPointItem(iter.Current.Key, TMLocalization.Get("STR_ZHILI6660"));
                                break;
                            case (int)ExtProp.dexterity:
                                SetAddPointItem(iter.Current.Key, TMLocalization.Get("STR_MINJIE6661"));
                                break;
                            case (int)ExtProp.constitution:
                                SetAddPointItem(iter.Current.Key, TMLocalization.Get("STR_TILI6662"));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// isShow true keeps the wash dialog as it is (RefreshUI passes true for data updates); false
    /// hides it. The method shows the JiaDian panel, the remaining count and the auto toggle taken
    /// from the server flag, then creates or refreshes one row per derived stat.
    /// </summary>
    private void ShowJiaDianProperty(bool isShow = false)   //展示加点界面
    {
        if(isShow == false)
        {
            washPointPart.gameObject.SetActive(isShow);
        }
        m_GuoShiPartUI.SetActive(false);
        LoadJiaDianProperty();
        m_AddPointPanel.SetActive(true);
        m_ShuXingPanel.SetActive(false);
        int leftpoint = CalcPoint();
        m_lastPointValue.text = leftpoint.ToString();
        m_AutoAddPoint.value = !(Global.Data.roleData.AutoAssignPropertyPoint == 0);
        // index counts only rows that have a RoleTipVO, so the background stripes alternate over
        // the rows actually shown: rows 0, 2 and 4 get a background.
        if ((addPointProsDir != null) && (addPointProsDir.Count > 0))
        {
            Dictionary<int, string>.Enumerator iter = addPointProsDir.GetEnumerator();
            int index = 0;
            while (iter.MoveNext())
            {
                RoleTipVO vo = RoleTipVO.GetVoByZiDuan(((ExtProp)(iter.Current.Key)).ToString());
                if (vo != null)
                {
                    GameObject obj = null;
                    if (addPointObjDir.TryGetValue(iter.Current.Key, out obj))
                    {
                        if (obj != null)
                        {
                            RefreshAddPointPropertyItem(obj, vo.Name, iter.Current.Value, ((index % 2 != 0) ? false : true));
                        }
                    }
                    else
                    {
                        SetAddPointPropertyItem(iter.Current.Key, vo.Name, iter.Current.Value, ((index % 2 != 0) ? false : true));
                    }
                    index++;
                }
            }
        }

        if ((itr != null) && (aTmUIPanel != null))
        {
            aTmUIPanel.StartCoroutine(itr);
        }

        // A new DelaySetProItemTxt coroutine redraws the point rows; it is kept in itr so Reset
        // can stop it.
        itr = DelaySetProItemTxt();
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StartCoroutine(itr);
        }
    }

    private void LoadAddPoint()    //点击洗点时执行的方法
    {
        // Stores the four assigned totals as whole-number strings keyed by ExtProp. Clearing first
        // matters because Dictionary.Add would throw on the second load.
        if ((newAddPointDir != null) && (newAddPointDir.Count > 0))
        {
            newAddPointDir.Clear();
        }

        double li = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.strength);
        double minjie = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.dexterity);
        double tili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.constitution);
        double zhili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.intelligence);

        if (newAddPointDir != null)
            newAddPointDir.Add((int)ExtProp.strength, (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.strength) + "");
        if (newAddPointDir != null)
            newAddPointDir.Add((int)ExtProp.intelligence, (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.intelligence) + "");
        if (newAddPointDir != null)
        {
            newAddPointDir.Add((int)ExtProp.dexterity, (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.dexterity) + "");
            newAddPointDir.Add((int)ExtProp.constitution, (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.constitution) + "");
        }
        totalPoint = (li + minjie + tili + zhili);
        if (totalPoint <= 0)
        {
            totalPoint = 1;
        }
    }

    /// <summary>
    /// 加点界面展示的攻击、防御、生命等属性
    /// </summary>
    private void LoadJiaDianProperty()    //展示加点界面后执行的方法
    {
        // Only warriors and assassins get a physical attack row, and only mages and archers a
        // magic attack row; other occupations get neither. Ranges are whole-number "min-max"
        // strings such as "120-180". Keys 18 and 19 are read and shown as given.
        if ((addPointProsDir != null) && (addPointProsDir.Count > 0))
        {
            addPointProsDir.Clear();
        }
        int occupation = Global.Data.roleData.Occupation;

        string str = string.Empty;
        if (addPointProsDir != null)
        {
            if ((occupation == (int)EPlayerOccu.EPlayer_Warrior) || (occupation == (int)EPlayerOccu.EPlayer_Assasin))
            {
                str = string.Format("{0}-{1}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMin),
                    (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMax));
                addPointProsDir.Add((int)ExtProp.PhysicAttack, str);
            }
            else if ((occupation == (int)EPlayerOccu.EPlayer_Magic) || (occupation == (int)EPlayerOccu.EPlayer_Archer))
            {
                str = string.Format("{0}-{1}",
                    (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicAttackMin),
                    (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicAttackMax));
                addPointProsDir.Add((int)ExtProp.MagicAttack, str);
            }
            addPointProsDir.Add((int)ExtProp.PhysicDefence, string.Format("{0}-{1}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicDefenceMin),
                (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicDefenceMax)));
            addPointProsDir.Add((int)ExtProp.MagicDefence, string.Format("{0}-{1}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicDefenceMin),
                (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicDefenceMax)));
            addPointProsDir.Add((int)ExtProp.MaxLifeV, string.Format("{0}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MaxLifeV)));
            addPointProsDir.Add(18, string.Format("{0}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, 18)));
            addPointProsDir.Add(19, string.Format("{0}", (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, 19)));
        }
    }

    /// <summary>
    /// Keys 120 to 123 hold strength, intelligence, dexterity and constitution, and go into both
    /// dictionaries. The basic dictionary also gets life as "current/max", one attack range chosen
    /// by occupation, and both defence ranges.
    /// </summary>
    private void LoadStaticInfo()        //展示界面时，执行的方法，创建容器，添加属性信息
    {
        if (basicProsDir == null)
        {
            basicProsDir = new Dictionary<int, string>();
        }

        if (basicProsDirForGuoShi == null)
        {
            basicProsDirForGuoShi = new Dictionary<int, string>();
        }

        basicProsDir.Clear();
        basicProsDirForGuoShi.Clear();

        basicProsDir.Add(120, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.strength) + "");
        basicProsDirForGuoShi.Add(120, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.strength) + "");

        basicProsDir.Add(121, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.intelligence) + "");
        basicProsDirForGuoShi.Add(121, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.intelligence) + "");

        basicProsDir.Add(122, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.dexterity) + "");
        basicProsDirForGuoShi.Add(122, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.dexterity) + "");

        basicProsDir.Add(123, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.constitution) + "");
        basicProsDirForGuoShi.Add(123, (int)Global.GetCurrentRoleProp((int)ePropType.ChrAttrib, (int)ExtProp.constitution) + "");

        basicProsDir.Add((int)ExtProp.MaxLifeV, Global.Data.roleData.LifeV + "/" + Global.Data.roleData.MaxLifeV);

        if ((Global.Data.roleData.Occupation == (int)EPlayerOccu.EPlayer_Warrior) ||
            (Global.Data.roleData.Occupation == (int)EPlayerOccu.EPlayer_Assasin))
        {
            basicProsDir.Add((int)ExtProp.PhysicAttack, (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMin)
                + "-" + (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMax));
        }
        else if ((Global.Data.roleData.Occupation == (int)EPlayerOccu.EPlayer_Magic) ||
            (Global.Data.roleData.Occupation == (int)EPlayerOccu.EPlayer_Archer))
        {
            basicProsDir.Add((int)ExtProp.MagicAttack, (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicAttackMin)
                + "-" + (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicAttackMax));
        }
        basicProsDir.Add((int)ExtProp.PhysicDefence, (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicDefenceMin)
            + "-" + (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicDefenceMax));
        basicProsDir.Add((int)ExtProp.MagicDefence, (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicDefenceMin)
            + "-" + (int)Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.MagicDefenceMax));
    }

    #region 详细属性界面的展示

    /// <summary>
    /// Builds the explanation list only once: when the grid already has children, the panel is just
    /// shown again. The first entry is fixed localized text. After it, each RoleTipVO whose
    /// IsShowTips is 0 gets a name line and a description line.
    /// </summary>
    private void ShowAttributePanel()
    {
        if (m_AttributePanel == null)
        {
            return;
        }

        m_AttributePanel.SetActive(true);

        UILabel mModule = GetLabel(n_AttributeLabel, m_AttributePanel);
        UILabel mTop = GetLabel(n_AttributeTop, m_AttributePanel);
        GameObject bg = GetGameObject(n_AttributeBg, m_AttributePanel);
        GameObject grid = GetGameObject(n_AttributeGrid, m_AttributePanel);

        if (grid.transform.childCount == 0)
        {
            DictionaryView<int, RoleTipVO> roleTipVODir = ConfigVO<RoleTipVO>.Instance.GetData();

            DictionaryView<int, RoleTipVO>.Enumerator iter = roleTipVODir.GetEnumerator();

            int count = 0;

            GameObject top = NGUITools.AddChild(grid, mModule.gameObject);
            top.SetActive(true);

            UILabel label1 = top.GetComponent<UILabel>();
            StringBuilder strb1 = new StringBuilder();
            strb1.Append("[8dacc8]");
            strb1.Append(TMLocalization.Get("STR_BAOLIZHI29"));
            strb1.Append("[-]");
            strb1.Append("\n");

            strb1.Append("[adbac8]");
            strb1.Append(TMLocalization.Get("STR_HONGMINGZHUANGTAIXIABEI465"));
            strb1.Append("[-]");
            strb1.Append("\n");
            label1.text = strb1.ToString();

            // The collider matches the label size and is shifted down by half its height, so it
            // covers the text that hangs below the entry's origin.
            BoxCollider b1 = top.GetComponent<BoxCollider>();
            b1.size = new Vector3(label1.width, label1.height, 0);
            b1.center = new Vector3(0, -label1.height / 2, 0);

            // Entries stack downward. y starts at 0 and drops by label height + 2 per entry, so
            // heights 40 and 60 place three entries at 0, -42 and -104.
            top.transform.localPosition = new Vector3(0, count, 0);
            count -= label1.height + 2;

            while (iter.MoveNext())
            {
                RoleTipVO vo = iter.Current.Value;

                if (vo.IsShowTips != 0)
                {
                    continue;
                }

                GameObject ggg = NGUITools.AddChild(grid, mModule.gameObject);
                ggg.SetActive(true);

                UILabel label = ggg.GetComponent<UILabel>();
                StringBuilder strb = new StringBuilder();
                strb.Append("[8dacc8]");
                strb.Append(vo.Name);
                strb.Append("[-]");
                strb.Append("\n");

                strb.Append("[adbac8]");
                strb.Append(vo.NameDdes);
                strb.Append("[-]");
                strb.Append("\n");
                label.text = strb.ToString();

                BoxCollider b = ggg.GetComponent<BoxCollider>();
                b.size = new Vector3(label.width, label.height, 0);
                b.center = new Vector3(0, -label.height / 2, 0);

                ggg.transform.localPosition = new Vector3(0, count, 0);
                count -= label.height + 2;
            }

            iter.Dispose();
        }
        // Clicking the background hides the panel; the handler is reassigned every time the panel
        // is shown.
        bg.GetComponent<TMButton>().MouseLeftButtonUp = (GameObject e) =>
        {
            HideAttributePanel();
        };
    }

    private void HideAttributePanel()
    {
        if (m_AttributePanel == null)
        {
            return;
        }

        m_AttributePanel.SetActive(false);
    }
    #endregion 详细属性界面的展示

    /// <summary>
    /// Rebuilds the detail list. Each RoleTipVO with Show above 0 whose id exists in the role's
    /// property data is looked up again by its ExtProp name and read from EErCiPro, and only values
    /// above 0 are listed. The shield row follows when that function is open and not forbidden, and
    /// blank rows pad the list to 15.
    /// </summary>
    private void ShowDetailPanel()
    {
        m_Items.ClearListBox();
        if (DetailDir != null)
        {
            DetailDir.Clear();
        }

        ListView<RoleTipVO> datalist = ConfigVO<RoleTipVO>.Instance.GetDataList();

        if (datalist == null)
        {
            return;
        }

        

        if (datalist != null)
        {
            int index = 0;
            ListView<RoleTipVO>.Enumerator iter = datalist.GetEnumerator();
            {
                while (iter.MoveNext())
                {
                    int id = iter.Current.ID;
                    int show = iter.Current.Show;
                    string name = iter.Current.Name;
                    if (show <= 0)
                        continue;


                    if (!Global.Data.CurrentPropData.DicProperty.ContainsKey(id)) //当角色的属性值没有时不显示该属性值
                    {
                        continue;
                    }
                    ExtProp ext = (ExtProp)(id);
                    string zidu = ext.ToString();
                    RoleTipVO vo = RoleTipVO.GetVoByZiDuan(zidu);

                    if (vo == null)
                    {
                        continue;
                    }

                    int mingzi = vo.ID;

                    double value = Global.GetCurrentRoleProp((int)ePropType.EErCiPro, mingzi);


                    // Non-integer properties are fractions: the value is scaled by 100 and passed
                    // to Global.CalcuateDouble with 1 before the % sign is added. Integer values
                    // are truncated.
                    bool isInt = RoleTipVO.IsInt(id);

                    if (value > 0) //判断属性值大于0时，开始显示
                    {
                        if (isInt == false)
                        {
                            double obj = Global.CalcuateDouble(value * 100, 1);
                            if (obj > 0)
                            {
                                SetDetailedPropertyItem(id, name, obj + "%", index);
                            }
                        }
                        else
                        {
                            SetDetailedPropertyItem(id, name, ((int)value) + "", index);
                        }
                        index++;
                    }
                }
            }

            bool ishide = Global.IsForbidFun((int)eFuncForibidType.HolyShield);
            bool isOpen = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HolyShield);
            if (isOpen && !ishide)  //当神盾功能没关闭时，显示第一格神盾详细属性
            {
                StringBuilder strb = new StringBuilder();
                int hpMax = Global.Data.roleData.HolyShieldHPMax;
                // When the server sends no maximum but the role has a shield id, the maximum comes
                // from HolyShieldData for that id.
                if (hpMax <= 0 && Global.Data.roleData.HolyShieldID > 0)
                {
                    hpMax = HolyShieldData.GetHolyShieldHPMax(Global.Data.roleData.HolyShieldID);
                }
                strb.AppendFormat("{0}/{1}", Global.Data.roleData.HolyShieldHP.ToString(), hpMax.ToString());
                // An id of -1 keeps this row out of DetailDir; holyShieldIndex records its
                // position for RefreshHolyShieldValue.
                SetDetailedPropertyItem( -1, DalbeNo.GetStringByLocalization("STR_HOLYSHIELD_NAME"), strb.ToString(), index);
                strb.Remove(0, strb.Length);
                strb = null;
                holyShieldIndex = index;
                index++;
            }
            // Pads with blank rows that keep the stripe pattern, so the list always has at least
            // 15 positions.
            for (; index < 15; index++)
            {
                ShowDetailNullPropertyItem(index);
            }
        }
    }

    /// <summary>
    /// Rewrites only the shield row's value text in place, finding the row by the child position
    /// saved in holyShieldIndex. A saved position of 0 or less skips the update.
    /// </summary>
    public void RefreshHolyShieldValue()
    {
        if (holyShieldIndex <= 0)
        {
            return;
        }
        GameObject obj = m_Items.transform.GetChild(holyShieldIndex).gameObject;
        if (obj == null)
        {
            return;
        }
        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel value = GetLabel("ShuXingValue", obj);
        UISprite bg = GetSprite("bg", obj);
        UISprite icon = GetSprite("ShuxingIcon", obj);
        if (value != null)
        {
            StringBuilder strb = new StringBuilder();
            int hpMax = Global.Data.roleData.HolyShieldHPMax;
            // Same maximum fallback as ShowDetailPanel.
            if (hpMax <= 0 && Global.Data.roleData.HolyShieldID > 0)
            {
                hpMax = HolyShieldData.GetHolyShieldHPMax(Global.Data.roleData.HolyShieldID);
            }
            strb.AppendFormat("{0}/{1}", Global.Data.roleData.HolyShieldHP.ToString(), hpMax.ToString());
            value.text = strb.ToString();
            strb.Remove(0, strb.Length);
            strb = null;
        }
    }

    /// <summary>
    /// Skips values that read "0", "0%" or "0-0" after trimming. A row is reused when a child
    /// already exists at index and created from m_DetailedPropertyItem otherwise; even indexes get
    /// a background. Only positive ids are recorded in DetailDir, which ShowDetailPanel clears
    /// first so Add never meets a repeated id.
    /// </summary>
    private void SetDetailedPropertyItem(int id, string name, string num, int index = 0)
    {
        bool showBg = ((index % 2 != 0) ? false : true);
        if (num.Trim() == "0" || num.Trim() == "0%" || num.Trim() == "0-0")
        {
            return;
        }
        GameObject obj = null;

        if (index < m_Items.transform.childCount)
        {
            obj = m_Items.transform.GetChild(index).gameObject;
        }
        else
        {
            obj = NGUITools.AddChild(m_Items.gameObject, m_DetailedPropertyItem);
        }


        obj.SetActive(true);

        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel value = GetLabel("ShuXingValue", obj);
        UISprite bg = GetSprite("bg", obj);
        UISprite icon = GetSprite("ShuxingIcon", obj);
        if (icon != null)
        {
            icon.gameObject.SetActive(false);
        }
        if ((value != null) && (key != null) && (bg != null))
        {
            key.text = name;
            value.text = num;
            bg.gameObject.SetActive(showBg);
        }
        
        if (id > 0)
        {
            obj.name = id.ToString();
            DetailDir.Add(id, obj);
        }

        UIEventListener.Get(obj).onPress = delegate(GameObject s, bool e)
        {
        };
    }

    /// <summary>
    /// Creates a derived-stat row under m_PropertyGrid and records it in addPointObjDir. Add throws
    /// on a repeated id, which is why ShowJiaDianProperty creates only missing rows. The value
    /// label sits at x 168 when the increase arrow shows and at 258 when it does not.
    /// </summary>
    private void SetAddPointPropertyItem(int id, string name, string num, bool showBg = false, bool showUp = false)
    {
        GameObject obj = NGUITools.AddChild(m_PropertyGrid.gameObject, m_AddPointItem);
        addPointObjDir.Add(id, obj);
        obj.SetActive(true);
        obj.name = id.ToString();

        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel value = GetLabel("ShuXingValue", obj);
        UISprite bg = GetSprite("bg", obj);
        UILabel up = GetLabel("upvalue", obj);
        UISprite upicon = GetSprite("up", obj);

        if ((value != null) && (key != null) && (bg != null) && (up != null))
        {
            key.text = name;
            value.text = num;
            bg.gameObject.SetActive(showBg);
            upicon.gameObject.SetActive(showUp);
            up.gameObject.SetActive(showUp);
            if (showUp == true)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
            }
        }
    }

    /// <summary>
    /// Same layout rules as SetAddPointPropertyItem, applied to a row that already exists.
    /// </summary>
    private void RefreshAddPointPropertyItem(GameObject obj, string name, string num, bool showBg = false, bool showUp = false)
    {
        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel value = GetLabel("ShuXingValue", obj);
        UISprite bg = GetSprite("bg", obj);
        UILabel up = GetLabel("upvalue", obj);
        UISprite upicon = GetSprite("up", obj);

        if ((value != null) && (key != null) && (bg != null) && (up != null))

        {
            key.text = name;
            value.text = num;
            bg.gameObject.SetActive(showBg);
            upicon.gameObject.SetActive(showUp);
            up.gameObject.SetActive(showUp);
            if (showUp == true)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
            }
        }
    }

    /// <summary>
    /// Maps the click event: ID becomes id, X the requested count and Y the type1 passed on to
    /// setProVal.
    /// </summary>
    private void AddPro(AddPointItem addItem, MouseEvent e, int type)     //添加合计方法
    {
        AddPro(addItem, e.ID, e.X, type, e.Y);
    }

    /// <summary>
    /// Stages count points for one stat and checks the staged total against CalcPoint. If it fits,
    /// the slot keeps the new value only when that value lies between 0 and the remaining points,
    /// and the label shows what would be left. If it overshoots, the slot is clamped to what fits
    /// and false is returned. Example: 10 remaining, other slots 4, request 8: total 12,
    /// tryHavePoint -2, slot clamped to 6, total 10, label 0.
    /// </summary>
    private bool TryAddPoint(int type, int count, AddPointItem addItem)
    {
        int lastPoint = readyJiadianArr[type];
        readyJiadianArr[type] = count;
        int allAddPoint = readyJiadianArr[(int)ExtProp.strength] + readyJiadianArr[(int)ExtProp.dexterity] +
            readyJiadianArr[(int)ExtProp.constitution] + readyJiadianArr[(int)ExtProp.intelligence];
        tryHavePoint = CalcPoint() - allAddPoint;
        if (tryHavePoint >= 0)
        {
            // A count outside 0 to the remaining points restores the previous slot value, but the
            // method still returns true.
            if ((readyJiadianArr[type] >= 0) && (readyJiadianArr[type] <= CalcPoint()))
            {
                readyJiadianCount = allAddPoint;
                if (m_lastPointValue != null)
                {
                    m_lastPointValue.text = tryHavePoint.ToString();
                }
            }
            else
            {
                readyJiadianArr[type] = lastPoint;
            }

            return true;
        }
        else
        {
            LeftPoint = tryHavePoint + readyJiadianArr[type];
            readyJiadianArr[type] = LeftPoint;
            // readyJiadianCount is set to the sum of all slots after the clamp. The recommend
            // button later checks it against nRemainPoint before it sends anything.
            readyJiadianCount = readyJiadianArr[(int)ExtProp.strength] + readyJiadianArr[(int)ExtProp.dexterity] +
                readyJiadianArr[(int)ExtProp.constitution] + readyJiadianArr[(int)ExtProp.intelligence];
            if (m_lastPointValue != null)
            {
                m_lastPointValue.text = "0";
            }
            if ((readyJiadianArr[type] > 0) && (addItem != null) && (addItem._BarJinDu != null))
            {

                addItem._BarJinDu.text = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, type) +
                    " [00C800]+" + readyJiadianArr[type] + "[-]";
            }
            return false;
        }
    }

    /// <summary>
    /// Does nothing when the panel object is missing; otherwise tells every AddPointItem whether
    /// its slider is usable.
    /// </summary>
    private void RefreshSlider(bool show)
    {
        if (aTmUIPanel != null)
        {
            DelayRefrshSlider(show);
        }
    }

    private void DelayRefrshSlider(bool show)
    {
        if ((pointItemDir != null) && (pointItemDir.Count > 0))
        {
            Dictionary<int, AddPointItem>.Enumerator iter = pointItemDir.GetEnumerator();
            while (iter.MoveNext())
            {
                iter.Current.Value.RefreshSlider(show);
            }
        }
    }

    /// <summary>
    /// Staging entry point for both clicks and recommendations. It sets the item's maximum to the
    /// remaining points, stages through TryAddPoint, and updates the item's value, progress bar and
    /// bar text. Afterwards it enters pending mode if any item shows a staged value, and previews
    /// the derived-stat increases.
    /// </summary>
    private void AddPro(AddPointItem addItem, int id, int addNum, int type, int type1 = 0)
    {
        //step1 表示可以增加的各个属性的加点最大数值
        addItem.ProMaxVal = CalcPoint();

        if (TryAddPoint(type, addNum, addItem) == false)
        {
            // When the clamped total uses every remaining point, the bar shows (staged + assigned)
            // / PointsByLevelUp. For example, 6 staged plus 10 assigned with 100 per level gives
            // 0.16.
            if (readyJiadianArr[(int)ExtProp.strength] + readyJiadianArr[(int)ExtProp.intelligence] + readyJiadianArr[(int)ExtProp.dexterity] + readyJiadianArr[(int)ExtProp.constitution] == CalcPoint())
            {
                addItem.setProVal(readyJiadianArr[type], ((id == 0) ? false : true), type, type1);
                if (readyJiadianArr[type] < 0)
                {
                    addItem._ProgressBar.value = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, type) * 1.0f / (int)Global.Data.CurrentPropData.PointsByLevelUp;
                }
                else
                {
                    addItem._ProgressBar.value = (readyJiadianArr[type] + (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, type)) * 1.0f / (int)Global.Data.CurrentPropData.PointsByLevelUp;
                }
            }
            else
            {
                addItem.setProVal(readyJiadianArr[type], true, type, type1);
            }
            string lpvTxt = m_lastPointValue.text;
            if (!string.IsNullOrEmpty(lpvTxt))
            {
                int lpv = int.Parse(lpvTxt);
                // A repeated id-0 press with no points left and an unchanged staged value returns
                // without the shortage hint, so pressing again at the cap stays silent.
                if ((id == 0) && (lpv <= 0) && (addItem.preVal >= 0))
                {
                    if (addItem.preVal == readyJiadianArr[type])
                    {
                        return;
                    }
                }
            }
            Super.HintMainText(TMLocalization.Get("STR_JIADIAN_LESSPOINT"));
            RefreshSlider(true);
        }
        else
        {
            // A staged value of 0 or less shows only the assigned total; a positive one appends
            // "+n" in a highlight tag.
            if (readyJiadianArr[type] <= 0)
            {
                addItem.setProVal(readyJiadianArr[type], true, type, type1);
                addItem._BarJinDu.text = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, type) + "";
                RefreshSlider(true);
            }
            else
            {
                addItem.setProVal(readyJiadianArr[type], ((id == 0) ? false : true), type, type1);
                addItem._BarJinDu.text = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, type) + " [7AE47AFF]+" + readyJiadianArr[type] + "[-]";
                RefreshSlider(true);
            }
        }

        bool isShowAdd = false;

        addItem.ShowPro(true, readyJiadianArr[type]);
        // Any item that shows a staged value keeps the panel in pending mode; if none does, the
        // panel leaves or stays out of pending mode.
        Dictionary<int, AddPointItem>.Enumerator iter1 = pointItemDir.GetEnumerator();
        while (iter1.MoveNext())
        {
            AddPointItem item = iter1.Current.Value;
            isShowAdd = isShowAdd || item.isShowProView;
        }

        SetAddPointNormal(isShowAdd);

        ShowTryAddAttri();
    }

    /// <summary>
    /// Feeds the four staged slots to GoodsManager.GetErJiAttribValue and shows each positive
    /// increase beside its derived-stat row with an arrow. Rows with no increase hide both the
    /// arrow and the number.
    /// </summary>
    private void ShowTryAddAttri()
    {
        int li = readyJiadianArr[(int)ExtProp.strength];
        int minjie = readyJiadianArr[(int)ExtProp.dexterity];
        int tili = readyJiadianArr[(int)ExtProp.constitution];
        int zhili = readyJiadianArr[(int)ExtProp.intelligence];

        int wuligongji = 0;
        int wuligongjiMax = 0;
        int mofagongji = 0;
        int mofagongjiMax = 0;
        int wulifangyu = 0;
        int wulifangyuMax = 0;
        int mofafangyu = 0;
        int mofafangyuMax = 0;
        int shengming = 0;
        int shuxing19 = 0;
        int shuxing18 = 0;
        GoodsManager.GetErJiAttribValue(li, minjie, tili, zhili, out wuligongji, out wuligongjiMax, out mofagongji, out mofagongjiMax, out wulifangyu, out wulifangyuMax, out mofafangyu, out mofafangyuMax, out shengming, out shuxing19, out shuxing18);

        bool anyUp = !(shuxing19 <= 0 && shuxing18 <= 0 && shengming <= 0 && mofafangyu <= 0 && wulifangyu <= 0 && wuligongji <= 0);

        GameObject obj = null;
        UISprite upicon = null;
        UILabel up = null;
        UILabel value = null;
        if (addPointObjDir.TryGetValue((int)ExtProp.PhysicAttack, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            value = GetLabel("ShuXingValue", obj);
            upicon.gameObject.SetActive(wuligongji > 0);
            up.gameObject.SetActive(wuligongji > 0);
            if (wuligongji > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = wuligongji + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            // This last position overrides the per-row one just above, so every row's value lines
            // up: 168 when anyUp holds, 258 otherwise.
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue((int)ExtProp.MagicAttack, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            value = GetLabel("ShuXingValue", obj);
            upicon.gameObject.SetActive(mofagongji > 0);
            up.gameObject.SetActive(mofagongji > 0);
            if (mofagongji > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = mofagongji + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue((int)ExtProp.PhysicDefence, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            upicon.gameObject.SetActive(wulifangyu > 0);
            up.gameObject.SetActive(wulifangyu > 0);
            value = GetLabel("ShuXingValue", obj);
            if (wulifangyu > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = wulifangyu + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue((int)ExtProp.MagicDefence, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            upicon.gameObject.SetActive(mofafangyu > 0);
            up.gameObject.SetActive(mofafangyu > 0);
            value = GetLabel("ShuXingValue", obj);
            if (mofafangyu > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = mofafangyu + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue((int)ExtProp.MaxLifeV, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            upicon.gameObject.SetActive(shengming > 0);
            up.gameObject.SetActive(shengming > 0);
            value = GetLabel("ShuXingValue", obj);
            if (shengming > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = shengming + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue(18, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            upicon.gameObject.SetActive(shuxing18 > 0);
            up.gameObject.SetActive(shuxing18 > 0);
            value = GetLabel("ShuXingValue", obj);
            if (shuxing18 > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = shuxing18 + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }

        if (addPointObjDir.TryGetValue(19, out obj))
        {
            upicon = GetSprite("up", obj);
            up = GetLabel("upvalue", obj);
            upicon.gameObject.SetActive(shuxing19 > 0);
            up.gameObject.SetActive(shuxing19 > 0);
            value = GetLabel("ShuXingValue", obj);
            if (shuxing19 > 0)
            {
                value.transform.localPosition = new Vector3(168, -5, 0);
                up.text = shuxing19 + "";
            }
            else
            {
                value.transform.localPosition = new Vector3(258, -5, 0);
                up.text = string.Empty;
            }
            value.transform.localPosition = new Vector3(anyUp ? 168 : 258, -5, 0);
        }
    }

    /// <summary>
    /// Switches between pending mode and normal mode. Pending mode shows Cancel and Sure labels and
    /// narrower buttons, hides the auto toggle and moves the recommend dot off screen. Normal mode
    /// clears the staged slots, redraws the rows and restores the wash and recommend labels.
    /// Returning early when the mode is unchanged stops every AddPro call from clearing staged
    /// points.
    /// </summary>
    private void SetAddPointNormal(bool isNormal)
    {
        if (IsNormalAdd == isNormal)
        {
            return;
        }

        IsNormalAdd = isNormal;
        if (IsNormalAdd == true)
        {
            m_ClearPoint.transform.GetChild(1).GetComponent<UILabel>().text = TMLocalization.Get("STR_Common_Cancel");
            m_tuijianAdd.transform.GetChild(1).GetComponent<UILabel>().text = TMLocalization.Get("STR_Common_Sure");
            m_tuijianAdd.transform.GetChild(1).GetComponent<UILabel>().gradientBottom = new Color(210f / 255f, 202f / 255f, 164f / 255f);

            m_ClearPoint.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(131, 56);
            m_tuijianAdd.transform.GetChild(0).GetComponent<UISprite>().spriteName = "AnNiu01_2ZI";
            m_tuijianAdd.pressedSprite = "AnNiu01_2ZI";
            m_tuijianAdd.hoverSprite = "AnNiu01_2ZI";
            m_tuijianAdd.normalSprite = "AnNiu01_2ZI";
            m_tuijianAdd.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(133, 56);
            m_AutoAddPoint.gameObject.SetActive(false);
			m_TuiJianAddPointHongDian.transform.localPosition = new Vector3(1000,1000,1000);
			
        }
        else
        {
            // The slots are zeroed before SetProItemTxt and ShowTryAddAttri redraw, so the preview
            // shows no increases. IsNormalAdd is already false at this point, so SetProItemTxt's
            // own SetAddPointNormal(false) call returns at once instead of recursing.
            ClearValue();
            SetProItemTxt();
            ShowTryAddAttri();
            m_ClearPoint.transform.GetChild(1).GetComponent<UILabel>().text = TMLocalization.Get("STR_JIADIAN_WASHPOINT");
            m_tuijianAdd.transform.GetChild(1).GetComponent<UILabel>().text = TMLocalization.Get("STR_JIADIAN_TUIJIANPOINT");
            m_tuijianAdd.transform.GetChild(1).GetComponent<UILabel>().gradientBottom = new Color(168f / 255f, 181f / 255f, 197f / 255f);
            m_ClearPoint.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(157, 56);

            m_tuijianAdd.transform.GetChild(0).GetComponent<UISprite>().spriteName = "AnNiu02_2ZI";
            m_tuijianAdd.pressedSprite = "AnNiu02_2ZI";
            m_tuijianAdd.hoverSprite = "AnNiu02_2ZI";
            m_tuijianAdd.normalSprite = "AnNiu02_2ZI";
            m_tuijianAdd.transform.GetChild(0).GetComponent<UISprite>().SetDimensions(157, 56);
            m_AutoAddPoint.gameObject.SetActive(true);
			m_TuiJianAddPointHongDian.transform.localPosition = new Vector3(66,17,0);
        }
    }

    /// <summary>
    /// Coroutine form of SetProItemTxt. The rows are built and reset in the first frame, and the
    /// progress bars are written after yield return null, one frame later.
    /// </summary>
    private IEnumerator DelaySetProItemTxt()
    {
        ShowAddPoint();

        int leftpoint = CalcPoint();
        m_lastPointValue.text = leftpoint.ToString();
        bool showAdd = leftpoint > 0;

        if ((pointItemDir != null) && (pointItemDir.Count > 0))
        {
            Dictionary<int,AddPointItem>.Enumerator iter = pointItemDir.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<int,AddPointItem> obj = iter.Current;
                AddPointItem item = obj.Value;
                if (item != null)
                {
                    item._BarJinDu.text = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, iter.Current.Key) + "";
                    item.ShowPro(false, -1);
                    item.ShowAddBtn(showAdd);
                }
            }
        }

        yield return null;
        double li = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.strength);
        double minjie = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.dexterity);
        double tili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.constitution);
        double zhili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.intelligence);

        double total = (li + minjie + tili + zhili);
        // The bar denominator is PointsByLevelUp, which replaces the assigned sum computed on the
        // line above. With no property data it is 0 and is clamped to 1. Example: 30 assigned
        // strength with 100 per level gives a bar of 0.3.
        total = (Global.Data.CurrentPropData != null) ? Global.Data.CurrentPropData.PointsByLevelUp : 0;
        if (total <= 0)
        {
            total = 1;
        }
        float value = (float)(li / total);
        AddPointItem itemTmp = null;
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.strength, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value;
            itemTmp._ProgressBar.value = value;
            itemTmp.AddDel();
        }

        float value1 = (float)(minjie / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.dexterity, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value1;
            itemTmp._ProgressBar.value = value1;
            itemTmp.AddDel();
        }

        float value2 = (float)(tili / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.constitution, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value2;
            itemTmp._ProgressBar.value = value2;
            itemTmp.AddDel();
        }

        float value3 = (float)(zhili / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.intelligence, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value3;
            itemTmp._ProgressBar.value = value3;
            itemTmp.AddDel();
        }
        // Ends in normal mode with all staged slots and readyJiadianCount at zero, then resets the
        // recommend button sprite from the remaining points.
        SetAddPointNormal(false);

        if (readyJiadianArr != null)
        {
            for (int i = 0; i < readyJiadianArr.Length; i++)
            {
                readyJiadianArr[i] = 0;
            }
        }
        readyJiadianCount = 0;

        SetBtnTuiJianJiaDian();
        InitAddAttr();
    }

    /// <summary>
    /// Immediate redraw of the point rows. Each bar text shows the assigned total, staged views are
    /// hidden, and the add buttons appear only while points remain. The bars use the same
    /// PointsByLevelUp ratio as DelaySetProItemTxt.
    /// </summary>
    public void SetProItemTxt()
    {
        ShowAddPoint();

        int leftpoint = CalcPoint();
        m_lastPointValue.text = leftpoint.ToString();
        bool showAdd = leftpoint > 0;

        if ((pointItemDir != null) && (pointItemDir.Count > 0))
        {
            Dictionary<int, AddPointItem>.Enumerator iter = pointItemDir.GetEnumerator();
            while (iter.MoveNext())
            {

                KeyValuePair<int, AddPointItem> obj = iter.Current;
                AddPointItem item = obj.Value;
                if (item != null)
                {
                    item._BarJinDu.text = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, iter.Current.Key) + "";
                    item.ShowPro(false, -1);
                    item.ShowAddBtn(showAdd);
                }
            }
        }
        double li = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.strength);
        double minjie = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.dexterity);
        double tili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.constitution);
        double zhili = Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.intelligence);

        double total = (li + minjie + tili + zhili);
        total = (Global.Data.CurrentPropData != null) ? Global.Data.CurrentPropData.PointsByLevelUp : 0;
        if (total <= 0)
        {
            total = 1;
        }
        float value = (float)(li / total);
        AddPointItem itemTmp = null;
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.strength, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value;
            itemTmp._ProgressBar.value = value;
            itemTmp.AddDel();
        }

        float value1 = (float)(minjie / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.dexterity, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value1;
            itemTmp._ProgressBar.value = value1;
            itemTmp.AddDel();
        }

        float value2 = (float)(tili / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.constitution, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value2;
            itemTmp._ProgressBar.value = value2;
            itemTmp.AddDel();
        }

        float value3 = (float)(zhili / total);
        if ((pointItemDir != null) && (pointItemDir.TryGetValue((int)ExtProp.intelligence, out itemTmp)) && (itemTmp != null))
        {
            itemTmp._CurrPro.value = value3;
            itemTmp._ProgressBar.value = value3;
            itemTmp.AddDel();
        }

        SetAddPointNormal(false);

        if (readyJiadianArr != null)
        {
            for (int i = 0; i < readyJiadianArr.Length; i++)
            {
                readyJiadianArr[i] = 0;
            }
        }
        readyJiadianCount = 0;

        SetBtnTuiJianJiaDian();
        InitAddAttr();
    }

    private void RefreshPanel()
    {
    }

    #region 洗点功能
    private void InitAddAttr()
    {
    }

    /// <summary>
    /// Zeroes the staged slots and each item's ProCurrVal without touching any label; callers
    /// redraw afterwards.
    /// </summary>
    private void ClearValue()
    {
        readyJiadianArr[(int)ExtProp.strength] = 0;
        readyJiadianArr[(int)ExtProp.dexterity] = 0;
        readyJiadianArr[(int)ExtProp.constitution] = 0;
        readyJiadianArr[(int)ExtProp.intelligence] = 0;
        if ((pointItemDir != null) && (pointItemDir.Count > 0))
        {
            Dictionary<int, AddPointItem>.Enumerator iter = pointItemDir.GetEnumerator();
            while (iter.MoveNext())
            {
                iter.Current.Value.ProCurrVal = 0;
            }
        }
    }

    private void RefreshAddPointItem(AddPointItem obj, string name)
    {
        obj._Name.text = name;
    }

    /// <summary>
    /// Creates the point row for one stat. Its child sprite is named by the stat id, and the item
    /// is registered in pointItemDir, where Add would throw on a second call for the same id, so
    /// ShowAddPoint checks first. Its click stages through AddPro, and preVal is stored after
    /// AddPro so the next click compares against the value that call left.
    /// </summary>
    private void SetAddPointItem(int id, string name)
    {
        GameObject objTmp = NGUITools.AddChild(m_PointPropertyGrid.gameObject, m_PointItem);
        objTmp.SetActive(true);
        objTmp.name = id.ToString();
        UISprite obj = GetSprite("Sprite", objTmp);
        obj.spriteName = id.ToString();
        AddPointItem itemP = objTmp.GetComponent<AddPointItem>();
        itemP._Name.text = name;
        itemP.type = id;
        pointItemDir.Add(id, itemP);
        itemP.ClickCallBack = delegate(object s, MouseEvent e)
        {
            AddPro(itemP, e, id);
            itemP.preVal = readyJiadianArr[id];
        };
        m_PointPropertyGrid.Reposition();
    }
    #endregion

    /// <summary>
    /// Fills a row position with empty text while keeping the even-index background, so padded rows
    /// continue the stripes.
    /// </summary>
    private void ShowDetailNullPropertyItem(int index)
    {
        bool showBg = ((index % 2 != 0) ? false : true);

        GameObject obj = null;

        if (index < m_Items.transform.childCount)
        {
            obj = m_Items.transform.GetChild(index).gameObject;
        }
        else
        {
            obj = NGUITools.AddChild(m_Items.gameObject, m_DetailedPropertyItem);
        }
            

        obj.SetActive(true);

        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel value = GetLabel("ShuXingValue", obj);
        UISprite bg = GetSprite("bg", obj);
        UISprite icon = GetSprite("ShuxingIcon", obj);
        if (icon != null)
        {
            icon.gameObject.SetActive(false);
        }
        if ((value != null) && (key != null) && (bg != null))
        {
            key.text = "";
            value.text = "";
            bg.gameObject.SetActive(showBg);
        }
    }

    /// <summary>
    /// The PeiOu label shows BHName, or the localized None when BHName is empty. The remembered tab
    /// is then redrawn.
    /// </summary>
    private void RefreshStaticInfo()
    {
        if (string.IsNullOrEmpty(Global.Data.roleData.BHName))
        {
            m_PeiOuValue.text = TMLocalization.Get("STR_Common_None");
        }
        else
        {
            m_PeiOuValue.text = Global.Data.roleData.BHName;
        }

        OnSelectBtn(selectTag);
    }

    
    /// <summary>
    /// Shows the ShuXing panel and fills it from roleData. That covers the model (loaded only when
    /// none is set), combat value, name, ZhuanZhi image, membership badges, experience bar, level
    /// and PK value, then the basic stat rows.
    /// </summary>
    private void ShowProperty()   //点击右上角属性按钮时所触发的事件
    {
        //add 20150209////////////////////////////////////////////////
        m_AddPointPanel.SetActive(false);
        m_GuoShiPartUI.SetActive(false);
        m_ShuXingPanel.SetActive(true);
        
        //
        if (RoleModal._Target == null)  //转职	  
        {
            RoleModal.ClearAllChildren();
            UIHelper.ProcessLoadUIRoleModel(RoleModal, new Vector3(), new Vector3(), null);
        }

        if (m_AutomaticResetTweenToBeginning != null)
        {
            m_AutomaticResetTweenToBeginning.enabled = false;
        }

        m_combatvalue.text = Global.Data.roleData.CombatForce.ToString();
        RefreshRoleNameLabel();
        m_ZhuanZhiImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(Global.Data.roleData.Occupation, Global.Data.roleData.ZhuanZhiLv));

        #region 腾讯会员标志处理
        m_QQVip.gameObject.SetActive(false);
        m_TencentVedioVip.gameObject.SetActive(false);
        // Which badge sprite m_QQVip shows depends on the MSDK platform. On ePlatform_Weixin one
        // sprite shows while Tencent_Privilege holds. On ePlatform_QQ one of two sprites shows by
        // membership tier, or none when that data is missing. The launch-center component is
        // created once and reused.
        if (ShareManager.ShareOpen)
        {
            if (m_LunchCenter == null)
            {
                m_LunchCenter = LunchFromGameCenterComponent.CreateInstance(m_LunchFromCenterParent);
                m_LunchCenter.Init(PlatSDKMgr.MsdkPlatform);
                m_LunchCenter.EnableClick = true;
                m_LunchCenter.size = LunchFromGameCenterComponent.ItemSize.Normal;
            }
            m_LunchCenter.LunchFromCenter = ShareManager.Tencent_Privilege;

            switch (PlatSDKMgr.MsdkPlatform)
            {
                case ePlatform.ePlatform_Weixin:
                    {
                        if (ShareManager.Tencent_Privilege)
                        {
                            m_QQVip.gameObject.SetActive(true);
                            m_QQVip.spriteName = "TouXiang_WX";
                            m_QQVip.MakePixelPerfect();
                        }
                        else
                        {
                            m_QQVip.gameObject.SetActive(false);

                        }
                    }
                    break;
                case ePlatform.ePlatform_QQ:
                    {
                        QQVIP qqvip = TencentPluginMgr._QQvip;
                        if (qqvip == null)
                        {
                            m_QQVip.gameObject.SetActive(false);
                        }
                        else if (qqvip.Super)
                        {
                            m_QQVip.gameObject.SetActive(true);
                            m_QQVip.spriteName = "TouXiang_CJ";
                            m_QQVip.MakePixelPerfect();
                        }
                        else if (qqvip.Normal)
                        {
                            m_QQVip.gameObject.SetActive(true);
                            m_QQVip.spriteName = "TouXiang_SQ";
                            m_QQVip.MakePixelPerfect();
                        }
                        else
                        {
                            m_QQVip.gameObject.SetActive(false);

                        }
                    }
                    break;
            }
        }

        // The second badge follows TencentVideoInfo.Instance.IsVIP, and its launch component is
        // also created only once.
        if (ShareManager.TecentVideoOpen)
        {
            m_TencentVedioVip.gameObject.SetActive(TencentVideoInfo.Instance.IsVIP);
            if (m_TencentVideoLunchCenter == null)
            {
                m_TencentVideoLunchCenter = LunchFromGameCenterComponent.CreateInstance(m_TencentVedioVIPParent);
                m_TencentVideoLunchCenter.Init(LunchFromGameCenterComponent.LunchType.TencentVideo);
                m_TencentVideoLunchCenter.EnableClick = true;
                m_TencentVideoLunchCenter.size = LunchFromGameCenterComponent.ItemSize.Normal;
            }
            m_TencentVideoLunchCenter.LunchFromCenter = TencentPluginMgr.IsLaunchfromTencentVedio();
        }
        #endregion
        m_ZhuanZhiTable.repositionNow = true;



        double max = 0;
        float value = 0;


        // Within the experience table the maximum is the table value for the level, scaled by the
        // proportion for ChangeLifeCount when one exists. Example: table 1000, proportion 1.5,
        // experience 600 give a maximum of 1500, a bar of 0.4 and the text "600/1500".
        if (Global.Data.roleData.Level <= Global.Data.LevelUpExperienceList.Length - 1)
        {
            max = Global.Data.LevelUpExperienceList[Math.Min(Global.Data.roleData.Level, Global.Data.LevelUpExperienceList.Length - 1)];
            double proportion = 0;
            if (Global.Data.LevelUpExpProportionList.TryGetValue(Global.Data.roleData.ChangeLifeCount, out proportion))
            {
                max *= proportion;
            }

            if (max > 0)
            {
                value = (float)(Global.Data.roleData.Experience / max);
                m_Exp.text = Global.Data.roleData.Experience + "/" + max;
            }
            else
            {
                // A table value of 0 shows a full bar and the experience with a localized suffix.
                // A positive table value whose scaled maximum is not above 0 leaves the bar empty
                // and the text blank.
                double maxExp = Global.Data.LevelUpExperienceList[Math.Min(Global.Data.roleData.Level, Global.Data.LevelUpExperienceList.Length - 1)];
                if (maxExp == 0)
                {
                    value = 1f;
                    m_Exp.text = Global.Data.roleData.Experience + TMLocalization.Get("STR_KEJINXINGDASHIZHUAN438");
                }
                else
                {
                    value = 0;
                    m_Exp.text = "";
                }
            }
        }
        else
        {
            // Levels past the end of the table show a full bar and "experience/experience".
            value = 1.0f;
            m_Exp.text = Global.Data.roleData.Experience + "/" + Global.Data.roleData.Experience;
        }




        m_LevelValue.text = Global.Data.roleData.UiLevel;
        // A PK value of 0 or less is drawn with one colour tag and a positive value with another;
        // SetPKValues repeats this rule.
        if (Global.Data.roleData.PKPoint <= 0)
        {
            m_PKValue.text = "[FFFFFF]" + Global.Data.roleData.PKPoint + "[-]";
        }
        else
        {
            m_PKValue.text = "[FF0000]" + Global.Data.roleData.PKPoint + "[-]";
        }

        m_LevelBar.value = value;

        ShowBasicProperty();
    }

    /// <summary>
    /// Clears both grids and basicDir, then creates one row per basicProsDir entry. Keys 120 to 123
    /// go to the upper grid with an icon, and get a suffix such as "15(+3)" when their LimitTime
    /// bonus is above 0. The rest go to the lower grid under their RoleTipVO name, with a
    /// background on even indexes.
    /// </summary>
    private void ShowBasicProperty()   //点击左侧基本信息按钮执行的方法，生成底部属性
    {
        
        LoadStaticInfo();
        m_Down.ClearListBox();
        m_Up.ClearListBox();
        if (basicDir != null)
        {
            basicDir.Clear();
        }

        if ((basicProsDir != null) && (basicProsDir.Count > 0))
        {
            Dictionary<int, string>.Enumerator iter = basicProsDir.GetEnumerator();
            int index = 0;
            while (iter.MoveNext())
            {
                ExtProp key = (ExtProp)(iter.Current.Key);
                string value = iter.Current.Value;
                switch ((int)key)
                {
                    case 120:
                        if (Global.Data.CurrentPropData.StrengthLimitTime > 0)
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_LILIANG"),
                                value + "(+" + Global.Data.CurrentPropData.StrengthLimitTime + ")", false, true);
                        }
                        else
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_LILIANG"), value, false, true);
                        }
                        break;
                    case 121:
                        if (Global.Data.CurrentPropData.IntelligenceLimitTime > 0)
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_ZHILI"),
                                value + "(+" + Global.Data.CurrentPropData.IntelligenceLimitTime + ")", false, true);
                        }
                        else
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_ZHILI"), value, false, true);
                        }
                        break;
                    case 122:
                        if (Global.Data.CurrentPropData.DexterityLimitTime > 0)
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_MINJIE"),
                                value + "(+" + Global.Data.CurrentPropData.DexterityLimitTime + ")", false, true);
                        }
                        else
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_MINJIE"), value, false, true);
                        }
                        break;
                    case 123:
                        if (Global.Data.CurrentPropData.ConstitutionLimitTime > 0)
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_TILI"),
                                value + "(+" + Global.Data.CurrentPropData.ConstitutionLimitTime + ")", false, true);
                        }
                        else
                        {
                            ShowBasicPropertyItem((int)key, TMLocalization.Get("STR_JIADIAN_TILI"), value, false, true);
                        }
                        break;
                    default:
                        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(key.ToString());
                        if (vo != null)
                        {
                            ShowBasicPropertyItem((int)key, vo.Name, value, ((index % 2 != 0) ? false : true), false);
                        }
                        break;
                }
                index++;
            }
        }
    }


    /// <summary>
    /// Rows in the lower grid hide the icon and shift the name label left to -201. Pressing a row
    /// shows the tip for its id. basicDir.Add throws on a repeated id, so ShowBasicProperty clears
    /// it first.
    /// </summary>
    private void ShowBasicPropertyItem(int id, string name, string value, bool showBg = false, bool isUp = false)
    {
        GameObject obj = null;
        if (isUp)
        {
            obj = NGUITools.AddChild(m_Up.gameObject, m_basicPropertyItem);
        }
        else
        {
            obj = NGUITools.AddChild(m_Down.gameObject, m_basicPropertyItem);
        }

        obj.SetActive(true);
        obj.name = id.ToString();

        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel val = GetLabel("ShuXingValue", obj);
        UISprite ico = GetSprite("ShuxingIcon", obj);
        UISprite bg = GetSprite("bg", obj);
        if ((val != null) && (key != null) && (bg != null))
        {
            key.text = name;
            val.text = value;
            
            ico.spriteName = GetSpriteName(id) + "";
            ico.MakePixelPerfect();
            if (isUp==false)
            {
                ico.gameObject.SetActive(false);
            }
            
            bg.gameObject.SetActive(showBg);
            if (!isUp)
            {
                key.transform.localPosition = new Vector3(-201, -4, 0);
            }
            

        }

        UIEventListener.Get(obj).onPress = delegate(GameObject e1, bool e2)
        {
            ShowTips(e1, id);
        };
        basicDir.Add(id, obj);
    }

    /// <summary>
    /// The four stat keys map to sprite names two lower, so 120 gives "118". Any other id gets an
    /// empty name.
    /// </summary>
    private string GetSpriteName(int id)
    {
        string str = string.Empty;
        switch (id)
        {
            case 120:
                str = "118";
                break;
            case 121:
                str = "119";
                break;
            case 122:
                str = "120";
                break;
            case 123:
                str = "121";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Places the tip at the pointer's world y, keeps its x and sets its local z to -500. The text
    /// comes from the RoleTipVO for id, with "|" turned into line breaks. When no RoleTipVO exists,
    /// the tip is shown with its text unchanged.
    /// </summary>
    private void ShowTips(bool show, int id, bool isRightPart_Tip = false)
    {
        m_RightPart_Tip.SetActive(show);
        Transform t = m_RightPart_Tip.transform;
        t.position = new Vector3(t.position.x, UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition).y, 0);
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -500);
        RoleTipVO vo = ConfigVO<RoleTipVO>.Instance.GetData(id);
        if (vo == null)
            return;
        string content = vo.NameDdes;
        
        ShowTipsCtrl ctrl = m_RightPart_Tip.GetComponent<ShowTipsCtrl>();
        if (ctrl != null)
        {
            ctrl.AttribTxt.text = content.Replace("|", "\n");
            ctrl.Resize();
        }
    }

    /// <summary>
    /// Updates the life and magic rows in place. Rows are found in basicDir by the RoleTipVO id
    /// looked up from the ExtProp name, so this works only when that id equals the key the row was
    /// created with.
    /// </summary>
    private void RefreshDynamicPropery()        //刷新属性值，当面板展示属性值时，根据数据的变化不停更新属性数据
    {
        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(ExtProp.MaxLifeV.ToString());
        GameObject obj = null;
        UILabel value = null;
        if ((vo != null) && (basicDir.TryGetValue(vo.ID, out obj)))
        {
            value = GetLabel("ShuXingValue", obj);
            value.text = Global.Data.roleData.LifeV + "/" + Global.Data.roleData.MaxLifeV;
        }
        vo = RoleTipVO.GetVoByZiDuan(ExtProp.MaxMagicV.ToString());
        if ((vo != null) && (basicDir.TryGetValue(vo.ID, out obj)))
        {
            value = GetLabel("ShuXingValue", obj);
            value.text = Global.Data.roleData.MagicV + "/" + Global.Data.roleData.MaxMagicV;
        }
    }



    /// <summary>
    /// 当升级加点后刷新界面
    /// </summary>
    /// <param name="refreshBecause"></param>
    /// <param name="data"></param>
    public void RefreshUI(RefreshUIBecause refreshBecause = RefreshUIBecause.Data, object data = null)
    {
        //该面板（属性，加点，国士，属性）显示时刷新
        if (!isOpen() || aTmUIPanel == null)
            return;

        // While the GuoShi tab is shown, refreshes for any reason other than Data return here.
        if (selectTag == 2 && refreshBecause != RefreshUIBecause.Data)
            return;

        // A Data refresh on the JiaDian tab redraws it with isShow true, so an open wash dialog
        // stays up. Every other case redraws the current tab through OnSelectBtn.
        if (selectTag == 1 && refreshBecause == RefreshUIBecause.Data)
        {
            ShowJiaDianProperty(true);
        }
        else
        {
            OnSelectBtn(selectTag);
        }
        // Turns back on the wash button collider that the wash confirmation disabled.
        if (selectTag == 1)
        {
            m_ClearPoint.GetComponent<BoxCollider>().enabled = true;
        }
        

        if (m_DetailPropertyPanel.activeInHierarchy)
        {
            ShowDetailPanel();
        }

        if (m_GuoShiPartUI != null)
            MiJiNum();
    }
    /// <summary>
    /// -1 shows the shortage hint, -2 opens the currency guide and -3 shows another localized hint.
    /// Whatever the code, including any other value, the wash button is turned back on.
    /// </summary>
    public void NotifyResult(int ret, int type = 0)
    {
        if (ret == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JIADIAN_LESSPOINT"));
        }
        else if (ret == -2)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else if (ret == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI6663"));
        }

        RefreshWashPoint();
    }




    private void RefreshWashPoint()
    {
        m_ClearPoint.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Updates the remaining-points label and makes the sliders usable only while points remain.
    /// </summary>
    public void RefreshPoint()
    {
        int leftpoint = CalcPoint();
        m_lastPointValue.text = leftpoint.ToString();
        if (CalcPoint() <= 0)
        {
            RefreshSlider(false);
        }
        else
        {
            RefreshSlider(true);
        }
    }

    /// <summary>
    /// Only acts on the ShuXing tab. The PK value is tagged by sign, as in ShowProperty.
    /// </summary>
    public void SetPKValues()
    {
        if (selectTag != 0)
        {
            return;
        }
        if (Global.Data.roleData.PKPoint <= 0)
        {
            m_PKValue.text = "[FFFFFF]" + Global.Data.roleData.PKPoint + "[-]";
        }
        else
        {
            m_PKValue.text = "[FF0000]" + Global.Data.roleData.PKPoint + "[-]";
        }
    }

    public void OnCanClearPointResult(int nValue)
    {
    }

    /// <summary>
    /// Only runs on the ShuXing tab, and refreshes life and magic in whichever property view is
    /// active.
    /// </summary>
    public void UpdatePropertyInfo()
    {
        if (selectTag != 0)
        {
            return;
        }

        if (m_BasicPropertyPanel.activeInHierarchy)
        {
            RefreshDynamicPropery();
        }

        if (m_GuoShiPartUI.activeInHierarchy)
        {
            RefreshDynamicProperyGuoShi();

        }
    }

    //点击自动加点按钮
    public static void SendMsgAutoAddPoint(int avalidPoint)
    {
        // Computes a recommended split for avalidPoint (or for CalcPoint when avalidPoint is 0 or
        // less) and sends it straight to the server with no staging and no UI change. Being
        // static, it can be called without a window instance.
        string str1;
        string str2;
        string str3;
        string str4;

        EncodingRecommendPointString(avalidPoint, out str1, out str2, out str3, out str4, true);
        GameInstance.Game.SpriteRecommendPoint(addStrengthPoint, addIntelligencePoint, addDexterityPoint, addConstitutionPoint);

    }

    /// <summary>
    /// Returns the unassigned points: the AttribPoint total minus the four assigned totals, for
    /// example 30 − (10+5+3+2) = 10. It also rewrites the static per-stat totals and nRemainPoint
    /// that the recommendation code reads, so every caller refreshes that shared state.
    /// </summary>
    public static int CalcPoint()
    {
        int total = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribPoint, 0);//可分配的属性点总值
        nStrengthPoint = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.strength);
        nIntelligencePoint = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.intelligence);
        nDexterityPoint = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.dexterity);
        nConstitutionPoint = (int)Global.GetCurrentRolePropOutGuoShi((int)ePropGroup.AttribAddPoint, (int)ExtProp.constitution);
        int pros = nStrengthPoint + nIntelligencePoint + nDexterityPoint + nConstitutionPoint;//已分配的
        nRemainPoint = total - pros;//未分配的剩余属性点
        return nRemainPoint;
    }

    /// <summary>
    /// When remaining points are not 0, every state gets AnNiu01_2ZI; when they are 0, every state
    /// gets AnNiu02_2ZI.
    /// </summary>
    private void SetBtnTuiJianJiaDian()
    {
        if (CalcPoint() != 0)
        {
            m_tuijianAdd.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "AnNiu01_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().normalSprite = "AnNiu01_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().hoverSprite = "AnNiu01_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().pressedSprite = "AnNiu01_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().disabledSprite = "AnNiu01_2ZI";
        }
        else
        {
            m_tuijianAdd.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "AnNiu02_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().normalSprite = "AnNiu02_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().hoverSprite = "AnNiu02_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().pressedSprite = "AnNiu02_2ZI";
            m_tuijianAdd.GetComponent<UIButton>().disabledSprite = "AnNiu02_2ZI";
        }
    }

    #region 国士代码

    /// <summary>
    /// True only for the four item ids the GuoShi rows consume.
    /// </summary>
    public static bool isGuoShi(int goodid)
    {
        return (goodid == (int)eCharacterInfo.ProductionMuscle
            || goodid == (int)eCharacterInfo.ProductionMinJie
            || goodid == (int)eCharacterInfo.ProductionShengMing
            || goodid == (int)eCharacterInfo.ProductionZhiLi);
    }

    /// <summary>
    /// Hides the other panels and the wash dialog, builds the stat rows, refreshes the item counts
    /// and fills each row from the cap table for the current level.
    /// </summary>
    public void ShowGuoShiPart()
    {
        washPointPart.gameObject.SetActive(false);
        m_AddPointPanel.SetActive(false);
        m_ShuXingPanel.SetActive(false);
        m_GuoShiPartUI.SetActive(true);

        ShowBasicPropertyForGuoShi();
        MiJiNum();

        InitGuoShiProStr();
        InitMiJiStr();
    }

    /// <summary>
    /// Each row gets a click handler that uses one item and a press handler that starts or stops
    /// hold-to-use. Clicks are ignored while a hold is counting. A hold is refused with a hint when
    /// the row's bar is already full. GetBtn opens the guide window for the strength row's item id
    /// as it stands at click time.
    /// </summary>
    private void InitGuoShiPart()
    {
        _LiLangItem.gameObject.SetActive(false);
        _ZhiLiItem.gameObject.SetActive(false);
        int occupation = Global.Data.roleData.Occupation;

        _LiLangItem.gameObject.SetActive(true);
        _ZhiLiItem.gameObject.SetActive(true);

        _MinJieItem._UserBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (_isCounting)
                return;
            ClickMiJi(_MinJieItem);
        };

        _MinJieItem._UserBtn.OnPress = (GameObject e1, bool e2) =>
        {
            if (_MinJieItem._ProgressBar.value >= 1)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDADAOSHANGXIANQING6668"));
                return;
            }

            SetPressState(_MinJieItem, m_MinJieItemCount, e2);
        };

        _ShengMingItem._UserBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (_isCounting)
                return;
            ClickMiJi(_ShengMingItem);
        };

        _ShengMingItem._UserBtn.OnPress = (GameObject e1, bool e2) =>
        {
            if (_ShengMingItem._ProgressBar.value >= 1)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDADAOSHANGXIANQING6668"));
                return;
            }

            SetPressState(_ShengMingItem, m_ShengMingItemCount, e2);
        };

        _LiLangItem._UserBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (_isCounting)
                return;
            ClickMiJi(_LiLangItem);
        };

        _LiLangItem._UserBtn.OnPress = (GameObject e1, bool e2) =>
        {
            if (_LiLangItem._ProgressBar.value >= 1)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDADAOSHANGXIANQING6668"));
                return;
            }

            SetPressState(_LiLangItem, m_LiLiangItemCount, e2);
        };

        _ZhiLiItem._UserBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (_isCounting)
                return;
            ClickMiJi(_ZhiLiItem);
        };

        _ZhiLiItem._UserBtn.OnPress = (GameObject e1, bool e2) =>
        {
            if (_ZhiLiItem._ProgressBar.value >= 1)
            {
                Super.HintMainText(TMLocalization.Get("STR_YIDADAOSHANGXIANQING6668"));
                return;
            }

            SetPressState(_ZhiLiItem, m_ZhiLiItemCount, e2);
        };

        m_GetBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (_isCounting)
                return;
            ClickGetMiJi(_LiLangItem);
        };

        m_TiShiLb.text = TMLocalization.Get("STR_DENGJITISHENGKEZENG906");
    }

    /// <summary>
    /// A count of zero or less gets one colour tag, a positive count another.
    /// </summary>
    private void SetMiJiNum(UILabel lb, int count)
    {
        string countStr = string.Empty;
        if (count <= 0)
        {
            countStr = "[f94f4f]{0}[-]";
        }
        else
        {
            countStr = "[fff1d4]{0}[-]";
        }

        lb.text = string.Format(countStr, count);
    }

    /// <summary>
    /// Refreshes the four owned-item counts shown beside the GuoShi rows.
    /// </summary>
    private void MiJiNum()
    {
        int count = 0;
        string countStr = string.Empty;

        count = GoodsManager.GetTotalGoodsCountByID((int)eCharacterInfo.ProductionMuscle);
        SetMiJiNum(m_LiLiangItemCount, count);

        count = GoodsManager.GetTotalGoodsCountByID((int)eCharacterInfo.ProductionMinJie);
        SetMiJiNum(m_MinJieItemCount, count);

        count = GoodsManager.GetTotalGoodsCountByID((int)eCharacterInfo.ProductionZhiLi);
        SetMiJiNum(m_ZhiLiItemCount, count);

        count = GoodsManager.GetTotalGoodsCountByID((int)eCharacterInfo.ProductionShengMing);
        SetMiJiNum(m_ShengMingItemCount, count);
    }

    private void InitGuoShiProStr()
    {
        string content = TMLocalization.Get("STR_JIADIAN_WULIGONGJI");
        int occupation = Global.Data.roleData.Occupation;
        if (occupation == (int)EPlayerOccu.EPlayer_Warrior || occupation == (int)EPlayerOccu.EPlayer_Assasin)
        {
            content = TMLocalization.Get("STR_JIADIAN_WULIGONGJI");
        }
        else if (occupation == (int)EPlayerOccu.EPlayer_Magic || occupation == (int)EPlayerOccu.EPlayer_Archer)
        {
            content = TMLocalization.Get("STR_JIADIAN_MOFAGONGJI");
        }
    }

    /// <summary>
    /// Finds the cap row for the current level and fills in all four rows. Those methods read
    /// fields from that row, so a level that no row covers makes them fail.
    /// </summary>
    private void InitMiJiStr()
    {
        this.ZhuanShengAddPointVO = GetZhuanShengAddPointDataByLv(Global.Data.roleData.Level);

        LiLiang();
        MinJie();
        ShengMing();
        ZhiLi();
    }

    /// <summary>
    /// A press starts counting only when no hold is active, capturing the row, its count label and
    /// the owned count. Any release stops the hold and sends through ForceStopPress.
    /// </summary>
    private void SetPressState(MiJiItem item, UILabel itemCountLb, bool isPress)
    {
        if (!openPressUse)
            return;

        if (isPress)
        {
            if (!_isCounting)
            {
                _totalItemCount = GoodsManager.GetTotalGoodsCountByID(item._ID);
                _isCounting = true;
                _curPressItem = item;
                _curPressItemCount = itemCountLb;
                StartCounter();
            }
        }
        else
        {
            ForceStopPress();
        }
    }

    /// <summary>
    /// Builds a cyclic TimerCounter once and restarts it for each hold. Each tick moves one item
    /// from the local count into _useGuoShiCount, adds _adderPerTime to CurVal and redraws the bar.
    /// Counting stops when items run out or the bar is full. Nothing is sent per tick;
    /// ForceStopPress sends the total.
    /// </summary>
    private void StartCounter()
    {
        if (_timerCounter == null)
        {
            _timerCounter = new TimerCounter(_timeInterval);
            _timerCounter.ticker = delegate(object o)
            {
                if (0 >= _totalItemCount)
                {
                    ForceStopPress();
                }
                else
                {
                    _useGuoShiCount++;
                    _totalItemCount--;
                    SetMiJiNum(_curPressItemCount, _totalItemCount);

                    _curPressItem.CurVal += _adderPerTime;

                    // Example: CurVal 12 with MaxVal 20 becomes 13/20 after one tick, and the bar
                    // becomes 0.65.
                    float value = (float)_curPressItem.CurVal / _curPressItem.MaxVal;
                    string CurValStr = ((int)_curPressItem.CurVal >= _curPressItem.MaxVal) ? "f9494f" : "ffffff";
                    _curPressItem._BarJinDu.text = Global.GetColorStringForNGUIText(new object[] {CurValStr,  string.Format("{0}/{1}", ((int)_curPressItem.CurVal), _curPressItem.MaxVal) });
                    _curPressItem._ProgressBar.value = value;

                    // The stop check comes before the button state update, so the final tick still
                    // recomputes Use, Get or Disable.
                    if (_totalItemCount <= 0 || value >= 1.0f)
                    {
                        ForceStopPress();
                    }

                    int count = GoodsManager.GetTotalGoodsCountByID(_curPressItem._ID);
                    if ((int)_curPressItem.CurVal < _curPressItem.MaxVal)
                    {
                        if (count > 0)
                        {
                            _curPressItem.GuoShiBtnStatePro = GuoShiBtnState.Use;
                        }
                        else
                        {
                            _curPressItem.GuoShiBtnStatePro = GuoShiBtnState.Get;
                        }

                    }
                    else
                    {
                        _curPressItem.GuoShiBtnStatePro = GuoShiBtnState.Disable;
                    }
                }
            };
            _timerCounter.IsCycle = true;
        }
        // Reset before Start so each hold begins a fresh interval.
        _timerCounter.Reset();
        _timerCounter.Start();
    }

    private void StopCounter()
    {
        if (_timerCounter != null)
        {
            _timerCounter.Stop();
            _timerCounter.Reset();
        }
    }

    /// <summary>
    /// _timeDelta grows every frame while counting, and the timer is driven only after 1.5 seconds.
    /// A press released before then uses no items through the hold path.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (_isCounting)
        {
            _timeDelta += deltaTime;
            if (_timeDelta >= 1.5f)
            {
                if (_timerCounter != null)
                {
                    _timerCounter.Update();
                }
            }
        }
    }

    /// <summary>
    /// Stops the timer and, if any ticks happened, sends them as one use through ClickMiJi with
    /// check false, since the bar may already read full from the simulated ticks. The counters and
    /// the flag are then reset for the next hold.
    /// </summary>
    private void ForceStopPress()
    {
        StopCounter();
        if (_useGuoShiCount > 0)
        {
            ClickMiJi(_curPressItem, _useGuoShiCount, false);
        }
        _useGuoShiCount = 0;
        _timeDelta = 0;
        _isCounting = false;
    }

    /// <summary>
    /// Returns the first row whose ID and MaxLevel, both inclusive, contain lv, or null when none
    /// does. With rows 1 to 50 and 51 to 100, level 60 returns the second row.
    /// </summary>
    private ZhuanShengAddPointVO GetZhuanShengAddPointDataByLv(int lv)
    {
        ListView<ZhuanShengAddPointVO> dirList = ConfigVO<ZhuanShengAddPointVO>.Instance.GetDataList();
        int MinLevel = 0;
        int MaxLevel = 0;

        for (int i = 0; i < dirList.Count; i++)
        {
            MinLevel = dirList[i].ID;
            MaxLevel = dirList[i].MaxLevel;

            if (lv >= MinLevel && lv <= MaxLevel)
            {
                return dirList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Fills the strength row. The current value comes from property group 3, index 23, and the cap
    /// from the level row's Strength; the bar is current/cap, so 12 of 20 gives 0.6, and the text
    /// tag changes at the cap. The button state is Use below the cap with items owned, Get below
    /// the cap with none, and Disable at or above the cap.
    /// </summary>
    private void LiLiang()
    {
        int Strength = this.ZhuanShengAddPointVO.Strength;
        _LiLangItem._Name.text = TMLocalization.Get("STR_LILIANGGUOSHI6664");

        double StrengthLimitTimeToCQPlayer = Global.GetCurrentRolePropOutGuoShi(3, 23);

        float value = (float)(StrengthLimitTimeToCQPlayer / Strength);
        _LiLangItem.CurVal = StrengthLimitTimeToCQPlayer;
        _LiLangItem.MaxVal = Strength;
        _LiLangItem._ProgressBar.value = value;
        string percent = (StrengthLimitTimeToCQPlayer >= Strength) ? "f9494f" : "ffffff";
        _LiLangItem._BarJinDu.text = Global.GetColorStringForNGUIText(new object[] { percent, string.Format("{0}/{1}",StrengthLimitTimeToCQPlayer, Strength)});
        //GuoShi表id
        _LiLangItem._ID = (int)eCharacterInfo.ProductionMuscle;

        int count = GoodsManager.GetTotalGoodsCountByID(_LiLangItem._ID);
        if ((StrengthLimitTimeToCQPlayer < Strength))
        {
            if (count > 0)
            {
                _LiLangItem.GuoShiBtnStatePro = GuoShiBtnState.Use;
            }
            else
            {
                _LiLangItem.GuoShiBtnStatePro = GuoShiBtnState.Get;
            }

        }
        else
        {
            _LiLangItem.GuoShiBtnStatePro = GuoShiBtnState.Disable;
        }
    }

    /// <summary>
    /// Same rules as LiLiang for the dexterity row, reading index 25 and the Dexterity cap.
    /// </summary>
    private void MinJie()
    {
        int Dexterity = this.ZhuanShengAddPointVO.Dexterity;
        _MinJieItem._Name.text = TMLocalization.Get("STR_MINJIEGUOSHI6665");

        double DexterityLimitTimeToCQPlayer = Global.GetCurrentRolePropOutGuoShi(3, 25);

        float value = (float)(DexterityLimitTimeToCQPlayer / Dexterity);
        _MinJieItem.CurVal = DexterityLimitTimeToCQPlayer;
        _MinJieItem.MaxVal = Dexterity;
        _MinJieItem._ProgressBar.value = value;
        string percent = (DexterityLimitTimeToCQPlayer >= Dexterity) ? "f9494f" : "ffffff";
        _MinJieItem._BarJinDu.text = Global.GetColorStringForNGUIText(new object[] { percent, string.Format("{0}/{1}", DexterityLimitTimeToCQPlayer, Dexterity)});
        //GuoShi表id
        _MinJieItem._ID = (int)eCharacterInfo.ProductionMinJie;

        int count = GoodsManager.GetTotalGoodsCountByID(_MinJieItem._ID);
        if ((DexterityLimitTimeToCQPlayer < Dexterity))
        {
            if (count > 0)
            {
                _MinJieItem.GuoShiBtnStatePro = GuoShiBtnState.Use;
            }
            else
            {
                _MinJieItem.GuoShiBtnStatePro = GuoShiBtnState.Get;
            }
        }
        else
        {
            _MinJieItem.GuoShiBtnStatePro = GuoShiBtnState.Disable;
        }
    }

    /// <summary>
    /// Same rules as LiLiang for the intelligence row, reading index 24 and the Intelligence cap.
    /// </summary>
    private void ZhiLi()
    {
        int Intelligence = this.ZhuanShengAddPointVO.Intelligence;
        _ZhiLiItem._Name.text = TMLocalization.Get("STR_ZHILIGUOSHI6666");

        double IntelligencLimitTimeToCQPlayer = Global.GetCurrentRolePropOutGuoShi(3, 24);

        float value = (float)(IntelligencLimitTimeToCQPlayer / Intelligence);
        _ZhiLiItem.CurVal = IntelligencLimitTimeToCQPlayer;
        _ZhiLiItem.MaxVal = Intelligence;
        _ZhiLiItem._ProgressBar.value = value;
        string percent = IntelligencLimitTimeToCQPlayer >= Intelligence ? "f9494f" : "ffffff";
        _ZhiLiItem._BarJinDu.text = Global.GetColorStringForNGUIText(new object[] { percent, string.Format("{0}/{1}", IntelligencLimitTimeToCQPlayer, Intelligence) });
        //GuoShi表id
        _ZhiLiItem._ID = (int)eCharacterInfo.ProductionZhiLi;

        int count = GoodsManager.GetTotalGoodsCountByID(_ZhiLiItem._ID);
        if (IntelligencLimitTimeToCQPlayer < Intelligence)
        {
            if (count > 0)
            {
                _ZhiLiItem.GuoShiBtnStatePro = GuoShiBtnState.Use;
            }
            else
            {
                _ZhiLiItem.GuoShiBtnStatePro = GuoShiBtnState.Get;
            }
        }
        else
        {
            _ZhiLiItem.GuoShiBtnStatePro = GuoShiBtnState.Disable;
        }
    }

    /// <summary>
    /// Same rules as LiLiang for the constitution row, reading index 26 and the Constitution cap.
    /// </summary>
    private void ShengMing()
    {
        int Constitution = this.ZhuanShengAddPointVO.Constitution;
        _ShengMingItem._Name.text = TMLocalization.Get("STR_TILIGUOSHI6667");

        double ConstitutionLimitTimeToCQPlayer = Global.GetCurrentRolePropOutGuoShi(3, 26);

        float value = (float)(ConstitutionLimitTimeToCQPlayer / Constitution);
        _ShengMingItem.CurVal = ConstitutionLimitTimeToCQPlayer;
        _ShengMingItem.MaxVal = Constitution;
        _ShengMingItem._ProgressBar.value = value;
        string percent = ConstitutionLimitTimeToCQPlayer >= Constitution ? "f9494f" : "ffffff";
        _ShengMingItem._BarJinDu.text = Global.GetColorStringForNGUIText(new object[] { percent, string.Format("{0}/{1}", ConstitutionLimitTimeToCQPlayer, Constitution)});
        //GuoShi表id
        _ShengMingItem._ID = (int)eCharacterInfo.ProductionShengMing;

        int count = GoodsManager.GetTotalGoodsCountByID(_ShengMingItem._ID);
        if (ConstitutionLimitTimeToCQPlayer < Constitution)
        {
            if (count > 0)
            {
                _ShengMingItem.GuoShiBtnStatePro = GuoShiBtnState.Use;
            }
            else
            {
                _ShengMingItem.GuoShiBtnStatePro = GuoShiBtnState.Get;
            }

        }
        else
        {
            _ShengMingItem.GuoShiBtnStatePro = GuoShiBtnState.Disable;
        }
    }

    private void setTiShengJianTou(int type)
    {
        switch (type)
        {
            case 1:
                SetWuLiGongJi();
                SetMingZhong();
                break;
            case 2:
                SetWuLiFangYu();
                SetMoFaFangYu();
                SetShanBi();
                break;
            case 3:
                SetShengMingShangXian();
                break;
        }
    }

    private void SetWuLiGongJi()
    {
    }

    private void SetWuLiFangYu()
    {
    }

    private void SetMoFaFangYu()
    {

    }

    private void SetShengMingShangXian()
    {

    }

    private void SetMingZhong()
    {

    }

    private void SetShanBi()
    {

    }

    /// <summary>
    /// Acts on the row's button state. Use sends one item through SpriteUseGoods, or a batch
    /// through SpriteUseMultiGoods, after checking stock and, when check is true, a full bar. Get
    /// opens the guide, and Disable shows the cap hint.
    /// </summary>
    private void ClickMiJi(MiJiItem mjt, int useNum = 1, bool check = true)
    {
        if (mjt.GuoShiBtnStatePro == GuoShiBtnState.Use)
        {
            if (GoodsManager.GetTotalGoodsCountByID(mjt._ID) > 0)
            {
                if (check && mjt._ProgressBar.value == 1.0f)
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIDADAOSHANGXIANQING6668"));
                    return;
                }
                if (useNum == 1)
                {
                    GameInstance.Game.SpriteUseGoods(GoodsManager.GetGoodsID(mjt._ID), mjt._ID, 1);
                }
                else
                {
                    GameInstance.Game.SpriteUseMultiGoods(mjt._ID, useNum);
                }
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_GUOSHIBUZUCAOZUO6669"));
                return;
            }
        }
        else if (mjt.GuoShiBtnStatePro == GuoShiBtnState.Get)
        {
            ClickGetMiJi(mjt);
        }
        else if (mjt.GuoShiBtnStatePro == GuoShiBtnState.Disable)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUOSHISHIYONGYIDA6670"));
        }
    }

    /// <summary>
    /// Opens the guide window for the row's item id; a null row does nothing.
    /// </summary>
    private void ClickGetMiJi(MiJiItem mjt)
    {
        if (mjt != null)
        {
            Super.ShowGuideWindow(mjt._ID);
        }
    }

    private void OpenGuoShiHeChengUI()
    {
        CloseByPublicUI(OnPublicUIClose, false, E_UIWindows_Type.NONE);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HeCheng_GuoShi, true, true);
    }

    private void OnPublicUIClose()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HeCheng_GuoShi, true, true);
    }

    /// <summary>
    /// Rebuilds the GuoShi tab's stat rows from basicProsDirForGuoShi into m_UpGuoShi.
    /// basicDirGuoShi is cleared first because Add throws on repeated ids.
    /// </summary>
    private void ShowBasicPropertyForGuoShi()   //点击左侧基本信息按钮执行的方法，生成底部属性
    {
        LoadStaticInfo();
        m_UpGuoShi.ClearListBox();
        if (basicDirGuoShi != null)
        {
            basicDirGuoShi.Clear();
        }

        if ((basicProsDirForGuoShi != null) && (basicProsDirForGuoShi.Count > 0))
        {
            Dictionary<int, string>.Enumerator iter = basicProsDirForGuoShi.GetEnumerator();
            int index = 0;
            while (iter.MoveNext())
            {
                ExtProp key = (ExtProp)(iter.Current.Key);
                string value = iter.Current.Value;
                switch ((int)key)
                {
                    case 120:
                        ShowBasicPropertyItemForGuoShi((int)key, TMLocalization.Get("STR_JIADIAN_LILIANG"), value, false);
                        break;
                    case 121:
                        ShowBasicPropertyItemForGuoShi((int)key, TMLocalization.Get("STR_JIADIAN_ZHILI"), value, false);
                        break;
                    case 122:
                        ShowBasicPropertyItemForGuoShi((int)key, TMLocalization.Get("STR_JIADIAN_MINJIE"), value, false);
                        break;
                    case 123:
                        ShowBasicPropertyItemForGuoShi((int)key, TMLocalization.Get("STR_JIADIAN_TILI"), value, false);
                        break;
                    default:
                        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(key.ToString());
                        if (vo != null)
                        {
                            ShowBasicPropertyItemForGuoShi((int)key, vo.Name, value, ((index % 2 != 0) ? false : true));
                        }
                        break;
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Like ShowBasicPropertyItem, but every row goes into m_UpGuoShi and keeps its icon visible,
    /// and no press handler is attached.
    /// </summary>
    private void ShowBasicPropertyItemForGuoShi(int id, string name, string value, bool showBg = false)
    {
        GameObject obj = NGUITools.AddChild(m_UpGuoShi.gameObject, m_basicPropertyItem);
        obj.SetActive(true);
        obj.name = id.ToString();

        UILabel key = GetLabel("ShuXingStatic", obj);
        UILabel val = GetLabel("ShuXingValue", obj);
        UISprite ico = GetSprite("ShuxingIcon", obj);
        UISprite bg = GetSprite("bg", obj);
        if ((val != null) && (key != null) && (bg != null))
        {
            key.text = name;
            val.text = value;
            ico.spriteName = GetSpriteName(id) + "";
            ico.MakePixelPerfect();
            bg.gameObject.SetActive(showBg);
        }
        basicDirGuoShi.Add(id, obj);
    }

    /// <summary>
    /// Mirrors RefreshDynamicPropery for the rows kept in basicDirGuoShi.
    /// </summary>
    private void RefreshDynamicProperyGuoShi()        //刷新属性值，当面板展示属性值时，根据数据的变化不停更新属性数据
    {
        RoleTipVO vo = RoleTipVO.GetVoByZiDuan(ExtProp.MaxLifeV.ToString());
        GameObject obj = null;
        UILabel value = null;
        if ((vo != null) && (basicDirGuoShi.TryGetValue(vo.ID, out obj)))
        {
            value = GetLabel("ShuXingValue", obj);
            value.text = Global.Data.roleData.LifeV + "/" + Global.Data.roleData.MaxLifeV;
        }
        vo = RoleTipVO.GetVoByZiDuan(ExtProp.MaxMagicV.ToString());
        if ((vo != null) && (basicDirGuoShi.TryGetValue(vo.ID, out obj)))
        {
            value = GetLabel("ShuXingValue", obj);
            value.text = Global.Data.roleData.MagicV + "/" + Global.Data.roleData.MaxMagicV;
        }
    }
    #endregion

    public class AddPointData
    {
        public int ProMaxVal;
        public int ProCurrVal;

        public AddPointData()
        {
        }
    }
}
