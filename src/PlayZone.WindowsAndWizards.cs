/*
 * Opens, toggles and closes PlayZone's windows and wizard prompts, and runs a periodic UI timer
 * that keeps hints and panels current. Many entry points first check the current map scene class
 * and show a localized hint instead of opening when that scene forbids it. Wizard popups are kept
 * in SystemWizardWinsDict, keyed by wizard type. Child windows live in fields such as
 * FangChenMiWindow, and a null field means the window is closed. StartUITimer makes UITimer_Tick
 * run every 500 ms. That tick drives checks for activity tips, equipment and bag, potions, the
 * daily reset and the face panels, and several of them skip work until their own last-run
 * timestamp is old enough.
 */
using System;
using System.Collections.Generic;
using AldaRix;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.GameCore;
using Server.Data;
using Server.Tools;
using Server.Protocol;
using UnityEngine;
using Network = AldaRix.GameEngine.Network.GameInstance;
using UDT = System.UInt32;
using SDT = System.Int32;
// 如果在unity中，必须加入该文件引用下面的头文件
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{  
    /// <summary>
    /// Opens a dungeon window chosen by showIndex: 0 and 1 open their windows through DalbeNo.UI.
    /// For 2 it does not open a window; it only switches the already-open daily dungeon window to
    /// that tab. Any other index does nothing after the scene check.
    /// </summary>
    public void ShowFubenWindow(int showType=0, int showIndex=0)
    {
        // Dungeon windows can only be reached from a Normal scene; every other scene class gets a
        // hint and nothing opens.
        if (Global.GetMapSceneUIClass() != SceneUIClasses.Normal)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANWUFAJINRU3378"));
            return;
        }
        if (showIndex == 0)
        {
            // 【铜币副本】
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JinBiFuBen, true, true, true, true, null);
        }
        else if (showIndex == 1)
        {
            // 【经验副本】
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingYanFuBen, true, true, true, true, null);
        }
        else if (showIndex == 2)
        {
            // 【活动】
             RiChangFuBenUIlogic RiChangFuBenUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic) as RiChangFuBenUIlogic;
             // The tab switch applies only if the daily dungeon UI instance exists and is open.
             if (RiChangFuBenUI != null && RiChangFuBenUI.isOpen())
             {
                 RiChangFuBenUI.SetChooseType(showIndex);
             }

        }
    }

    /// <summary>
    /// Opens the base activity window, then fetches its instance to select startType. xiangxiType
    /// uses -1 to mean no specific detail panel; any other value is cast to RiChangPart_enum and
    /// that panel is opened.
    /// </summary>
    public void ShowOnlineHuoDongWindow(ActivityPart_enum startType, int xiangxiType=-1)
    {
        if (Global.GetMapSceneUIClass() != SceneUIClasses.Normal)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANWUFAJINRU3379"));
            return;
        }
        // The window is opened before the instance is fetched, so the lookup below can find the
        // freshly shown UI.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, true, true, true, true, null);
        ActityBaseUILogic BaseActivityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (BaseActivityUI != null)
        {
            BaseActivityUI.ShowUI(startType);
            // 打开特定活动详细查找器
            if(xiangxiType != -1)
            {
                BaseActivityUI.OpenZHiDingPanel((RiChangPart_enum)xiangxiType);
            }
        }       
    }

    // 显示邮箱
    protected void ShowEmailWindow(bool caching = false, string shouJianRen = "")
    {
        // Unlike the other windows here, mail is blocked only in the KFXuHuanFuBen scene class;
        // all other scenes may open it.
        if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
        {
            Super.HintMainText(TMLocalization.Get("STR_KUAFUFUBENZHONGGAI2471"));
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MailUI, true, true, true, true, null);
    }

    // 关闭灵晶仓库窗口
    protected void CloseJingLingCangKuWindow()
    {
    }

    // 显示灵晶仓库窗口
    protected void ShowJingLingCangKuWindow(bool caching = false, bool forceShowNavi = false)
    {
    }

    // 显示便捷奇石行囊窗口
    private void ShowPortableBagWindow(bool caching = false, bool forceShowNavi = false)
    {
        // The portable bag is shown as the BackPack UI at index 0, so it opens the same UI as the
        // regular backpack.
        ShowUI(ChuanQiUI.BackPack,0);
    }

    // 关闭积分回收窗口
    protected void CloseJiFenHuiShouWindow()
    {
    }

    // 显示自动打金窗口
    protected void ShowAutoPlayWindow(bool caching = false, int nStartIndex = 0)
    {
        // Auto play has no window of its own; nStartIndex is forwarded to the system settings
        // window.
        ShowSystemSettingWindow(nStartIndex);
    }

    // 元宝合成
    protected void CloseSyntesizeWindow()
    {
    }
    /// <summary>
    /// Checks whether the MergeEquip feature is unlocked. GongnengYugaoMgr fills state, prev and
    /// playerLv by ref, and those values are passed to the hint so it can explain the unlock
    /// condition.
    /// </summary>
    public void ShowSyntesizeWindow(bool caching = false, int id = 0, GoodsData goodsData = null)
    {
        int state = 0;
        int prev = 0;
        int playerLv = 0;
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MergeEquip, ref state, ref prev, ref playerLv) )
        {
            UIHelper.HintGongNengOpenCondition(GongNengIDs.MergeEquip, state, prev, playerLv);
            return;
        }
    }
    // 显示镶嵌宝石窗口
    protected void ShowEnchaseBijouWindow()
    {
        // A PlayGameContolEvent with null arguments is dispatched before the window is built.
        Global.GlobalEventDispatcher.dispatchEvent(new PlayGameContolEvent(null, null));
        // A new window is created on every call and assigned to EnchaseBijouWindow, so any
        // reference held there before is replaced.
        EnchaseBijouWindow = U3DUtils.NEW<GChildWindow>();

        // Horizontal placement is the centred left for a 1000-wide layout shifted right by 105 +
        // 78 = 183 pixels. Vertically it is the centred top for a 600-high layout moved down by 50
        // - 16 = 34.
        EnchaseBijouWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 105 + 78;
        EnchaseBijouWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 600) + 50 - 16;

        // The header is 358x39 at the origin. The body starts at y 64 and is 358x437.
        EnchaseBijouWindow.HeadLeft = 0;
        EnchaseBijouWindow.HeadTop = 0;
        EnchaseBijouWindow.HeadWidth = 358;
        EnchaseBijouWindow.HeadHeight = 39;
        EnchaseBijouWindow.BodyLeft = 0;
        EnchaseBijouWindow.BodyTop = 64;
        EnchaseBijouWindow.BodyWidth = 358;
        EnchaseBijouWindow.BodyHeight = 437;

        InitChildWindow(EnchaseBijouWindow, TMLocalization.Get("STR_BAOSHIXIANGQIAN1094"));

        // The window becomes visible only once it is added to Root, after its layout and title are
        // set.
        Root.Add(EnchaseBijouWindow);
    }


    public void CloseTeamWindow()
    {
        // Closing is delegated to TeamUIManager; PlayZone keeps no team window field of its own.
        TeamUIManager.CloseTeamUI();
    }


    /// <summary>
    /// Looks up the wizard popup stored for a wizard type. It returns null when the type has no
    /// entry, so callers can use null to mean "not showing".
    /// </summary>
    protected NoTitleWindow FindSystemWizardWindow(int wizardType)
    {
        NoTitleWindow win = null;
        if (!SystemWizardWinsDict.ContainsKey(wizardType))
            return null;

        win = SystemWizardWinsDict.GetValue(wizardType);

        return win;
    }
    /// <summary>
    /// Closes and forgets the wizard popup of a type. A missing key or a null stored window leaves
    /// the dictionary untouched. Otherwise the entry is removed, the window is closed and its Tag
    /// is cleared, so FindSystemWizardWindow reports it gone afterwards.
    /// </summary>
    protected void RemoveSystemWizardWindow(int wizardType)
    {
        NoTitleWindow win = null;
        if (!SystemWizardWinsDict.ContainsKey(wizardType))
            return;

        win = SystemWizardWinsDict.GetValue(wizardType);
        if (null != win)
        {
            SystemWizardWinsDict.Remove(wizardType);
            CloseNoTitleWindow(win);
            win.Tag = null;
            win = null;
        }
    }
    /// <summary>
    /// Clearing the field after closing makes later null checks treat the battle hint as gone, and
    /// repeated calls do nothing.
    /// </summary>
    protected void CloseBattleHintWindow()
    {
        if (null != BattleHintWindow)
        {
            CloseChildWindow(BattleHintWindow);
            BattleHintWindow = null;
        }
    }
    protected void CloseArenaBattleHintWindow()
    {
        if (null != ArenaBattleHintWindow)
        {
            CloseChildWindow(ArenaBattleHintWindow);
            ArenaBattleHintWindow = null;
        }
    }
    /// <summary>
    /// Closes the anti-addiction window and also drops fangchenmiPart, since that part exists only
    /// inside this window.
    /// </summary>
    protected void CloseFangChenWindow()
    {
        if (null != FangChenMiWindow)
        {
            CloseChildWindow(FangChenMiWindow);
            FangChenMiWindow = null;
            fangchenmiPart = null;
        }
    }
    /// <summary>
    /// Works as a toggle: if the window is already showing, a call closes it instead of opening a
    /// second one. mode chooses the background image and how the window answers a close request.
    /// </summary>
    protected void ShowFangChenMiPartWindow(int mode=0)
    {
        if (null != FangChenMiWindow)
        {
            CloseFangChenWindow();
            return;
        }

        FangChenMiWindow = U3DUtils.NEW<GChildWindow>();

        // Positioned at the centred left for a 1000-wide layout plus 400, and the centred top for
        // a 430-high layout.
        FangChenMiWindow.Left = Super.GetChildLeft((int)Global.GlobalMainWindow.ActualWidth, 1000) + 400;
        FangChenMiWindow.Top = Super.GetChildTop((int)Global.GlobalMainWindow.ActualHeight, 430);

        FangChenMiWindow.HeadLeft = 0;
        FangChenMiWindow.HeadTop = 0;
        FangChenMiWindow.HeadWidth = 271;
        FangChenMiWindow.HeadHeight = 64;
        FangChenMiWindow.BodyLeft = 0;
        FangChenMiWindow.BodyTop = 64;
        FangChenMiWindow.BodyWidth = 271;
        FangChenMiWindow.BodyHeight = 265;

        InitChildWindow(FangChenMiWindow, TMLocalization.Get("STR_FANGCHENMIRENZHENG3388"));
        // The close handler closes the window and returns true only in mode 0. Other modes return
        // false and leave the window open.
        FangChenMiWindow.ChildWindowClose = (object s, EventArgs e) =>
            {
                if (mode == 0)
                CloseFangChenWindow();
                else
                    return false;
                return true;
            };

        Root.Add(FangChenMiWindow);
        fangchenmiPart = U3DUtils.NEW<FangChenMiPart>();

        // Mode 0 uses the first background and mode 1 the second. Any other mode leaves
        // BodyBackgroundURL unset.
        if (mode == 0)
            fangchenmiPart.BodyBackgroundURL = new ImageURL(PathUtils.GetGameResImageURL("Images/Plate/fangchengmi_bak.png"),false);
        else if (mode == 1)
            fangchenmiPart.BodyBackgroundURL = new ImageURL(PathUtils.GetGameResImageURL("Images/Plate/fangchengmi_bak2.png"), false);

        // The part fills the body minus margins: 271 - 18 = 253 wide and 265 - 9 = 256 high. It is
        // then placed at offset 9, 0 inside the body presenter.
        fangchenmiPart.InitPartSize((int)FangChenMiWindow.BodyWidth - 18, (int)FangChenMiWindow.BodyHeight - 9);
        FangChenMiWindow.SetContent(FangChenMiWindow.BodyPresenter, fangchenmiPart, 9, 0, true);
        
    }

    /// <summary>
    /// Announces a newly accepted task and may start its story plot. It returns without showing
    /// anything when the NewTask wizard is not allowed, the task has no config entry, or the role
    /// is below the task's level limit.
    /// </summary>
    public void ShowNewTaskWizard(int taskID)
    {
        if (!Super.CanShowSystemWizard((int)SystemHintWindow.WizardTypes.NewTask))
        {
            return;
        }

        // 如果完成领取任务的窗口存在，先删除
        RemoveSystemWizardWindow((int)SystemHintWindow.WizardTypes.NewTask);
        // Both the NewTask and TaskOk popups are removed so a stale prompt does not stay up beside
        // the new one.
        RemoveSystemWizardWindow((int)SystemHintWindow.WizardTypes.TaskOk);

        TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(taskID);
        if (taskVO == null)
            return;

        // 必须达到要求等级，才有可能接任务
        int limitLv = taskVO.LimitLevel;
        // A LimitLevel of 0 or less means no limit. With limit 30, a level 29 role returns here
        // and a level 30 role continues.
        if (limitLv > 0 && Global.Data.roleData.Level < limitLv)
            return;

        // 是否剧情任务
        if (taskVO.TaskClass == 0)
        {
            // 关闭引导面板
            RemoveSystemWizardWindow((int)SystemHintWindow.WizardTypes.Story_FirstNav);
        }

        // The hint text is the localized "accepted new task" string with the task title
        // substituted in, passed with UInt32.MaxValue as the first argument.
        SystemHintWindow.AddRoleInfoHintText(UInt32.MaxValue, StringUtil.substitute(TMLocalization.Get("STR_JIESHOULIAOXINRENWU3402"), new object[] { taskVO.Title }));

        if (TriggerTaskPlot(SystemHelpModes.NewTask, taskID))
        {
            return;
        }
    }
    /// <summary>
    /// Handles reaching or finishing a task's goal. It may stop auto pathing for daily tasks,
    /// reshow the task prompt when only the first target is done, or cancel auto fighting and walk
    /// to the task. canShow true skips the plot and auto-fight handling.
    /// </summary>
    public void ShowCompleteTaskWizard(int taskID, bool canShow=false)
    {
        int taskClass = TaskVOLogic.GetTaskClassByID(taskID);

        // Task classes 3 to 8 are handled as daily tasks. The count check below runs before the
        // wizard permission check, so it applies even when the TaskOk wizard is not allowed.
        if (taskClass >= 3 && taskClass <= 8)
        {
            DailyTaskData dailyTaskData = TaskManager.FindDailyTaskDataByTaskClass(taskClass);
            int taskCount = 0;

            if (null != dailyTaskData)
                taskCount = dailyTaskData.RecNum;

            int maxTaskCount = TaskManager.GetMaxDailyTaskNum(taskClass, dailyTaskData);

            // Auto pathing is cancelled when the recorded count reaches one below the maximum.
            // With a maximum of 10, a RecNum of 9 cancels it. A missing daily record counts as 0.
            if (taskCount >= maxTaskCount - 1)
            {
                scene.CancelAutoFindRoad(true);
            }
        }

        if (!Super.CanShowSystemWizard((int)SystemHintWindow.WizardTypes.TaskOk))
        {
            return;
        }

        // 如果完成任务任务的窗口存在, 先删除
        RemoveSystemWizardWindow((int)SystemHintWindow.WizardTypes.TaskOk);

        TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(taskID);
        if (taskVO == null)
            return ;

        bool canFinis = false;
        TaskData taskData = TaskManager.GetTaskDataByID(taskID);
        if (null == taskData)
            return;

        //检查任务条件是否满足
        if (Super.JugeTaskComplete(taskVO, taskData.DoingTaskVal1, taskData.DoingTaskVal2))
            canFinis = true;

        // When the task is not yet finished, the new-task prompt is shown again only in one case.
        // Target 1 must be done, target 2 must not be done, and DoingTaskVal2 must be 0 or less.
        // In every unfinished case the method returns here.
        if (!canFinis)
        {
            if (Super.JugeTaskTargetComplete(taskVO, 1, taskData.DoingTaskVal1))
            {
                if (!Super.JugeTaskTargetComplete(taskVO, 2, taskData.DoingTaskVal2) && taskData.DoingTaskVal2 <=0)
                    ShowNewTaskWizard(taskID);
            }

            return;
        }

        int npcid = 0, mapCode = -1, rarity = 3;
        int taskTargetCount;
        int face = -1, action = -1, taskGoodsId = 0;
        int curTaskTargetCount = 0;

        // GetTaskDestNPCID fills curTaskTargetCount. It is compared with the count each target
        // reports below.
        Super.GetTaskDestNPCID(taskVO, ref mapCode, ref rarity, ref curTaskTargetCount);
        Super.GetTaskTargetID(taskVO, 1, out npcid, out mapCode, out face, out taskTargetCount, out face, false, out action, out taskGoodsId);

        // Target 2 is examined only when target 1 reports a nonzero face or a count different from
        // the current one. Only when target 2 also does so does the prompt and auto-fight handling
        // run.
        if (face != 0 || (curTaskTargetCount != taskTargetCount))
        {
            Super.GetTaskTargetID(taskVO, 2, out npcid, out mapCode, out rarity, out taskTargetCount, out face, false, out action, out taskGoodsId);
            if (face != 0 || (curTaskTargetCount != taskTargetCount))
            {
                // 如果已经打开领取任务的窗口,先删除
                RemoveSystemWizardWindow((int)SystemHintWindow.WizardTypes.NewTask);

                // The plot is triggered before auto fighting is cancelled. If a plot started, the
                // method returns without starting auto pathing, so the plot is not interrupted by
                // movement.
                if (!canShow)
                {
                    // 弹窗口需要优先引导
                    bool plotTask = TriggerTaskPlot(SystemHelpModes.TaskOk, taskID);

                    // 如果是自动打怪中
                    if (Global.IsAutoFighting() && Global.GetMapSceneUIClass() == SceneUIClasses.Normal)
                    {
                        SceneUIClasses uiClass = Global.GetMapSceneUIClass();                
                        Global.Data.GameScene.CancelAutoFight(0, true);

                        if (plotTask)
                            return ;
                        // 自动寻路
                        Super.ProccessAutoTaskFindRoad(taskID, false, true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only checks whether a life-potion purchase prompt may be shown. It returns when the wizard
    /// is not allowed or when either potion prompt is already showing, so the two potion prompts
    /// never stack.
    /// </summary>
    public void ShowBuyLifeDrugsWizard()
    {
        if (!Super.CanShowSystemWizard((int)SystemHintWindow.WizardTypes.LifeDrugs))
        {
            return;
        }

        // 如果红药窗口存在, 不处理
        NoTitleWindow win = FindSystemWizardWindow((int)SystemHintWindow.WizardTypes.LifeDrugs);
        if (null != win)
            return;

        // 如果魔药窗口存在, 不处理
        win = FindSystemWizardWindow((int)SystemHintWindow.WizardTypes.MagicDrugs);
        if (null != win)
            return;
    }
    /// <summary>
    /// Mirror of ShowBuyLifeDrugsWizard for magic potions. It checks the same two wizard types in
    /// the opposite order.
    /// </summary>
    public void ShowBuyMagicDrugsWizard()
    {
        if (!Super.CanShowSystemWizard((int)SystemHintWindow.WizardTypes.MagicDrugs))
        {
            return;
        }

        // 如果蓝药窗口存在, 不处理
        NoTitleWindow win = FindSystemWizardWindow((int)SystemHintWindow.WizardTypes.MagicDrugs);
        if (null != win)
            return;

        // 如果红药窗口存在, 不处理
        win = FindSystemWizardWindow((int)SystemHintWindow.WizardTypes.LifeDrugs);
        if (null != win)
            return;
    }

    /// <summary>
    /// Shows one help popup at a time. While one exists, further modes are queued on its
    /// WaittingModes list instead of creating another popup.
    /// </summary>
    public void ShowSystemHelpWindowWindow(int mode, string hintText="")
    {
        if (null != systemHelpPart)
        {
            systemHelpPart.WaittingModes.Add(mode);
            return ;
        }

        systemHelpPart = U3DUtils.NEW<SystemHelpPart>();
        if (null == systemHelpPart)
            return;

        // The popup is parented to the special stage's game object and refreshed with 9900, then
        // scaled by 1.39 on every axis.
        U3DUtils.AddChild(GameAppRoot.m_MainGame.SpecialStage.gameObject, systemHelpPart.gameObject);

        systemHelpPart.GetComponent<UIPanelContain>().RefreshAll(9900);
        systemHelpPart.HintText = hintText;
        systemHelpPart.InitPartSize(350, 20);
        systemHelpPart.transform.localScale = new Vector3(1.39f, 1.39f, 1.39f);

        // When InitPartData rejects the mode, the half-built part is destroyed, removed from the
        // stage and the field cleared, so the next call starts fresh.
        if (!systemHelpPart.InitPartData(mode))
        {
            if (null != systemHelpPart)
            {
                systemHelpPart.Destroy();
                GameAppRoot.m_MainGame.SpecialStage.Remove(systemHelpPart);        
                systemHelpPart = null;
            }
            return;
        }

        // The close callback does the same teardown and clears systemHelpPart. The next
        // ShowSystemHelpWindowWindow call then builds a new popup instead of queueing.
        systemHelpPart.ToClose = (object s, EventArgs e) =>
            {
                if (null != systemHelpPart)
                {
                    systemHelpPart.Destroy();
                    GameAppRoot.m_MainGame.SpecialStage.Remove(systemHelpPart);
                    systemHelpPart = null;
                }
            };
    }

    /// <summary>
    /// Hooks PlayZone's handlers into the skill and goods managers. Cooldown notifications reach
    /// the main UI only after this has run.
    /// </summary>
    protected void InitCoodownEvent()
    {
        // 技能进入冷却
        SkillManager.NotifyAddCoolDown = NotifyAddCoolDown;
        GoodsManager.NotifyGoodsAddCoolDown = NotifyAddGoodsCoolDown;    
    }

    protected void NotifyAddGoodsCoolDown(System.Object sender, System.Object _e)
    {
       
    }

    protected void NotifyAddCoolDown(System.Object sender, System.Object _e)
    {
        // EventArgs.Empty is treated as no data and ignored. Other arguments are read as
        // CoolDownEventArgs, and the skill id and draw ticks are passed on only while the main UI
        // is open.
        if (_e == System.EventArgs.Empty)
            return;

        CoolDownEventArgs e = _e as CoolDownEventArgs;
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null && mainUI.isOpen())
        {
            mainUI.SetSkillCoolDown(e.SkillID, e.ToDrawTicks);
        }

    }

    // 显示系统帮助提示
    protected void ShowSystemHelpWindow(int mode, string hintText = "")
    {
        // 系统帮助
        SystemHelpMgr.ShowSystemHelp((SystemHelpModes)mode, -1);

        // The help system is told first, with -1 as its second argument, and only then is the
        // popup shown or queued.
        ShowSystemHelpWindowWindow(mode, hintText);
    }

    // 处理仙盟事件
    protected void ProcessFactionEvent(int index = -1)
    {
        // Faction actions are refused in the HuanYingSiYuan scene class. A role without a faction
        // name is also refused when index is 307.
        if (Global.GetMapSceneUIClass() == SceneUIClasses.HuanYingSiYuan)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
            return;
        }
        
        if (string.IsNullOrEmpty(Global.Data.roleData.BHName))
        {
            if (index == 307)
            {
                Super.HintMainText(TMLocalization.Get("STR_JIARUZHANMENGCAIJIN3398"));
                return;
            }
            
        }

  
    }

    // 处理商城事件
    protected void ProcessMallEvent(int toBuyGoodsID = 0)
    {
        // Opens the mall with toBuyGoodsID forwarded and the other arguments fixed at false and 0.
        ShowMallWindow(false, toBuyGoodsID, 0);
    }

    // 处理坐骑窗口
    protected void ProcessHorseEvent(bool showPopupGetHorse = false)
    {
        // The horse window is page 1 of the leader attribute window. showPopupGetHorse is
        // forwarded so that window can pop the get-horse prompt.
        ShowLeaderAttributeWindow(1, showPopupGetHorse);
    }

    // 处理宠物窗口
    protected void ProcessPetEvent(bool showPopupGetPet = false)
    {

    }

    // 处理集市事件
    protected void ProcessMarketEvent(int tabIndex = 0, int toViewOtherRoleID = 0, string toViewOtherRoleName = "")
    {

    }

  
    // 处理快速战斗事件
    public void ProcessQuickFightEvent()
    {
        // Acts as a toggle: it starts auto fighting when idle and cancels it when already running.
        if (!Global.IsAutoFighting())
        {
            // 玩家寻路
            Global.Data.GameScene.StartAutoFight();
        }
        else
        {
            // 取消玩家寻路
            Global.Data.GameScene.CancelAutoFight(0, true);
        }
    }

    // 刷新怪物和其他角色头像
    protected void UpdateFaceUI(long ticks)
    {
        // Skips work until at least 1770 ticks have passed since LastUpdateFaceUITicks.
        if (ticks - LastUpdateFaceUITicks < 1770)
            return;

        MonsterFaceLogic monsterFace = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
        if (monsterFace != null && monsterFace.isOpen())
        {
            // Each visible face panel is hidden once ObjectsManager can no longer find its sprite,
            // for example after the monster or boss leaves the scene.
            if (monsterFace.MonsterVisibility)
            {
                GSprite monster = ObjectsManager.FindSprite(monsterFace.MonsterRoleID);
                if (monster == null)
                    monsterFace.MonsterVisibility = false;
            }

            if (monsterFace.BossVisibility)
            {
                GSprite boss = ObjectsManager.FindSprite(monsterFace.BossRoleID);
                if (boss == null)
                    monsterFace.BossVisibility = false;
            }
        }

        OtherRoleInfoUILogic otherRoleInfo = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        if (otherRoleInfo != null && otherRoleInfo.isOpen())
        {
            // The other-role panel is switched off when that role's sprite is no longer found.
            GSprite otherRole = ObjectsManager.FindSprite(otherRoleInfo.RoleID);
            if (otherRole == null)
                otherRoleInfo.SetInfoState(false);
        }
    }

    protected void SetCJWanChengweiLingquCount()
    {
    }

    // 处理显示时间内的活动提示数量
    protected void ProcessActivityTipCountInShowTimeCount()
    {
        double nowTicks = Global.GetCorrectLocalTime();
        // Runs at most once per 5000 ticks, using LastActivityTipCountInShowTimeTicks as the last
        // run time.
        if (nowTicks - LastActivityTipCountInShowTimeTicks < 5000)
            return;

        LastActivityTipCountInShowTimeTicks = nowTicks;

        int activityState;
        string activityInfo;
        ActivityTime activityTime = new ActivityTime();
        // The count comes from a freshly created ActivityTime. activityState and activityInfo are
        // filled but not used here; only the count is pushed to tip entry 1008.
        int tipCount = Global.GetActivityTipCountInShowTime(activityTime, out activityState, out activityInfo);

        ActivityTipManager.OnChangeItemCountValue(1008, tipCount);
    }

    // 检查装备和背包
    protected void ProcessEquipStrongAndBagCheck()
    {
        double nowTicks = Global.GetCorrectLocalTime();
        // Throttled to once per 5000 ticks through LastEquipStrongCheckTicks, which is updated
        // before the checks run.
        if (nowTicks - LastEquipStrongCheckTicks < 5000)
            return;

        LastEquipStrongCheckTicks = nowTicks;

        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (hintQueue != null)
        {
            hintQueue.CheckBagItemChange();
            hintQueue.CheckEquipBroken();
            hintQueue.CheckEquipInvalid();
            hintQueue.CheckZhanMengTaskFenXiang();
        }

        // Item collection runs on every pass that clears the throttle, even when the hint queue UI
        // is missing.
        SystemGuaJiUILogic.CollectItems();
    }

    // 检查生命和魔法, 缺少药品时提示
    private void ProcessLifeMagicCheck()
    {
        // Warns about missing potions when life or magic drops below the auto-fight thresholds.
        // Potion use is allowed only on maps whose settings permit auto drinking.
        if (Global.Data == null || Global.Data.roleData == null)
            return;

        // Values are percentages: 300 of 1000 life gives 30.
        float lifePercent = 100f * Global.Data.roleData.LifeV / Global.Data.roleData.MaxLifeV;
        float magicPercent = 100f * Global.Data.roleData.MagicV / Global.Data.roleData.MaxMagicV;
        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;

        // 切换地图时读取地图是否允许自动喝药
        if (CurrMapCode != Global.Data.roleData.MapCode)
        {
            CurrMapCode = Global.Data.roleData.MapCode;
            SettingMapVO mapVO = ConfigVO<SettingMapVO>.Instance.GetData(CurrMapCode);
            if (mapVO != null)
            {
                CanAutoDrinkBlood = mapVO.AutoBlood == 1;
                CanAutoDrinkMagic = mapVO.AutoMagic == 1;
            }
        }

        bool needLife = false;
        bool needMagic = false;
        if (Global.Data.AutoFightData != null)
        {
            // With LifeLessThanX at 50 and life at 30 percent on a map that allows blood potions,
            // needLife is true. Without AutoFightData, neither potion is ever needed.
            needLife = lifePercent < Global.Data.AutoFightData.LifeLessThanX && CanAutoDrinkBlood;
            needMagic = magicPercent < Global.Data.AutoFightData.MagicLessThanX && CanAutoDrinkMagic;
        }

        if (needLife || needMagic)
        {
            int goodsID = 0;
            // When g_bIsYaoPinTip is set, no potion hint is added, even if potions are needed.
            if (!Global.g_bIsYaoPinTip)
            {
                bool lackLifeGoods = false;
                if (needLife)
                {
                    lackLifeGoods = true;
                    // The candidate ids come from a comma-separated system parameter, and each
                    // piece is converted with Convert.ToInt32. lackLifeGoods stays true unless a
                    // usable id also has goods data. goodsID keeps the last usable id found,
                    // whether or not it had goods data.
                    string lifeGoodsIDs = ConfigSystemParam.GetSystemParamByName("AutoAddLifeVGoodsIDs", true);
                    foreach (string idText in lifeGoodsIDs.Split(','))
                    {
                        int id = Convert.ToInt32(idText);
                        if (GoodsManager.CanUseGoods(id, false, false, true, null))
                        {
                            goodsID = id;
                            GoodsData goodsData = GoodsManager.GetGoodsDataByID(id);
                            if (goodsData != null)
                            {
                                lackLifeGoods = false;
                                break;
                            }
                        }
                    }
                }

                bool lackMagicGoods = false;
                if (needMagic)
                {
                    lackMagicGoods = true;
                    // The magic search shares goodsID with the life search, so after both loops it
                    // holds the last usable id from either list.
                    string magicGoodsIDs = ConfigSystemParam.GetSystemParamByName("AutoAddMagicVGoodsIDs", true);
                    foreach (string idText in magicGoodsIDs.Split(','))
                    {
                        int id = Convert.ToInt32(idText);
                        if (GoodsManager.CanUseGoods(id, false, false, true, null))
                        {
                            goodsID = id;
                            GoodsData goodsData = GoodsManager.GetGoodsDataByID(id);
                            if (goodsData != null)
                            {
                                lackMagicGoods = false;
                                break;
                            }
                        }
                    }
                }

                // A life warning takes priority. The magic warning is queued only when no life
                // warning was added. Either one needs goodsID above 0.
                if (lackLifeGoods && goodsID > 0)
                {
                    if (hintQueue != null)
                        hintQueue.AddNewHint(HintQueueUILogic.HintTypes.YaoPinTip);
                }
                else if (lackMagicGoods && goodsID > 0 && hintQueue != null)
                {
                    hintQueue.AddNewHint(HintQueueUILogic.HintTypes.YaoPinTipMaigc);
                }
            }
        }
        else if (hintQueue != null)
        {
            // When neither potion is needed, both potion hints are removed and the queue is
            // processed with true.
            hintQueue.RemoveHint(HintQueueUILogic.HintTypes.YaoPinTip, true);
            hintQueue.RemoveHint(HintQueueUILogic.HintTypes.YaoPinTipMaigc, true);
            hintQueue.ProcessHintQueue(true);
        }
    }

    // 启动界面定时器
    protected void StartUITimer()
    {
        // The timer ticks every 500 ms. Sub-steps that need slower rates check their own
        // timestamps inside UITimer_Tick.
        UITimer = new AldaRix.GameEngine.DispatcherTimer("PlayZone_GameCtrl_UITimer");
        UITimer.Interval = TimeSpan.FromMilliseconds(500);
        UITimer.Tick = UITimer_Tick;
        UITimer.Start();
    }

    // 处理每日信息
    protected void ProcessDailyInfo()
    {
        // Runs at most once per 10000 ticks, tracked by LastCurrentDayOfYearLastTick.
        long nowTicks = Global.GetCorrectLocalTime();
        if (nowTicks - LastCurrentDayOfYearLastTick < 10000)
            return;

        LastCurrentDayOfYearLastTick = nowTicks;

        DateTime now = Global.GetCorrectDateTime();
        // A negative CurrentDayOfYear means not yet set. The first pass only records the day of
        // the month. Later passes reset AdorationCount to 0 when the day of the month changes.
        if (CurrentDayOfYear < 0)
        {
            CurrentDayOfYear = now.Day;
        }
        else if (now.Day != CurrentDayOfYear)
        {
            CurrentDayOfYear = now.Day;
            Global.Data.roleData.AdorationCount = 0;
        }
    }

    /// <summary>
    /// Runs on every 500 ms UI tick, but does nothing until a scene exists.
    /// </summary>
    protected void UITimer_Tick(object sender, object e)
    {
        if (scene == null)
            return;

        long nowTicks = Global.GetCorrectLocalTime();
        ActivityTipManager.OnTimer(nowTicks);
        SystemHelpMgr.TimerTick(nowTicks);

        // The wizard, tip, bag and potion checks run before the hint queue is processed. Hints
        // they add in this tick are handled in the same tick.
        ShowNewTiShiGoodsWizard();
        ShowNewEquipGoodsWizard();
        ShowTouBaoWizard();
        ShowGetGoodsHintEx();
        ProcessActivityTipCountInShowTimeCount();
        ProcessEquipStrongAndBagCheck();
        ProcessLifeMagicCheck();
        ProcessDailyInfo();
        AutoExpandBagGridTime();

        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (hintQueue != null)
        {
            hintQueue.OnTimer(nowTicks);
            hintQueue.ProcessHintQueue(false);
        }

        // Face panels and push messages are updated after the hint queue. LeaderExperience
        // refreshes its time on every tick when present.
        UpdateFaceUI(nowTicks);
        ProcessSendPushMessageID();

        if (LeaderExperience != null)
            LeaderExperience.RefreshTime();
    }

    /// <summary>
    /// Acts on the result of looking up a role by name. otherRoleID -1 or a negative olineState
    /// shows the "role offline" message. A positive olineState shows a message that includes that
    /// state. Only an olineState of 0 reaches the opCode switch.
    /// </summary>
    protected void ProcessQueryIDByName(string name, int opCode, int otherRoleID, int olineState)
    {
        if (otherRoleID == -1)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN132"), new object[] { name }));
            return;
        }

        if (olineState < 0)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN132"), new object[] { name }));
            return;
        }

        if (olineState > 0)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEZAIXIANSHANGWU133"), new object[] { name, olineState }));
            return;
        }

        int tmp;
        switch (opCode)
        {
            // Code 0 requests the other role's attributes. Code 3 starts a goods exchange with 1
            // and -1 as its other arguments.
            case 0:
                // 查看属性
                Network.Game.SpriteGetOtherAttrib(otherRoleID);
                break;
            // Code 1 sends SpriteTeam with 3, and the TeamFreePick setting is sent as 1 when on
            // and 0 when off. Code 2 sends SpriteTeam with 4 and a fixed 1, then shows the request
            // hint.
            case 1:
                // 邀请组队
                tmp = Global.Data.SysSetting.TeamFreePick ? 1 : 0;
                Network.Game.SpriteTeam(3, otherRoleID, 0, tmp);
                break;
            case 2:
                // 申请入队
                Network.Game.SpriteTeam(4, otherRoleID, 0, 1);
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_SHENQINGRUDUIQINGQIU3401")));
                break;
            case 3:
                // 物品交易
                Network.Game.SpriteGoodsExchange(otherRoleID, 1, -1);
                break;
            // Code 4 passes the role id and name to ProcessMarketEvent on tab 0. Codes 5 and 6,
            // and any unlisted code, do nothing.
            case 4:
                // 集市
                ProcessMarketEvent(0, otherRoleID, name);
                break;
            case 5:
                // 出售
                break;
            case 6:
                // 求购
                break;
        }

    
    }
}
