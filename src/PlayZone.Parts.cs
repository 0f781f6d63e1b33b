/*
 * Runs the interface side of the play zone. Init attaches listeners, InitializeGameArguments
 * resets the per-session flags in Global.Data, InitializeGameInterface builds the main UI parts,
 * and Update drives the scene and the UI every frame. Windows open and close through DalbeNo.UI,
 * Super and Root. The face handlers choose which target portrait is shown and copy life values
 * from Global.Data into it. Server round trips such as NPC clicks and map changes are split into a
 * send step and a result step. Task plots are serialised through m_PlayingTaskPlotID, and
 * EndTaskPlot restores Root and fires the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Mellalia.Xml;
using Server.Data;

/// <summary>
/// 播放区域: 初始化, 子窗口, 头像和剧情等界面部分
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 缓存的回调

    // 只创建一次的回调, 之后的通知重复使用
    static UIEventListener.VoidDelegate bgo;
    static UIEventListener.VoidDelegate bhc;
    static UIEventListener.VoidDelegate bhd;
    static DPSelectedItemEventHandler bhf;
    static DPSelectedItemEventHandler bhg;
    static EventHandler bhb;
    static EventHandler bgw;
    static AldaRix.GameEngine.JieSuanCallBack bgq;
    static Action bhh;

    // 违规警告窗口的内容 (ShowWeiGuiJingGao 关闭时清掉)
    protected ZhangHaoJingGao m_MessageBoxPart = null;

    #endregion

    /// <summary>
    /// 游戏引导界面
    /// </summary>
    public PlayGameGuideUILogic gameGuideLogic
    {
        // Nothing is cached here: every read goes back to the GameUIFrameLogic singleton, so it
        // always returns the guide logic the frame holds at that moment.
        get { return GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic; }
    }

    /// <summary>
    /// 主界面下方的菜单(背包等按钮所在)
    /// </summary>
    protected SpriteSL BottomMenu;

    /// <summary>
    /// 显示的页签, 每一位表示一个页签是否显示
    /// </summary>
    protected string showPages = "000000";

    /// <summary>
    /// 当前点击的位置, 错误提示没有指定坐标时显示在这里
    /// </summary>
    protected AldaRix.Drawing.Point CurrentMousePos = new AldaRix.Drawing.Point(-1, -1);

    private System.Random rand = new System.Random();

    /// <summary>
    /// 正在播放的剧情结束时的回调
    /// </summary>
    private EventHandler m_TaskPlotEnd;

    /// <summary>
    /// -1 means no plot is playing. Any value of zero or more makes TriggerTaskPlotByID refuse new
    /// plots until EndTaskPlot sets it back to -1.
    /// </summary>
    private int m_PlayingTaskPlotID = -1;

    #region 初始化

    /// <summary>
    /// Awake里在进入游戏前调用: 挂上界面事件和冷却通知
    /// </summary>
    protected void Init()
    {
        // The order is release, then add, then cooldown setup, so every registration happens after
        // ReleaseEvent has run.
        ReleaseEvent();
        AddAllEventListener();
        InitCoodownEvent();
    }

    /// <summary>
    /// 进入游戏前重置本次游戏的状态
    /// </summary>
    protected void InitializeGameArguments()
    {
        // The waiting flags are cleared here so that a wait left over from an earlier session
        // cannot block this one. MapConversion returns early while WaitingForMapChange is still
        // true.
        Global.Data.PlayGame = false;
        Global.Data.WaitingForMapChange = false;
        Global.Data.WaitingForSystemHelp = false;
        Global.Data.LeaderTeleporting = false;
        // LastMapCode starts out equal to the map the role is on when the session begins.
        Global.Data.LastMapCode = Global.Data.roleData.MapCode;
        CurrMapCode = -1;
        // Dropping any leftover plot state means TriggerTaskPlotByID is not blocked at start and a
        // stale end callback is never invoked.
        m_PlayingTaskPlotID = -1;
        m_TaskPlotEnd = null;
    }

    /// <summary>
    /// 建立游戏界面: 主界面(和它上面挂机中的标志), 头像, 提示, 经验条和界面定时器
    /// </summary>
    protected void InitializeGameInterface()
    {
        InitMainUI();
        // The sprite is looked up after InitMainUI, from the main UI logic. AutoFightDecoNotify
        // does nothing while this field is null.
        autoFightSprite = GameUIFrameLogic.GetInstance().m_MainUILogic.GetSprite("AutoFightSprite");
        InitializeObjectRoleFace();
        InitializeMonsterFace();
        InitSystemHintWindow();
        InitAutoSystemChat();
        InitHintQueueIcon();
        InitMenuIconBox();
        InitGameTaskBoxMini();
        InitBuffBoxMini();
        InitBufferBox();
        InitPlayerEXPBar();
        // StartUITimer is the last step, so it runs only after every part above has been
        // initialised.
        StartUITimer();
    }

    /// <summary>
    /// 登记功能预告的图标
    /// </summary>
    protected void RegGongNengIcons()
    {
        GongnengYugaoMgr.RefreshAllIcons(false);
    }

    #endregion

    #region 每帧

    /// <summary>
    /// 每帧: 场景(精灵的加载和移动, 自动寻路, 挂机)和界面(返回键, 主角头像)
    /// </summary>
    void Update()
    {
        // Scene work runs before UI rendering in each frame, so the UI sees the scene state
        // already updated for this frame.
        SceneUpdate();
        onUIRenderFrame();
    }

    #endregion

    #region 子窗口

    /// <summary>
    /// 创建界面部件, path为空时用类型名; show为false时先不显示, 等SetContent时再显示
    /// </summary>
    protected static T NEW<T>(string path = "", bool show = true) where T : Component
    {
        // If U3DUtils.NEW returns null, that null is returned as is and no activation is
        // attempted.
        T part = U3DUtils.NEW<T>(path);
        if (null != part)
        {
            part.gameObject.SetActive(show);
        }
        return part;
    }

    /// <summary>
    /// 初始化子窗口(名字和标题)
    /// </summary>
    protected void InitChildWindow(GChildWindow win, string title)
    {
        Super.InitChildWindow(win, title);
    }

    /// <summary>
    /// 关闭并销毁子窗口 (不再触发它的ChildWindowClose)
    /// </summary>
    public void CloseChildWindow(GChildWindow win)
    {
        if (null == win)
        {
            return;
        }
        // The window is hidden first and then removed from Root.
        win.Visibility = false;
        Root.Remove(win, true);
    }

    /// <summary>
    /// 关闭放在 root 上的子窗口
    /// </summary>
    public void CloseChildWindow(SpriteSL root, GChildWindow win)
    {
        Super.CloseChildWindow(root, win);
    }

    /// <summary>
    /// 关闭无标题窗口
    /// </summary>
    protected void CloseNoTitleWindow(NoTitleWindow win)
    {
        if (null == win)
        {
            return;
        }
        Super.CloseNoTitleWindow(Root, win);
    }

    /// <summary>
    /// 把子窗口限制在主窗口范围内
    /// </summary>
    protected void LimitChildWindowRange(GChildWindow win)
    {
        if (null == win)
        {
            return;
        }
        // maxLeft is the furthest left edge at which the body still fits. For example, a 1280-wide
        // main window and a 400-wide body give 880, so Left 1000 becomes 880 and Left -20 becomes
        // 0.
        double maxLeft = Global.GlobalMainWindow.ActualWidth - win.BodyWidth;
        // The header height counts against the vertical room along with the body height. For
        // example, a 720-high window with header 40 and body 500 gives maxTop 180.
        double maxTop = Global.GlobalMainWindow.ActualHeight - win.HeadHeight - win.BodyHeight;
        // The inner Math.Max(0, maxLeft) handles a window wider than the main window. There
        // maxLeft is negative, the bound becomes 0, and the window is pinned to the left edge.
        win.Left = Math.Max(0, Math.Min(win.Left, Math.Max(0, maxLeft)));
        win.Top = Math.Max(0, Math.Min(win.Top, Math.Max(0, maxTop)));
        // Top grows downward, but local y grows upward, so the transform receives the negated Top.
        // The existing z is kept.
        win.transform.localPosition = new Vector3((float)win.Left, -(float)win.Top, win.transform.localPosition.z);
    }

    /// <summary>
    /// 关闭所有NPC相关的窗口(对话, 任务, 出售, 膜拜)
    /// </summary>
    protected void CancelNPCDialogWindows()
    {
        CloseNPCDialogWindow();
        CloseNPCNewTaskWindow();
        CloseNPCDoingTaskWindow();
        CloseNPCSaleWindow();
        CloseNPCMobaiWindow();
    }

    /// <summary>
    /// 关闭日常任务提醒窗口
    /// </summary>
    /// <param name="gotoTask">关闭后是否打开任务界面</param>
    public void CloseDialyTaskAlert(bool gotoTask)
    {
        if (null != DialyTaskAlertWindow)
        {
            DialyTaskAlertWindow.Visibility = false;
            CloseChildWindow(DialyTaskAlertWindow);
            // Clearing the field makes a later call skip the close step, and the field no longer
            // refers to the removed window.
            DialyTaskAlertWindow = null;
        }
        if (gotoTask)
        {
            // The task UI opens after the alert is gone. It opens whenever gotoTask is true, even
            // if no alert was open.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, false, true, true, null);
        }
    }

    /// <summary>
    /// 关闭角色详细属性界面(界面框架里有它时)
    /// </summary>
    protected void CloseDetailAttribPart()
    {
        // A close is only requested for a window type that the frame has registered in UINameDic.
        if (GameUIFrameLogic.GetInstance().UINameDic.ContainsKey((int)E_UIWindows_Type.E_UIWindows_RoleAttr))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleAttr, false, false);
        }
    }

    /// <summary>
    /// 关闭防沉迷(健康游戏)窗口
    /// </summary>
    protected void CloseHealthUiWindow()
    {
        if (null != FangChenMiWindow)
        {
            FangChenMiWindow.Visibility = false;
            CloseChildWindow(FangChenMiWindow);
            FangChenMiWindow = null;
        }
        // The DalbeNo close runs whether or not FangChenMiWindow was set.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FangChenMi, false, false);
    }

    /// <summary>
    /// 打开缺少金币/元宝等的引导窗口
    /// </summary>
    protected void ShowGuideWindow(BaodianUILogic.GuideType guideType)
    {
        // No callback and two empty strings are passed, so only the guide type is supplied.
        ShowBaodianGuideWindow(guideType, null, string.Empty, string.Empty);
    }

    /// <summary>
    /// 打开死亡记录(装备掉落记录), 在复活界面里显示
    /// </summary>
    protected void ShowDeathRecordWindow(EquipFallRecordDetail detail)
    {
        if (null == detail)
        {
            return;
        }
        // The record detail travels as the open parameter of the revive window. A null detail
        // opens nothing.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Relife, true, false, true, true, detail);
    }

    /// <summary>
    /// NPC对话里的"出售": 打开背包, 在物品提示上把物品卖给NPC
    /// </summary>
    protected void StartSaleGoodsToNpc()
    {
        // This goes through ShowUI's BackPack case, which opens the warehouse window with param 0.
        ShowUI(ChuanQiUI.BackPack, 0);
    }

    /// <summary>
    /// 按传奇界面编号打开界面; param 是界面的附加参数(页签等)
    /// </summary>
    public void ShowUI(ChuanQiUI ui, int param = 0)
    {
        // Each ChuanQiUI value is mapped to a frame window type, which is then opened with param
        // as its argument. Setting and FanKui take a separate path, and any value without a case
        // returns without opening anything.
        E_UIWindows_Type winType;
        switch (ui)
        {
            case ChuanQiUI.BackPack:
                // 便携包(仓库, GETGOODSLISTBYSITE -1000): 仓库打开它的格子和旁边的背包
                winType = E_UIWindows_Type.E_UIWindows_CangKu;
                break;
            case ChuanQiUI.BangHui:
                winType = E_UIWindows_Type.E_UIWindows_FightTeamManager;
                break;
            case ChuanQiUI.Charactor:
                winType = E_UIWindows_Type.E_UIWindows_ROLE;
                break;
            case ChuanQiUI.ChongZhi:
                winType = E_UIWindows_Type.E_UIWindows_ChongZhi;
                break;
            case ChuanQiUI.DuanZaoQianghua:
                winType = E_UIWindows_Type.E_UIWindows_EquipIntensify;
                break;
            case ChuanQiUI.EmailPart:
                winType = E_UIWindows_Type.E_UIWindows_MailUI;
                break;
            case ChuanQiUI.FanKui:
            case ChuanQiUI.Setting:
                // 设置界面的按钮(关闭, 换角色, 退出 …)由 ShowSystemSettingWindow 接上
                ShowSystemSettingWindow(param);
                // This case returns instead of breaking because the settings window is not opened
                // through the DalbeNo.UI call below.
                return;
            case ChuanQiUI.FuLi:
                winType = E_UIWindows_Type.E_UIWindow_FuLiLogic;
                break;
            case ChuanQiUI.FuLi_DengJiLiBao:
                winType = E_UIWindows_Type.E_UIWindow_FuLiItemLevel;
                break;
            case ChuanQiUI.HaoYouRequest:
                winType = E_UIWindows_Type.E_UIWindows_FriendUIRequestList;
                break;
            case ChuanQiUI.HeChengZhuangBei:
                winType = E_UIWindows_Type.E_UIWindows_HeCheng_Equip;
                break;
            case ChuanQiUI.JingNeng:
                winType = E_UIWindows_Type.E_UIWindows_Skill;
                break;
            case ChuanQiUI.TaskPart:
                winType = E_UIWindows_Type.E_UIWindows_TaskUI;
                break;
            case ChuanQiUI.WanShouChang:
                winType = E_UIWindows_Type.E_UIWindows_ZuoQi;
                break;
            case ChuanQiUI.YongZheZhiLu:
                winType = E_UIWindows_Type.E_UIWindows_YongZheZhiLu;
                break;
            case ChuanQiUI.ZhiHuanPart:
                winType = E_UIWindows_Type.E_UIWindows_Trade_Sell;
                break;
            case ChuanQiUI.ZhuanSheng:
                winType = E_UIWindows_Type.E_UIWindows_ZhuanShengUI;
                break;
            case ChuanQiUI.ZhuangBeiHuiShou:
                winType = E_UIWindows_Type.E_UIWindows_Fashion_HuiShou;
                break;
            case ChuanQiUI.ZuDuiFuBen:
                winType = E_UIWindows_Type.E_UIWindows_DuoRenFuBenUIlogic;
                break;
            default:
                return;
        }
        // param is handed to the window as its open argument. For example,
        // ShowUI(ChuanQiUI.TaskPart, 2) opens the task window with 2.
        DalbeNo.UI(winType, true, false, true, true, param);
    }

    #endregion

    #region 头像

    /// <summary>
    /// 选择显示哪个头像: -1全部隐藏, 0其他角色, 1怪物, 2BOSS(或卡片怪), 3采集
    /// </summary>
    protected void SetFaceVisiable(int faceType)
    {
        // A faceType of -1 matches none of 0 to 3, so every open portrait is hidden and the gather
        // window is closed.
        OtherRoleInfoUILogic roleInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        if (null != roleInfoLogic && roleInfoLogic.isOpen())
        {
            // Only windows that are already open are toggled here; closed ones are never opened.
            roleInfoLogic.SetInfoState(0 == faceType);
        }

        MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
        if (null != monsterFaceLogic && monsterFaceLogic.isOpen())
        {
            monsterFaceLogic.MonsterVisibility = (1 == faceType);
            // The monster and boss portraits exclude each other: at most one of the two flags ends
            // up true.
            monsterFaceLogic.BossVisibility = (2 == faceType);
        }

        // 采集界面只在采集头像时保留
        if (3 != faceType && null != GameUIFrameLogic.GetInstance().m_CaiJiLogic && GameUIFrameLogic.GetInstance().m_CaiJiLogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_CaiJiLogic.Close();
        }
    }

    /// <summary>
    /// 主角头像需要刷新时(bRefushRoleFace), 刷新主角的生命和魔法
    /// </summary>
    protected void RefushRoleFace()
    {
        // bRefushRoleFace works as a dirty flag. It is cleared before the refresh, so further
        // calls do nothing until something sets it again.
        if (!bRefushRoleFace)
        {
            return;
        }
        bRefushRoleFace = false;
        // The flag is consumed even when there is no scene or leader, so that refresh is simply
        // dropped.
        if (null != scene && null != scene.Leader)
        {
            RoleInfoManager.Instance.UpdateRoleLife(scene.Leader, true);
        }
    }

    /// <summary>
    /// 主角(或roleID为-1时就是主角)的生命魔法变化: 下一帧刷新主角头像
    /// </summary>
    protected void NotifyLeaderRoleFace(int roleID)
    {
        // A negative roleID is treated as the leader. The flag is set and then immediately
        // consumed by the RefushRoleFace call.
        if (roleID < 0 || roleID == Global.Data.roleData.RoleID)
        {
            bRefushRoleFace = true;
            RefushRoleFace();
        }
    }

    /// <summary>
    /// 角色被攻击或复活后刷新头像: 主角刷新自己的头像, 其他的刷新正在显示的头像
    /// </summary>
    protected void NotifyRoleFace(int roleID, int attackerRoleID, bool isLeader = false)
    {
        if (isLeader)
        {
            NotifyLeaderRoleFace(roleID);
            return;
        }
        // Non-leader updates apply only to the role whose face is currently shown (objectFaceID).
        // All other IDs are ignored.
        if (roleID != objectFaceID)
        {
            return;
        }
        if (GSpriteTypes.Other == ObjectFaceType)
        {
            UpdateOtherRoleHMP(roleID);
        }
        else if (GSpriteTypes.Monster == ObjectFaceType)
        {
            MonsterData monsterData = null;
            MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
            if (null != monsterFaceLogic && monsterFaceLogic.isOpen() && Global.Data.SystemMonsters.TryGetValue(roleID, out monsterData) && null != monsterData)
            {
                // A boss shown with this ID receives the raw life value through UpdateLife. Any
                // other match goes to the monster bar, which is skipped when the maximum is zero.
                if (monsterFaceLogic.BossVisibility && monsterFaceLogic.BossRoleID == roleID)
                {
                    monsterFaceLogic.UpdateLife(monsterData.LifeV);
                }
                else if (monsterData.MaxLifeV > 0)
                {
                    monsterFaceLogic.MonsterLifePercent = monsterData.LifeV / monsterData.MaxLifeV;
                }
            }
        }
    }

    /// <summary>
    /// 正在显示的其他角色头像的生命魔法
    /// </summary>
    protected void UpdateOtherRoleHMP(int roleID)
    {
        OtherRoleInfoUILogic roleInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        // The method returns unless the open info window belongs to this role, so an update for
        // one role never overwrites another role's display.
        if (null == roleInfoLogic || !roleInfoLogic.isOpen() || roleInfoLogic.RoleID != roleID)
        {
            return;
        }
        RoleData roleData = null;
        if (!Global.Data.OtherRoles.TryGetValue(roleID, out roleData) || null == roleData)
        {
            return;
        }
        // Negative life is shown as 0. For example, LifeV -15 with MaxLifeV 300 gives "0/300".
        roleInfoLogic.LifeText = (roleData.LifeV <= 0 ? 0 : roleData.LifeV).ToString() + "/" + roleData.MaxLifeV.ToString();
        if (roleData.MaxLifeV > 0)
        {
            // The cast to double keeps the fraction: 150 / 300.0 gives 0.5.
            roleInfoLogic.LifePercent = roleData.LifeV / (double)roleData.MaxLifeV;
        }
        if (roleData.SDPropertyMaxVal > 0)
        {
            roleInfoLogic.MagicPercent = roleData.SDPropertyVal / roleData.SDPropertyMaxVal;
        }
    }

    /// <summary>
    /// 队友的生命变化: 更新队伍数据里的生命, 并刷新队伍列表
    /// </summary>
    protected void UpdateTeamHP(SpriteLifeChangeData data)
    {
        // Without data or an active copy team with a member list, nothing is updated.
        if (null == data || null == Global.Data.CurrentCopyTeamData || null == Global.Data.CurrentCopyTeamData.TeamRoles)
        {
            return;
        }
        bool changed = false;
        // Every member with a matching ID is updated, not just the first. The team list then
        // refreshes once, and only if at least one member changed.
        for (int i = 0; i < Global.Data.CurrentCopyTeamData.TeamRoles.Count; i++)
        {
            CopyTeamMemberData member = Global.Data.CurrentCopyTeamData.TeamRoles[i];
            if (null != member && member.RoleID == data.roleID)
            {
                member.MaxLifeV = data.lifeV;
                member.CurrentLifeV = data.currentLifeV;
                changed = true;
            }
        }
        if (changed && null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTeamList();
        }
    }

    /// <summary>
    /// 刷新主角经验条
    /// </summary>
    protected void RefreshLeaderExprienceBar()
    {
        // Both the bar and the role data must exist; otherwise nothing is refreshed.
        if (null == LeaderExperience || null == Global.Data.roleData)
        {
            return;
        }
        LeaderExperience.RefreshTime();
    }

    /// <summary>
    /// 进入场景时, 按场景类型决定主界面的显示
    /// </summary>
    protected void SetMainUIForScene()
    {
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (null == mainUI || !mainUI.isOpen())
        {
            return;
        }
        // The main UI's real-time state is rechecked first, and then its visibility is set from
        // uiVisible.
        mainUI.CheckRealTimeState();
        mainUI.bSetVisible = uiVisible;
        // 竞技场的挑战(580, 1829)藏起的任务框和顶部按钮: 回到普通地图时再显示
        TaskBoxMiniUILogic taskBox = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;
        // The box is restored only in a Normal scene class. A box that is hidden while in any
        // other scene class stays hidden.
        if (null != taskBox && !taskBox.bSetVisible && Global.GetMapSceneUIClass() == SceneUIClasses.Normal)
        {
            taskBox.bSetVisible = true;
            mainUI.DisplayTopBtns(true);
        }
    }

    /// <summary>
    /// 下一层武学可以激活时提示玩家
    /// </summary>
    protected void TryShowNextWuXueLevelGuangHuan()
    {
        if (!Global.CanActiveNextWuXueLevel())
        {
            return;
        }
        // The next level is the stored common parameter plus one, so a stored 3 gives level 4, and
        // the hint shows that level's name.
        int nextLevel = 1 + Global.GetRoleCommonUseParamsValue(8);
        SystemHintWindow.AddRoleInfoHintText(uint.MaxValue, Global.GetWuXueName(nextLevel));
    }

    /// <summary>
    /// 下一层经脉可以激活时提示玩家
    /// </summary>
    protected void TryShowNextJingMaiLevelGuangHuan()
    {
        if (!Global.CanActiveNextJingMaiLevel())
        {
            return;
        }
        // The same rule applies as for martial arts, using a different common parameter: a stored
        // 5 shows the name of level 6.
        int nextLevel = 1 + Global.GetRoleCommonUseParamsValue(7);
        SystemHintWindow.AddRoleInfoHintText(uint.MaxValue, Global.GetJingMaiNameNew(nextLevel));
    }

    #endregion

    #region NPC

    /// <summary>
    /// 点击NPC(或雕像): 向服务器发点击, 服务器回复CLICKON后再打开对话
    /// </summary>
    public void ProcessNpcClickOnStart(SpriteNotifyEventArgs e)
    {
        if (null == e)
        {
            return;
        }
        // Only the request is sent here. The dialog opens later, in ProcessNpcClickOnResult, when
        // the server replies.
        GameInstance.Game.SpriteClickOnNPC(Global.Data.roleData.MapCode, e.RoleID, e.ExtensionID);
    }

    /// <summary>
    /// 服务器回复点击NPC: 打开这个NPC的对话窗口(采集NPC没有对话: 采集完时 CaiJiLogic 点它只为报告采集)
    /// </summary>
    public void ProcessNpcClickOnResult(NPCData data)
    {
        // The config is looked up only when data exists. A missing config entry does not block the
        // dialog; only a gather NPC does.
        NPCInfoVO npcVO = null != data ? ConfigVO<NPCInfoVO>.Instance.GetData(data.ExtensionID) : null;
        if (null == data || (null != npcVO && npcVO.IsGatherNPC))
        {
            return;
        }
        ShowNPCDialogWindow(data.NPCID, data.ExtensionID, false, data.MapCode);
    }

    #endregion

    #region 场景通知

    /// <summary>
    /// 切换地图请求(踩到传送点或服务器通知): 发给服务器, 服务器回复MAPCHANGE后再切换
    /// </summary>
    protected void MapConversion(int teleportID, int toMapCode, int toX, int toY, int toDirection)
    {
        // WaitingForMapChange makes the request one-shot: further calls are dropped until the flag
        // is cleared again, as InitializeGameArguments does.
        if (Global.Data.WaitingForMapChange)
        {
            return;
        }
        // The flag is set before sending, so a second trigger that arrives before the reply is
        // already blocked.
        Global.Data.WaitingForMapChange = true;
        GameInstance.Game.SpriteMapConversion(teleportID, toMapCode, toX, toY, toDirection);
    }

    /// <summary>
    /// 主角进入或离开安全区: 记下是否在安全区(换线等操作只能在安全区做)
    /// </summary>
    protected void SafeRegionNotfiy(object sender, bool inSafeRegion)
    {
        // Leaving the safe region clears FirstLeaveSafeArea. Entering it leaves that field
        // unchanged.
        Global.IsInSafeRegion = inSafeRegion;
        if (!inSafeRegion)
        {
            FirstLeaveSafeArea = false;
        }
    }

    /// <summary>
    /// 自动寻路的标志: state为0时显示(正在寻路), 其他值隐藏
    /// </summary>
    protected void AutoFindRoadDecoNotify(object sender, StateNotifyEventArgs e)
    {
        if (null != autoFindRoad)
        {
            // A null event argument hides the marker, just as any non-zero state does.
            autoFindRoad.gameObject.SetActive(null != e && 0 == e.state);
        }
    }

    /// <summary>
    /// 自动战斗的标志: state为0时显示, 其他值隐藏
    /// </summary>
    protected void AutoFightDecoNotify(object sender, StateNotifyEventArgs e)
    {
        if (null != autoFightSprite)
        {
            // Here too, a null argument hides the marker, so a missing event never leaves it
            // showing.
            autoFightSprite.gameObject.SetActive(null != e && 0 == e.state);
        }
    }

    /// <summary>
    /// 跟随战斗的标志: state为0时显示, 其他值隐藏
    /// </summary>
    protected void AutoFollowDecoNotify(object sender, StateNotifyEventArgs e)
    {
        if (null != followFightSprite)
        {
            followFightSprite.gameObject.SetActive(null != e && 0 == e.state);
        }
    }

    #endregion

    #region 事件

    private void OnFuBenEvent(PlayGameContolEvent evt)
    {
        // Script hints arrive in evt.argu. Anything that is not a ScriptEventArgs is ignored.
        ScriptEventArgs args = null == evt ? null : evt.argu as ScriptEventArgs;
        if (null == args)
        {
            return;
        }
        ExecuteNPCScriptHint(args.NpcID, args.ScriptID, args.Hint);
    }

    /// <summary>
    /// 事件引导: 引导的事件已经发生, 关闭这个引导窗口
    /// </summary>
    private void OnSystemWizardEvent(PlayGameContolEvent evt)
    {
        // argu must be a boxed int, which is the ID of the wizard window to remove. Any other
        // payload is ignored.
        if (null == evt || !(evt.argu is int))
        {
            return;
        }
        RemoveSystemWizardWindow((int)evt.argu);
    }

    /// <summary>
    /// 在提示队列里加一个提示图标
    /// </summary>
    private void OnAddHintIconEvent(PlayGameContolEvent evt)
    {
        // The payload must be a HintTypes value. Without the hint queue logic, nothing is added.
        if (null == evt || !(evt.argu is HintQueueUILogic.HintTypes))
        {
            return;
        }
        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (null != hintQueue)
        {
            hintQueue.AddNewHint((HintQueueUILogic.HintTypes)evt.argu);
        }
    }

    /// <summary>
    /// 战盟敌对列表变化(null表示清空): 刷新战盟大厅里显示的敌对战盟
    /// </summary>
    protected void OnBangHuiEmemyListChange(BangHuiEnemyListData enemyListData)
    {
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != house && house.isOpen())
        {
            // Enemy data is added only when present, but the enemy list is redrawn either way, so
            // a null change redraws from what the hall already holds.
            if (null != enemyListData)
            {
                house.AddBangHuiEnemyEvent(enemyListData);
            }
            house.ShowEnemyBangHui();
        }
    }

    /// <summary>
    /// 从NPC处买东西完成: goodsZs是买到的数量
    /// </summary>
    protected void OnBuyFromNpcCompleted(long goodsZs)
    {
        // A count of zero or less shows no success hint.
        if (goodsZs <= 0)
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"));//购买成功
    }

    /// <summary>
    /// 显示战盟操作的错误结果
    /// </summary>
    public static void ShowZhanMengResultHint(int result)
    {
        // The error text is shown with the Goods icon and -1 as both the goods ID and the count.
        Super.HintMainText(BangHuiErrorCodes.GetErrorMsg(result), 0, MainHintLogic.HintIconType.Goods, -1, -1);
    }

    /// <summary>
    /// This static pass-through lets the static code in this class reach Super.HintMainText with
    /// all five arguments.
    /// </summary>
    protected static void HintMainText(string text, int hintType, MainHintLogic.HintIconType iconType, int goodsID, int goodsCount)
    {
        Super.HintMainText(text, hintType, iconType, goodsID, goodsCount);
    }

    #endregion

    #region 测试(GM)

    /// <summary>
    /// GM命令: 给自己一个物品
    /// </summary>
    public void GMGetGoodsByID(int goodsID, int count, int binding, int level, int appendLevel, int lucky, int excellence)
    {
        // The command is sent as a chat text starting with -addid. Its arguments, in order, are
        // the zone role name, goods ID, count, binding, level, append level, lucky and excellence.
        string cmd = string.Format("-addid {0} {1} {2} {3} {4} {5} {6} {7}", Global.FormatZoneRoleName(Global.Data.roleData), goodsID, count, binding, level, appendLevel, lucky, excellence);
        GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, ChatMsgState.Normal);
    }

    /// <summary>
    /// GM命令: 给自己一件装备
    /// </summary>
    public void GMGetEquipByID(int goodsID, int level, int appendLevel, int lucky, int excellence, int binding)
    {
        // The arguments are reordered into GMGetGoodsByID's order, with the count fixed at 1.
        GMGetGoodsByID(goodsID, 1, binding, level, appendLevel, lucky, excellence);
    }

    /// <summary>
    /// 测试用: 完成身上的这个任务
    /// </summary>
    public void SetTaskToComplete(int taskID)
    {
        if (null == Global.Data.roleData.TaskDataList)
        {
            return;
        }
        // Only the first task whose DoingTaskID matches is completed. Its DbID is sent along with
        // the task ID.
        for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
        {
            TaskData taskData = Global.Data.roleData.TaskDataList[i];
            if (null != taskData && taskData.DoingTaskID == taskID)
            {
                GameInstance.Game.SpriteCompleteTask(0, taskID, taskData.DbID);
                return;
            }
        }
    }

    /// <summary>
    /// 测试用: 身上有重复的任务时只留第一个
    /// </summary>
    public void ClearDupMainTask()
    {
        List<TaskData> taskList = Global.Data.roleData.TaskDataList;
        if (null == taskList)
        {
            return;
        }
        List<int> taskIDs = new List<int>();
        // i advances only when an entry is kept, because RemoveAt shifts the next entry into slot
        // i. For example, IDs [5, 7, 5] keep 5 and 7 and remove the second 5 at index 2.
        for (int i = 0; i < taskList.Count; )
        {
            if (null == taskList[i] || taskIDs.Contains(taskList[i].DoingTaskID))
            {
                // Null entries and repeated IDs are removed in place from roleData's own list.
                taskList.RemoveAt(i);
                continue;
            }
            taskIDs.Add(taskList[i].DoingTaskID);
            i++;
        }
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 隐藏组队副本和战场的伤害(战绩)面板
    /// </summary>
    public void HideALLZuduiFubenDamageBox()
    {
        HideZuduiFubenDamageBox();
        HideBattleScoreBox();
    }

    #endregion

    #region 任务剧情

    /// <summary>
    /// 新任务是否触发了剧情(触发了剧情, 任务界面等剧情结束后再刷新)
    /// </summary>
    protected bool OnTestNewTask(int taskID)
    {
        // The mode and task ID go to TriggerTaskPlot. The return value says whether a plot
        // started.
        return TriggerTaskPlot(SystemHelpModes.NewTask, taskID);
    }

    protected bool OnTestModTask(int taskID)
    {
        return TriggerTaskPlot(SystemHelpModes.TaskOk, taskID);
    }

    protected bool OnTestCompTask(int taskID)
    {
        return TriggerTaskPlot(SystemHelpModes.CompTask, taskID);
    }

    /// <summary>
    /// 按触发条件找剧情并播放; param 是任务ID(进入地图时为地图编号). 返回是否开始了剧情
    /// </summary>
    public bool TriggerTaskPlot(SystemHelpModes mode, int param = -1, EventHandler onEnd = null)
    {
        // For ToMap with no map given (a negative param), the current map code is used instead.
        if (SystemHelpModes.ToMap == mode && param < 0)
        {
            param = Global.Data.roleData.MapCode;
        }
        // A negative plot ID means no plot is configured for this mode and param, so nothing is
        // hidden or started.
        int plotID = Global.GetTaskPlotItemByMode((int)mode, param);
        if (plotID < 0)
        {
            return false;
        }
        return TriggerTaskPlotByID(plotID, onEnd);
    }

    /// <summary>
    /// 播放一个剧情: 播放时界面隐藏, 结束后恢复界面并调用onEnd. 已经在播放剧情时返回false
    /// </summary>
    public bool TriggerTaskPlotByID(int plotID, EventHandler onEnd = null)
    {
        // Only one plot plays at a time. A request made during a plot returns false, and its onEnd
        // is never called.
        if (m_PlayingTaskPlotID >= 0)
        {
            return false;
        }
        XElement plotItem = Global.GetTaskPlotXmlItemByID(plotID);
        if (null == plotItem)
        {
            return false;
        }
        // The state is stored before the coroutine starts, and Root stays hidden until EndTaskPlot
        // shows it again.
        m_PlayingTaskPlotID = plotID;
        m_TaskPlotEnd = onEnd;
        Root.Visibility = false;
        StartCoroutine(PlayTaskPlot(plotItem));
        return true;
    }

    /// <summary>
    /// 剧情的内容是客户端的过场动画, 这里没有动画可播, 下一帧就结束
    /// </summary>
    private IEnumerator PlayTaskPlot(XElement plotItem)
    {
        // yield return null waits exactly one frame before the plot ends.
        yield return null;
        EndTaskPlot();
    }

    private void EndTaskPlot()
    {
        // The callback is taken and cleared, and the playing ID is reset, before onEnd runs. This
        // lets onEnd start a new plot through TriggerTaskPlotByID without being refused, and
        // without the new callback being wiped afterwards.
        EventHandler onEnd = m_TaskPlotEnd;
        m_TaskPlotEnd = null;
        m_PlayingTaskPlotID = -1;
        Root.Visibility = true;
        if (null != onEnd)
        {
            onEnd(this, EventArgs.Empty);
        }
    }

    #endregion
}
