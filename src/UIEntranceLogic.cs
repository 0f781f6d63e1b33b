/*
 * Runs the main-menu entrance window: a panel of function buttons, each of which checks unlock,
 * forbid or scene conditions, then usually opens another window through DalbeNo.UI and closes this
 * one. Open aborts while the game guide or an NPC dialog panel is active; otherwise it loads the
 * panel. Once loading finishes, InitializeComponent binds the buttons, registers red-dot callbacks
 * with ActivityTipManager and swaps locked buttons to the "Suo" sprite, while OnUILoadFinish plays
 * the entrance animation. Every close path runs ProcessClose, which drops those callbacks and
 * tells the main UI to play its close tween.
 */
using UnityEngine;
using System;
using TMAudio;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using static AldaRix.GameEngine.Network.GameInstance;

/// <summary>
/// Registers as a parent-level window of type E_UIWindows_UIEntrance; ForceCloseUIEntrance finds
/// the instance by that type.
/// </summary>
public class UIEntranceLogic : TMUIBase
{
#region 组件名定义
    /// <summary>
    /// Each value is a node name in the loaded panel, passed to GetTMButton or GetGameObject in
    /// InitializeComponent, so renaming a node in the panel needs the matching string changed here.
    /// </summary>
    private const string CenterBtn_JueSe = "CenterBtn_JueSe";
    private const string CenterBtn_JiNeng = "CenterBtn_JiNeng";
    private const string CenterBtn_RenWu = "CenterBtn_RenWu";
    private const string CenterBtn_ChengJiu = "CenterBtn_ChengJiu";
    private const string CenterBtn_LianLu = "CenterBtn_LianLu";
    private const string CenterBtn_PangHangBang = "CenterBtn_PangHangBang";
    private const string CenterBtn_HeCheng = "CenterBtn_HeCheng";
    private const string CenterBtn_ChengHao = "CenterBtn_ChengHao";
    private const string CenterBtn_TuJian = "CenterBtn_TuJian";
    private const string CenterBtn_JingLing = "CenterBtn_JingLing";
    private const string CenterBtn_ZuoQi = "CenterBtn_ZuoQi";
    private const string CenterBtn_MingXiang = "CenterBtn_MingXiang";
    private const string CenterBtn_HaoYou = "CenterBtn_HaoYou";
    private const string CenterBtn_HolyShield = "CenterBtn_HolyShield";
    private const string n_CenterBtn_GodHead = "CenterBtn_GodHead";
    private const string n_CenterBtn_YuanFen = "CenterBtn_YuanFen";
    private const string CenterBtn_DuiWu = "CenterBtn_DuiWu";
    private const string CenterBtn_ZhanMeng = "CenterBtn_ZhanMeng";
    private const string CenterBtn_HunYin = "CenterBtn_HunYin";
    private const string CenterBtn_SheZhi = "CenterBtn_SheZhi";
    private const string CenterBtn_GongGao = "CenterBtn_GongGao";
    private const string CenterBtn_FenXiang = "CenterBtn_FenXiang";
    private const string CenterBtn_FanKui = "CenterBtn_FanKui";
    private const string CenterBtn_MeiLan = "CenterBtn_MeiLan";
    private const string CenterBtn_JingJi = "CenterBtn_JingJi";
    private const string CenterBtn_ShiPin = "CenterBtn_ShiPin";
    private const string CenterBtn_ShenQi = "CenterBtn_ShenQi";
    /// <summary>
    /// Names ending in TiShi are red-dot indicator objects that the ActivityTipManager callbacks
    /// show or hide.
    /// </summary>
    private const string CenterBtn_JueSeTiShi = "CenterBtn_JueSeTiShi";
    private const string CenterBtn_JiNengTiShi = "CenterBtn_JiNengTiShi";
    private const string CenterBtn_ChengJiuTiShi = "CenterBtn_ChengJiuTiShi";
    private const string CenterBtn_DuiWuTiShi = "CenterBtn_DuiWuTiShi";
    private const string CenterBtnClose = "CenterBtnClose";
    private const string CenterBtn_MinXiangTiShi = "CenterBtn_MinXiangTiShi";
    private const string CenterBtn_ZuoQiTiShi = "CenterBtn_ZuoQiTiShi";
    private const string CenterBtn_HeChengTiShi = "CenterBtn_HeChengTiShi";
    private const string CenterBtn_HaoYouTiShi = "CenterBtn_HaoYouTiShi";
    private const string CenterBtn_PetTiShi = "CenterBtn_PetTiShi";
    private const string CenterBtn_LianLuTiShi = "CenterBtn_LianLuTiShi";
    private const string CenterBtn_ZhanMengTiShi = "CenterBtn_ZhanMengTiShi";
    private const string CenterBtn_HolyShieldTiShi = "CenterBtn_HolyShieldTiShi";
    private const string CenterBtn_LianJin = "CenterBtn_LianJin";
    /// <summary>
    /// Protected, unlike its neighbours, so derived windows can reach the MingWen button name and
    /// field.
    /// </summary>
    protected const string n_CenterBtn_MingWen = "CenterBtn_MingWen";
    private const string back = "back";
    private const string n_CenterBtn_WaiGuan = "CenterBtn_WaiGuan";
    private const string leftback = "leftback";
    private const string leftback1 = "leftback1";
    private const string rightback = "rightback";
    private const string rightback1 = "rightback1";
    /// <summary>
    /// Besides the lookups, InitMenu_Local compares a grid's object name against leftGrid and
    /// rightGrid to pick its shift direction.
    /// </summary>
    private const string leftGrid = "leftGrid";
    private const string rightGrid = "rightGrid";
    private const string Left = "Left";
    private const string Right = "Right";
#endregion

#region 组件定义
    /// <summary>
    /// Filled in InitializeComponent after a successful load; the click handlers and tip callbacks
    /// dereference them directly.
    /// </summary>
    private TMButton m_CenterBtn_LianJin;
    protected TMButton m_CenterBtn_MingWen;
    private TMButton m_CenterBtn_JueSe;
    private TMButton m_CenterBtn_JiNeng;
    private TMButton m_CenterBtn_RenWu;
    private TMButton m_CenterBtn_ChengJiu;
    private TMButton m_CenterBtn_LianLu;
    private TMButton m_CenterBtn_PangHangBang;
    private TMButton m_CenterBtn_HeCheng;
    private TMButton m_CenterBtn_ChengHao;
    private TMButton m_CenterBtn_TuJian;
    private TMButton m_CenterBtn_JingLing;
    private TMButton m_CenterBtn_ZuoQi;
    private TMButton m_CenterBtn_MingXiang;
    private TMButton m_CenterBtn_HaoYou;
    private TMButton m_CenterBtn_HolyShield;
    private TMButton m_CenterBtn_DuiWu;
    private TMButton m_CenterBtn_ZhanMeng;
    private TMButton m_CenterBtn_HunYin;
    private TMButton m_CenterBtn_SheZhi;
    private TMButton m_CenterBtn_GongGao;
    private TMButton m_CenterBtn_FenXiang;
    private TMButton m_CenterBtn_FanKui;
    private TMButton m_CenterBtn_MeiLan;
    private TMButton m_CenterBtn_JingJi;
    private TMButton m_CenterBtn_WaiGuan;
    private TMButton m_CenterBtn_ShiPin;
    private TMButton m_CenterBtn_ShenQi;
    private TMButton m_CenterBtn_GodHead;
    private TMButton m_CenterBtn_YuanFen;
    private GameObject m_CenterBtn_JueSeTiShi;
    private GameObject m_CenterBtn_JiNengTiShi;
    private GameObject m_CenterBtn_ChengJiuTiShi;
    private GameObject m_CenterBtn_DuiWuTiShi;
    private GameObject m_CenterBtnClose;
    private GameObject m_CenterBtn_MinXiangTiShi;
    private GameObject m_CenterBtn_ZuoQiTiShi;
    private GameObject m_CenterBtn_HeChengTiShi;
    private GameObject m_CenterBtn_HaoYouTiShi;
    private GameObject m_CenterBtn_ZhanMengTiShi;
    private GameObject m_CenterBtn_HolyShieldTiShi;
    /// <summary>
    /// Looked up with a literal name rather than a constant.
    /// </summary>
    private GameObject m_CenterBtn_YuanFenTishi;
    private GameObject m_CenterBtn_PetTiShi;
    private GameObject m_CenterBtn_LianLuTiShi;
    private GameObject m_back;
    private GameObject m_leftback;
    private GameObject m_leftback1;
    private GameObject m_rightback1;
    private GameObject m_rightback;
    /// <summary>
    /// These last four are read only by InitializeComponent_Local.
    /// </summary>
    private GameObject m_leftGrid;
    private GameObject m_rightGrid;
    private GameObject m_left;
    private GameObject m_right;

    /// <summary>
    /// Stays -1 until OnUILoadFinish stores Time.time.
    /// </summary>
    private float time = -1f;
    /// <summary>
    /// Passed to UIAnimController.UnRegisterAnim in CloseForm; nothing in this class assigns it, so
    /// that call receives -1.
    /// </summary>
    private float timeClose = -1f;

    /// <summary>
    /// Taken from the panel's Animator in InitializeComponent; OnUILoadFinish plays the entrance
    /// clip on it.
    /// </summary>
    Animator animat = null;
#endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_UIEntrance;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Parent;
    }
    public override void Open()
    {
        // Reopening an already open window closes it first, so ProcessClose and the main UI close
        // tween run before the new open.
        if (isOpen())
        {
            Close();
        }
        NPCDialogUILogic dialog = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
        // && binds tighter than ||, so this reads as (guide logic exists, is open, and its panel
        // is active in the hierarchy) or (NPC dialog exists, has a panel, is open, and that panel
        // is active).
        if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic != null
             && GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.isOpen()
                 && GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.aTmUIPanel != null &&
                 GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.aTmUIPanel.gameObject.activeInHierarchy
             || (dialog != null && dialog.aTmUIPanel != null && dialog.isOpen() && dialog.aTmUIPanel.gameObject.activeInHierarchy))
        {
            // The abort path clears the open flag and still calls Close, so ProcessClose runs even
            // though nothing was loaded.
            m_bIsOpen = false;
            Close();
            return;
        }

        TMTools.PlaySoundAudio(42);
        base.Open();

        // Loading is asynchronous from this method's view; InitializeComponent and OnUILoadFinish
        // are called back with the result.
        LoadUIByPath(UIConst.UI_UIENTRANCENEW_PATH);
        OpenForm();

        TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenMainmenu");
    }

    /// <summary>
    /// Ignores bSuccess, starts the entrance animation, records the load time and asks
    /// ActivityTipManager to refresh the achievement tip.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        animat.Play("UIEntrancePartNew");
        time = Time.time;
        ActivityTipManager.ChengJiuGetTip();
    }
    public override void Close()
    {
        base.Close();
        ProcessClose();
    }
    
    /// <summary>
    /// Same body as Close but private, reachable from outside only through ForceCloseUIEntrance.
    /// </summary>
    void ForceClose()
    {
        base.Close();
        ProcessClose();
    }

    /// <summary>
    /// Does nothing when the instance has not been created or is not open.
    /// </summary>
    public static void ForceCloseUIEntrance()
    {
        TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_UIEntrance);
        if (ui != null && ui.isOpen())
        {
            (ui as UIEntranceLogic).ForceClose();
        }
    }

    /// <summary>
    /// Registers null for every tip type that InitializeComponent bound to a lambda, and
    /// unregisters the team handler by its method reference; a new registration added in
    /// InitializeComponent needs a matching line here.
    /// </summary>
    void ProcessClose()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_RoleActivityTip, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_SkillActivityTip, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_DailyActivityTip, null);
        ActivityTipManager.UnRegActivityTipItem(ActivityTipManager.E_ActivityType_TeamTargetUpdate, TeamActivityTipEventHandler, true);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_MinXiangHongDian, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_ZhuZhanDaoFuYin, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_XiuLianKeyiYulan, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceOnTipTime, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceHolyServantTiShi, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntrancePetTongShuai, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_MingWenMenuHongDian, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceZhanMengActivityTip, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceChiBang, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceFashion, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_ShiPinRedPoint, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_GodHead17, null);
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_GodHead20, null);
        // The main UI may not exist yet, so the tween is skipped when it is null.
        MainUILogic mainui = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainui != null)
        {
            mainui.ShowCloseTween();
        }
    }

    /// <summary>
    /// On a failed load, closes and returns. Otherwise it caches components, binds a click handler
    /// per button, and registers red-dot callbacks. Most handlers close this window even when a
    /// check fails, though the ShiPin and GodHead forbid checks and the MingWen forbid branch
    /// return with it still open. LianJin's handler is assigned twice, and the later assignment is
    /// the one kept. FenXiang is hidden when MSDKNoticeID is zero or below. Buttons for functions
    /// not yet opened get "Suo" on all four sprite states and a Refresh; TuJian and GodHead also
    /// borrow ChengHao's atlas first. Overseas builds add ShowNetImage to three list decorations.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        animat = aTmUIPanel.GetComponent<Animator>();

        m_CenterBtn_JueSe = GetTMButton(CenterBtn_JueSe);
        m_CenterBtn_JiNeng = GetTMButton(CenterBtn_JiNeng);
        m_CenterBtn_RenWu = GetTMButton(CenterBtn_RenWu);
        m_CenterBtn_ChengJiu = GetTMButton(CenterBtn_ChengJiu);
        m_CenterBtn_LianLu = GetTMButton(CenterBtn_LianLu);
        m_CenterBtn_PangHangBang = GetTMButton(CenterBtn_PangHangBang);
        m_CenterBtn_HeCheng = GetTMButton(CenterBtn_HeCheng);
        m_CenterBtn_ChengHao = GetTMButton(CenterBtn_ChengHao);
        m_CenterBtn_TuJian = GetTMButton(CenterBtn_TuJian);
        m_CenterBtn_JingLing = GetTMButton(CenterBtn_JingLing);
        m_CenterBtn_ZuoQi = GetTMButton(CenterBtn_ZuoQi);
        m_CenterBtn_MingXiang = GetTMButton(CenterBtn_MingXiang);
        m_CenterBtn_HaoYou = GetTMButton(CenterBtn_HaoYou);
        m_CenterBtn_HolyShield = GetTMButton(CenterBtn_HolyShield);
        m_CenterBtn_DuiWu = GetTMButton(CenterBtn_DuiWu);
        m_CenterBtn_ZhanMeng = GetTMButton(CenterBtn_ZhanMeng);
        m_CenterBtn_HunYin = GetTMButton(CenterBtn_HunYin);
        m_CenterBtn_SheZhi = GetTMButton(CenterBtn_SheZhi);
        m_CenterBtn_GongGao = GetTMButton(CenterBtn_GongGao);
        m_CenterBtn_FenXiang = GetTMButton(CenterBtn_FenXiang);
        m_CenterBtn_FanKui = GetTMButton(CenterBtn_FanKui);
        m_CenterBtn_MeiLan = GetTMButton(CenterBtn_MeiLan);
        m_CenterBtn_JingJi = GetTMButton(CenterBtn_JingJi);
        m_CenterBtn_ShiPin = GetTMButton(CenterBtn_ShiPin);
        m_CenterBtn_ShenQi = GetTMButton(CenterBtn_ShenQi);
        m_CenterBtn_GodHead = GetTMButton(n_CenterBtn_GodHead);
        m_CenterBtn_YuanFen = GetTMButton(n_CenterBtn_YuanFen);
        
        m_CenterBtn_JueSeTiShi = GetGameObject(CenterBtn_JueSeTiShi);
        m_CenterBtn_JiNengTiShi = GetGameObject(CenterBtn_JiNengTiShi);
        m_CenterBtn_ChengJiuTiShi = GetGameObject(CenterBtn_ChengJiuTiShi);
        m_CenterBtn_DuiWuTiShi = GetGameObject(CenterBtn_DuiWuTiShi);
        m_CenterBtnClose = GetGameObject(CenterBtnClose);
        m_CenterBtn_MinXiangTiShi = GetGameObject(CenterBtn_MinXiangTiShi);
        m_CenterBtn_ZuoQiTiShi = GetGameObject(CenterBtn_ZuoQiTiShi);
        m_CenterBtn_HeChengTiShi = GetGameObject(CenterBtn_HeChengTiShi);
        m_CenterBtn_HaoYouTiShi = GetGameObject(CenterBtn_HaoYouTiShi);
        m_CenterBtn_HolyShieldTiShi = GetGameObject(CenterBtn_HolyShieldTiShi);
        m_CenterBtn_ZhanMengTiShi = GetGameObject(CenterBtn_ZhanMengTiShi);
        m_CenterBtn_WaiGuan = GetTMButton(n_CenterBtn_WaiGuan);
        m_CenterBtn_PetTiShi = GetGameObject(CenterBtn_PetTiShi);
        m_CenterBtn_LianLuTiShi = GetGameObject(CenterBtn_LianLuTiShi);
        m_CenterBtn_YuanFenTishi = GetGameObject("CenterBtn_YuanFenTiShi");
        m_back = GetGameObject(back);
        //设置控件名
        m_CenterBtn_LianJin = GetTMButton(CenterBtn_LianJin);
        m_CenterBtn_MingWen = GetTMButton(n_CenterBtn_MingWen);

        m_CenterBtn_LianJin.MouseLeftButtonUp = delegate(GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Alchemy, true, true, true, true);
            CloseForm();
        };

        //窗体事件注册
        UIEventListener.Get(m_CenterBtnClose).onClick
           = delegate(GameObject s)
           {
               CloseForm();
           };

        UIEventListener.Get(m_back).onClick
          = delegate(GameObject s)
          {
              TMAudioManager.Instance.PlaySound("INTERFACE_Button_Closecommon");
              CloseForm();
          };

        //组件事件注册
        m_CenterBtn_JueSe.AudioName = UIAudioName.SpecailAudio;
        m_CenterBtn_JueSe.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
            {
                Super.HintMainText(TMLocalization.Get("STR_KUAFUFUBENZHONGGAI2471"));
                return;
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ROLE, true, true, true, true);
                var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleUI) as RoleUILogic;
                if (ui != null && ui.isOpen())
                {
                    ui.aTmUIPanel.SelectTab(0);
                }
            }
            CloseForm();
        };

        m_CenterBtn_JiNeng.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.SkillSystem))
            {
                CloseForm();
                return;
            }
            CloseForm();
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Skill, true, true, true, true);            
        };

        m_CenterBtn_RenWu.MouseLeftButtonUp = delegate(GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Alchemy, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_WaiGuan.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.IsForbidFun(353, false))
            {
                Super.HintMainText(TMLocalization.Get("STR_WAIGUANXITONGWEIKAI107"));
                return;
            }
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Fashion)) {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Fashion_Cloth, true, false);
            CloseForm();
        };

        m_CenterBtn_ChengJiu.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ChengJiu))
            {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ChengJiuUiYouLi, true, false);
            CloseForm();
        };

        m_CenterBtn_LianLu.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua))
            {
                CloseForm();
                return;
            }
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RongLian,false))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LianLuQiangHua, true, true, true, true);
            }
            CloseForm();
        };

        m_CenterBtn_PangHangBang.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Rank))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                return;
            }

            if (Global.GetMapSceneUIClass() != SceneUIClasses.CommonMap && Global.GetMapSceneUIClass() != SceneUIClasses.ZhanMengLingDi)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUKE6497"));
                return;
            }
            PlayZone.GetInstance().ShowTopListPartWindow();
            CloseForm();
        };

        m_CenterBtn_HeCheng.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HeCheng))
            {
                CloseForm();
                return;
            }
            ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengElementOrnament, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_YUANSU));
            ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengEquip, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_ZHUANGBEI));
            ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengItem, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_DAOJU));
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_MingWen.MouseLeftButtonUp = delegate(GameObject s)
         {
                 if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen))
                 {
                     CloseForm();
                     return;
                 }
                 if (!Global.IsForbidFun(351, true))
                 {
                     DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingWenUI, true, true, true, true);
                     CloseForm();
                 }
         };

        m_CenterBtn_ChengHao.MouseLeftButtonUp = delegate(GameObject s)
         {
             if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ChengHao))
             {
                 CloseForm();
                 return;
             }
             DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChengHao, true, true, true, true);
             CloseForm();

         };

        m_CenterBtn_TuJian.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GamePayerRolePartChiBang))
            {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChiBangUI, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_JingLing.MouseLeftButtonUp = delegate(GameObject s)
       {
           if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLingSystem))
           {
               CloseForm();
               return;
           }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingLin_Main, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_JingJi.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingJiChang))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                CloseForm();
                return;
            }

            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingJiChang, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_ZuoQi.MouseLeftButtonUp = delegate(GameObject s)
       {          
           if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZuoQi))
           {
               CloseForm();
               return;
           }
           DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NewMountMain, true, true, true, true);
           CloseForm();

       };

        m_CenterBtn_LianJin.MouseLeftButtonUp = delegate(GameObject s)
       {
           if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.DayChange))
           {
               CloseForm();
               return;
           }
           DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Alchemy, true, true, true, true);
           CloseForm();

       };
          
        m_CenterBtn_MingXiang.MouseLeftButtonUp = delegate(GameObject s)
       {
           if (Global.HideFunctionbyQuareria)
           {
               Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGZANWEIKAI2472"));
               CloseForm();
               return;
           }
           DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MinXiangUI, true, true, true, true);
           CloseForm();
       };
        m_CenterBtn_HaoYou.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.FriendSystem))
            {
                CloseForm();
                return;
            }
            if (Global.isKuaFuMap())
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_QinPeng, true, true, true, true);
            DalbeNo.SetCloseReturnCallBack(E_UIWindows_Type.E_UIWindow_QinPeng, () =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_UIEntrance, true, true, true, true);
            });
            CloseForm();
        };

        m_CenterBtn_HolyShield.MouseLeftButtonUp = delegate(GameObject s)
        {
            bool isForbid = Global.IsForbidFun(7900, false);
            if (isForbid){
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                CloseForm();
                return;
            }
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HolyShield))
            {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HolyShield, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_DuiWu.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Team))
            {
                CloseForm();
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewTargetList, true, true, true, true);
                CloseForm();
        }
        };

        m_CenterBtn_ZhanMeng.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem))
            {
                CloseForm();
                return;
            }
            if (Global.isKuaFuMap())
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
                CloseForm();
                return;
            }
            string audioName = "INTERFACE_Mainmenu_OpenAlliance";
            TMAudioManager.Instance.PlaySound(audioName);
            if (string.IsNullOrEmpty(Global.Data.roleData.BHName))
            {
                FightTeamCreateLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamCreate) as FightTeamCreateLogic;
                if (logic != null)
                {
                    if (!logic.isOpen())
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true, true, true);
                    }
                    if (logic.isOpen())
                    {
                        Game.GetLuoLanChengZhuRoleInfo();
                    }
                }
            }
            else
            {
                FightTeamHouseEventLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamHouse) as FightTeamHouseEventLogic;
                if (logic != null && !logic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamHouse, true, true, true, true);
                }
            }
            CloseForm();
        };

        m_CenterBtn_HunYin.MouseLeftButtonUp = delegate(GameObject s)
        {
            CloseForm();
        };

        m_CenterBtn_SheZhi.AudioName = UIAudioName.SpecailAudio;
        m_CenterBtn_SheZhi.MouseLeftButtonUp = delegate(GameObject s)
        {
            CloseForm();
            PlayZone.GetInstance().ShowUI(ChuanQiUI.Setting, 0);
        };

        m_CenterBtn_GongGao.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.HideFunctionbyQuareria)
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGZANWEIKAI2472"));
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GongGao, true, false, true, true);
            CloseForm();
        };

        m_CenterBtn_FenXiang.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.HideFunctionbyQuareria)
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGZANWEIKAI2472"));
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GongGao, true, true, true, true);
            if (Global.Data.roleData.GMAuth != 0)
            {
                PlayZone.GetInstance().TestKeyPush = true;
            }
            CloseForm();
        };

        var NoticeID = ConfigSystemParam.GetSystemParamIntNumByName("MSDKNoticeID");
        if (NoticeID <= 0)
            m_CenterBtn_FenXiang.gameObject.SetActive(false);
        else
            m_CenterBtn_FenXiang.gameObject.SetActive(true);

        m_CenterBtn_FanKui.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.HideFunctionbyQuareria)
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGZANWEIKAI2472"));
                CloseForm();
                return;
            }
            ///打开反馈
            PlayZone.GetInstance().ShowUI(ChuanQiUI.FanKui, 0);
            CloseForm();
        };

        m_CenterBtn_MeiLan.MouseLeftButtonUp = delegate(GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MeiLanBook, true, true, true, true);
            CloseForm();

        };

        m_CenterBtn_ShiPin.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.IsForbidFun(12103, false))
            {
                Super.HintMainText(TMLocalization.Get("STR_SHIPINXITONGWEIKAI152"));
                return;
            }
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Ornament))
            {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei, true, true, true, true);
            CloseForm();
        };

        // 神器: 注册了的神器界面没有别的入口
        m_CenterBtn_ShenQi.MouseLeftButtonUp = delegate(GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShenQiUI, true, true, true, true);
            CloseForm();
        };

        m_CenterBtn_YuanFen.MouseLeftButtonUp = delegate (GameObject s)
        {
            bool isForbidGodHead = Global.IsForbidFun(84, false);
            if (isForbidGodHead)
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                CloseForm();
            }
            else if (Global.isKuaFuMap())
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
                CloseForm();
            }
            else if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Marriage, false))
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                CloseForm();
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YuanFenUI, true, true, true, true);
                CloseForm();
            }
        };

        m_CenterBtn_GodHead.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (Global.IsForbidFun(367, false))
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENGEXITONGWEIKAI451"));
                return;
            }
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GodHead))
            {
                CloseForm();
                return;
            }
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GodHeadUI, true, true, true, true);
            CloseForm();
        };

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_ShiPinRedPoint, (int type, ActivityTipItem args) =>
         {
             m_CenterBtn_ShiPin.transform.FindChild("TiShi").gameObject.SetActive(args.IsActive);
         });
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_RoleActivityTip, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_JueSeTiShi.SetActive(args.IsActive);
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceChiBang, (int type, ActivityTipItem args) =>
        {
            if (GongnengYugaoMgr.IsGongNengOpened(E_UIWindows_Type.E_UIWindows_ChiBangUI, false))
            {
                GetGameObject("CenterBtn_ChiBangTiShi").SetActive(args.IsActive);
            }
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceFashion, (int type, ActivityTipItem args) =>
        {
            if (GongnengYugaoMgr.IsGongNengOpened(E_UIWindows_Type.E_UIWindows_Fashion_Cloth, false))
            {
                GetGameObject("CenterBtn_WaiGuanTiShi").SetActive(args.IsActive);
            }
        });

        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_SkillActivityTip,
            SkillUILogic.CheckSkillMenuHongDian());
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_SkillActivityTip, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_JiNengTiShi.SetActive(args.IsActive);
        });

        //成就
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_DailyActivityTip, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_ChengJiuTiShi.SetActive(false);
        });
        //对伍
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_TeamTargetUpdate, TeamActivityTipEventHandler);
        //名香
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_MinXiangHongDian, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_MinXiangTiShi.SetActive(false);
        });
        //宠物
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntrancePetTongShuai, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_PetTiShi.SetActive(args.IsActive);
        });
        //坐骑
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_ZhuZhanDaoFuYin, (int type, ActivityTipItem args) =>
        {
            GetGameObject(CenterBtn_ZuoQiTiShi).SetActive(args.IsActive);
        });
        //合成系统 日常调查
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_XiuLianKeyiYulan, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_HeChengTiShi.SetActive(args.IsActive);

        });
        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceOnTipTime, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_HaoYouTiShi.SetActive(args.IsActive);
        });


        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceHolyServantTiShi, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_HolyShieldTiShi.SetActive(args.IsActive);
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_MingWenMenuHongDian, (int type, ActivityTipItem args) =>
        {
            if (m_CenterBtn_LianLuTiShi != null)
            {
                m_CenterBtn_LianLuTiShi.SetActive(args.IsActive);
            }
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_DailyActivityTip, (int type, ActivityTipItem args) =>
        {
            if (m_CenterBtn_ChengJiuTiShi != null)
            {
                m_CenterBtn_ChengJiuTiShi.SetActive(args.IsActive);
            }
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_GodHead17, (int type, ActivityTipItem args) =>
        {
            GameObject btnGameObject = GetGameObject("CenterBtn_GodHeadTiShi");
            if (btnGameObject != null)
            {
                btnGameObject.SetActive(args.IsActive);
            }
        });

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_GodHead20, (int type, ActivityTipItem args) =>
        {
            if (m_CenterBtn_YuanFenTishi != null)
            {
                m_CenterBtn_YuanFenTishi.SetActive(args.IsActive);
            }
        });



        

        m_leftback = GetGameObject(leftback);
        m_rightback = GetGameObject(rightback);
        m_leftGrid = GetGameObject(leftGrid);
        m_rightGrid = GetGameObject(rightGrid);
        m_leftback1 = GetGameObject(leftback1);
        m_rightback1 = GetGameObject(rightback1);
        m_left = GetGameObject(Left);
        m_right = GetGameObject(Right);
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.SkillSystem,false))
        {
            m_CenterBtn_JiNeng.normalSprite = "Suo";
            m_CenterBtn_JiNeng.hoverSprite = "Suo";
            m_CenterBtn_JiNeng.pressedSprite = "Suo";
            m_CenterBtn_JiNeng.disabledSprite = "Suo";
            m_CenterBtn_JiNeng.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ChengJiu,false))
        {
            m_CenterBtn_ChengJiu.normalSprite = "Suo";
            m_CenterBtn_ChengJiu.hoverSprite = "Suo";
            m_CenterBtn_ChengJiu.pressedSprite = "Suo";
            m_CenterBtn_ChengJiu.disabledSprite = "Suo";
            m_CenterBtn_ChengJiu.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua,false))
        {
            m_CenterBtn_LianLu.normalSprite = "Suo";
            m_CenterBtn_LianLu.hoverSprite = "Suo";
            m_CenterBtn_LianLu.pressedSprite = "Suo";
            m_CenterBtn_LianLu.disabledSprite = "Suo";
            m_CenterBtn_LianLu.Refresh();
        }

        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Rank,false))
        {
            m_CenterBtn_PangHangBang.normalSprite = "Suo";
            m_CenterBtn_PangHangBang.hoverSprite = "Suo";
            m_CenterBtn_PangHangBang.pressedSprite = "Suo";
            m_CenterBtn_PangHangBang.disabledSprite = "Suo";
            m_CenterBtn_PangHangBang.Refresh();
        }

        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HeCheng,false))
        {
            m_CenterBtn_HeCheng.normalSprite = "Suo";
            m_CenterBtn_HeCheng.hoverSprite = "Suo";
            m_CenterBtn_HeCheng.pressedSprite = "Suo";
            m_CenterBtn_HeCheng.disabledSprite = "Suo";
            m_CenterBtn_HeCheng.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ChengHao,false))
        {
            m_CenterBtn_ChengHao.normalSprite = "Suo";
            m_CenterBtn_ChengHao.hoverSprite = "Suo";
            m_CenterBtn_ChengHao.pressedSprite = "Suo";
            m_CenterBtn_ChengHao.disabledSprite = "Suo";
            m_CenterBtn_ChengHao.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GamePayerRolePartChiBang,false))
        {
            m_CenterBtn_TuJian.target.atlas = m_CenterBtn_ChengHao.target.atlas;
            m_CenterBtn_TuJian.normalSprite = "Suo";
            m_CenterBtn_TuJian.hoverSprite = "Suo";
            m_CenterBtn_TuJian.pressedSprite = "Suo";
            m_CenterBtn_TuJian.disabledSprite = "Suo";
            m_CenterBtn_TuJian.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLingSystem,false))
        {
            m_CenterBtn_JingLing.normalSprite = "Suo";
            m_CenterBtn_JingLing.hoverSprite = "Suo";
            m_CenterBtn_JingLing.pressedSprite = "Suo";
            m_CenterBtn_JingLing.disabledSprite = "Suo";
            m_CenterBtn_JingLing.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Marriage, false) || Global.IsForbidFun(84, false))
        {
            m_CenterBtn_YuanFen.normalSprite = "Suo";
            m_CenterBtn_YuanFen.hoverSprite = "Suo";
            m_CenterBtn_YuanFen.pressedSprite = "Suo";
            m_CenterBtn_YuanFen.disabledSprite = "Suo";
            m_CenterBtn_YuanFen.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZuoQi,false))
        {
            m_CenterBtn_ZuoQi.normalSprite = "Suo";
            m_CenterBtn_ZuoQi.hoverSprite = "Suo";
            m_CenterBtn_ZuoQi.pressedSprite = "Suo";
            m_CenterBtn_ZuoQi.disabledSprite = "Suo";
            m_CenterBtn_ZuoQi.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.DayChange,false))
        {
            m_CenterBtn_LianJin.normalSprite = "Suo";
            m_CenterBtn_LianJin.hoverSprite = "Suo";
            m_CenterBtn_LianJin.pressedSprite = "Suo";
            m_CenterBtn_LianJin.disabledSprite = "Suo";
            m_CenterBtn_LianJin.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen,false))
        {
            m_CenterBtn_MingWen.normalSprite = "Suo";
            m_CenterBtn_MingWen.hoverSprite = "Suo";
            m_CenterBtn_MingWen.pressedSprite = "Suo";
            m_CenterBtn_MingWen.disabledSprite = "Suo";
            m_CenterBtn_MingWen.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.FriendSystem,false))
        {
            m_CenterBtn_HaoYou.normalSprite = "Suo";
            m_CenterBtn_HaoYou.hoverSprite = "Suo";
            m_CenterBtn_HaoYou.pressedSprite = "Suo";
            m_CenterBtn_HaoYou.disabledSprite = "Suo";
            m_CenterBtn_HaoYou.Refresh();
        }
        bool isForbidHolyShield = Global.IsForbidFun(7900, false);
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HolyShield,false) || isForbidHolyShield)
        {
            m_CenterBtn_HolyShield.normalSprite = "Suo";
            m_CenterBtn_HolyShield.hoverSprite = "Suo";
            m_CenterBtn_HolyShield.pressedSprite = "Suo";
            m_CenterBtn_HolyShield.disabledSprite = "Suo";
            m_CenterBtn_HolyShield.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Team,false))
        {
            m_CenterBtn_DuiWu.normalSprite = "Suo";
            m_CenterBtn_DuiWu.hoverSprite = "Suo";
            m_CenterBtn_DuiWu.pressedSprite = "Suo";
            m_CenterBtn_DuiWu.disabledSprite = "Suo";
            m_CenterBtn_DuiWu.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem,false))
        {
            m_CenterBtn_ZhanMeng.normalSprite = "Suo";
            m_CenterBtn_ZhanMeng.hoverSprite = "Suo";
            m_CenterBtn_ZhanMeng.pressedSprite = "Suo";
            m_CenterBtn_ZhanMeng.disabledSprite = "Suo";
            m_CenterBtn_ZhanMeng.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Fashion,false) || Global.IsForbidFun(353, false))
        {
            m_CenterBtn_WaiGuan.normalSprite = "Suo";
            m_CenterBtn_WaiGuan.hoverSprite = "Suo";
            m_CenterBtn_WaiGuan.pressedSprite = "Suo";
            m_CenterBtn_WaiGuan.disabledSprite = "Suo";
            m_CenterBtn_WaiGuan.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Ornament,false) || Global.IsForbidFun(12103, false))
        {
            m_CenterBtn_ShiPin.normalSprite = "Suo";
            m_CenterBtn_ShiPin.hoverSprite = "Suo";
            m_CenterBtn_ShiPin.pressedSprite = "Suo";
            m_CenterBtn_ShiPin.disabledSprite = "Suo";
            m_CenterBtn_ShiPin.Refresh();
        }
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GodHead, false))
        {
            m_CenterBtn_GodHead.target.atlas = m_CenterBtn_ChengHao.target.atlas;
            m_CenterBtn_GodHead.normalSprite = "Suo";
            m_CenterBtn_GodHead.hoverSprite = "Suo";
            m_CenterBtn_GodHead.pressedSprite = "Suo";
            m_CenterBtn_GodHead.disabledSprite = "Suo";
            m_CenterBtn_GodHead.Refresh();
        }

        ActivityTipManager.RegActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceZhanMengActivityTip, (int type, ActivityTipItem args) =>
        {
            m_CenterBtn_ZhanMengTiShi.SetActive(args.IsActive);
        });
        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengElementOrnament, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_YUANSU));
        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengEquip, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_ZHUANGBEI));
        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_HeChengItem, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_DAOJU));
        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_GemOpenAll, HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_BAOSHIBAOSHI) ||
                                                                                                 HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_BAOSHISIJI));
        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_NewVerticalMountLevelUp, NewMountUILogic.CheckMountBaseHongDian() ||
                                                    NewMountUILogic.IsCanLevelUp());

        ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_NewVerticalSkowing,
                                                   NewMountSkinLogic.CheckMountSkinHongDian());
        GodHeadLianLingManager.UpdateRedPoint();

        if (Context.IsHaiwai)
        {
            var list = m_CenterBtn_MinXiangTiShi.transform.parent.parent.FindChild("touxiang_liebiao");
            if (list != null)
            {
                var back = list.transform.FindChild("kuang");
                var back1 = list.transform.FindChild("di");
                var back2 = list.transform.FindChild("neihuan");

                if (back != null)
                {
                    var sh = back.gameObject.AddComponent<ShowNetImage>();
                    if (sh != null)
                    {
                        sh.URL = "NetImages/GameRes/ResourcesImages/Liebiao_dikuang.png";
                        sh.MakePixelPerfect = true;
                    }
                }
                if (back1 != null)
                {
                    var sh = back1.gameObject.AddComponent<ShowNetImage>();
                    if (sh != null)
                    {
                        sh.URL = "NetImages/GameRes/ResourcesImages/Liebiao_texiao1.png";
                        sh.MakePixelPerfect = true;
                    }
                }
                if (back2 != null)
                {
                    var sh = back2.gameObject.AddComponent<ShowNetImage>();
                    if (sh != null)
                    {
                        sh.URL = "NetImages/GameRes/ResourcesImages/Liebiao_texiao2.png";
                        sh.MakePixelPerfect = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each side background becomes a sliced texture 600 wide, with borders of 400 and 60 on the x
    /// and z sides. The left panel then moves 35 units right and the right panel 35 units left
    /// before its grid buttons are adjusted.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        if (null != m_leftback)
        {
            UITexture t = m_leftback.GetComponent<UITexture>();
            if (null != t)
            {
                t.type = UITexture.Type.Sliced;
                t.border = new Vector4(400, 0, 60, 0);
                t.width = 600;
            }
        }      
        if (null != m_rightback)
        {
            UITexture t = m_rightback.GetComponent<UITexture>();
            if (null != t)
            {
                t.type = UITexture.Type.Sliced;
                t.border = new Vector4(400, 0, 60, 0);
                t.width = 600;
            }
        }
        
        if (null != m_left)
        {
            m_left.transform.localPosition = new Vector3(m_left.transform.localPosition.x + 35, m_left.transform.localPosition.y, m_left.transform.localPosition.z);
            InitMenu_Local(m_leftGrid);
        }
        if (null != m_right)
        {
            m_right.transform.localPosition = new Vector3(m_right.transform.localPosition.x - 35, m_right.transform.localPosition.y, m_right.transform.localPosition.z);
            InitMenu_Local(m_rightGrid);
        }
    }

    /// <summary>
    /// The shift is +23 for the left grid, -23 for the right, and 0 for any other name. For
    /// example, a left-grid Background at x = 10 moves to x = 33, while its sliced backgrounds
    /// widen to 235 to match the 235-wide collider.
    /// </summary>
    private void InitMenu_Local(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }
        int addValue = 0;
        if (obj.name == leftGrid)
        {
            addValue = 23;
        }
        if (obj.name == rightGrid)
        {
            addValue = -23;
        }

        // Only direct children are treated as buttons; deeper nodes are reached by the inner loop
        // one level down.
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
            GameObject button = obj.transform.GetChild(i).gameObject;

            if (null != button)
            {
                BoxCollider t1 = button.gameObject.GetComponent<BoxCollider>();
                if (null != t1) //按钮大小
                {
                    t1.size = new Vector3(235, t1.size.y, t1.size.z);
                }


                // "Background" and CenterBtn_ children are moved, while the named slice
                // backgrounds are resized instead; any other child is left alone.
                for (int j = 0; j < button.transform.childCount; ++j)
                {
                    GameObject buttonChildObj = button.transform.GetChild(j).gameObject;

                    if (buttonChildObj.name == "Background")
                    {
                        buttonChildObj.transform.localPosition = new Vector3(buttonChildObj.transform.localPosition.x + addValue,
                                                                            buttonChildObj.transform.localPosition.y, buttonChildObj.transform.localPosition.z);
                        
                    }
                    else if (buttonChildObj.name == "Background1" || buttonChildObj.name == "Background1 (1)" || buttonChildObj.name == "Background (1)")
                    {
                        UISprite tSp = buttonChildObj.GetComponent<UISprite>();
                        if (null != tSp)
                        {
                            tSp.type = UISprite.Type.Sliced;
                            tSp.width = 235 ;
                        }
                    }
                    else if (buttonChildObj.name.StartsWith("CenterBtn_"))
                    {
                        buttonChildObj.transform.localPosition = new Vector3(buttonChildObj.transform.localPosition.x + addValue,
                                                                           buttonChildObj.transform.localPosition.y, buttonChildObj.transform.localPosition.z);                 
                    }
                }
            }
        }
    }

    /// <summary>
    /// 对伍
    /// </summary>
    /// <param name="type"></param>
    /// <param name="args"></param>
    private void TeamActivityTipEventHandler(int type, ActivityTipItem args)
    {
        // A named method rather than a lambda, so ProcessClose can unregister it by reference.
        m_CenterBtn_DuiWuTiShi.SetActive(args.IsActive);
    }

    /// <summary>
    /// 关闭窗体
    /// </summary>
    void CloseForm()
    {
        // The isOpen guard keeps a second click from running ProcessClose twice. Here ProcessClose
        // runs before base.Close, the reverse of the order in Close.
        if (isOpen())
        {
            ProcessClose();
            UIAnimController.Instance.UnRegisterAnim(timeClose);
            base.Close();
        }
    }

    public void ShowHelpAnim(int id, int state) {
    }
}
