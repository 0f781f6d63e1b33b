/*
 * Holds the main screen's controls and the refresh methods that other windows and server handlers
 * call. Open loads the layout. InitializeComponent finds every control by name and attaches the
 * handlers from the button part. OnUILoadFinish then brings the screen into line with the current
 * role: team chat, mount, job change, activity tips, skill bar and more. Most refresh methods
 * return quietly while their control is null, so they can be called before loading finishes.
 * SkillManager drives the skill bar: ResetSkillBar rebuilds its groups, RefreshSkillIcon maps
 * group i to icon i, and SetSkillCoolDown updates every icon showing a given skill.
 */
using System;
using AldaRix.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;

/// <summary>
/// 主界面: 控件, 打开加载, 以及其他界面和服务器指令调用的刷新
/// </summary>
public partial class MainUILogic : TMUIBase
{
    /// <summary>
    /// 地图名提示显示的秒数
    /// </summary>
    private const float MapNameTipSecs = 3f;

    private const string MainUIPath = "UI/GUI_MainUI/GUI_MainUI";

    // 排行按钮背景的宽度
    private const int CONTINUETIME = 300;

    // 小地图上最多显示的怪物和其他角色点
    private const int MaxMonsterOtherPoint = 30;

    // 神器技能ID的系统参数名
    private const string ShenQiSkill = "ShenQiSkill";

    #region 由其他地方设置的状态

    /// <summary>
    /// 运营H5活动: 1点图标打开, 3服务器要求打开某个活动(destH5YunYinActivityID)
    /// </summary>
    public static int H5YunYinAction = 0;
    public static long destH5YunYinActivityID = -1;
    /// <summary>
    /// Gates SetIsShowYunYingActivityH5Icon: the icon appears only when both the caller's flag and
    /// this server flag are true.
    /// </summary>
    public static bool serverH5IconIsShow = false;

    /// <summary>
    /// 装备外观(失效/觉醒)效果的显示计时, -1为不显示
    /// </summary>
    public static float curShowoutEquipTime = -1;
    public static float curShowAwakenEquipTime = -1;

    /// <summary>
    /// 满级提示是否被关掉了
    /// </summary>
    public static bool MaxLevelHandlerIsClose = false;

    /// <summary>
    /// 瞬回药剂的冷却: 开始时间和是否可以刷新
    /// </summary>
    public float StartRefreshShunHui = 0;
    public bool CanRefresh = true;

    #endregion

    #region 控件

    public GameObject m_LeftAnchor;
    public GameObject m_RightTopAnchor;
    public UISprite m_MaskImage;
    public GSkillIcon[] SkillIcons;
    /// <summary>
    /// Set in PressSkillIcon just before the skill is used.
    /// </summary>
    private GSkillIcon SkillIconPressed;

    public TMButton m_LeftTopBtnQiRi;
    public TMButton m_RTopBtnSecretStore;
    public TMButton m_RTopBtn_TiSheng;
    public TMButton m_RTopBtnJoin;
    public TMButton m_RTopBtn_QQTeQuan;
    public TMButton m_RTopBtn_WXTeQuan;
    public TMButton m_RightBot_TWGongGaoBtn;
    public UILabel m_RTopTxtMapName;

    private GameObject m_LeftGongjiModelPart;
    private GameObject m_LeftAttackModelHePing;
    private GameObject m_LeftAttackModelZuDui;
    private GameObject m_LeftAttackModelZhanMeng;
    private GameObject m_LeftAttackModelQuanTi;
    private GameObject m_LeftAttackModelShanE;
    private GameObject m_LeftAttackModelChouRen;
    private GameObject m_TightBotBtnGuajiIcon;
    private TMButton m_RankingBtn;
    private UILabel m_RankTimeLb;
    private GameObject m_KillCountObj;
    private UILabel m_KillCountLb;
    private GameObject m_RTopRadarPart;
    private ShowNetImage m_RTopMapNetImage;
    private GameObject m_RTopMapPointRoot;
    private TMButton m_RTopBtnOpenMap;
    private TMButton m_RTopBtnShowOther;
    private TMButton m_RTopBtn_Change;
    private TMButton m_RTopBtn_HuoDong;
    private GameObject m_RTopChangeLine;
    private GameObject m_RTopChangeLineBtn;
    private UIGrid m_ChangeLineGrid;
    private GameObject m_ChangeLineItem;
    private ShowNetImage m_RTopBtnSecretStoreBg;
    private ShowNetImage m_RTopBtnSecretStoreIcon;
    private UILabel m_RTopBtnSecretStoreLabelContext;
    private UISprite m_RTopBtnSecretStoreTiShi;
    private GameObject m_BtnGroupSheQu;
    private UISprite m_GroupSheQuBG;
    private GameObject m_BtnGroupTeQuan;
    private TMButton m_BotBtnChaoR;
    private TMButton m_BtnShunHuoYaoJi;
    private UILabel m_ShunHuiYaoJiCountLb;
    private GameObject m_XinChunHongDian;
    private GameObject m_HongDianTakePhoto;
    private GameObject m_LaBaTalk;
    private GameObject m_LabaTalkContent;
    private LaBaPanelControl laBaPanelControl;
    private GameObject m_RBotBtnsPart;
    private GameObject m_RBotSchemeBtnsPart;
    private TMButton m_RightBot_BtnScheme1;
    private TMButton m_RightBot_BtnScheme2;
    private TMButton m_RightBot_BtnScheme3;
    private TMButton m_RightBot_BtnScheme4;
    private GameObject m_RBotYaoPart;
    private GameObject m_YaoQingTipTmp;
    private GameObject m_RShenGeJueXingpart;
    private GSkillIcon m_ShenQiSkill;
    private UISprite m_SkillIndex;
    private TMButton m_DuiWuChatBtn;
    private UILabel m_ChatNumLb;
    private GameObject m_YuYinChatTiShi;
    private TMButton m_AngelGuWuBtn;
    private TMButton m_ShouChongBtn;
    private TMButton m_XinFuKuangHuanBtn;
    private TMButton m_YunYingActivityH5Btn;
    private TMButton m_GFMBtn;
    private TMButton m_AutoHanderBtn;
    private TMButton m_ZhuanZhiBtn;
    private TMButton m_LunchFromCenterBtn;
    private TMButton m_DailyChargeBtn;
    private TMButton m_RedBagBtn;
    private TMButton m_MountBtn;
    private UITexture m_RolePhoto;
    private UILabel m_AreaMapTipLb;
    private DBBufferBox m_DaBufferBox;
    private UITable mPreActivityTable;

    #endregion

    #region 界面状态

    private Dictionary<int, Dictionary<int, YaoQingLogic>> yaoQingTipDir = null;
    private int curYaoQingDepth = 0;

    private float targetAngleZ = 0;
    private float lastAngleZ = 0;
    private float currAngleZ = 0;
    private int inPageNum = 1;
    private bool m_isInDragging = false;
    private bool m_isPressNormalAttack = false;
    private Coroutine longPressRoutine = null;
    private WaitForSeconds longPressInterval = new WaitForSeconds(0.2f);
    private int ShenQiSkillID = -1;

    private List<int> schemeIds = new List<int>();
    private static string MuTiShiGoodsIDs = null;
    private float m_RankTimeDelta = 0;
    /// <summary>
    /// Reset to 0 each time SetContinueKillCount runs.
    /// </summary>
    private float m_continueKillDetla = 0;
    private JoinItemType m_CurJoinType;
    private bool CloseGongNeng = false;
    private bool showNormal = false;
    private int showDouble = -1;
    private List<int> newYearTabList = new List<int>();

    /// <summary>
    /// Keyed by (int)curTeamType, so only one tip exists per team type; ShowPreActivity ignores a
    /// second one.
    /// </summary>
    private Dictionary<int, PreActivity> mPreActivityDict = new Dictionary<int, PreActivity>();
    /// <summary>
    /// Uses the same key as mPreActivityDict and is cleared together with it in
    /// DestoryActivityTips.
    /// </summary>
    private Dictionary<int, float> activityEndTime = new Dictionary<int, float>();
    private float mPreActivityDalta = 0;

    private ParallelInfo _lineData = null;
    private List<GameObject> _mapLineObjList = new List<GameObject>();
    private int currMapLine = 0;

    private float _ScalingX = 1f;
    private float _scalingY = 1f;
    private Dictionary<int, GRadarMapPoint> spritePointList = new Dictionary<int, GRadarMapPoint>();
    private List<GRadarMapPoint> mTeleportPoints = new List<GRadarMapPoint>();
    private int mMonsterOthersSpriteCount = 0;

    private bool needShowQQTeQuan = false;
    private bool needShowWXTeQuan = false;
    private int secretStoreShowLimit = 0;
    private int secretStoreHideLimit = 0;

    private UIEventListener.VoidDelegate dxj;
    private ShenGeJueXingMainUIPart m_shenGeJueXingMainUIPart = null;
    /// <summary>
    /// Last enabled state per function id, kept even when the layout has no matching Fun&lt;id&gt;
    /// object.
    /// </summary>
    private Dictionary<int, bool> m_IDIPControl = new Dictionary<int, bool>();

    #endregion

    /// <summary>
    /// 正在准备开始的活动(在主界面上显示的活动提示)
    /// </summary>
    public class PreActivity
    {
        public ActivityTeamType curTeamType;
        public ActivityAllVO curActivityVo;
        // 开放时段(一天里的开始, 结束秒数)
        public List<KeyValuePair<int, int>> beginTimeList;
        public TMUIModulePanel activityTip;

        /// <summary>
        /// 现在是否在某个开放时段里
        /// </summary>
        public bool CanShow()
        {
            // Without time ranges the tip is never shown.
            if (null == beginTimeList || beginTimeList.Count <= 0)
            {
                return false;
            }
            DateTime now = Global.GetCorrectDateTime();
            // Seconds since midnight of the corrected time, so 20:30:15 gives 20*3600 + 30*60 + 15
            // = 73815.
            int secOfDay = now.Hour * 3600 + now.Minute * 60 + now.Second;
            for (int i = 0; i < beginTimeList.Count; i++)
            {
                // Both ends are inclusive: a range (72000, 73800) shows at 72000 and at 73800, but
                // not at 73801.
                if (secOfDay >= beginTimeList[i].Key && secOfDay <= beginTimeList[i].Value)
                {
                    return true;
                }
            }
            return false;
        }
    }

    #region 打开 加载

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUI;
    }

    public override void Open()
    {
        // Unlike the smaller windows, Open neither closes an open instance first nor calls
        // OpenForm.
        base.m_bIsFullScreenUI = false;
        base.Open();
        LoadUIByPath(MainUIPath);
    }

    /// <summary>
    /// 找到界面上的控件(名字就是字段名去掉m_), 挂上玩家按的按钮 (MainUILogic.Btns)
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            return;
        }
        m_LeftAnchor = GetGameObject("LeftAnchor");
        m_RightTopAnchor = GetGameObject("RightTopAnchor");
        m_MaskImage = GetSprite("MaskImage");
        m_LeftTopBtnQiRi = GetTMButton("LeftTopBtnQiRi");
        m_RTopBtnSecretStore = GetTMButton("RTopBtnSecretStore");
        m_RTopBtn_TiSheng = GetTMButton("RTopBtn_TiSheng");
        m_RTopBtnJoin = GetTMButton("RTopBtnJoin");
        m_RTopBtn_QQTeQuan = GetTMButton("RTopBtn_QQTeQuan");
        m_RTopBtn_WXTeQuan = GetTMButton("RTopBtn_WXTeQuan");
        m_RightBot_TWGongGaoBtn = GetTMButton("RightBot_TWGongGaoBtn");
        m_RTopTxtMapName = GetLabel("RTopTxtMapName");

        m_LeftGongjiModelPart = GetGameObject("LeftGongjiModelPart");
        m_LeftAttackModelHePing = GetGameObject("LeftAttackModelHePing");
        m_LeftAttackModelZuDui = GetGameObject("LeftAttackModelZuDui");
        m_LeftAttackModelZhanMeng = GetGameObject("LeftAttackModelZhanMeng");
        m_LeftAttackModelQuanTi = GetGameObject("LeftAttackModelQuanTi");
        m_LeftAttackModelShanE = GetGameObject("LeftAttackModelShanE");
        m_LeftAttackModelChouRen = GetGameObject("LeftAttackModelChouRen");
        m_TightBotBtnGuajiIcon = GetGameObject("TightBotBtnGuajiIcon");
        m_RankingBtn = GetTMButton("RankingBtn");
        m_RankTimeLb = GetLabel("RankTimeLb");
        m_KillCountObj = GetGameObject("KillCountObj");
        m_KillCountLb = m_KillCountObj.GetComponentInChildren<UILabel>();
        m_RTopRadarPart = GetGameObject("RTopRadarPart");
        m_RTopMapNetImage = GetNetImage("RTopMapNetImage");
        m_RTopMapPointRoot = GetGameObject("RTopMapPointRoot");
        m_RTopBtnOpenMap = GetTMButton("RTopBtnOpenMap");
        m_RTopBtnShowOther = GetTMButton("RTopBtnShowOther");
        m_RTopBtn_Change = GetTMButton("RTopBtn_Change");
        m_RTopBtn_HuoDong = GetTMButton("RTopBtn_HuoDong");
        m_RTopChangeLine = GetGameObject("RTopChangeLine");
        m_RTopChangeLineBtn = GetGameObject("RTopChangeLineBtn");
        m_ChangeLineGrid = GetGrid("ChangeLineGrid");
        m_ChangeLineItem = GetGameObject("ChangeLineItem");
        m_RTopBtnSecretStoreBg = GetNetImage("RTopBtnSecretStoreBg");
        m_RTopBtnSecretStoreIcon = GetNetImage("RTopBtnSecretStoreIcon");
        m_RTopBtnSecretStoreLabelContext = GetLabel("RTopBtnSecretStoreLabelContext");
        m_RTopBtnSecretStoreTiShi = GetSprite("RTopBtnSecretStoreTiShi");
        m_BtnGroupSheQu = GetGameObject("BtnGroupSheQu");
        m_GroupSheQuBG = GetSprite("GroupSheQuBG");
        m_BtnGroupTeQuan = GetGameObject("BtnGroupTeQuan");
        m_BotBtnChaoR = GetTMButton("BotBtnChaoR");
        m_BtnShunHuoYaoJi = GetTMButton("BtnShunHuoYaoJi");
        m_ShunHuiYaoJiCountLb = GetLabel("ShunHuiYaoJiCountLb");
        m_XinChunHongDian = GetGameObject("XinChunHongDian");
        m_HongDianTakePhoto = GetGameObject("HongDianTakePhoto");
        m_LaBaTalk = GetGameObject("LaBaTalk");
        m_LabaTalkContent = GetGameObject("LabaTalkContent");
        laBaPanelControl = m_LaBaTalk.GetComponent<LaBaPanelControl>();
        m_RBotBtnsPart = GetGameObject("RBotBtnsPart");
        m_RBotSchemeBtnsPart = GetGameObject("RBotSchemeBtnsPart");
        m_RightBot_BtnScheme1 = GetTMButton("RightBot_BtnScheme1");
        m_RightBot_BtnScheme2 = GetTMButton("RightBot_BtnScheme2");
        m_RightBot_BtnScheme3 = GetTMButton("RightBot_BtnScheme3");
        m_RightBot_BtnScheme4 = GetTMButton("RightBot_BtnScheme4");
        m_RBotYaoPart = GetGameObject("RBotYaoPart");
        m_YaoQingTipTmp = GetGameObject("YaoQingTipTmp");
        m_RShenGeJueXingpart = GetGameObject("RShenGeJueXingpart");
        m_ShenQiSkill = GetGameObject("ShenQiSkill").GetComponent<GSkillIcon>();
        m_SkillIndex = GetSprite("SkillIndex");
        m_DuiWuChatBtn = GetTMButton("DuiWuChatBtn");
        m_ChatNumLb = GetLabel("ChatNumLb");
        m_YuYinChatTiShi = GetGameObject("YuYinChatTiShi");
        m_AngelGuWuBtn = GetTMButton("AngelGuWuBtn");
        m_ShouChongBtn = GetTMButton("ShouChongBtn");
        m_XinFuKuangHuanBtn = GetTMButton("XinFuKuangHuanBtn");
        m_YunYingActivityH5Btn = GetTMButton("YunYingActivityH5Btn");
        m_GFMBtn = GetTMButton("GFMBtn");
        m_AutoHanderBtn = GetTMButton("AutoHanderBtn");
        m_ZhuanZhiBtn = GetTMButton("ZhuanZhiBtn");
        m_LunchFromCenterBtn = GetTMButton("LunchFromCenterBtn");
        m_DailyChargeBtn = GetTMButton("DailyChargeBtn");
        m_RedBagBtn = GetTMButton("RedBagBtn");
        m_MountBtn = GetTMButton("MountBtn");
        m_RolePhoto = GetUITexture("RolePhoto");
        m_AreaMapTipLb = GetLabel("AreaMapTipLb");
        m_DaBufferBox = GetGameObject("DaBufferBox").GetComponent<DBBufferBox>();
        mPreActivityTable = GetGameObject("PreActivityTable").GetComponent<UITable>();

        GameObject skillRoot = GetGameObject("SkillIcons");
        SkillIcons = skillRoot.GetComponentsInChildren<GSkillIcon>(true);
        for (int i = 0; i < SkillIcons.Length; i++)
        {
            GSkillIcon icon = SkillIcons[i];
            UIEventListener.Get(icon.gameObject).onClick = go => PressSkillIcon(icon);
        }

        m_RankingBtn.MouseLeftButtonUp = OnRankBtnClick;
        GetTMButton("RightBot_BtnSwitch").MouseLeftButtonUp = OnRightBot_BtnSwitchClick;
        m_RightBot_BtnScheme1.MouseLeftButtonUp = OnRightBot_BtnScheme1Click;
        m_RightBot_BtnScheme2.MouseLeftButtonUp = OnRightBot_BtnScheme2Click;
        m_RightBot_BtnScheme3.MouseLeftButtonUp = OnRightBot_BtnScheme3Click;
        m_RightBot_BtnScheme4.MouseLeftButtonUp = OnRightBot_BtnScheme4Click;
        GetTMButton("WXMiniWeb", m_BtnGroupSheQu).MouseLeftButtonUp = OnClickWXMiniWeb;

        GetTMButton("RightBot_BtnMenu", m_RBotBtnsPart).MouseLeftButtonUp = OnRightBot_BtnMenuClick;
        GetTMButton("RightBot_BtnBeiBao", m_RBotBtnsPart).MouseLeftButtonUp = OnRightBot_BtnBeiBaoClick;
        GetTMButton("RightBot_BtnShangCheng", m_RBotBtnsPart).MouseLeftButtonUp = OnRightBot_BtnShangChengClick;
        GetTMButton("RightBot_BtnZhiGou", m_RBotBtnsPart).MouseLeftButtonUp = OnRightBot_BtnZhiGouClick;
        GetTMButton("RightBot_BtnFuLi", m_RBotBtnsPart).MouseLeftButtonUp = OnRightBot_BtnFuLiClick;

        m_RTopBtn_HuoDong.MouseLeftButtonUp = OnRTopBtn_HuoDongClick;
        m_RTopBtnOpenMap.MouseLeftButtonUp = OnRTopBtnOpenMapClick;
        UIEventListener.Get(m_RTopMapNetImage.gameObject).onClick = OnRTopMapClick;
        m_RTopBtn_Change.MouseLeftButtonUp = OnRTopBtn_ChangeClick;
        m_RTopBtnShowOther.MouseLeftButtonUp = OnRTopBtnShowOtherClick;
        UIEventListener.Get(m_RTopChangeLineBtn).onClick = ClickChangeLine;
        UIEventListener.Get(m_RTopChangeLine).onClick = ClickCloseChooseMapLine;
        m_RTopBtn_TiSheng.MouseLeftButtonUp = OnRTopBtn_TiShengClick;
        m_RTopBtnJoin.MouseLeftButtonUp = OnRTopBtnJoinClick;
        m_RTopBtn_QQTeQuan.MouseLeftButtonUp = OnTeQuanClick;
        m_RTopBtn_WXTeQuan.MouseLeftButtonUp = OnTeQuanClick;
        m_LunchFromCenterBtn.MouseLeftButtonUp = OnTeQuanClick;
        m_RightBot_TWGongGaoBtn.MouseLeftButtonUp = OnRightBot_TWGongGaoBtnClick;

        m_LeftTopBtnQiRi.MouseLeftButtonUp = OnXinFuKuangHuanBtnClick;
        m_XinFuKuangHuanBtn.MouseLeftButtonUp = OnXinFuKuangHuanBtnClick;
        GetTMButton("BotBtnXinChun").MouseLeftButtonUp = BotBtnXinChun_Click;
        m_ShouChongBtn.MouseLeftButtonUp = OnShouChongBtnClick;
        m_DailyChargeBtn.MouseLeftButtonUp = OnDailyChargeBtnClick;
        m_RedBagBtn.MouseLeftButtonUp = OnRedBagBtnClick;
        m_MountBtn.MouseLeftButtonUp = OnMountBtnClick;
        m_ZhuanZhiBtn.MouseLeftButtonUp = OnZhuanZhiBtnClick;

        UIEventListener.Get(m_RolePhoto.gameObject).onClick = OnRolePhotoClick;
        UIEventListener.Get(m_TightBotBtnGuajiIcon).onClick = OnTightBotBtnGuajiIconClick;
        UIEventListener.Get(m_LeftAttackModelHePing).onClick = (go) => OnLeftAttackModelClick(GPKModes.Peace);
        UIEventListener.Get(m_LeftAttackModelZuDui).onClick = (go) => OnLeftAttackModelClick(GPKModes.Team);
        UIEventListener.Get(m_LeftAttackModelZhanMeng).onClick = (go) => OnLeftAttackModelClick(GPKModes.Faction);
        UIEventListener.Get(m_LeftAttackModelQuanTi).onClick = (go) => OnLeftAttackModelClick(GPKModes.All);
        UIEventListener.Get(m_LeftAttackModelShanE).onClick = (go) => OnLeftAttackModelClick(GPKModes.GoodEvil);
        UIEventListener.Get(m_LeftAttackModelChouRen).onClick = (go) => OnLeftAttackModelClick(GPKModes.Enemy);
        UIEventListener.Get(GetGameObject("ChatBox")).onClick = OnChatBoxClick;
        m_DuiWuChatBtn.MouseLeftButtonUp = OnDuiWuChatBtnClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // A failed load skips every refresh below, so the screen is not brought up to date.
        if (!bSuccess)
        {
            return;
        }
        // A new part object is made on each successful load, before InitRShenGeJueXingpart runs.
        m_shenGeJueXingMainUIPart = new ShenGeJueXingMainUIPart();
        InitRShenGeJueXingpart();
        RefreshHideIcon();
        SetDuiWuChatBtn();
        SetRolePhotoUrl();
        UpdateMainMountState();
        SetZhuanZhi();
        CheckRealTimeState();
        InitPreActivity();
        RefreshSchemeBtnsPart();
        InitChangeMapBtn();
        // Runs last; it rebuilds the skill data from SkillManager and then places the icons.
        ResetSkillBar();
    }

    #endregion

    #region 给其他地方调用的刷新

    /// <summary>
    /// 组队聊天按钮: 在队伍里才显示
    /// </summary>
    public void SetDuiWuChatBtn()
    {
        if (null == m_DuiWuChatBtn)
        {
            return;
        }
        // A copy-scene team, or a TeamID above 0, counts as being in a team. Without roleData,
        // only the copy team counts.
        bool inTeam = (null != Global.Data.CurrentCopyTeamData) || (null != Global.Data.roleData && Global.Data.roleData.TeamID > 0);
        m_DuiWuChatBtn.gameObject.SetActive(inTeam);
    }

    /// <summary>
    /// 运营(IDIP)开关了某个功能: 按现在的禁用表刷新
    /// </summary>
    public void SetIDIPControl(int fun)
    {
        // The enabled state is the inverse of the forbid check for that function.
        SetIDIPControl(fun, !Global.IsForbidFun(fun, false));
    }

    /// <summary>
    /// 某个功能的入口是否可用
    /// </summary>
    public void SetIDIPControl(int fun, bool enabled)
    {
        // The state is stored first, so it is kept even when the panel or the child is missing.
        // Fun 12 looks for a direct child named Fun12.
        m_IDIPControl[fun] = enabled;
        if (null != m_aTMPanel)
        {
            Transform funBtn = m_aTMPanel.transform.Find("Fun" + fun);
            if (null != funBtn)
            {
                funBtn.gameObject.SetActive(enabled);
            }
        }
    }

    /// <summary>
    /// 连杀数
    /// </summary>
    public void SetContinueKillCount(int count)
    {
        if (null == m_KillCountObj)
        {
            return;
        }
        // A count of 0 hides the counter but still writes "0" to the label.
        SetContinueKillCountActive(count > 0);
        if (null != m_KillCountLb)
        {
            m_KillCountLb.text = count.ToString();
        }
        m_continueKillDetla = 0.0f;
    }

    /// <summary>
    /// 坐骑按钮: 有坐骑时显示
    /// </summary>
    public void UpdateMainMountState()
    {
        if (null != m_MountBtn)
        {
            m_MountBtn.gameObject.SetActive(null != Global.Data.roleData && null != Global.Data.roleData.mountsDataV2);
        }
    }

    /// <summary>
    /// 显示或隐藏整个主界面
    /// </summary>
    public void SetVisibleState(bool visible)
    {
        bSetVisible = visible;
    }

    /// <summary>
    /// 运营H5活动的图标
    /// </summary>
    public void SetIsShowYunYingActivityH5Icon(bool show)
    {
        if (null != m_YunYingActivityH5Btn)
        {
            m_YunYingActivityH5Btn.gameObject.SetActive(show && serverH5IconIsShow);
        }
    }

    /// <summary>
    /// 向服务器要运营H5图标的显示状态
    /// </summary>
    public static void requestH5IconIsShow()
    {
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_YUNYING_H5_ISSHOW, Global.Data.RoleID.ToString());
    }

    /// <summary>
    /// 刷新技能栏: resetData 时按 SkillManager 的技能组重新放置(第i个技能组在第i个图标), 否则只刷新连击后的当前技能和冷却
    /// </summary>
    public void RefreshSkillIcon(bool resetData)
    {
        if (null == SkillIcons)
        {
            return;
        }
        ListView<SkillIconData> datas = null;
        // A missing entry leaves datas null, which empties every icon when resetData is true.
        SkillManager.SkillIconDatas.TryGetValue(Global.Data.RoleID, out datas);
        for (int i = 0; i < SkillIcons.Length; i++)
        {
            GSkillIcon icon = SkillIcons[i];
            if (null == icon)
            {
                continue;
            }
            if (resetData)
            {
                // Icons beyond the group count get null data: with 3 groups and 5 icons, icons 3
                // and 4 are emptied.
                icon.Data = (null != datas && i < datas.Count) ? datas[i] : null;
            }
            // An empty icon gets TagCode -1, an empty icon URL and no cooldown.
            int skillID = null != icon.Data ? icon.Data.CurSkillID : -1;
            icon.TagCode = skillID;
            icon.BodyURL = skillID > 0 ? PathUtils.GetSkillIconString(ConfigVO<MagicInfoVO>.Instance.GetData(skillID)) : string.Empty;
            // The remaining ticks come from SkillManager; a value of 0 or less stops any cooldown
            // running on the icon.
            long coolDownTicks = skillID > 0 ? SkillManager.GetSkillCoolDownTicks(skillID) : 0;
            if (coolDownTicks > 0)
            {
                icon.MyStart(coolDownTicks, false);
            }
            else
            {
                icon.StopCoolDown();
            }
        }
    }

    /// <summary>
    /// 新学了技能: 重建技能组并重新放置技能栏
    /// </summary>
    public void AddLearnedSkill(int skillID)
    {
        ResetSkillBar();
    }

    /// <summary>
    /// 技能栏按当前职业的技能重新放置
    /// </summary>
    public void ResetSkillBar()
    {
        // The order matters: the groups are rebuilt before the icons are reassigned from them.
        SkillManager.ResetSkillData();
        RefreshSkillIcon(true);
    }

    /// <summary>
    /// 技能进入冷却(toDrawTicks 为0时结束冷却)
    /// </summary>
    public void SetSkillCoolDown(int skillID, long toDrawTicks)
    {
        if (null == SkillIcons)
        {
            return;
        }
        for (int i = 0; i < SkillIcons.Length; i++)
        {
            GSkillIcon icon = SkillIcons[i];
            // An icon matches on its group's first skill or on the skill it shows now, so more
            // than one icon can be updated.
            if (null == icon || null == icon.Data || (icon.Data.FirstSkillID != skillID && icon.TagCode != skillID))
            {
                continue;
            }
            if (toDrawTicks > 0)
            {
                icon.MyStart(toDrawTicks, false);
            }
            else
            {
                icon.StopCoolDown();
            }
        }
    }

    /// <summary>
    /// 取消自动释放技能
    /// </summary>
    public void CancelAutoUseSkill()
    {
        m_isPressNormalAttack = false;
        if (null != longPressRoutine)
        {
            aTmUIPanel.StopCoroutine(longPressRoutine);
            // Cleared after stopping, so a second call only resets the press flag.
            longPressRoutine = null;
        }
    }

    /// <summary>
    /// 实时语音(抢麦, 主播)的状态
    /// </summary>
    public void CheckRealTimeState()
    {
        if (null != m_GFMBtn)
        {
            // Shown only in the normal scene UI; SetGFMBtnState below shows it in any scene.
            m_GFMBtn.gameObject.SetActive(Global.GetMapSceneUIClass() == SceneUIClasses.Normal);
        }
    }

    /// <summary>
    /// 实时语音按钮的状态
    /// </summary>
    public void SetGFMBtnState(RealTimeRoomType roomType)
    {
        if (null != m_GFMBtn)
        {
            m_GFMBtn.gameObject.SetActive(true);
            // The room type's enum name is stored as the button's tag.
            m_GFMBtn.BtnTag = roomType.ToString();
        }
    }

    /// <summary>
    /// 天使神殿的鼓舞按钮
    /// </summary>
    public void SetAngelGuWuActive(bool active)
    {
        if (null != m_AngelGuWuBtn)
        {
            m_AngelGuWuBtn.gameObject.SetActive(active);
        }
    }

    public TMButton GetAngelGuWuBtn()
    {
        return m_AngelGuWuBtn;
    }

    /// <summary>
    /// 主界面上的增益框
    /// </summary>
    public DBBufferBox GetDaBufferBox()
    {
        return m_DaBufferBox;
    }

    /// <summary>
    /// 从游戏中心启动的特权图标: 服务器回复了腾讯特权(ShareManager.Tencent_Privilege)时显示
    /// </summary>
    public void UpdateLunchFromCenterState()
    {
        if (null != m_LunchFromCenterBtn)
        {
            m_LunchFromCenterBtn.gameObject.SetActive(ShareManager.Tencent_Privilege);
        }
    }

    /// <summary>
    /// 入口界面关闭时播放收起动画: 动画是引擎的事, 主界面的按钮保持原样
    /// </summary>
    public void ShowCloseTween()
    {
    }

    /// <summary>
    /// 自动拾取按钮
    /// </summary>
    public void ShowAutoHanderBtn(bool show)
    {
        if (null != m_AutoHanderBtn)
        {
            m_AutoHanderBtn.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 进入区域时的区域名提示, time秒后消失
    /// </summary>
    public void ShowAreaMapTip(string text, float time)
    {
        if (null == m_AreaMapTipLb)
        {
            return;
        }
        m_AreaMapTipLb.text = text;
        m_AreaMapTipLb.gameObject.SetActive(true);
        aTmUIPanel.StartCoroutine(HideAreaMapTip(time));
    }

    /// <summary>
    /// 进入地图时提示地图名: 小地图上的名字马上换, delay 秒后在区域提示里显示 MapNameTipSecs 秒;
    /// 副本地图(isFuBenMap)只换小地图上的名字
    /// </summary>
    public void ShowMapTip(float delay, bool isFuBenMap, int mapCode)
    {
        string name = SettingMapVOLogic.GetMapNameByCodeEx(mapCode);
        // The mini-map name changes at once, even for copy maps or when the tip label is missing.
        SetMiniMapName(name);
        if (isFuBenMap || null == m_AreaMapTipLb)
        {
            return;
        }
        aTmUIPanel.StartCoroutine(ShowMapTipLater(name, delay));
    }

    private IEnumerator ShowMapTipLater(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay the name shows for MapNameTipSecs; with a delay of 1 it is visible from
        // 1 s to 4 s after the call.
        ShowAreaMapTip(name, MapNameTipSecs);
    }

    private IEnumerator HideAreaMapTip(float time)
    {
        yield return new WaitForSeconds(time);
        // Only hides the label; its text stays set until the next show.
        if (null != m_AreaMapTipLb)
        {
            m_AreaMapTipLb.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 转职图标: 可以转职时显示
    /// </summary>
    public void SetZhuanZhi()
    {
        if (null != m_ZhuanZhiBtn && null != Global.Data.roleData)
        {
            // Visibility follows the ZhuanZhi function-open state, and the check is skipped while
            // roleData is null.
            m_ZhuanZhiBtn.gameObject.SetActive(GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZhuanZhi, false, false));
        }
    }

    /// <summary>
    /// 未读的语音聊天提示
    /// </summary>
    public void SetYuYinChatTiShi(int count)
    {
        if (null != m_YuYinChatTiShi)
        {
            m_YuYinChatTiShi.SetActive(count > 0);
        }
    }

    /// <summary>
    /// 未读的聊天数
    /// </summary>
    public void SetChatNum(int count)
    {
        if (null != m_ChatNumLb)
        {
            m_ChatNumLb.gameObject.SetActive(count > 0);
            // The label text is written even while hidden, so 0 is stored but not shown.
            m_ChatNumLb.text = count.ToString();
        }
    }

    /// <summary>
    /// 新服狂欢的图标
    /// </summary>
    public void SetXinFuKuangHuanOpen(bool open)
    {
        if (null != m_XinFuKuangHuanBtn)
        {
            m_XinFuKuangHuanBtn.gameObject.SetActive(open);
        }
    }

    /// <summary>
    /// 首充的图标: 可领取时显示
    /// </summary>
    public void SetShouchongIcon(bool canGet)
    {
        if (null != m_ShouChongBtn)
        {
            m_ShouChongBtn.gameObject.SetActive(canGet);
        }
    }

    /// <summary>
    /// 主角头像(平台头像地址)
    /// </summary>
    public void SetRolePhotoUrl()
    {
        if (null == Global.Data.roleData)
        {
            return;
        }
        // The occupation is reduced to its original occupation before the portrait is chosen.
        SetRolePhoto(Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation), Global.Data.roleData.openid, Global.Data.roleData.headIconURL);
    }

    /// <summary>
    /// 头像: 有平台头像时用平台的, 否则用职业头像
    /// </summary>
    public void SetRolePhoto(Occupation occupation, string openid, string headIconURL)
    {
        if (null == m_RolePhoto)
        {
            return;
        }
        ShowNetImage netImage = m_RolePhoto.GetComponent<ShowNetImage>();
        if (null != netImage)
        {
            // A null or empty platform URL falls back to the occupation portrait.
            netImage.URL = string.IsNullOrEmpty(headIconURL) ? PathUtils.GetOccupationHeadIcon((int)occupation) : headIconURL;
        }
    }

    /// <summary>
    /// 别的角色的头像(队员等): sprite 上显示该职业的头像 (头像只按职业分, 性别不影响)
    /// </summary>
    public static void SetRolePhoto(UISprite sprite, int occupation, int sex)
    {
        if (null == sprite)
        {
            return;
        }
        ShowNetImage netImage = sprite.gameObject.GetComponent<ShowNetImage>();
        if (null == netImage)
        {
            // The loader is added on first use, so any sprite can be passed in.
            netImage = sprite.gameObject.AddComponent<ShowNetImage>();
        }
        netImage.ShowImage(PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(occupation)));
    }

    /// <summary>
    /// 每日充值的数据
    /// </summary>
    public void RefreshDailyChargeData()
    {
        if (null != m_DailyChargeBtn)
        {
            // Visibility follows the DailyCharge function-open state.
            m_DailyChargeBtn.gameObject.SetActive(GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.DailyCharge, false, false));
        }
    }

    /// <summary>
    /// 收到红包(红包ID): 排队等着打开的红包里有就显示红包图标
    /// </summary>
    public void RecieveRedBag(long redBagID)
    {
        if (null != m_RedBagBtn)
        {
            // The icon stays visible while queued bags remain, even when redBagID is 0 or less.
            m_RedBagBtn.gameObject.SetActive(redBagID > 0 || RedBagUILogic.QueueRedBag.Count > 0);
        }
    }

    #endregion

    #region 内部

    /// <summary>
    /// 秘密商店的信息: 进入游戏时问的新神秘商店(3293), 没有时旧的(1301)
    /// </summary>
    private SecreStoreInfo GetSecretStoreInfo()
    {
        // The new store info wins whenever it is set; the old one is used only when the new one is
        // null.
        return null != Global.Data.newSecreStoreInfo ? Global.Data.newSecreStoreInfo : Global.Data.secreStoreInfo;
    }

    /// <summary>
    /// 按下技能图标: 释放这个技能
    /// </summary>
    private void PressSkillIcon(GSkillIcon icon)
    {
        // Any missing link (the icon, its data, PlayZone or its scene) means the press is ignored.
        if (null == icon || null == icon.Data || null == PlayZone.GetInstance() || null == PlayZone.GetInstance().scene)
        {
            return;
        }
        SkillIconPressed = icon;
        // Uses the icon's current skill, so a combo group fires its current step; both flags are
        // passed as false.
        PlayZone.GetInstance().scene.ExternalSkillAttack(icon.Data.CurSkillID, false, false);
    }

    /// <summary>
    /// 新年活动按钮的红点
    /// </summary>
    private void RefreshXinChunBtn()
    {
        if (null != m_XinChunHongDian)
        {
            m_XinChunHongDian.SetActive(newYearTabList.Count > 0);
        }
    }

    /// <summary>
    /// 心悦(超R)功能的红点: 每天第一次看过之前显示
    /// </summary>
    private void SetXinYueRedPointShow(ActivityTipTypes tipType, bool show)
    {
        ActivityTipManager.SetActivityTipItemActive(tipType, show);
    }

    /// <summary>
    /// 今天还没看过: 看过时以 key + 角色ID 记下当天的日期 (短日期格式)
    /// </summary>
    private bool CheckXinYueRedPointShow(string key)
    {
        string saveKey = key + Global.Data.RoleID;
        // Compares with today's date in the current culture's short format. Key "A" and role 1001
        // read PlayerPrefs key "A1001". A stored value other than today's string, or none at all,
        // counts as not yet seen.
        return PlayerPrefs.GetString(saveKey, string.Empty) != Global.GetCorrectDateTime().ToString("d");
    }

    /// <summary>
    /// 在活动提示表里加一个活动提示 (表里的一个子物体)
    /// </summary>
    private void ShowPreActivity(PreActivity pa)
    {
        if (null == pa || null == mPreActivityTable)
        {
            return;
        }
        int key = (int)pa.curTeamType;
        // A team type already in the table is left as it is; the new PreActivity is dropped and
        // its activityTip stays null.
        if (!mPreActivityDict.ContainsKey(key))
        {
            GameObject tipObj = new GameObject("PreActivity" + key);
            // Gets the table's layer and a unit scale at the origin, so the table lays it out like
            // its other children.
            tipObj.layer = mPreActivityTable.gameObject.layer;
            tipObj.transform.parent = mPreActivityTable.transform;
            tipObj.transform.localPosition = Vector3.zero;
            tipObj.transform.localScale = Vector3.one;
            pa.activityTip = tipObj.AddComponent<TMUIModulePanel>();
            mPreActivityDict.Add(key, pa);
            // Reposition makes the table lay out its rows again with the new child.
            mPreActivityTable.Reposition();
        }
    }

    /// <summary>
    /// 去掉一个活动提示
    /// </summary>
    private void DestoryActivityTips(PreActivity pa)
    {
        if (null == pa)
        {
            return;
        }
        // Removed from both dictionaries by team type, even if the tip object is already gone.
        mPreActivityDict.Remove((int)pa.curTeamType);
        activityEndTime.Remove((int)pa.curTeamType);
        if (null != pa.activityTip)
        {
            UnityEngine.Object.Destroy(pa.activityTip.gameObject);
            pa.activityTip = null;
        }
        if (null != mPreActivityTable)
        {
            mPreActivityTable.Reposition();
        }
    }

    /// <summary>
    /// 每秒检查活动预告: 过了截止时间或不在开放时段里就去掉
    /// </summary>
    private void UpdateTime(PreActivity pa)
    {
        // When RefreshSpecialActivity returns false, the tip is kept and CanShow is not checked.
        if (null == pa || !RefreshSpecialActivity(pa))
        {
            return;
        }
        if (!pa.CanShow())
        {
            // Outside every time range the tip is destroyed; it returns only through another
            // ShowPreActivity call.
            DestoryActivityTips(pa);
        }
    }

    #endregion
}
