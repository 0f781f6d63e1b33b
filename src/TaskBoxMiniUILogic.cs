/*
 * Drives a collapsible task-and-team box on the main game screen. InitializeComponent finds
 * widgets by name and wires handlers. RefreshTasks reads TaskManager and role data to fill one
 * label per task kind, the Zhuanzhi row, and pooled side and bounty rows; clicking those rows
 * starts auto pathing or opens other windows. SetTargetPos stores route targets in MapCode,
 * TaskID, TargetType, NpcID and ToPosX/ToPosY, and BodyClick reads them later. The team tab lists
 * the other members of Global.Data.CurrentCopyTeamData, and Update refreshes the follow markers
 * and the double-reward marker every frame.
 */
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



    public class TaskBoxMiniUILogic : TMUIBase
    {
        /// <summary>
        /// Child names that InitializeComponent passes to GetSprite, GetLabel and GetGameObject.
        /// Each must match a child name in the loaded UI exactly for the lookup to find it.
        /// </summary>
        private const string TaskBtn = "TaskBtn";

        private const string TeamBtn = "TeamBtn";

        private const string MainTaskBak = "MainTaskBak";

        private const string OtherTaskBak = "OtherTaskBak";

        private const string Zhuanzhi = "Zhuanzhi";

        private const string DescBtn = "DescBtn";

        private const string CloseBtn = "CloseBtn";

        private const string zhuanzhiinfo = "zhuanzhiinfo";

        /// <summary>
        /// The text before '|' is part of the child name. Pooled side rows are named "F|..." and
        /// bounty rows "B|..." or "C|...". The click handlers for pooled rows read only the part
        /// after '|'.
        /// </summary>
        private const string OtherTaskInfo = "B|OtherTaskInfo";

        private const string MainTaskInfo = "A|MainTaskInfo";

        private const string AnimMainTaskRect = "AnimMainTaskRect";

        private const string Task = "Task";

        private const string Team = "Team";

        private const string member = "member";

        /// <summary>
        /// Completion effect object. SetEffectEnable1 turns it on and, through the ShowEffect
        /// coroutine, turns it off again after 1.5 seconds.
        /// </summary>
        private const string renwuwancheng = "renwuwancheng";

        /// <summary>
        /// New-target effect. ShowNewTaskTarget restarts or hides it, and OnEnalbeCallBack and
        /// SetVisible both switch it off.
        /// </summary>
        private const string newRenwumubiao = "RenWu_XinMuBiao_effect";

        private const string memberList = "memberList";

        private const string TaskScrollView = "TaskScrollView";

        private const string TaskTable = "TaskTable";

        private const string TaskTransform = "TaskTransform";

        private const string MenuUI = "MenuUI";

        private const string BackSprite = "BackSprite";

        private const string level = "level";

        private const string hpinfo = "hpinfo";

        private const string memberName = "memberName";

        private const string instate = "instate";

        private const string leave = "leave";

        private const string captain = "captain";

        /// <summary>
        /// Child names inside each member row. menuPos anchors the context menu opened by
        /// ClickMemberItem. FollowFightingObj is the follow marker set by RefreshFollowFight.
        /// </summary>
        protected const string n_menuPos = "menuPos";

        private const string hpPt = "hpPt";

        protected const string n_FollowFightingObj = "FollowFightingObj";

        /// <summary>
        /// Static handle to the live box, assigned in OnUILoadFinish and again in Close. It is also
        /// stored on GameUIFrameLogic so other windows can reach it.
        /// </summary>
        public static TaskBoxMiniUILogic Instance;

        public UISprite m_TaskBtn;

        public UISprite m_TeamBtn;

        private UISprite m_Zhuanzhi;

        private UISprite m_DescBtn;

        /// <summary>
        /// Arrow button that collapses and expands the task list. CloseTesk handles its clicks, and
        /// RefreshButton and ShowTaskList swap its sprite and position.
        /// </summary>
        public UISprite m_CloseBtn;

        private UISprite m_BackSprite;

        private UILabel m_zhuanzhiinfo;

        private UILabel m_OtherTaskInfo;

        private UILabel m_MainTaskInfo;

        /// <summary>
        /// Highlight object for the main row. ShowEffect(bool) toggles it; InitializeComponent
        /// turns it on.
        /// </summary>
        private GameObject m_AnimMainTaskRect;

        public GameObject m_Task;

        public GameObject m_Team;

        private GameObject m_member;

        private GameObject m_renwuwancheng;

        /// <summary>
        /// Effect object that ShowNewTaskTarget replays by deactivating and reactivating it.
        /// </summary>
        private GameObject m_newRenwumubiao;

        private UITable m_memberList;

        private UIScrollView m_TaskScrollView;

        private UITable m_TaskTable;

        private GameObject m_TaskTransform;

        private GameObject m_MenuUI;

        /// <summary>
        /// Optional callback run at the end of CloseTesk when the current scene class is one of the
        /// instance types listed there. When it is null, nothing extra runs.
        /// </summary>
        public FuBenDelegate fuBenDelegate;

        /// <summary>
        /// Static copy of the scene class, taken in TeamBtnClickHandler and m_TaskBtnFunc.
        /// OnCreateTeamBtnClick reads it to pick a mapId, so that choice follows the scene seen at
        /// the last tab click.
        /// </summary>
        public static SceneUIClasses E_fubenType;

        protected const string n_TargetNameLb = "TargetNameLb";

        protected const string n_ExpAddLb = "ExpAddLb";

        protected const string n_ExpAddBar = "ExpAddBar";

        protected const string n_NoSearchingObj = "NoSearchingObj";

        protected const string n_SearchingObj = "SearchingObj";

        protected const string n_BtnCreateTeam = "BtnCreateTeam";

        protected const string n_BtnCancelSearch = "BtnCancelSearch";

        protected const string n_Slider = "Slider";

        protected UILabel m_TargetNameLb;

        protected UILabel m_ExpAddLb;

        protected GameObject m_ExpAddBar;

        protected GameObject m_NoSearchingObj;

        protected GameObject m_SearchingObj;

        protected GameObject m_BtnCreateTeam;

        protected GameObject m_BtnCancelSearch;

        protected UISlider m_Slider;

        private const string ZhanMengRiCHangTaskInfo = "C|ZhanMengRiCHangTaskInfo";

        private const string ZhanMengRiChangShuangBeiObj = "ZhanMengRiChangShuangBeiObj";

        private UILabel m_WuZiCaiJiTaskInfo;

        private UILabel m_ZhanMengRiCHangTaskInfo;

        private UISprite m_ZMRCFXSpr;

        private GameObject m_ZhanMengRiChangShuangBeiObj;

        private const string WuZiCaiJiTaskInfo = "D|WuZiCaiJiTaskInfo";

        private const string ZMRCFXSpr = "ZMRCFXSpr";

        private const string YinDaoJianTou = "YinDaoJianTou";

        private GameObject m_YinDaoJianTou;

        private GameObject m_mainTaskGuideArrow;

        private const string ShenYuanShangJinTaskInfo = "E|ShenYuanShangJinTaskInfo";

        private const string ShangJinDoubleTime = "ShangJinDoubleTime";

        private UILabel m_ShenYuanShangJinTaskInfo;

        private GameObject m_ShangJinDoubleTime;

        /// <summary>
        /// True while the current main task's LimitLevel is above the role level. When RefreshTasks
        /// finds the limit lifted, it shows m_mainTaskGuideArrow, hides the other guide arrow and
        /// clears this flag.
        /// </summary>
        private bool m_isMainTaskLimitByLevel;

        /// <summary>
        /// Used with breforeMainTaskId so RefreshTasks decides the guide arrow for a level-locked
        /// main task once per task id, not on every refresh. AddWaitingTask also sets it after
        /// showing the arrow.
        /// </summary>
        private bool showYinDaoFinish;

        private int breforeMainTaskId;

        /// <summary>
        /// Seconds RefreshDelayMemberList waits before laying out the member rows again.
        /// </summary>
        public const int Delay_Time = 2;

        /// <summary>
        /// Daily double-reward window for the ZhanMeng daily row. OnUILoadFinish parses it from the
        /// "ZMRWDoubleTimes" parameter; Update compares it with the current time.
        /// </summary>
        private int _startHours = 0;

        private int _startMinutes = 0;

        private int _endHours = 0;

        private int _endMinutes = 0;

        /// <summary>
        /// TweenPosition on the main row. While it is enabled, Update invalidates the label every
        /// frame.
        /// </summary>
        private TweenPosition m_MainTaskInfoTween;

        /// <summary>
        /// Gate for the collapse/expand toggle in CloseTesk; the toggle runs only while this is
        /// true.
        /// </summary>
        private bool canhideClose = true;

        private Dictionary<GameObject, float> leaveDict = new Dictionary<GameObject, float>();

        /// <summary>
        /// True while the task list is expanded. CloseTesk flips it; RefreshButton and ShowTaskList
        /// read it to place the arrow and list; m_TaskBtnFunc passes it to the KaLiMaTemple info
        /// panel.
        /// </summary>
        public bool isOpenPanel = true;

        /// <summary>
        /// Set by OnEnalbeCallBack just before it calls TweenFinish, which clears it again.
        /// </summary>
        private bool isShow;

        /// <summary>
        /// Completion flags for the other-task, WuZiCaiJi, ZhanMeng daily and ShenYuanShangJin
        /// rows. RefreshTasks sets them when a task's target is met, and for the first three also
        /// when a waiting placeholder is shown. ButtonClick uses them to choose between walking to
        /// an NPC and following the task's own route.
        /// </summary>
        private bool OtherTaskCompleted;

        private bool WuZiCaiJiTaskCompleted;

        private bool ZMRCTaskCompleted;

        private bool SYSJTaskCompleted;

        /// <summary>
        /// Role id of the member row last clicked in ClickMemberItem, or -1 for none. The
        /// description button does nothing while it is negative.
        /// </summary>
        private int curSelectRoleID = -1;

        /// <summary>
        /// Kind of the stored route target. -1 means unset. BodyClick treats 2 as a monster target,
        /// 3 as an NPC target and 4 as item use. For 10001 and 10002 it returns without moving.
        /// </summary>
        private int TargetType = -1;

        /// <summary>
        /// Id of the task the stored route belongs to. BodyClick returns false while it is
        /// negative.
        /// </summary>
        public int TaskID = -1;

        /// <summary>
        /// Backing field of NpcID: the NPC or monster id of the stored route. BodyClick copies it
        /// into Global.Data.TargetNpcID.
        /// </summary>
        private int _NpcID = -1;

        /// <summary>
        /// Map and position of the stored route; -1 marks each as unset. SetTargetPos overwrites
        /// all three, and BodyClick falls back to ToPosX/ToPosY when a config lookup returns no
        /// point.
        /// </summary>
        public int MapCode = -1;

        public int ToPosX = -1;

        public int ToPosY = -1;

        /// <summary>
        /// Held task id for each row, or -1 when none is held. RoadOtherTaskID is set to 0 for a
        /// daily waiting placeholder, which lets ButtonClick take its NPC branch.
        /// </summary>
        public int RoadMainTaskID = -1;

        public int RoadOtherTaskID = -1;

        public int WuZiCaiJiTaskID = -1;

        public int ZMRCTaskID = -1;

        public int SYSJTaskID = -1;

        /// <summary>
        /// Main row text as it was after the last full main-task update in RefreshTasks.
        /// </summary>
        private string OldMainTaskInfoStr;

        /// <summary>
        /// TargetType1 of the current main task. BodyClick uses the collect action instead of the
        /// kill action when this is 8.
        /// </summary>
        private int nTaskType = -1;

        /// <summary>
        /// Task class shown in the other-task row. RefreshTasks compares it with
        /// (int)TaskClasses.RePeat, ButtonClick compares it with 8, and the row's click casts it to
        /// TaskClasses.
        /// </summary>
        private int _ActiveTaskClass = 8;

        /// <summary>
        /// What the other-task row does when no daily task route exists. RefreshTasks sets it and
        /// ButtonClick reads it.
        /// </summary>
        public OtherTaskType CurrOtherTaskType = OtherTaskType.RiChangTask;

        /// <summary>
        /// Pools of rows cloned from the main row for bounty and side tasks. Rows are hidden rather
        /// than destroyed, then reused by the pool methods.
        /// </summary>
        private List<GameObject> xuanShangTaskList = new List<GameObject>();

        private List<GameObject> zhiXianTaskItemList = new List<GameObject>();

        /// <summary>
        /// Meaning of the other-task row when it holds no daily task. ButtonClick opens
        /// E_UIWindows_JingYanFuBen for ExpFuBen and E_UIWindows_MeiRiHuoYue for EveryDayDo.
        /// </summary>
        public enum OtherTaskType
        {
            RiChangTask,
            ExpFuBen,
            EveryDayDo,
        }

        

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_TaskBox;
        }

        /// <summary>
        /// Runs after the UI has loaded. It registers this instance globally, reparents the panel
        /// under the main stage at unit scale, sets visibility from the scene class, and parses the
        /// double-reward window.
        /// </summary>
        protected override void OnUILoadFinish(bool bSuccess)
        {
            // Reads m_MainTaskInfo, so InitializeComponent must already have filled that field.
            m_MainTaskInfoTween = m_MainTaskInfo.GetComponent<TweenPosition>();
            Instance = this;
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic = Instance;
            // instance is the same object just stored, read back from GameUIFrameLogic.
            TaskBoxMiniUILogic instance = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;
            instance.aTmUIPanel.transform.parent = GameAppRoot.m_MainGame.NewStage.transform;
            instance.aTmUIPanel.transform.localScale = Vector3.one;

            // The box is marked visible only in NormalCopy scenes or on maps where
            // Global.isKuaFuMap(-1, true) is true; everywhere else it starts hidden.
            if (Global.GetMapSceneUIClass() != SceneUIClasses.NormalCopy && !Global.isKuaFuMap(-1, true))
            {
                instance.bSetVisible = false;
            }
            else
            {
                instance.bSetVisible = true;
            }

            // Each of these four lines reads "ZMRWDoubleTimes" again. It splits the value on ','
            // into start and end, then each part on ':' into hours and minutes; "12:30,14:15"
            // gives 12, 30, 14 and 15. A value without both parts, or with non-numeric fields,
            // throws from the indexing or int.Parse.
            _startHours = int.Parse(ConfigSystemParam.GetSystemParamByName("ZMRWDoubleTimes", true).Split(new char[] { ',' })[0].Split(new char[] { ':' })[0]);
            _startMinutes = int.Parse(ConfigSystemParam.GetSystemParamByName("ZMRWDoubleTimes", true).Split(new char[] { ',' })[0].Split(new char[] { ':' })[1]);
            _endHours = int.Parse(ConfigSystemParam.GetSystemParamByName("ZMRWDoubleTimes", true).Split(new char[] { ',' })[1].Split(new char[] { ':' })[0]);
            _endMinutes = int.Parse(ConfigSystemParam.GetSystemParamByName("ZMRWDoubleTimes", true).Split(new char[] { ',' })[1].Split(new char[] { ':' })[1]);


            // Returns at once unless the map is one where Global.isKuaFuMap(-1, false) is true and
            // the box is open.
            RefreshKuaFuState();
        }

        /// <summary>
        /// Places the arrow button and the task list for the current isOpenPanel state without
        /// animating. Expanded puts the list at x -20 and the button at x 35; collapsed puts the
        /// list at x -310, 290 units to the left, and the button at x 333. These match the end
        /// states CloseTesk and ShowTaskList produce.
        /// </summary>
        public void RefreshButton()
        {
            if (isOpenPanel)
            {
                m_CloseBtn.spriteName = "RenWuXinXi_JianTou";
                m_CloseBtn.MakePixelPerfect();
                m_CloseBtn.transform.localPosition = new Vector3(35, -67, 0);
                if (aTmUIPanel != null && m_TaskTransform != null)
                {
                    m_TaskTransform.transform.localPosition = new Vector3(-20, 160, 0);
                }
            }
            else
            {
                m_CloseBtn.spriteName = "RenWuJianTou";
                m_CloseBtn.MakePixelPerfect();
                m_CloseBtn.transform.localPosition = new Vector3(333, -67, 0);
                if (m_TaskTransform != null)
                {
                    m_TaskTransform.transform.localPosition = new Vector3(-310, 160, 0);
                }
            }
        }

        /// <summary>
        /// Set as m_aTMPanel's callback in InitializeComponent. It runs whatever bool the panel
        /// passes and acts only while that panel object is active: it restarts the
        /// completion-effect timer if the effect is showing, hides the new-target effect, lays out
        /// the table and scroll view, places the button, and refreshes the team tab.
        /// </summary>
        private void OnEnalbeCallBack()
        {

            if (m_aTMPanel && m_aTMPanel.gameObject.activeSelf)
            {
                if (aTmUIPanel.gameObject.activeInHierarchy && m_renwuwancheng.activeInHierarchy)
                {

                    // ShowEffect waits 1.5 seconds and then hides m_renwuwancheng through
                    // SetEffectEnable1(false).
                    StartCoroutine(ShowEffect(), "TaskBoxMiniUILogic.ShowEffect");
                }
                ShowNewTaskTarget(false);

                isShow = true;
                // The table is repositioned only when it has children; the scroll view is reset
                // either way.
                if (m_TaskTable != null && m_TaskTable.transform.childCount > 0)
                {
                    m_TaskTable.Reposition();
                }
                m_TaskScrollView.ResetPosition();

                // TweenFinish places the button and list for isOpenPanel and clears the isShow
                // flag set just above.
                TweenFinish();
                UpdateTeamPart();
            }
        }

        /// <summary>
        /// Both paths end with isShow false: the early return happens only when it is already
        /// false.
        /// </summary>
        private void TweenFinish()
        {
            RefreshButton();
            if (!isShow)
            {
                return;
            }
            isShow = false;
        }

        /// <summary>
        /// In a NormalCopy scene, requests to show are ignored and the box keeps its current state;
        /// hide requests always reach the base class. SetEffectEnable acts only on true, so the
        /// effect of the last two calls here is that ShowNewTaskTarget switches the new-target
        /// effect off.
        /// </summary>
        protected override void SetVisible(bool bVisible)
        {
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.NormalCopy && bVisible == true)
            {
                return;
            }

            base.SetVisible(bVisible);

            SetEffectEnable(false);
            ShowNewTaskTarget(false);
        }

        

        /// <summary>
        /// Finds every widget by name, hooks click handlers and the two activity-tip listeners,
        /// builds the task rows with RefreshTasks, and sets both panel callbacks. When
        /// Context.IsDNY is true it also adds press-scale animation to the three buttons. The
        /// lookups must run first because InitUIEvent, RefreshTasks and the texture calls all use
        /// the fields set here. hideInactive on the task table makes hidden pooled rows take no
        /// space.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            m_TaskBtn = GetSprite(TaskBtn);
            m_TeamBtn = GetSprite(TeamBtn);
            m_Zhuanzhi = GetSprite(Zhuanzhi);
            m_DescBtn = GetSprite(DescBtn);
            m_CloseBtn = GetSprite(CloseBtn);
            m_BackSprite = GetSprite(BackSprite);

            m_zhuanzhiinfo = GetLabel(zhuanzhiinfo);
            m_OtherTaskInfo = GetLabel(OtherTaskInfo);
            m_MainTaskInfo = GetLabel(MainTaskInfo);

            m_AnimMainTaskRect = GetGameObject(AnimMainTaskRect);

            m_Task = GetGameObject(Task);
            m_Team = GetGameObject(Team);

            m_member = GetGameObject(member);
            m_renwuwancheng = GetGameObject(renwuwancheng);
            m_newRenwumubiao = GetGameObject(newRenwumubiao);

            m_memberList = GetTable(memberList);
            m_TaskScrollView = GetUIScrollView(TaskScrollView);
            m_TaskTable = GetTable(TaskTable);
            m_TaskTransform = GetGameObject(TaskTransform);

            m_MenuUI = GetGameObject(MenuUI);
            m_TargetNameLb = GetLabel(n_TargetNameLb);
            m_ExpAddLb = GetLabel(n_ExpAddLb);
            m_ExpAddBar = GetGameObject(n_ExpAddBar);
            m_NoSearchingObj = GetGameObject(n_NoSearchingObj);
            m_SearchingObj = GetGameObject(n_SearchingObj);

            m_BtnCreateTeam = GetGameObject(n_BtnCreateTeam);
            m_BtnCancelSearch = GetGameObject(n_BtnCancelSearch);

            m_Slider = GetSlider(n_Slider);

            m_WuZiCaiJiTaskInfo = GetLabel(WuZiCaiJiTaskInfo);
            m_ZhanMengRiCHangTaskInfo = GetLabel(ZhanMengRiCHangTaskInfo);
            m_ZMRCFXSpr = GetSprite(ZMRCFXSpr);
            m_YinDaoJianTou = GetGameObject(YinDaoJianTou);

            m_ZhanMengRiChangShuangBeiObj = GetGameObject(ZhanMengRiChangShuangBeiObj);

            m_mainTaskGuideArrow = GetGameObject("MainTask_YinDaoJianTou");

            m_ShenYuanShangJinTaskInfo = GetLabel(ShenYuanShangJinTaskInfo);
            m_ShangJinDoubleTime = GetGameObject(ShangJinDoubleTime);

            UIEventListener.Get(m_BtnCreateTeam).onClick = OnCreateTeamBtnClick;
            UIEventListener.Get(m_BtnCancelSearch).onClick = OnCancelSearchClick;

            m_TaskTable.hideInactive = true;
            ActivityTipManager.RegActivityTipItem((int)ActivityTipItemType.TeamCaptain, TeamActivityTipEventHandler);
            ActivityTipManager.RegActivityTipItem((int)ActivityTipItemType.TeamMemberOffline, TeamMemberOfflineActivityTip);

            UIEventListener.Get(m_CloseBtn.gameObject).onClick = CloseTesk;

            m_TeamBtn.spriteName = string.Empty;

            InitUIEvent();

            RefreshTasks();

            ShowEffect(true);
            aTmUIPanel.Callback = SetEffectEnable;
            m_aTMPanel.Callback = delegate (bool show)
            {
                OnEnalbeCallBack();
                return;
            };
            NetAtlasManagerEx.SetMeshTextureInChildren(m_renwuwancheng, "Text", "_MainTex", true);
            NetAtlasManagerEx.SetMeshTextureInChildren(m_renwuwancheng, "Text_scale", "_MainTex", false);
            NetAtlasManagerEx.SetMeshTextureInChildren(m_newRenwumubiao, "Text", "_MainTex", true);
            NetAtlasManagerEx.SetMeshTextureInChildren(m_newRenwumubiao, "Text_edge", "_Mask", false);
            NetAtlasManagerEx.SetPng(m_ZhanMengRiChangShuangBeiObj.transform.Find("ShuangBei_effect/Texture").gameObject, "NetImages/GameRes/MU2ImagesFromTexiao/ShuangBei01.png", 20);
            NetAtlasManagerEx.SetPng(m_ShangJinDoubleTime.transform.Find("ShuangBei_effect/Texture").gameObject, "NetImages/GameRes/MU2ImagesFromTexiao/ShuangBei01.png", 20);
           
            if ((Context.IsDNY))
            {
                //任务按钮动画
                m_TaskBtn.gameObject.AddComponent<UIButtonScale>();
                m_TaskBtn.gameObject.GetComponent<UIButtonScale>().tweenTarget = m_TaskBtn.transform;
                m_TaskBtn.gameObject.GetComponent<UIButtonScale>().hover = new Vector3(1, 1, 1);
                m_TaskBtn.gameObject.GetComponent<UIButtonScale>().pressed = new Vector3(0.9f, 0.9f, 0.9f);
                //队伍按钮动画
                m_TeamBtn.gameObject.AddComponent<UIButtonScale>();
                m_TeamBtn.gameObject.GetComponent<UIButtonScale>().tweenTarget = m_TeamBtn.transform;
                m_TeamBtn.gameObject.GetComponent<UIButtonScale>().hover = new Vector3(1, 1, 1);
                m_TeamBtn.gameObject.GetComponent<UIButtonScale>().pressed = new Vector3(0.9f, 0.9f, 0.9f);
                //右侧按钮动画
                m_CloseBtn.gameObject.AddComponent<UIButtonScale>();
                m_CloseBtn.gameObject.GetComponent<UIButtonScale>().tweenTarget = m_CloseBtn.transform;
                m_CloseBtn.gameObject.GetComponent<UIButtonScale>().hover = new Vector3(1, 1, 1);
                m_CloseBtn.gameObject.GetComponent<UIButtonScale>().pressed = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }

        /// <summary>
        /// Shows or hides the "DuiWuTips" child of the team button to match args.IsActive. If that
        /// child is missing, nothing changes.
        /// </summary>
        private void TeamActivityTipEventHandler(int type, ActivityTipItem args)
        {
            Transform t = m_TeamBtn.transform.FindChild("DuiWuTips");
            if (t != null)
            {
                t.gameObject.SetActive(args.IsActive);
            }
        }

        private void TeamMemberOfflineActivityTip(int type, ActivityTipItem args)
        {
        }

        /// <summary>
        /// Callback of aTmUIPanel. On true, and only while the panel object is active, it starts
        /// the 1.5-second timer that hides the completion effect; false does nothing.
        /// </summary>
        public void SetEffectEnable(bool b)
        {
            if (b && aTmUIPanel.gameObject.activeSelf)
            {
                StartCoroutine(ShowEffect(), "TaskBoxMiniUILogic.ShowEffect");
            }
        }

        /// <summary>
        /// Shows or hides the completion effect m_renwuwancheng. Showing it also starts ShowEffect,
        /// which calls back here with false after 1.5 seconds, so each show lasts about that long
        /// unless another show restarts the timer.
        /// </summary>
        public void SetEffectEnable1(bool b)
        {
            m_renwuwancheng.SetActive(b);
            if (b && aTmUIPanel.gameObject.activeInHierarchy)
            {

                StartCoroutine(ShowEffect(), "TaskBoxMiniUILogic.ShowEffect");
            }
        }

        /// <summary>
        /// Coroutine overload, distinct from ShowEffect(bool), which toggles m_AnimMainTaskRect.
        /// </summary>
        IEnumerator ShowEffect()
        {
            yield return new WaitForSeconds(1.5f);
            SetEffectEnable1(false);
        }

        /// <summary>
        /// Does nothing when the effect object was not found. With show true it deactivates and
        /// then reactivates the object, so its OnEnable logic runs again even if it was already
        /// active.
        /// </summary>
        public void ShowNewTaskTarget(bool show = true)
        {
            if (m_newRenwumubiao != null)
            {
                if (show)
                {
                    m_newRenwumubiao.SetActive(false);
                    m_newRenwumubiao.SetActive(true);
                }
                else
                {
                    m_newRenwumubiao.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Waits 0.4 seconds before repositioning the table, resetting the scroll view and
        /// refreshing its panel, so the layout uses the label sizes and active states set before
        /// the wait. Each caller starts its own coroutine, so several refreshes in a row each lay
        /// out once more.
        /// </summary>
        IEnumerator SetReposition()
        {
            yield return new WaitForSeconds(0.4f);
            m_TaskTable.Reposition();
            m_TaskScrollView.ResetPosition();
            m_TaskScrollView.panel.Refresh();

        }


        /// <summary>
        /// Click handler of the arrow button. Collapsing slides the list to x -310 over 0.1 seconds
        /// and moves the button only when ShowTaskList runs at the tween's end. Expanding plays the
        /// list's TweenPosition with from and to both at x -20, which places it there at once, and
        /// moves the button immediately. After the toggle, fuBenDelegate runs in the listed
        /// instance scenes even when canhideClose blocked the toggle.
        /// </summary>
        public void CloseTesk(GameObject obj)
        {
            if (canhideClose == true)
            {
                if (isOpenPanel)
                {
                    var tween = TweenPosition.Begin(m_TaskTransform.gameObject, 0.1f, new Vector3(0 - 310, 160, 0));

                    m_CloseBtn.gameObject.transform.localRotation = new Quaternion(0.0f, 0, 0, 0);
                    
                    // Added as a one-shot handler, so ShowTaskList runs once for this tween.
                    EventDelegate.Add(tween.onFinished, ShowTaskList, true);

                    m_CloseBtn.spriteName = "RenWuJianTou";
                    m_CloseBtn.MakePixelPerfect();
                    // Turning the table off and on runs its OnDisable and OnEnable. The same pair
                    // is used in the expand branch.
                    m_TaskTable.enabled = false;
                    m_TaskTable.enabled = true;
                    isOpenPanel = false;

                   

                    // Collapsing also hides the member description button if it is showing.
                    if (m_DescBtn.gameObject.activeSelf)
                    {
                        m_DescBtn.gameObject.SetActive(false);
                    }

                    TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Menu_Back");
                }
                else
                {
                    // Setting from and to to the same point makes PlayForward set the list
                    // straight to x -20 instead of sliding it.
                    TweenPosition tweenPos = m_TaskTransform.gameObject.GetComponent<TweenPosition>();
                    tweenPos.from = new Vector3(-20, 160, 0);
                    tweenPos.to = new Vector3(-20, 160, 0);
                    tweenPos.PlayForward();

                    m_CloseBtn.gameObject.transform.localPosition = new Vector3(35, -67, 0);
                    m_CloseBtn.gameObject.transform.localRotation = new Quaternion(0.0f, 0, 0, 0);
                    m_CloseBtn.spriteName = "RenWuXinXi_JianTou";
                    m_CloseBtn.MakePixelPerfect();
                    m_TaskTable.enabled = false;
                    m_TaskTable.enabled = true;
                    isOpenPanel = true;

                    TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Menu_Spread");
                }
            }

            // Scene classes in which the instance-specific fuBenDelegate is called after every
            // click on the arrow button.
            SceneUIClasses sceneUIType = Global.GetMapSceneUIClass();
            if (sceneUIType == SceneUIClasses.BloodCastle || sceneUIType == SceneUIClasses.Demon || sceneUIType == SceneUIClasses.KFMiJiShouHuFuBen ||  sceneUIType == SceneUIClasses.KaLiMaTemple || 
                sceneUIType == SceneUIClasses.GuZhanChang || sceneUIType == SceneUIClasses.BossFamily || sceneUIType == SceneUIClasses.LuoLanChengZhan || sceneUIType == SceneUIClasses.ZhanMengJingjiChang || 
                sceneUIType == SceneUIClasses.TieXueLuJing || sceneUIType == SceneUIClasses.HuanYingSiYuan || sceneUIType == SceneUIClasses.LostTower || sceneUIType == SceneUIClasses.DragonBattle ||
                sceneUIType == SceneUIClasses.TeamAltar || LostCityInfoUILogic.InLostCity(sceneUIType))
            {
                if (fuBenDelegate != null)
                    fuBenDelegate();
            }
        }

        /// <summary>
        /// End-of-tween handler for the collapse. It moves the button to x 333 if the list is still
        /// collapsed, schedules a reposition, and removes ShowTaskList and TweenFinish from the
        /// onFinished list of aTmUIPanel's own TweenPosition.
        /// </summary>
        private void ShowTaskList()
        {
            if (!isOpenPanel)
            {
                m_CloseBtn.gameObject.transform.localPosition = new Vector3(333, -67, 0);

            }
            StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");
            EventDelegate.Remove(aTmUIPanel.gameObject.GetComponent<TweenPosition>().onFinished, ShowTaskList);
            EventDelegate.Remove(aTmUIPanel.gameObject.GetComponent<TweenPosition>().onFinished, TweenFinish);
        }

        /// <summary>
        /// If the box is already open, Close runs first and unregisters the activity tips. Then the
        /// base open and the UI load run, and RefreshTeamYeQian writes the member count on the team
        /// button.
        /// </summary>
        public override void Open()
        {
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_MAIN_LEFT_BOX_PATH);
            OpenForm();
            RefreshTeamYeQian();
        }

        /// <summary>
        /// Clears the bounty pool list before the base close, so XuanShangTaskPool creates fresh
        /// rows on the next fill; the side-task pool list is kept. It also unregisters both
        /// activity-tip listeners that InitializeComponent registered.
        /// </summary>
        public override void Close()
        {
            xuanShangTaskList.Clear();
            base.Close();

            Instance = this;
            ActivityTipManager.UnRegActivityTipItem((int)ActivityTipItemType.TeamCaptain, TeamActivityTipEventHandler);
            ActivityTipManager.UnRegActivityTipItem((int)ActivityTipItemType.TeamMemberOffline, TeamMemberOfflineActivityTip);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
        }

        /// <summary>
        /// Changes the guide arrow only when the requested state differs from its own active flag,
        /// and does nothing if the arrow was not found.
        /// </summary>
        public void ShowYinDaoJianTou(bool show)
        {
            if(m_YinDaoJianTou != null && show != m_YinDaoJianTou.activeSelf)
            {
                m_YinDaoJianTou.gameObject.SetActive(show);
            }
        }

        #region UI事件

        /// <summary>
        /// Wires the fixed rows. Each row's click passes its task class to ButtonClick; pressing a
        /// row hides the guide arrow and shows the row's ChooseSprite while held. The other-task
        /// row reads _ActiveTaskClass at click time. Row handlers are added with '+=', while the
        /// tab buttons, ShenYuanShangJin and Zhuanzhi rows, and the description button use '=' and
        /// replace any earlier handler.
        /// </summary>
        private void InitUIEvent()
        {
            UIEventListener.Get(m_MainTaskInfo.gameObject).onClick += delegate (GameObject obj) { ButtonClick(TaskClasses.Main); };
            UIEventListener.Get(m_MainTaskInfo.gameObject).onPress += delegate (GameObject obj, bool b) {
                ShowYinDaoJianTou(false);
                m_MainTaskInfo.transform.FindChild("ChooseSprite").gameObject.SetActive(b);
            };
            UIEventListener.Get(m_OtherTaskInfo.gameObject).onClick += delegate (GameObject obj) { ButtonClick((TaskClasses)_ActiveTaskClass); };
            UIEventListener.Get(m_OtherTaskInfo.gameObject).onPress += delegate (GameObject obj, bool b) {
                ShowYinDaoJianTou(false);
                m_OtherTaskInfo.transform.FindChild("ChooseSprite").gameObject.SetActive(b);
            };
            UIEventListener.Get(m_WuZiCaiJiTaskInfo.gameObject).onClick += delegate (GameObject obj) { ButtonClick(TaskClasses.WuZiCaiJi); };
            UIEventListener.Get(m_WuZiCaiJiTaskInfo.gameObject).onPress += delegate (GameObject obj, bool b) {
                ShowYinDaoJianTou(false);
                m_WuZiCaiJiTaskInfo.transform.FindChild("ChooseSprite").gameObject.SetActive(b);
            };
            UIEventListener.Get(m_ZhanMengRiCHangTaskInfo.gameObject).onClick += delegate (GameObject obj) { ButtonClick(TaskClasses.ZhanMengDaily); };
            UIEventListener.Get(m_ZhanMengRiCHangTaskInfo.gameObject).onPress += delegate (GameObject obj, bool b) {
                ShowYinDaoJianTou(false);
                m_ZhanMengRiCHangTaskInfo.transform.FindChild("ChooseSprite").gameObject.SetActive(b);
            };
            UIEventListener.Get(m_ZMRCFXSpr.gameObject).onClick += delegate (GameObject obj) { FenXiangZhanMengRiChangTask(); };
            UIEventListener.Get(m_TaskBtn.gameObject).onClick = delegate (GameObject obj) { m_TaskBtnFunc(); };
            UIEventListener.Get(m_ShenYuanShangJinTaskInfo.gameObject).onClick = delegate (GameObject s) { ButtonClick(TaskClasses.ShenYuanShangJin); };
            UIEventListener.Get(m_TeamBtn.gameObject).onClick = OnTeamBtnClick;

            // Looks up a task with Super.FindHavingMainTask(11, ...). If one is found, it starts
            // auto pathing to it; otherwise it hides the Zhuanzhi sprite and row.
            UIEventListener.Get(m_zhuanzhiinfo.gameObject).onClick = delegate (GameObject obj)
            {
                TaskData zhuanzhiTaskdata = null;
                Super.FindHavingMainTask(11, out zhuanzhiTaskdata);
                if (zhuanzhiTaskdata != null)
                {
                    Super.ProccessAutoTaskFindRoad(zhuanzhiTaskdata.DoingTaskID, false);
                }
                else
                {
                    m_Zhuanzhi.gameObject.SetActive(false);
                    m_zhuanzhiinfo.gameObject.SetActive(false);
                }
            };

            // Requests the attributes of the member last chosen in ClickMemberItem; a negative id,
            // which means no selection, does nothing.
            UIEventListener.Get(m_DescBtn.gameObject).onClick = delegate (GameObject obj)
            {
                if (curSelectRoleID < 0)
                {
                    return;
                }
                GameInstance.Game.SpriteGetOtherAttrib(curSelectRoleID, false);
            };
            
            // Orders member rows by whether their "captain" child is active. An active one returns
            // -1, an inactive one returns 1 against an active one, and two inactive rows return 0.
            // SetTeamMember activates that child only for the leader, so the leader's row goes
            // first.
            m_memberList.onCustomSort = delegate (Transform a, Transform b)
            {
                if (!GetGameObject("captain", a.gameObject).activeSelf)
                {
                    if (!GetGameObject("captain", b.gameObject).activeSelf)
                    {
                        return 0;
                    }
                    return 1;
                }
                return -1;
            };
            // Returns -1 only when the first row is the Zhuanzhi row and 0 for every other pair,
            // so the sort can move that row forward but does not rank the rest.
            m_TaskTable.onCustomSort = delegate (Transform a, Transform b)
            {

                if (a.gameObject == m_zhuanzhiinfo.gameObject)
                {
                    return -1;
                }
                return 0;
            };
        }

        /// <summary>
        /// 组队按钮事件处理
        /// </summary>
        /// <param name="openUI"></param>
        public void TeamBtnClickHandler(bool openUI)
        {
            // Switches the box to the team tab. It returns early when role data is missing,
            // refuses on map IDs 2000 and 2010, and refuses in some instance scenes when there is
            // no team. Otherwise it hides the current scene's instance info panel, restyles the
            // tab buttons, optionally opens a team window, and finally shows m_Team and fills it.
            if (Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }

            SettingMapVO settingMap = null;
            if (Global.Data.roleData.MapCode >= 0)
            {
                settingMap = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);
            }
            // Settings IDs 2000 and 2010 show a hint and leave the box unchanged.
            if (settingMap != null && (settingMap.ID == 2000 || settingMap.ID == 2010))
            {
                Super.HintMainText(TMLocalization.Get("STR_XINSHOUFUBENWUFA6751"), 0);
                return;
            }

            // A y scale of -1 mirrors the background for the team tab; m_TaskBtnFunc and
            // RefreshKuaFuState set it back to one.
            m_BackSprite.transform.localScale = new Vector3(1f, -1f, 1f);

            E_fubenType = Global.GetMapSceneUIClass();
            // In these scene classes the team tab opens only for a role that already has a team.
            if (E_fubenType == SceneUIClasses.TieXueLuJing || E_fubenType == SceneUIClasses.DragonBattle || E_fubenType == SceneUIClasses.HuanYingSiYuan || LostCityInfoUILogic.InLostCity(E_fubenType) || E_fubenType == SceneUIClasses.PKKing)
            {
                if (Global.Data.CurrentCopyTeamData == null)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN6493"), 0);
                    return;
                }
            }
            // Each instance scene hides its own info panel, if that window is open, so it does not
            // cover the team list. m_TaskBtnFunc shows the same panels again.
            switch (E_fubenType)
            {
                case SceneUIClasses.BloodCastle:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheTask) is YongZheTaskLogic Blood_fubenLogic && Blood_fubenLogic.isOpen())
                    {
                        Blood_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                case SceneUIClasses.Demon:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoGuangChangInfo) is EMoGuangChangInfoLogic Demon_fubenLogic && Demon_fubenLogic.isOpen())
                    {
                        Demon_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                case SceneUIClasses.KaLiMaTemple:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) is AldaRix.GameEngine.JuQingFuBenTaskLogic KaLiMa_fubenLogic && KaLiMa_fubenLogic.isOpen())
                    {
                        KaLiMa_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                case SceneUIClasses.GuZhanChang:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoFightingInfo) is EMoFightingInfoLogic GuZhanChang_fubenLogic && GuZhanChang_fubenLogic.isOpen())
                    {
                        GuZhanChang_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                case SceneUIClasses.ZhanMengJingjiChang:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamArenaInfoUI) is FightTeamArenaInfoLogic ZhanMengJingjiChang_fubenLogic && ZhanMengJingjiChang_fubenLogic.isOpen())
                    {
                        ZhanMengJingjiChang_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                // LuoLanChengZhan refuses the team tab at this point, so no styling or tab change
                // happens.
                case SceneUIClasses.LuoLanChengZhan:
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN6493"), 0);
                    return;
                case SceneUIClasses.BossFamily:
                case SceneUIClasses.TeamAltar:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTanInfo) is BossJiTanInfoLogic Boss_fubenLogic && Boss_fubenLogic.isOpen())
                    {
                        Boss_fubenLogic.SetInfoPanelVisible(false);
                    }
                    break;
                case SceneUIClasses.KFMiJiShouHuFuBen:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) is ZuduiFubenDamageBox zuduiDamageBoxLogic && zuduiDamageBoxLogic.isOpen() && zuduiDamageBoxLogic.g_ParUI != null)
                    {
                        zuduiDamageBoxLogic.g_ParUI.SetActive(false);
                    }
                    break;
                case SceneUIClasses.TieXueLuJing:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) is WangZheXiaGuInfo wangzhexiaguInfoLogic && wangzhexiaguInfoLogic.isOpen())
                    {
                        wangzhexiaguInfoLogic.SetInfoPanelVisible(false);
                    }
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) is TieXueLuJingInfoLogic tiexuelujingInfoLogic && tiexuelujingInfoLogic.isOpen())
                    {
                        tiexuelujingInfoLogic.SetInfoPanelVisible(false);
                    }
                    break;
                case SceneUIClasses.DragonBattle:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) is DragonBattleInfoLogic dragonBattleLogic && dragonBattleLogic.isOpen())
                    {//在战场内点任务
                        dragonBattleLogic.SetInfoPanelVisible(false);
                    }
                    break;
                case SceneUIClasses.HuanYingSiYuan:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) is HuanYingSiYuanInfoLogic huanyingLogic && huanyingLogic.isOpen())
                    {//在战场内点任务
                        huanyingLogic.SetInfoPanelVisible(false);
                    }
                    break;
                case SceneUIClasses.LostTower:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) is LostTowerInfoUILogic lostTowerInfoLogic && lostTowerInfoLogic.isOpen())
                    {//在战场内点任务
                        lostTowerInfoLogic.SetInfoPanelVisible(false);
                    }
                    break;
                case SceneUIClasses.ShuiJingHuanJing:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XinChenTask) is ShuiJingHuanJingTaskLogic ShuiJingHuanJing_fubenLogic && ShuiJingHuanJing_fubenLogic.isOpen())
                    {
                        ShuiJingHuanJing_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    break;
                default:
                    break;
            }

            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTeam");
                
                // The tab buttons swap sprites: the team button gets "RenWuAnNiu" and the task
                // button none. teamLabel is the task button's label and gets the gradient;
                // taskLabel is the team button's label and gets a flat color.
                m_TaskBtn.spriteName = string.Empty;
                m_TeamBtn.spriteName = "RenWuAnNiu";
                UILabel teamLabel = m_TaskBtn.transform.GetChild(0).GetComponent<UILabel>();
                teamLabel.applyGradient = true;
                teamLabel.gradientTop = DalbeNo.HexToColorEx(0xFFFFFF);
                teamLabel.gradientBottom = DalbeNo.HexToColorEx(0xa8b5c5);
                teamLabel.color = DalbeNo.HexToColorEx(0xffffff);
                UILabel taskLabel = m_TeamBtn.transform.GetChild(0).GetComponent<UILabel>();
                taskLabel.applyGradient = false;
                taskLabel.color = DalbeNo.HexToColorEx(0xffffff);

                // With openUI true and outside the four listed scenes, it opens the target list
                // when there is no team, or the team window when m_Team is already showing. So
                // with a team, the first click only switches tabs and a second click opens the
                // window. Inside those scenes it shows a hint instead. The tab switch below
                // happens in every case.
                if (openUI)
                {
                    if (E_fubenType != SceneUIClasses.TieXueLuJing && E_fubenType != SceneUIClasses.DragonBattle && E_fubenType != SceneUIClasses.HuanYingSiYuan && E_fubenType != SceneUIClasses.KFMiJiShouHuFuBen)
                    {
                    if (Global.Data.CurrentCopyTeamData == null)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewTargetList);
                    }
                    else if (m_Team.activeSelf)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewShow);
                    }
                }
                else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_FUBENNEIWUFAZUO328"), 0);
                    }
                }

            // The tab switch works only through active state. UpdateTeamPart returns early unless
            // m_Team is active, so it has to run after SetActive(true).
            m_Task.SetActive(false);
            m_Team.SetActive(true);
            UpdateTeamPart();
        }

        private void OnTeamBtnClick(GameObject go)
        {
            TeamBtnClickHandler(true);
        }

        /// <summary>
        /// Switches back to the task tab, the counterpart of TeamBtnClickHandler. It first refuses
        /// on maps where Global.isKuaFuMap(-1, false) is true if the daily ShenYuanShangJin runs
        /// are used up or that feature is banned. It then shows the current scene's instance info
        /// panel again, restyles the tabs, hides m_Team and schedules a reposition.
        /// </summary>
        public void m_TaskBtnFunc()
        {
            // DayMaxNum is parsed from config on every click; FinishTimes equal to or above it
            // counts as used up, for example 3 of 3.
            if ((Global.isKuaFuMap(-1, false) && TaskManager.SYSJTaskData != null && TaskManager.SYSJTaskData.FinishTimes >= int.Parse(KFTaskConfigsVO.GetParamsByName("DayMaxNum")))
                || (Global.isKuaFuMap(-1, false) && Global.IsForbidFun((int)OpenFunParamTypes.BanShenYuanMoFang)))
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENYUANWEIMIANZHONGREN6752"), 0);
                return;
            }

            // Restores the background to unit scale after the mirrored team-tab look.
            m_BackSprite.transform.localScale = Vector3.one;
            E_fubenType = Global.GetMapSceneUIClass();
            switch (E_fubenType)
            {
                case SceneUIClasses.BloodCastle:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheTask) is YongZheTaskLogic Blood_fubenLogic && Blood_fubenLogic.isOpen())
                    {
                        Blood_fubenLogic.m_InfoPanel.SetActive(true);
                    }
                    break;
                case SceneUIClasses.Demon:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoGuangChangInfo) is EMoGuangChangInfoLogic Demon_fubenLogic && Demon_fubenLogic.isOpen())
                    {
                        Demon_fubenLogic.m_InfoPanel.SetActive(true);
                    }
                    break;
                case SceneUIClasses.KaLiMaTemple:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) is AldaRix.GameEngine.JuQingFuBenTaskLogic KaLiMa_fubenLogic && KaLiMa_fubenLogic.isOpen())
                    {
                        KaLiMa_fubenLogic.m_InfoPanel.SetActive(true);
                        KaLiMa_fubenLogic.RefreshVisibleByTaskBoxMiniUI(isOpenPanel);
                    }
                    break;
                case SceneUIClasses.KFMiJiShouHuFuBen:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) is ZuduiFubenDamageBox zuduiDamageBoxLogic && zuduiDamageBoxLogic.isOpen() && zuduiDamageBoxLogic.g_ParUI != null)
                    {
                        zuduiDamageBoxLogic.g_ParUI.SetActive(true);
                    }
                    break;
                // GuZhanChang and the default case share the task-list path: a click while m_Task
                // is hidden only shows it, and a click while it is showing opens the full task
                // window. GuZhanChang sets its info panel inactive here rather than showing it.
                case SceneUIClasses.GuZhanChang:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoFightingInfo) is EMoFightingInfoLogic GuZhanChang_fubenLogic && GuZhanChang_fubenLogic.isOpen())
                    {
                        GuZhanChang_fubenLogic.m_InfoPanel.SetActive(false);
                    }
                    m_TaskBtn.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_TASKMINI_TASKLABEL");
                    ShowYinDaoJianTou(false);
                    if (m_Task.activeSelf)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, false, false);
                    }
                    else
                    {
                        m_Task.SetActive(true);
                    }
                    break;
                case SceneUIClasses.ZhanMengJingjiChang:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamArenaInfoUI) is FightTeamArenaInfoLogic ZhanMengJingjiChang_fubenLogic && ZhanMengJingjiChang_fubenLogic.isOpen())
                    {
                        ZhanMengJingjiChang_fubenLogic.m_InfoPanel.SetActive(true);
                    }
                    break;
                case SceneUIClasses.LuoLanChengZhan:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) is CastleWarInfoUILogic LuoLanChengZhan_fubenLogic && LuoLanChengZhan_fubenLogic.isOpen())
                    {
                        LuoLanChengZhan_fubenLogic.m_InfoPanel.SetActive(true);
                    }
                    break;
                case SceneUIClasses.BossFamily:
                case SceneUIClasses.TeamAltar:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTanInfo) is BossJiTanInfoLogic Boss_fubenLogic && Boss_fubenLogic.isOpen())
                    {
                        Boss_fubenLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.TieXueLuJing:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) is WangZheXiaGuInfo wangzhexiaguInfoLogic && wangzhexiaguInfoLogic.isOpen())
                    {
                        wangzhexiaguInfoLogic.SetInfoPanelVisible(true);
                    }
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) is TieXueLuJingInfoLogic tiexuelujingInfoLogic && tiexuelujingInfoLogic.isOpen())
                    {
                        tiexuelujingInfoLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.DragonBattle:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) is DragonBattleInfoLogic dragonBattleLogic && dragonBattleLogic.isOpen())
                    {
                        dragonBattleLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.HuanYingSiYuan:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) is HuanYingSiYuanInfoLogic huanyingLogic && huanyingLogic.isOpen())
                    {
                        huanyingLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.LostTower:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) is LostTowerInfoUILogic lostTowerInfoLogic && lostTowerInfoLogic.isOpen())
                    {
                        lostTowerInfoLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.LostCity:
                case SceneUIClasses.LostCity1:
                case SceneUIClasses.LostCity2:
                case SceneUIClasses.LostCity3:
                case SceneUIClasses.LostCity4:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_LostCityInfo) is LostCityInfoUILogic lostCityInfoLogic && lostCityInfoLogic.isOpen())
                    {
                        lostCityInfoLogic.SetInfoPanelVisible(true);
                    }
                    break;
                case SceneUIClasses.ShuiJingHuanJing:
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XinChenTask) is ShuiJingHuanJingTaskLogic ShuiJingHuanJing_fubenLogic && ShuiJingHuanJing_fubenLogic.isOpen())
                    {
                        ShuiJingHuanJing_fubenLogic.m_InfoPanel.SetActive(true);
                    }
                    break;
                default:
                    m_TaskBtn.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_TASKMINI_TASKLABEL");
                    ShowYinDaoJianTou(false);
                    if (m_Task.activeSelf)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, false, false);
                    }
                    else
                    {
                        m_Task.SetActive(true);
                    }
                    break;
            }

            // Same restyling as the team tab with the roles swapped: the task button gets the
            // sprite, the team button's label gets the gradient and the task button's label the
            // flat color.
            m_TaskBtn.spriteName = "RenWuAnNiu";
            m_TeamBtn.spriteName = string.Empty;
            UILabel teamLabel = m_TeamBtn.transform.GetChild(0).GetComponent<UILabel>();
            teamLabel.applyGradient = true;
            teamLabel.gradientTop = DalbeNo.HexToColorEx(0xFFFFFF);
            teamLabel.gradientBottom = DalbeNo.HexToColorEx(0xa8b5c5);
            teamLabel.color = DalbeNo.HexToColorEx(0xffffff);
            UILabel taskLabel = m_TaskBtn.transform.GetChild(0).GetComponent<UILabel>();
            taskLabel.applyGradient = false;
            taskLabel.color = DalbeNo.HexToColorEx(0xffffff);

            m_Team.SetActive(false);
            // The layout coroutine is started only while the panel is active in the hierarchy.
            if (aTmUIPanel.gameObject.activeInHierarchy)
            {
                StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");
            }
        }

        #endregion

        #region 组队

        /// <summary>
        /// 刷新组队信息面板
        /// </summary>
        public void RefreshTeamList()
        {
            // Public entry point for a team-tab refresh; it calls UpdateTeamPart.
            UpdateTeamPart();
        }

        /// <summary>
        /// 刷新队伍成员列表
        /// </summary>
        private IEnumerator RefreshDelayMemberList()
        {
            // Waits Delay_Time seconds, which is 2, then lays out the member list again.
            yield return new WaitForSeconds(Delay_Time);
            m_memberList.Reposition();
        }

        /// <summary>
        /// 点击队伍成员项
        /// </summary>
        /// <param name="go"></param>
        private void ClickMemberItem(GameObject go)
        {

            // Opens a context menu for a member row. It does nothing without a team or in the four
            // scenes listed below. The row's name holds the role id written by SetTeamMember.
            if (!TeamUIManager.HasTeam)
            {
                return;
            }
            SceneUIClasses type = Global.GetMapSceneUIClass();
            switch (type)
            {
                case SceneUIClasses.TieXueLuJing:
                case SceneUIClasses.DragonBattle:
                case SceneUIClasses.KFMiJiShouHuFuBen:
                case SceneUIClasses.HuanYingSiYuan:
                    return;
            }

            // Empty slots are named "-1", which parses to a role id with no member data, so the
            // description button is hidden and the selection cleared. A row name that is not a
            // number throws here.
            int roleId = int.Parse(go.name);
            curSelectRoleID = roleId;
            CopyTeamMemberData tmd = roleId > 0 ? TeamUIManager.GetCopyMemberTeamData(roleId) : null;
            if (tmd == null)
            {
                m_DescBtn.gameObject.SetActive(false);
                curSelectRoleID = -1;
                return;
            }

            Transform menuPos = GetGameObject("menuPos", go).transform;
            // Menus open at the row's menuPos child with depth 2900.
            int depth = 2900;
            // True when the role is already following this member. Together with FollowAutoFight
            // it decides whether menu keys 1 and 2 show a start or a stop label, and what they do:
            // key 1 is the FollowAutoFight-true variant and key 2 the false variant.
            bool followFightingWithMember = (Global.Data.AutoFightData.FollowFighting && Global.Data.AutoFightData.FollowRoleID == roleId);
            bool followAutoFight = Global.Data.AutoFightData.FollowAutoFight;
            Dictionary<int, string> items;

            // A leader gets five entries for another member: the two follow keys,
            // RequestChangeLeader, RequestKickOutTeam and the flower window. A non-leader gets the
            // two follow keys and the flower window. Clicking one's own row gives SendZuoBiao and
            // RequestLeaveTeam in both cases.
            if (TeamUIManager.IsMeLeader)
            {
                if (roleId == Global.Data.RoleID)
                {
                    items = new Dictionary<int, string>();
                    items.Add(1, TMLocalization.Get("STR_FASONGZUOBIAO6753"));
                    items.Add(2, TMLocalization.Get("STR_LIKAIDUIWU1005"));
                    DalbeNo.ShowMenuWidget(
                        items,
                        delegate (int key)
                        {
                            if (key == 1)
                            {
                                SendZuoBiao();
                            }
                            else if (key == 2)
                            {
                                TeamUIManager.RequestLeaveTeam(true);
                            }
                        },
                        menuPos, depth
                        );
                }
                else
                {
                    items = new Dictionary<int, string>();
                    items.Add(1, (followFightingWithMember && followAutoFight) ? TMLocalization.Get("STR_QUXIAOGENZHAN6755") : TMLocalization.Get("STR_GENSUIZHANDOU6756"));
                    items.Add(2, (followFightingWithMember && !followAutoFight) ? TMLocalization.Get("STR_QUXIAOGENSUI6757") : TMLocalization.Get("STR_GENSUIQIANWANG6758"));
                    items.Add(3, TMLocalization.Get("STR_YIJIAODUICHANG6759"));
                    items.Add(4, TMLocalization.Get("STR_TICHUDUIWU3913"));
                    items.Add(5, TMLocalization.Get("STR_ZENGSONGXIANHUA46"));
                    DalbeNo.ShowMenuWidget(
                        items,
                        delegate (int key)
                        {
                            if (key == 1)
                            {
                                // Stops following when this member is already followed in the
                                // matching mode. Otherwise it starts following if the member is
                                // online, or shows a hint if not.
                                if (followFightingWithMember && followAutoFight)
                                {
                                    Global.Data.GameScene.StopAutoFollowFight();
                                }
                                else if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU450"), 0);
                                    return;
                                }
                                else
                                {
                                    // Keys 1 and 2 differ only in the FollowAutoFight value stored
                                    // before StartAutoFollowFight is called.
                                    Global.Data.AutoFightData.FollowAutoFight = true;
                                    int mapCode = tmd.MapCode;
                                    Global.Data.GameScene.StartAutoFollowFight(roleId);
                                }
                            }
                            else if (key == 2)
                            {
                                if (followFightingWithMember && !followAutoFight)
                                {
                                    Global.Data.GameScene.StopAutoFollowFight();
                                }
                                else if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU451"), 0);
                                    return;
                                }
                                else
                                {
                                    Global.Data.AutoFightData.FollowAutoFight = false;
                                    int mapCode = tmd.MapCode;
                                    Global.Data.GameScene.StartAutoFollowFight(roleId);
                                }
                            }
                            // A new if chain, but keys 1 and 2 never match it, so each menu choice
                            // runs at most one action.
                            if (key == 3)
                            {
                                TeamUIManager.RequestChangeLeader(roleId);
                            }
                            else if (key == 4)
                            {
                                TeamUIManager.RequestKickOutTeam(roleId);
                            }
                            else if (key == 5)
                            {
                                // The flower action needs the member online and the Flower feature
                                // open. It opens the window only in ZhanMengLingDi or NormalCopy
                                // scenes; other scenes show a hint, with separate text on
                                // isKuaFuMap maps.
                                if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU506"), 0);
                                    return;
                                }
                                else
                                {
                                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower))
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0);
                                        return;
                                    }
                                    if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass() == SceneUIClasses.NormalCopy)
                                    {
                                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI);
                                        // The window is looked up after DalbeNo.UI opens it, and
                                        // it gets the target role only if it reports itself open.
                                        if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) is FlowerUILogic flowerUILogic && flowerUILogic.isOpen())
                                        {
                                            flowerUILogic.InitTargetData(tmd.RoleID);
                                        }
                                    }
                                    else if (Global.isKuaFuMap(-1))
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_WUFAZAIKUAFUSHI335"), 0);
                                    }
                                    else
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"), 0);
                                    }
                                }

                            }
                        },
                        menuPos, depth
                        );
                }
            }
            else
            {
                // Non-leader menus. The follow and flower logic matches the leader branch; the
                // offline and wrong-scene cases show the same hints.
                if (roleId == Global.Data.RoleID)
                {
                    items = new Dictionary<int, string>();
                    items.Add(1, TMLocalization.Get("STR_FASONGZUOBIAO6753"));
                    items.Add(2, TMLocalization.Get("STR_LIKAIDUIWU1005"));
                    DalbeNo.ShowMenuWidget(
                        items,
                        delegate (int key)
                        {
                            if (key == 1)
                            {
                                SendZuoBiao();
                            }
                            else if (key == 2)
                            {
                                TeamUIManager.RequestLeaveTeam(true);
                            }
                        },
                        menuPos, depth
                        );
                }
                else
                {
                    items = new Dictionary<int, string>();
                    items.Add(1, (followFightingWithMember && followAutoFight) ? TMLocalization.Get("STR_QUXIAOGENZHAN6755") : TMLocalization.Get("STR_GENSUIZHANDOU6756"));
                    items.Add(2, (followFightingWithMember && !followAutoFight) ? TMLocalization.Get("STR_QUXIAOGENSUI6757") : TMLocalization.Get("STR_GENSUIQIANWANG6758"));
                    items.Add(3, TMLocalization.Get("STR_ZENGSONGXIANHUA46"));

                    DalbeNo.ShowMenuWidget(
                        items,
                        delegate (int key)
                        {
                            if (key == 1)
                            {
                                if (followFightingWithMember && followAutoFight)
                                {
                                    Global.Data.GameScene.StopAutoFollowFight();
                                }
                                else if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU450"), 0);
                                }
                                else
                                {
                                    Global.Data.AutoFightData.FollowAutoFight = true;
                                    int mapCode = tmd.MapCode;
                                    Global.Data.GameScene.StartAutoFollowFight(roleId);
                                }
                            }
                            else if (key == 2)
                            {
                                if (followFightingWithMember && !followAutoFight)
                                {
                                    Global.Data.GameScene.StopAutoFollowFight();
                                }
                                else if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU451"), 0);
                                }
                                else
                                {
                                    Global.Data.AutoFightData.FollowAutoFight = false;
                                    int mapCode = tmd.MapCode;
                                    Global.Data.GameScene.StartAutoFollowFight(roleId);
                                }
                            }
                            else if (key == 3)
                            {
                                if (tmd.OnlineState != (int)RoleState.Online)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGYILIXIANWU506"), 0);
                                }
                                else
                                {
                                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower))
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0);
                                        return;
                                    }
                                    if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass() == SceneUIClasses.NormalCopy)
                                    {
                                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI);
                                        if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) is FlowerUILogic flowerUILogic && flowerUILogic.isOpen())
                                        {
                                            flowerUILogic.InitTargetData(tmd.RoleID);
                                        }
                                    }
                                    else if (Global.isKuaFuMap(-1))
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_WUFAZAIKUAFUSHI335"), 0);
                                    }
                                    else
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"), 0);
                                    }
                                }
                            }
                        },
                        menuPos, depth
                        );
                }
            }
        }

        /// <summary>
        /// 传送地图
        /// </summary>
        /// <param name="mapCode"></param>
        private void TransToMap(int mapCode)
        {
            // Teleports the role to mapCode, but only from NormalCopy or ZhanMengLingDi scenes.
            // With Global.CloseLianZhanGuWu set, only map codes 10, 11, 20 and 21 are allowed. It
            // also refuses during ChuanGong, when money is short and the VIP level is below
            // "VIPChuanSong", when PlayZone.OnPreChangeMap handles the change, and when the role
            // is already on that map.
            if (Global.GetMapSceneUIClass() != SceneUIClasses.NormalCopy && Global.GetMapSceneUIClass() != SceneUIClasses.ZhanMengLingDi)
                return;
            if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass() == SceneUIClasses.NormalCopy)
            {
                if (Global.CloseLianZhanGuWu)
                {
                    if (mapCode != 10 && mapCode != 11 && mapCode != 20 && mapCode != 21)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_DITUSHANGWEIKAIFANG2250"), 0);
                        return;
                    }
                }
            }

            if (PlayZone.GetInstance().scene.Leader.Action == GActions.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHENGZAILINGHUNCHUANDAO2251"), 0);
                return;
            }
            
            SettingMapVO settingMap = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
            // 2000 is the cost used when the map has no settings entry; otherwise the cost is the
            // map's ShiJieChuanSong. A VIP level at or above the "VIPChuanSong" parameter skips
            // the money check.
            int needMoney = 2000;
            if (settingMap != null)
            {
                needMoney = settingMap.ShiJieChuanSong;
            }
            string str = ConfigSystemParam.GetSystemParamByName("VIPChuanSong", true);
            bool VipDiscount = VipManager.GetVIPLeve() >= Convert.ToInt32(str);
            if (!VipDiscount && needMoney > Global.Data.roleData.Money1) //vip免费去
            {
                Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUGENSUI6762"), 0);
                return;
            }

            // When OnPreChangeMap returns true, the change has been taken over there and no
            // request is sent from here.
            if (PlayZone.OnPreChangeMap(mapCode))
            {
                return;
            }

            if (Global.Data.roleData.MapCode == mapCode)
            {
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_MA_SAME_MAP"), 0);
                return;
            }
            GameInstance.Game.SpriteGotToMap(mapCode);
        }

        /// <summary>
        /// 发送坐标
        /// </summary>
        private void SendZuoBiao()
        {
            // Posts the role's position to the nearby chat channel, only on maps whose ConfigMap
            // type is 0. The message combines a tagged block built from the logical Coordinate
            // with display text built from the 3D transform.
            if (ConfigMap.GetMapType(Global.Data.roleData.MapCode) != 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_CHANGGUIDITUCAIKE5538"), 0);
                return;
            }
            String mapName = SettingMapVOLogic.GetMapNameByCode(Global.Data.roleData.MapCode);


            // leaderTransform is null just before this check, so the position always comes from
            // the leader's 3D object; if that object is missing, positionStr stays empty.
            Transform leaderTransform = null;
            String positionStr = string.Empty;


            if (leaderTransform == null)
            {
                GameObject go = Global.Data.GameScene.Leader.The3DGameObject;
                leaderTransform = (go != null) ? go.transform : null;
            }
            if (null != leaderTransform)
            {
                // The int casts drop fractions, and {0:d2} pads to at least two digits: x 7.9 and
                // z 123.4 become "07,123".
                positionStr = TMTools.GetString(string.Empty, string.Format("{0:d2}", (int)leaderTransform.localPosition.x), ",", string.Format("{0:d2}", (int)leaderTransform.localPosition.z));
            }

            // Display part, wrapped in 【 and 】 around the map name and the x,z pair.
            String content = string.Format(TMTools.GetString("【", mapName, "：", positionStr, "】"));
            int x = Global.Data.GameScene.Leader.Coordinate.X, y = Global.Data.GameScene.Leader.Coordinate.Y;
            // Tagged part: "｛Map_" + map code + "|" + x + "|" + y + "_End｝", then the display text
            // between "{00FF00}" and "{-}", then the closing "｛-｝".
            String msgContent =
                                TMTools.GetString("｛", "Map", "_", Global.Data.roleData.MapCode, "|", x, "|", y, "_", "End", "｝"
                                    , "{00FF00}", content, "{-}"
                                    , "｛-｝")
                                ;


            // Filtering runs on the whole message before 【 and 】 are replaced by 『 and 』.
            msgContent = Global.ReplaceFilterFileds(msgContent);

            msgContent = Global.StringReplaceAll(msgContent, "【", "『");
            msgContent = Global.StringReplaceAll(msgContent, "】", "』");

            GameInstance.Game.SpriteSendChat(
                (int)ChatChannelTypes.Nearly,
                Global.FormatRoleName(Global.Data.roleData),
                string.Empty,
                msgContent,
                ChatType.TextOrSymbol,
                Server.Data.ChatMsgState.CMD_CHAT,
                string.Empty);
        }

        /// <summary>
        /// Plain wrapper over _NpcID; SetTargetPos writes it and BodyClick reads it.
        /// </summary>
        private int NpcID { 
            get { return _NpcID; } 
            set { _NpcID = value;}
        }
        /// <summary>
        /// 设置队伍成员
        /// </summary>
        /// <param name="go"></param>
        /// <param name="tmd"></param>
        private void SetTeamMember(GameObject go, CopyTeamMemberData tmd, TeamUIManager.NewTeamAutoMatchState matchState = TeamUIManager.NewTeamAutoMatchState.NotMatch)
        {
            // Fills one member row from tmd, or clears it when tmd is null. An empty slot is named
            // "-1" and shows the matching text only while auto matching. A filled slot is named by
            // role id and gets name, level, HP text and bar, head icon, leader mark, distance
            // state and follow marker. Filled rows read Global.Data.CurrentCopyTeamData, so
            // callers run this only while a team exists.
            GameObject inState = GetGameObject("instate", go);
            UILabel leave = GetGameObject("leave", go).GetComponent<UILabel>();

            if (tmd == null)
            {
                leave.gameObject.SetActive(true);
                switch (matchState)
                {
                    case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                        leave.text = string.Empty;
                        break;
                    case TeamUIManager.NewTeamAutoMatchState.Matching:
                        leave.text = TMLocalization.Get("STR_ZHENGZAIPIPEIZHONG702");
                        break;
                }
                inState.SetActive(false);
                go.name = "-1";
                return;
            }
            leave.text = string.Empty;
            inState.SetActive(true);
            // The captain mark is active only for the leader; the custom member sort reads this
            // state. Further down the mark also gets alpha 1 for the leader and 0.01 for others.
            GetGameObject("captain", go).SetActive(tmd.RoleID == Global.Data.CurrentCopyTeamData.LeaderRoleID);
            NetAtlasManagerEx.SetAtlasAndSprite(GetGameObject("captain", go), "local_Atlas", "DuiZhang");
            NetAtlasManagerEx.SetAtlasAndSprite(GetGameObject("far", go), "local_Atlas", "far");
            // The role id becomes the row's name; ClickMemberItem parses it back.
            go.name = tmd.RoleID.ToString();
            bool isDead = tmd.CurrentLifeV <= 0;
            bool isFar = (tmd.MapCode != Global.Data.roleData.MapCode);
            bool isMe = (tmd.RoleID == Global.Data.RoleID);
            UILabel memberNameLb = GetLabel(memberName, go);
            UILabel level_tf = GetLabel(level, go);
            UILabel hp_tf = GetLabel(hpinfo, go);
            UIProgressBar hpBar = GetUIProgressBar(hpPt, go);
            ShowNetImage iconImg = GetNetImage("iconImg", go);
            if (iconImg != null)
            {
                SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(tmd.Occupation), tmd.openid, tmd.headIconURL, 45, 45, 3, true, false, false);
            }

            memberNameLb.text = tmd.RoleName;
            // Levels below 400 use the plain level format. From 400 on, the text is built from
            // Global.GetDaShiLevel, passed through Global.GetLaDingNum, and Global.GetNormalLevel
            // of the same value.
            if (tmd.Level < 400)
            {
                level_tf.text = String.Format(TMLocalization.Get("STR_JI1986"), tmd.Level);
            }
            else
            {
                level_tf.text = String.Format(TMLocalization.Get("STR_DASHIJI452"), Global.GetLaDingNum(Global.GetDaShiLevel(tmd.Level)), Global.GetNormalLevel(tmd.Level));
            }
            // A current life of zero or less shows the STR_YIZHONGSHANG507 text instead of
            // current/max, and also shows the "dead" child below.
            hp_tf.text = (isDead) ? TMLocalization.Get("STR_YIZHONGSHANG507") : tmd.CurrentLifeV + "/" + tmd.MaxLifeV;
            GameObject far = GetGameObject("far", go);
            NetAtlasManagerEx.SetAtlasAndSprite(far, "local_Atlas", "YuanLi");
            UISprite sp = null;
            // The local player's name gets its own color, different from other members.
            memberNameLb.color = (!isMe) ? DalbeNo.HexToColorEx(0x8DACC8) : DalbeNo.HexToColorEx(0x7AE47A);
            if (hpBar != null && hpBar.foregroundWidget)
            {
                sp = hpBar.foregroundWidget.GetComponent<UISprite>();
            }
            GameObject deadGo = GetGameObject("dead", go);
            deadGo.SetActive(isDead);
            var teamDistance = TeamUIManager.GetTeamPlayerDistance(tmd.RoleID);
            // Distance state: OffLine grays the HP bar and icon and hides the far mark; Near
            // clears the gray and hides it; FarAway clears the gray and shows it. None changes
            // nothing, so the row keeps its earlier look.
            switch (teamDistance)
            {
                case TeamUIManager.TeamDistanceType.None:
                    break;
                case TeamUIManager.TeamDistanceType.OffLine:
                    if (sp)
                    {
                        sp.GrayScale = true;
                    }
                    if (iconImg != null)
                    {
                        iconImg.ToGrayBitmap = true;
                    }
                    far.SetActive(false);
                    break;
                case TeamUIManager.TeamDistanceType.Near:
                    if (sp)
                    {
                        sp.GrayScale = false;
                    }
                    if (iconImg != null)
                    {
                        iconImg.ToGrayBitmap = false;
                    }
                    far.SetActive(false);
                    break;
                case TeamUIManager.TeamDistanceType.FarAway:
                    if (sp)
                    {
                        sp.GrayScale = false;
                    }
                    if (iconImg != null)
                    {
                        iconImg.ToGrayBitmap = false;
                    }
                    far.SetActive(true);
                    break;
            }
            if (hpBar != null)
            {
                hpBar.value = tmd.CurrentLifeV / tmd.MaxLifeV;
            }
            GameObject captain = GetGameObject("captain", go);
            NetAtlasManagerEx.SetAtlasAndSprite(captain, "local_Atlas", "DuiZhang");
            UISprite sptt = captain.GetComponent<UISprite>();
            if (tmd.RoleID == Global.Data.CurrentCopyTeamData.LeaderRoleID)
            {
                sptt.alpha = 1;
            } else
            {
                sptt.alpha = 0.01f;
            }
            // Assigned with '=', so refilling a row does not stack click handlers.
            UIEventListener.Get(go).onClick = ClickMemberItem;

            RefreshFollowFight(go, tmd);
        }

        #endregion


        public void ShowWuZiCaijiTask()
        {
        }

        #region 帮会日常

        /// <summary>
        /// Hides the share sprite of the ZhanMeng daily row. RefreshTasks shows it again for a task
        /// with Quality 2 or more and ShareTimes 0.
        /// </summary>
        public void ZhanMengTaskFenXiangBack()
        {
            m_ZMRCFXSpr.gameObject.SetActive(false);
        }
        #endregion


        /// <summary>
        /// Click handler for the fixed rows. It refuses during ChuanGong, resets SystemHelpMgr, and
        /// records the class in TaskManager.CurrDoTask. It then either walks to a fixed NPC, when
        /// no task is held or the task is complete, or follows the held task's route. Any class not
        /// named below, including whatever the other-task row passes, takes the daily branch.
        /// </summary>
        public void ButtonClick(TaskClasses Type)
        {
            var localRole = PlayZone.GetInstance().scene != null ? PlayZone.GetInstance().scene.Leader : null;
            if (localRole != null && localRole.RoleAction != null && localRole.RoleAction.GetCurrentState() == ActionState.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"), 0);
                return;
            }

            SystemHelpMgr.Reset();
            if (Type == TaskClasses.Main)
            {
                TaskManager.CurrDoTask = TaskClasses.Main;
                // The main row defers to BodyClick and hides the main guide arrow if it is
                // showing.
                BodyClick();
                if (m_mainTaskGuideArrow.activeInHierarchy)
                {
                    m_mainTaskGuideArrow.SetActive(false);
                }
            }
            else if (Type == TaskClasses.WuZiCaiJi)
            {
                TaskManager.CurrDoTask = TaskClasses.WuZiCaiJi;
                // In ZhanMengLingDi the role leaves first; the rest runs from the loading
                // callback.
                if (ProcessClickMainTaskInZhanMengLingDi(TaskClasses.WuZiCaiJi))
                {
                    return;
                }
                TaskData data = TaskManager.GetTaskDataByTaskType(12);
                // With no type-12 task, or a completed one (including the waiting placeholder), it
                // walks to NPC 33 for its dialog. Otherwise it follows WuZiCaiJiTaskID. A held,
                // unfinished task with WuZiCaiJiTaskID -1 does nothing.
                if (data == null || (WuZiCaiJiTaskCompleted && WuZiCaiJiTaskID != -1))
                {
                    // AutoFindRoadTaskId stays -1, so delayTime is always 0 and the route call
                    // gets 2.
                    int AutoFindRoadTaskId = -1;
                    NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(33);
                    if (npcInfo != null)
                    {
                        Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, 33);
                        Global.Data.TargetNpcID = 33;
                        int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                        Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                    }
                }
                else if (WuZiCaiJiTaskID != -1)
                {
                    Super.ProccessAutoTaskFindRoad(WuZiCaiJiTaskID, false);
                }
            }
            else if (Type == TaskClasses.ShenYuanShangJin)
            {
                if (Global.IsForbidFun((int)OpenFunParamTypes.BanShenYuanMoFang))
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHANGJINRENWU31"), 0);
                    return;
                }
                TaskManager.CurrDoTask = TaskClasses.ShenYuanShangJin;
                TaskData doTaskData = TaskManager.GetTaskDataByTaskType(13);
                // No type-13 task, or a completed one, opens the task window on its
                // ShenYuanShangJin tab by pressing that button. Otherwise it follows SYSJTaskID.
                if (doTaskData == null || SYSJTaskCompleted)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true);
                    if (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) is TaskUILogic logic && logic.isOpen())
                    {
                        logic.ClickShenYuanShangJinBtn(null);
                    }
                }
                else if (SYSJTaskID != -1)
                {
                    Super.ProccessAutoTaskFindRoad(SYSJTaskID, false);
                }
            }
            else if (Type == TaskClasses.ZhanMengDaily)
            {
                TaskManager.CurrDoTask = TaskClasses.ZhanMengDaily;
                TaskData taskData = TaskManager.GetTaskDataByTaskType(7);
                // For a missing or completed ZhanMeng daily task, the target is the task's DestNPC
                // when its progress is complete, otherwise NPC 232. If that NPC is on another map,
                // the role enters ZhanMengLingDi instead of pathing, using an id string from
                // TMTools.GetStringWithSplitStr.
                if (taskData == null || (ZMRCTaskCompleted && ZMRCTaskID != -1))
                {
                    int AutoFindRoadTaskId = -1;
                    TaskVO taskVO = null;
                    if (taskData != null)
                    {
                        taskVO = ConfigVO<TaskVO>.Instance.GetData(taskData.DoingTaskID);
                    }
                    NPCInfoVO npcInfo = null;
                    int destnpc = 0;
                    if (taskVO != null && taskData != null && Super.JugeTaskComplete(taskVO, taskData.DoingTaskVal1, 0))
                    {
                        npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(taskVO.DestNPC);
                        destnpc = taskVO.DestNPC;
                    }
                    else
                    {
                        npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(232);
                        destnpc = 232;
                    }
                    if (npcInfo != null)
                    {
                        Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, destnpc);
                        Global.Data.TargetNpcID = destnpc;
                        int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                        if (npcInfo.MapCode != Global.Data.roleData.MapCode)
                        {//不在战盟地图
                            string roleUID = string.Empty;
                                roleUID = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, 1);

                            GameInstance.Game.EnterZhanMengLingDi(roleUID);
                        }
                        else
                        {
                            Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                        }
                    }
                }
                else if (ZMRCTaskID != -1)
                {
                    // With a task in progress, NPC 232's map decides between entering
                    // ZhanMengLingDi and following ZMRCTaskID.
                    NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(232);
                    if (npcInfo != null)
                    {
                        if (npcInfo.MapCode != Global.Data.roleData.MapCode)
                        {//不在战盟地图
                            string roleUID = string.Empty;
                                roleUID = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, 1);
                            GameInstance.Game.EnterZhanMengLingDi(roleUID);
                        }
                        else
                        {
                            Super.ProccessAutoTaskFindRoad(ZMRCTaskID, false);
                        }
                    }
                }
            }
            else
            {
                // Daily branch. When the task is complete, or a placeholder set RoadOtherTaskID to
                // 0, it leaves ZhanMengLingDi if needed and heads to NPC 119 or 120. With a task
                // in progress it follows that task. With nothing held it acts on
                // CurrOtherTaskType.
                TaskManager.CurrDoTask = TaskClasses.DailyTask;
                DailyTaskData taskData = TaskManager.FindDailyTaskDataByTaskClass(8);
                if (OtherTaskCompleted && RoadOtherTaskID != -1)
                {
                    if (ProcessClickMainTaskInZhanMengLingDi(TaskClasses.DailyTask))
                    {
                        return;
                    }
                    if (_ActiveTaskClass == 8)
                    {
                        // A missing daily record, or one at HuanID 1 with RecNum 0, walks to NPC
                        // 119. Otherwise it clicks NPC 119 directly with MapCode and the fixed id
                        // 0x7f000077.
                        if (taskData == null || (taskData != null && taskData.HuanID == 1 && taskData.RecNum == 0))
                        {
                            int AutoFindRoadTaskId = -1;
                            NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(119);
                            if (npcInfo != null)
                            {
                                Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, 119);
                                Global.Data.TargetNpcID = 119;
                                int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                                Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                            }
                        }
                        else
                        {
                            GameInstance.Game.SpriteClickOnNPC(MapCode, 0x7f000077, 119);
                        }
                    }
                    else
                    {
                        // When _ActiveTaskClass is not 8, the click goes to NPC 120 instead.
                        GameInstance.Game.SpriteClickOnNPC(MapCode, 0x7f000078, 120);
                    }
                }
                else if (RoadOtherTaskID != -1)
                {
                    if (ProcessClickMainTaskInZhanMengLingDi(TaskClasses.DailyTask))
                    {
                        return;
                    }
                    Super.ProccessAutoTaskFindRoad(RoadOtherTaskID, false);
                }
                else
                {
                    // ExpFuBen opens the JingYanFuBen window. In ZhanMengLingDi it first leaves
                    // and opens the window from the loading callback.
                    if (CurrOtherTaskType == OtherTaskType.ExpFuBen)
                    {
                        if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi)
                        {
                            SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                            TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                            if (loading is LoadingMapUILogic loadMapLogic)
                            {
                                loadMapLogic.SetFinishCallBack(() => { DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingYanFuBen); });
                            }
                        }
                        else
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingYanFuBen);
                        }
                    }
                    else if (CurrOtherTaskType == OtherTaskType.EveryDayDo)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MeiRiHuoYue);
                    }
                    else if (CurrOtherTaskType == OtherTaskType.ExpFuBen)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingYanFuBen);
                    }
                    else if (Type == TaskClasses.DailyTask && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RiChangRenWu)
                        && Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("DailyTasksMaxNum", true)) == TaskManager.GetMaxDailyTaskNum())
                    {
                        PlayZone.GetInstance().ShowTaskWindow(TaskClasses.DailyTask);
                    }
                }
            }
        }

        /// <summary>
        /// 在战盟领地内点击任务时，先离开领地再继续任务
        /// </summary>
        /// <returns></returns>
        private bool ProcessClickMainTaskInZhanMengLingDi(TaskClasses taskType)
        {
            // Returns false outside ZhanMengLingDi. Inside, it sends the leave command and returns
            // true, and the task action runs from the loading window's finish callback after the
            // map change. If the loading window is not a LoadingMapUILogic, the leave is still
            // sent but no callback is set. For Main it acts only when a main TaskVO exists;
            // otherwise it falls through to false.
            SceneUIClasses cla = Global.GetMapSceneUIClass();
            if (cla == SceneUIClasses.ZhanMengLingDi)
            {

                if (taskType == TaskClasses.Main)
                {
                    TaskVO doTaskVO = TaskUILogic.GetMainTaskVO(TaskClasses.Main);
                    if (doTaskVO != null)
                    {//点击主线任务跳转 前往领地
                        SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                        TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                        if (loading is LoadingMapUILogic loadMapLogic)
                        {
                            loadMapLogic.SetFinishCallBack(() =>
                            {
                                // The main task is looked up again when the callback runs, after
                                // the map load, not taken from the earlier lookup.
                                TaskVO mainTaskVO = TaskUILogic.GetMainTaskVO(TaskClasses.Main);
                                Super.ProccessAutoTaskFindRoad(mainTaskVO.ID, false, true);
                            });
                        }
                        return true;
                    }
                }
                else if (taskType == TaskClasses.DailyTask)
                {
                    TaskData taskData = TaskManager.GetTaskDataByTaskType(8);
                    if (taskData != null)
                    {//点击主线任务跳转 前往领地
                        SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                        TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                        if (loading is LoadingMapUILogic loadMapLogic)
                        {
                            loadMapLogic.SetFinishCallBack(() =>
                            {
                                Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID, false);
                            });
                        }
                        return true;
                    }
                    else
                    {
                        SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                        TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                        if (loading is LoadingMapUILogic loadMapLogic)
                        {
                            loadMapLogic.SetFinishCallBack(() =>
                            {
                                // The daily record is checked again inside the callback, using the
                                // same NPC 119 rule as ButtonClick.
                                DailyTaskData taskclassData = TaskManager.FindDailyTaskDataByTaskClass(8);
                                if (taskclassData == null || (taskclassData != null && taskclassData.HuanID == 1 && taskclassData.RecNum == 0))
                                {
                                    int AutoFindRoadTaskId = -1;
                                    NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(119);
                                    if (npcInfo != null)
                                    {
                                        Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, 119);
                                        Global.Data.TargetNpcID = 119;
                                        int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                                        Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                                    }
                                }
                                else
                                {
                                    GameInstance.Game.SpriteClickOnNPC(MapCode, 0x7f000077, 119);
                                }

                            });
                        }
                        return true;
                    }
                }
                else if (taskType == TaskClasses.WuZiCaiJi)
                {
                    // WuZiCaiJi always leaves. The callback walks to NPC 33 without a type-12
                    // task, or follows that task's DoingTaskID.
                    SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                    TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                    if (loading is LoadingMapUILogic loadMapLogic)
                    {
                        loadMapLogic.SetFinishCallBack(() =>
                        {
                            TaskData data = TaskManager.GetTaskDataByTaskType(12);
                            if (data == null)
                            {
                                int AutoFindRoadTaskId = -1;
                                NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(33);
                                if (npcInfo != null)
                                {
                                    Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, 33);
                                    Global.Data.TargetNpcID = 33;
                                    int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                                    Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                                }
                            }
                            else
                            {
                                Super.ProccessAutoTaskFindRoad(data.DoingTaskID, false);
                            }

                        });
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 点击主线任务，自动寻路前往任务目标
        /// </summary>
        public bool BodyClick()
        {
            // Starts auto pathing for the main task using the fields filled by SetTargetPos.
            // Returns false when refused (ChuanGong, level too low, negative TaskID) or after
            // leaving ZhanMengLingDi. Returns true once the click is handled, including cases that
            // end with a hint or no movement. RefreshTasks runs first so MapCode, TargetType,
            // NpcID and ToPosX/ToPosY are current.
            var localRole = PlayZone.GetInstance().scene != null ? PlayZone.GetInstance().scene.Leader : null;
            if (localRole != null && localRole.RoleAction != null && localRole.RoleAction.GetCurrentState() == ActionState.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"), 0);
                return false;
            }

            TaskVO taskVO = TaskUILogic.GetMainTaskVO(TaskClasses.Main);
            // The level check uses the task's LimitLevel directly, before RefreshTasks runs.
            if (taskVO != null && Global.Data != null && Global.Data.roleData != null && taskVO.LimitLevel > Global.Data.roleData.Level)
            {
                Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUQINGWAN4864"), 0);
                return false;
            }

            if (ProcessClickMainTaskInZhanMengLingDi(TaskClasses.Main))
            {
                return false;
            }
            SystemHelpMgr.Reset();

            RefreshTasks();

            if (TaskID < 0)
            {
                return false;
            }

            SystemHelpMgr.OnAction(UIObjIDs.MainGameTaskBoxTaskDesc, HelpStateEvents.Clicked, -1);

            // 10001 and 10002 return before any routing; 10002 also dispatches a
            // PlayGameContolEvent with null arguments.
            if (TargetType == 10001)
            {//战天威
                return true;
            }

            if (TargetType == 10002)
            {//荣耀擂台
                Global.GlobalEventDispatcher.dispatchEvent(new PlayGameContolEvent(null, null));
                return true;
            }


            // With no target kind or map, the click counts as handled but nothing moves.
            if (TargetType == -1 || MapCode == -1)
            {
                return true;
            }


            int mapCode = MapCode;

            //新手流程任务直接打开窗口,不自动寻路
            if (TargetType == 3 && Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.IsFlashPlayer >= 1 && TaskID <= 105 && TaskID > 100)
            {
                if (Global.Data.GameScene != null)
                {
                    Global.Data.GameScene.ExternalCallNpcDialog(NpcID, 20000);
                }
                return true;
            }

            if (Global.Data != null)
            {
                // Set here because the monster and NPC point lookups below read
                // Global.Data.TargetNpcID; it is set again before routing.
                Global.Data.TargetNpcID = NpcID;
            }


            Point toPos = new Point(ToPosX, ToPosY);

            TaskData taskData = null;

            Super.FindHavingMainTask(0, out taskData);

            // For TargetType1 20, a completed task routes to its DestNPC as an NPC target;
            // otherwise it routes to TargetPos1 with no target kind. Both write the TargetType
            // field, so the change lasts until the next SetTargetPos.
            if (taskVO != null && taskVO.TargetType1 == 20)
            {
                if (taskData != null && Super.JugeTaskComplete(taskVO, taskData.DoingTaskVal1, 0))
                {
                    toPos = ConfigMap.GetNPCPointByID(mapCode, taskVO.DestNPC);
                    TargetType = 3;
                }
                else
                {
                    //去购买
                    string[] posSplit = taskVO.TargetPos1.Split(',');
                    // TargetPos1 has to be "x,y": "120,45" gives Point(120, 45). A missing part
                    // throws.
                    toPos = new Point(int.Parse(posSplit[0]), int.Parse(posSplit[1]));
                    TargetType = -1;
                }
            }

            else if (taskVO != null && taskVO.TargetType1 == 4)
            {
                // TargetMapCode1 0 means the item in PropsName1 is used on the spot. A missing
                // item shows a hint with the item's title and returns false. With a map code, the
                // role routes to TargetPos1 on that map with the item-use action.
                if (taskVO.TargetMapCode1 == 0)
                {
                    int goodsID = int.Parse(taskVO.PropsName1);
                    GoodsData gooddata = GoodsManager.GetGoodsDataByID(goodsID);
                    if (gooddata == null)
                    {
                        Super.HintMainText(string.Format(TMLocalization.Get("STR_BUZUWUFAWANCHENG2239"), ConfigVO<GoodVO>.Instance.GetData(goodsID).Title), goodsID);
                        return false;
                    }
                    GameInstance.Game.SpriteUseGoods((int)gooddata.Id, goodsID, 1);
                    return true;
                }
                else
                {
                    TargetType = taskVO.TargetType1;
                    mapCode = taskVO.TargetMapCode1;
                    string[] posSplit = taskVO.TargetPos1.Split(',');
                    toPos = new Point(int.Parse(posSplit[0]), int.Parse(posSplit[1]));
                }
            }
            else if (TargetType == 2 && Global.Data != null)
            {

                if (Global.Data != null)
                {
                    toPos = ConfigMap.GetTargetOnlyMonsterPointByID(mapCode, Global.Data.TargetNpcID);
                }
            }
            else if (TargetType == 3 && Global.Data != null)
            {

                //获取目的NPCPOINT
                if (Global.Data != null)
                {
                    toPos = ConfigMap.GetNPCPointByID(mapCode, Global.Data.TargetNpcID);
                }

            }
            else
            {
                toPos = new Point(ToPosX, ToPosY);
            }

            // Falls back to the stored ToPosX/ToPosY when the lookup gave a negative X, or a
            // negative Y while both stored values are valid. A lookup of (-1,-1) with stored
            // (300,200) routes to (300,200).
            if (toPos.X < 0 || (toPos.Y < 0 && ToPosX >= 0 && ToPosY >= 0))
            {
                toPos.X = ToPosX;
                toPos.Y = ToPosY;
            }

            // A point still at -1 shows the path error and returns true without moving.
            if (toPos.X == -1 || toPos.Y == -1)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")), 0, -1, -1, 0, 10000);
                return true;
            }

            if (Global.Data != null)
            {
                Global.Data.TargetNpcID = NpcID;
            }
            // The action follows TargetType. 2 kills monsters, or collects when nTaskType is 8,
            // only for IsFlashPlayer 0. 3 opens the NPC dialog with 2 as the third argument, or 32
            // when NpcID is 60900. 4 uses an item. Anything else, including 2 with IsFlashPlayer
            // not 0, is a plain move.
            if (TargetType == 2 && Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.IsFlashPlayer == 0)
            {
                if (Global.Data != null && Global.Data.GameScene != null)
                {
                    if (nTaskType == 8)
                        Global.Data.GameScene.AutoFindRoad(mapCode, toPos, 0, ExtActionTypes.EXTACTION_CAIJI);
                    else
                        Global.Data.GameScene.AutoFindRoad(mapCode, toPos, 0, ExtActionTypes.EXTACTION_KILLMONSTER);
                }
            }
            else if (Global.Data != null && Global.Data.GameScene != null && TargetType == 3)
            {
                int AutoFindRoadTaskId = NpcID;
                int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                if (Global.Data != null && Global.Data.GameScene != null)
                {
                    Global.Data.GameScene.AutoFindRoad(mapCode, toPos, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                }
            }
            else if (Global.Data != null && Global.Data.GameScene != null && TargetType == 4)
            {
                Global.Data.GameScene.AutoFindRoad(mapCode, toPos, 0, ExtActionTypes.EXTACTION_USEGOOD);
            }
            else if (Global.Data != null && Global.Data.GameScene != null)
            {
                Global.Data.GameScene.AutoFindRoad(mapCode, toPos, 0, ExtActionTypes.EXTACTION_NONE);
            }

            // After the path request, a task with Teleports above 0 on another map also asks the
            // server to transport it, if Super.CanTransport allows that map.
            if (taskVO != null && taskVO.Teleports > 0 && Global.Data != null && Global.Data.roleData != null && mapCode != Global.Data.roleData.MapCode && Super.CanTransport(mapCode, true, false, true))
            {
                GameInstance.Game.SpriteTaskTransport2(TaskID);
            }
            return true;
        }

        /// <summary>
        /// 刷新跨服状态
        /// </summary>
        public void RefreshKuaFuState()
        {
            // Only acts while the box is open on a map where Global.isKuaFuMap(-1, false) is true.
            // While ShenYuanShangJin is not banned and has runs left, it leaves the tabs alone.
            // Otherwise it forces the team tab, without TeamBtnClickHandler's checks or panel
            // hiding, and fills it through RefreshKuaFuTeamState.
            if (!Global.isKuaFuMap(-1, false) || !isOpen())
                return;
            // 已经参加过神渊，隐藏做任务的按钮
            if (!Global.IsForbidFun((int)OpenFunParamTypes.BanShenYuanMoFang) && TaskManager.SYSJTaskData != null && TaskManager.SYSJTaskData.FinishTimes < int.Parse(KFTaskConfigsVO.GetParamsByName("DayMaxNum")))
            {
                return;
            }

            m_BackSprite.transform.localScale = Vector3.one;

            // The team button gets the selected sprite. In this method teamLabel is the team
            // button's label and gets the gradient, while the task button's label gets the flat
            // color.
            m_TaskBtn.spriteName = string.Empty;
            m_TeamBtn.spriteName = "RenWuAnNiu";
            UILabel teamLabel = m_TeamBtn.transform.GetChild(0).GetComponent<UILabel>();
            teamLabel.applyGradient = true;
            teamLabel.gradientTop = DalbeNo.HexToColorEx(0xFFFFFF);
            teamLabel.gradientBottom = DalbeNo.HexToColorEx(0xa8b5c5);
            teamLabel.color = DalbeNo.HexToColorEx(0xffffff);
            UILabel taskLabel = m_TaskBtn.transform.GetChild(0).GetComponent<UILabel>();
            taskLabel.applyGradient = false;
            taskLabel.color = DalbeNo.HexToColorEx(0xffffff);
            StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");

            m_Task.SetActive(false);
            m_Team.SetActive(true);

            RefreshKuaFuTeamState();
        }
        /// <summary>
        /// 刷新跨服组队按钮状态
        /// </summary>
        private void RefreshKuaFuTeamState()
        {
            // Same fill as UpdateTeamPart without its PlayGame check. It also resets the captain
            // sprite of every row it visits.
            RefreshTeamYeQian();

            if (!m_Team.activeSelf)
            {
                return;
            }

            TeamTargetListVO listVO = TeamTargetListVO.GetDataByType(TeamUIManager.CurTeamTarget);


             m_TargetNameLb.text = listVO != null ? listVO.NameStr : string.Empty;
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_SearchingObj.SetActive(false);
                    m_NoSearchingObj.SetActive(true);
                    break;
                case TeamUIManager.NewTeamAutoMatchState.Matching:
                    m_SearchingObj.SetActive(true);
                    m_NoSearchingObj.SetActive(false);
                    break;
            }

            //刷新队伍成员UI
            if (Global.Data.CurrentCopyTeamData == null)
            {
                m_ExpAddBar.SetActive(false);
                m_memberList.gameObject.SetActive(false);
            }
            else
            {
                m_ExpAddBar.SetActive(true);
                m_memberList.gameObject.SetActive(true);

                ///默认隐藏状态
                m_SearchingObj.SetActive(false);
                m_NoSearchingObj.SetActive(false);


                CopyTeamData copyTeamData = Global.Data.CurrentCopyTeamData;
                int copyTeamRoleIndex = 0;
                for (int i = 0; i < m_memberList.transform.childCount; i++)
                {
                    //队伍成员要去掉自己，并且后面补齐几个空位
                    CopyTeamMemberData copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                    if (copyTeamMemData != null && copyTeamMemData.RoleID == Global.Data.RoleID)
                    {
                        copyTeamRoleIndex++;
                        copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                    }
                    copyTeamRoleIndex++;
                    GameObject memberItem = m_memberList.transform.GetChild(i).gameObject;
                    if (memberItem != null)
                    {
                        SetTeamMember(memberItem, copyTeamMemData, TeamUIManager.MatchState);
                        if (copyTeamMemData == null)
                        {
                            // Despite the variable name, this is the row's menuPos child; its
                            // children are destroyed for empty slots.
                            GameObject FollowFightingObj = GetGameObject(n_menuPos, memberItem);
                            if (FollowFightingObj != null)
                            {
                                NGUITools.DestroyGameObjectChild(FollowFightingObj);
                            }
                        }
                    }
                    NetAtlasManagerEx.SetAtlasAndSprite(memberItem.transform.FindChild("captain").gameObject, "local_Atlas", "DuiZhang");
                }


                //刷新队伍经验加成
                UpdateTeamExp();
            }
        }


        #region 点击事件

        /// <summary>
        /// 点击创建队伍
        /// </summary>
        /// <param name="go"></param>
        private void OnCreateTeamBtnClick(GameObject go)
        {
            // Create-team button. In BloodCastle, Demon, GuZhanChang and ZhanMengJingjiChang
            // scenes it creates a team directly, with mapId chosen from E_fubenType; a mapId of 0
            // shows a hint. In every other scene it opens the team target list.
            if (Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }
            SceneUIClasses type = Global.GetMapSceneUIClass();
            SettingMapVO settingMap = null;
            if (Global.Data.roleData.MapCode >= 0)
            {
                settingMap = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);
            }
            int mapId = 0;
            // mapId is 4 for BloodCastle unless the settings ID is 2000, 18 for GuZhanChang, 20
            // for ZhanMengJingjiChang, and 5 otherwise unless the settings ID is 2010. Each needs
            // a settings entry. E_fubenType comes from the last tab click, not from the type read
            // here.
            if (type == SceneUIClasses.BloodCastle || type == SceneUIClasses.Demon  || type == SceneUIClasses.GuZhanChang || type == SceneUIClasses.ZhanMengJingjiChang)
            {//血色城堡 
                if (E_fubenType == SceneUIClasses.BloodCastle)
                {
                    if (settingMap != null && settingMap.ID != 2000)
                    {
                        mapId = 4;
                    }
                }
                else if (E_fubenType == SceneUIClasses.GuZhanChang)
                {
                    if (settingMap != null)
                    {
                        mapId = 18;
                    }
                }
                else if (E_fubenType == SceneUIClasses.ZhanMengJingjiChang)
                {
                    if (settingMap != null)
                    {
                        mapId = 20;
                    }
                }
                else
                {
                    if (settingMap != null && settingMap.ID != 2010)
                        mapId = 5;
                }
                if (mapId > 0)
                    TeamUIManager.RequestCreateTeam(-1, -1, mapId);
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_BENFUBENBUNENGZU6772"), 0);
                }
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewTargetList);
            }

        }

        /// <summary>
        /// 点击取消邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnCancelSearchClick(GameObject go)
        {
            // Both calls cancel matching for CurTeamTarget: with a team, matching for members;
            // without one, matching for a team.
            if (TeamUIManager.HasTeam)
            {
                TeamUIManager.RequestAutoMatchRole(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
            }
            else
            {
                TeamUIManager.RequestAutoMatchTeam(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
            }
        }

        #endregion

        /// <summary>
        /// 页签队伍数更新
        /// </summary>
        private void RefreshTeamYeQian()
        {
            // Writes the team button text from "STR_DUIWU6773" with the member count, or an empty
            // string without a team. This count includes the local player, unlike the rows.
            UILabel tf = m_TeamBtn.GetComponentInChildren<UILabel>();
            if (tf)
            {
                tf.text = string.Format(TMLocalization.Get("STR_DUIWU6773"), TeamUIManager.HasTeam ? Global.Data.CurrentCopyTeamData.TeamRoles.Count.ToString() : string.Empty);
            }
        }

        /// <summary>
        /// 刷新跟随打怪状态
        /// </summary>
        private void RefreshFollowFight()
        {
            // Per-frame pass from Update. It walks the member rows in the same order as
            // UpdateTeamPart, skipping the local player, and updates each row's follow marker.
            if (Global.Data == null || Global.Data.CurrentCopyTeamData == null)
            {
                return;
            }
            CopyTeamData copyTeamData = Global.Data.CurrentCopyTeamData;
            int copyTeamRoleIndex = 0;
            for (int j = 0; j < m_memberList.transform.childCount; j++)
            {
                CopyTeamMemberData copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                if (copyTeamMemData != null && copyTeamMemData.RoleID == Global.Data.RoleID)
                {
                    copyTeamRoleIndex++;
                    copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                }
                copyTeamRoleIndex++;
                GameObject memberItem = m_memberList.transform.GetChild(j).gameObject;
                RefreshFollowFight(memberItem, copyTeamMemData);
            }
        }

        /// <summary>
        /// 刷新跟随打怪状态
        /// </summary>
        /// <param name="go"></param>
        /// <param name="memData"></param>
        private void RefreshFollowFight(GameObject go, CopyTeamMemberData memData)
        {
            // Shows FollowFightingObj only when memData is the role being followed. Its first
            // label gets one text when FollowAutoFight is true and another when it is false.
            if (Global.Data == null)
            {
                return;
            }
            GameObject FollowFightingObj = GetGameObject(n_FollowFightingObj, go);
            if (!FollowFightingObj)
            {
                return;
            }
            FollowFightingObj.SetActive(memData != null && Global.Data.AutoFightData != null && Global.Data.AutoFightData.FollowFighting && Global.Data.AutoFightData.FollowRoleID == memData.RoleID);
            List<UILabel> labels = NGUITools.FindInChildren<UILabel>(FollowFightingObj);
            if (labels != null)
            {
                labels[0].text = (!Global.Data.AutoFightData.FollowAutoFight) ? TMLocalization.Get("STR_GENSUIZHONG6774") : TMLocalization.Get("STR_GENZHANZHONG1431");
            }
        }

        /// <summary>
        /// 更新队伍信息
        /// </summary>
        public void UpdateTeamPart()
        {
            // Refreshes the team tab. It sets the button count first, then, only while m_Team is
            // active, the target name and matching indicator. Without a team it hides the list and
            // exp bar; with one it fills every row.
            if (Global.Data == null || !Global.Data.PlayGame)
            {
                return;
            }

            RefreshTeamYeQian();
            if (!m_Team.activeSelf)
            {
                return;
            }
            TeamTargetListVO listVO = TeamTargetListVO.GetDataByType(TeamUIManager.CurTeamTarget);
             m_TargetNameLb.text = listVO != null ? listVO.NameStr : string.Empty;
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_SearchingObj.SetActive(false);
                    m_NoSearchingObj.SetActive(true);
                    break;
                case TeamUIManager.NewTeamAutoMatchState.Matching:
                    m_SearchingObj.SetActive(true);
                    m_NoSearchingObj.SetActive(false);
                    break;
            }

            //刷新队伍成员UI
            if (Global.Data.CurrentCopyTeamData == null)
            {
                m_ExpAddBar.SetActive(false);
                m_memberList.gameObject.SetActive(false);
            }
            else
            {
                m_ExpAddBar.SetActive(true);
                m_memberList.gameObject.SetActive(true);

                ///默认隐藏状态
                m_SearchingObj.SetActive(false);
                m_NoSearchingObj.SetActive(false);


                CopyTeamData copyTeamData = Global.Data.CurrentCopyTeamData;
                int copyTeamRoleIndex = 0;
                // Rows are filled in child order with the local player skipped. With roles [A, me,
                // B] and four rows, the rows get A, B, null and null. The skip checks only one
                // index per row, so it relies on the local player appearing once.
                for (int i = 0; i < m_memberList.transform.childCount; i++)
                {
                    //队伍成员要去掉自己，并且后面补齐几个空位
                    CopyTeamMemberData copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                    if (copyTeamMemData != null && copyTeamMemData.RoleID == Global.Data.RoleID)
                    {
                        copyTeamRoleIndex++;
                        copyTeamMemData = copyTeamRoleIndex < copyTeamData.TeamRoles.Count ? copyTeamData.TeamRoles[copyTeamRoleIndex] : null;
                    }
                    copyTeamRoleIndex++;
                    GameObject memberItem = m_memberList.transform.GetChild(i).gameObject;
                    if (memberItem != null)
                    {
                        SetTeamMember(memberItem, copyTeamMemData, TeamUIManager.MatchState);
                        if (copyTeamMemData == null)
                        {
                            GameObject FollowFightingObj = GetGameObject(n_menuPos, memberItem);
                            if (FollowFightingObj != null)
                            {
                                NGUITools.DestroyGameObjectChild(FollowFightingObj);
                            }
                        }
                    }
                }


                //刷新队伍经验加成
                UpdateTeamExp();
            }
        }



        /// <summary>
        /// 刷新组队经验加成
        /// </summary>
        private void UpdateTeamExp()
        {
            // The slider shows near members over TEAM_MAX_PLAYER as a float: 2 near with a maximum
            // of 5 gives 0.4. The label shows GetTeamExpUpRate for that count as "+N%". Without a
            // team the count is 0.
            int nearCount = 0;
            if (TeamUIManager.HasTeam)
            {
                nearCount = TeamUIManager.GetTeamNearMemberCount();
            }

            m_Slider.value = (float)nearCount / TeamUIManager.TEAM_MAX_PLAYER;
            int addAmount = TeamUIManager.GetTeamExpUpRate(nearCount);
            m_ExpAddLb.text = string.Format("+{0}%", addAmount);
        }


        /// <summary>
        /// Per-frame work. It invalidates the main row while its tween runs, refreshes follow
        /// markers while the team tab is visible, and, while the ZhanMeng daily row is visible,
        /// shows the double-reward marker only inside the configured window.
        /// </summary>
        public override void Update(float deltaTime)
        {

            if (m_MainTaskInfoTween != null && m_MainTaskInfoTween.enabled)
            {
                m_MainTaskInfo.Invalidate(true);
            }

            if (m_Team.activeInHierarchy)
            {
                RefreshFollowFight();
            }
            if (m_ZhanMengRiCHangTaskInfo.gameObject.activeInHierarchy)
            {
                DateTime dateTime = Global.GetCorrectDateTime();
                // Inside means: at the start hour from the start minute on; in a later hour before
                // the end hour; or in the end hour up to and including the end minute. With 12:30
                // to 14:15, both 12:40 and 14:15 are inside, while 12:10 and 14:16 are outside.
                if ((dateTime.TimeOfDay.Hours == _startHours && dateTime.TimeOfDay.Minutes >= _startMinutes) ||
                    (dateTime.TimeOfDay.Hours > _startHours &&
                    (dateTime.TimeOfDay.Hours < _endHours || (dateTime.TimeOfDay.Hours == _endHours && dateTime.TimeOfDay.Minutes <= _endMinutes))))
                {
                    m_ZhanMengRiChangShuangBeiObj.SetActive(true);
                }
                else
                {
                    m_ZhanMengRiChangShuangBeiObj.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置任务显示及任务类型相关的寻路地图和坐标等信息
        /// </summary>
        private void SetTargetPos(int targetType, int taskID, int targetID, int mapCode, int toPosX = -1, int toPosY = -1)
        {
            // Stores a route target in the shared fields BodyClick reads. For 10001, 10002, or an
            // unset kind or map, it stops after storing. Monster and NPC kinds look up a point in
            // ConfigMap. A point with both coordinates at or above 0 replaces the given position;
            // otherwise the given pair is kept when both values are non-negative. Finally the lead
            // target is set.
            MapCode = mapCode;
            TargetType = targetType;
            NpcID = targetID;
            TaskID = taskID;
            ToPosX = toPosX;
            ToPosY = toPosY;

            //战天威
            if (TargetType == 10001)
            {
                return;
            }

            //荣耀擂台
            if (TargetType == 10002)
            {
                return;
            }


            if (TargetType == -1 || MapCode == -1)
            {
                return;
            }


            Point point;

            if (TargetType == (int)ActionTargetType.Monster)
            {
                point = ConfigMap.GetMonsterPointByID(MapCode, NpcID);
            }
            else if (TargetType == (int)ActionTargetType.Npc)
            {
                // The NPC lookup is written at once, so an NPC with no point leaves -1 unless the
                // given pair is valid.
                point = ConfigMap.GetNPCPointByID(MapCode, NpcID);

                ToPosX = point.X;
                ToPosY = point.Y;
            }
            else
            {
                point = new Point(-1, -1);
            }


            if (point.X >= 0 && point.Y >= 0)
            {
                ToPosX = point.X;
                ToPosY = point.Y;
            }
            else if (toPosX >= 0 && toPosY >= 0)
            {
                ToPosX = toPosX;
                ToPosY = toPosY;
            }

            // Integer division by 100 runs before the vector is built: ToPosX 2550 gives x 25, and
            // -1 gives 0.
            AldaRix.GameFramework.Logic.Super.SetLeadTargetPos(MapCode, new Vector3(ToPosX / 100, 0, ToPosY / 100));
        }
        
        #region 支线任务

        /// <summary>
        /// 创建支线任务条目
        /// </summary>
        /// <returns></returns>
        private GameObject ZhiXianTaskPool()
        {
            // Reuses the first inactive pooled row after reactivating it. If none is free, it
            // clones m_MainTaskInfo under the task table with the clone's TeXiaoObj switched off.
            // Clones carry the main row's children, such as ChooseSprite and YiWanChengLabel,
            // which InitZhiXianTask uses.
            GameObject go = null;
            for (int i = 0; i < zhiXianTaskItemList.Count; i++)
            {
                if (!zhiXianTaskItemList[i].activeSelf)
                {
                    zhiXianTaskItemList[i].SetActive(true);
                    return zhiXianTaskItemList[i];
                }
            }
            go = NGUITools.AddChild(m_TaskTable.gameObject, m_MainTaskInfo.gameObject);
            go.transform.FindChild("TeXiaoObj").gameObject.SetActive(false);
            zhiXianTaskItemList.Add(go);
            go.SetActive(true);
            return go;
        }


        public void ShowZhiXianTaskFinishTeXiao(int taskId)
        {
            // Shows the shared completion effect for about 1.5 seconds.
            SetEffectEnable1(true);
        }

        /// <summary>
        /// 初始化支线任务数据
        /// </summary>
        public void InitZhiXianTask()
        {

            // Rebuilds the side-task rows. On isKuaFuMap maps it returns at once and leaves
            // existing rows as they are. Otherwise it hides every pooled row and takes one for
            // each listed task with Status 0 and a known ZhiXianVO.
            if (Global.isKuaFuMap(-1))
            {
                return;
            }
            for (int i = 0; i < zhiXianTaskItemList.Count; i++)
            {
                zhiXianTaskItemList[i].SetActive(false);
            }

            if (TaskManager.ZhiXianTaskDataList != null)
            {
                for (int i = 0; i < TaskManager.ZhiXianTaskDataList.Count; i++)
                {
                    ZhiXianVO vo = ZhiXianVO.GetData(TaskManager.ZhiXianTaskDataList[i].TaskId);

                    if (vo == null)
                    {
                        continue;
                    }
                    if (TaskManager.ZhiXianTaskDataList[i].Status == 0)
                    {
                        GameObject item = ZhiXianTaskPool();
                        // Rows are named "F|id", or "F|0id" once done. ClickZhiXianTaskItem parses
                        // the part after '|', and int.Parse turns "0123" back into 123.
                        item.name = "F|" + TaskManager.ZhiXianTaskDataList[i].TaskId.ToString();
                        if (TaskManager.GetTaskOverValue(vo.ChengJiuType) >= vo.NeedValue)
                        {
                            item.name = "F|0" + TaskManager.ZhiXianTaskDataList[i].TaskId.ToString();
                            GameObject OtherTaskBak = item.transform.FindChild("YiWanChengLabel").gameObject;
                            OtherTaskBak.SetActive(true);
                            // Progress shown is capped at NeedValue: a value of 12 with need 10
                            // formats TasDes with 10 and 10. Without TasDes only the name line
                            // shows.
                            item.GetComponent<UILabel>().text = TMLocalization.Get("STR_ZHIXIAN6764") + vo.TaskName + "[-]\n" + ((!string.IsNullOrEmpty(vo.TasDes)) ? String.Format(vo.TasDes, (TaskManager.GetTaskOverValue(vo.ChengJiuType) <= vo.NeedValue) ? TaskManager.GetTaskOverValue(vo.ChengJiuType) : vo.NeedValue, vo.NeedValue) : string.Empty);
                        }
                        else
                        {
                            GameObject OtherTaskBak = item.transform.FindChild("YiWanChengLabel").gameObject;
                            OtherTaskBak.SetActive(false);
                            item.GetComponent<UILabel>().text = TMLocalization.Get("STR_ZHIXIAN6764") + vo.TaskName + "[-]\n" + ((!string.IsNullOrEmpty(vo.TasDes)) ? String.Format(vo.TasDes, (TaskManager.GetTaskOverValue(vo.ChengJiuType) <= vo.NeedValue) ? TaskManager.GetTaskOverValue(vo.ChengJiuType) : vo.NeedValue, vo.NeedValue) : string.Empty);
                        }

                        UIEventListener.Get(item).onClick = ClickZhiXianTaskItem;
                        UIEventListener.Get(item).onPress += delegate (GameObject go, bool b) {
                            ShowYinDaoJianTou(false);
                            go.transform.FindChild("ChooseSprite").gameObject.SetActive(b);
                        };
                        SetTaskSprite(item.GetComponent<UILabel>());
                    }
                }
            }

            if (aTmUIPanel != null && aTmUIPanel.gameObject.activeInHierarchy)
            {
                StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");
            }
        }



        /// <summary>
        /// 点击支线任务
        /// </summary>
        /// <param name="obj"></param>
        public void ClickZhiXianTaskItem(GameObject obj)
        {
            // If progress reaches NeedValue, it claims the reward and plays a sound. Otherwise it
            // sets CurrDoTask to ZhiXian, lets UserHelpManager see the click, and acts on
            // ZhiXianType: 1 opens the TaskLink window unless the help manager handled the click,
            // and 0 routes to a monster from SelfTarget on MapCode1.
            if (PlayZone.GetInstance().scene != null && PlayZone.GetInstance().scene.Leader != null && PlayZone.GetInstance().scene.Leader.RoleAction != null  && PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"), 0);
                return;
            }
            if (obj != null)
            {
                int id = int.Parse(obj.name.Split('|')[1]);
                ZhiXianVO vo = ZhiXianVO.GetData(id);
                if (vo != null && TaskManager.ZhiXianTaskDataList != null)
                {
                    for (int i = 0; i < TaskManager.ZhiXianTaskDataList.Count; i++)
                    {
                        if (vo.ID == TaskManager.ZhiXianTaskDataList[i].TaskId)
                        {

                            if (vo.NeedValue <= TaskManager.GetTaskOverValue(vo.ChengJiuType))
                            {
                                GameInstance.Game.GetZhiXianTaskAward(vo.ID);
                                TMAudio.TMAudioManager.Instance.PlaySound("HUD_Game_QuestComplete");

                            }
                            else
                            {
                                TaskManager.CurrDoTask = TaskClasses.ZhiXian;

                                bool OnClickChildTaskResult= UserHelpManager.Instance.OnClickChildTask(vo.ID);

                                //挑战副本，发请求进入
                                if (vo.ZhiXianType == 1)
                                {
                                    // Type 1 with id 4100 in ZhanMengLingDi only leaves that
                                    // scene.
                                    if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi && vo.ID == 4100)
                                    {
                                        //点击战盟任务跳转 前往领地
                                        SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                                        return;
                                    }

                                    if (!OnClickChildTaskResult)
                                    {
                                        // TaskType 70, 150 and 151 open the TaskLink window only
                                        // when Faction is above 0; otherwise they open the create
                                        // window.
                                        if (vo.TaskType == 70 || vo.TaskType == 150 || vo.TaskType == 151)
                                        {

                                            if (Global.Data.roleData.Faction <= 0)
                                            {
                                                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true);
                                            }
                                            else
                                            {
                                                DalbeNo.UI((E_UIWindows_Type)vo.TaskLink, true, true);
                                            }

                                        }

                                        else
                                        {
                                            E_UIWindows_Type win = (E_UIWindows_Type)vo.TaskLink;
                                            DalbeNo.UI(win, true, true);
                                            // The base instance window also scrolls to the stage
                                            // id in SelfTarget.
                                            if (win == E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic && FuBenBaseUILogic.Instance != null)
                                            {
                                                int stageId = Convert.ToInt32(vo.SelfTarget);
                                                FuBenBaseUILogic.Instance.SetItemPosition(stageId);
                                            }
                                        }
                                    }
                                }
                                else if (vo.ZhiXianType == 0)
                                {
                                    //去打怪
                                    Global.TmpZhiXianTaskId = id;

                                    // Global.TmpZhiXianTaskId records the task first. In
                                    // ZhanMengLingDi the monster lookup runs in the loading
                                    // callback after leaving, and routes only if the new scene is
                                    // NormalCopy.
                                    if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi)
                                    {
                                       //点击战盟任务跳转 前往领地
                                        SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                                        TMUIBase loading = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                                        if (loading is LoadingMapUILogic loadMapLogic)
                                        {
                                            loadMapLogic.SetFinishCallBack(() =>
                                            {
                                                var zhivo = ZhiXianVO.GetData(id);
                                                Point npcPoint;
                                                int mapId = 0;

                                                npcPoint = ConfigMap.GetMonsterPointByID(zhivo.MapCode1, int.Parse(zhivo.SelfTarget.Split(',')[0]));
                                                mapId = zhivo.MapCode1;
                                                Global.Data.TargetNpcID = int.Parse(zhivo.SelfTarget.Split(',')[0]);

                                                if (npcPoint.X == -1 || npcPoint.Y == -1)
                                                {
                                                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")), 0, -1, -1, 0, 10000);
                                                }
                                                else if (Global.GetMapSceneUIClass() == SceneUIClasses.NormalCopy)
                                                {
                                                    Global.Data.GameScene.AutoFindRoad(mapId, npcPoint, 0, ExtActionTypes.EXTACTION_KILLMONSTER);
                                                }
                                                else
                                                {
                                                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG6280"), 0);
                                                }
                                            });
                                            // Returns only when a callback was set. If the loading
                                            // window is not a LoadingMapUILogic, the code below
                                            // runs at once in the current scene.
                                            return;
                                        }
                                    }
                                    Point point;
                                    int mapCode = 0;
                                    // Only the first entry of SelfTarget is used as the monster
                                    // id: "2051,10" gives 2051.
                                    point = ConfigMap.GetMonsterPointByID(vo.MapCode1, int.Parse(vo.SelfTarget.Split(',')[0]));
                                    mapCode = vo.MapCode1;
                                    Global.Data.TargetNpcID = int.Parse(vo.SelfTarget.Split(',')[0]);
                                    if (point.X == -1 || point.Y == -1)
                                    {
                                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")), 0, -1, -1, 0, 10000);
                                    }
                                    else if (Global.GetMapSceneUIClass() == SceneUIClasses.NormalCopy)
                                    {
                                        Global.Data.GameScene.AutoFindRoad(mapCode, point, 0, ExtActionTypes.EXTACTION_KILLMONSTER);
                                    }
                                    else
                                    {
                                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG6280"), 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 悬赏任务


        /// <summary>
        /// 创建悬赏任务条目
        /// </summary>
        /// <returns></returns>
        private GameObject XuanShangTaskPool()
        {
            // Same pooling as ZhiXianTaskPool, except that a newly cloned bounty row is resized by
            // SetTaskSprite when it is created.
            GameObject go = null;
            for (int i = 0; i < xuanShangTaskList.Count; i++)
            {
                if (!xuanShangTaskList[i].activeSelf)
                {
                    xuanShangTaskList[i].SetActive(true);
                    return xuanShangTaskList[i];
                }
            }
            go = NGUITools.AddChild(m_TaskTable.gameObject, m_MainTaskInfo.gameObject);
            go.transform.FindChild("TeXiaoObj").gameObject.SetActive(false);
            xuanShangTaskList.Add(go);
            go.SetActive(true);
            SetTaskSprite(go.GetComponent<UILabel>());
            return go;

        }

        /// <summary>
        /// 初始化悬赏任务数据
        /// </summary>
        public void InitXuanShangTask()
        {
            // Rebuilds the bounty rows. It hides all pooled rows, then shows one for each entry
            // with IsAccess 1, TaskStatus 0, and progress below target. The layout runs only when
            // the reward list exists.
            for (int i = 0; i < xuanShangTaskList.Count; i++)
            {
                xuanShangTaskList[i].SetActive(false);
            }
            if (TaskManager.XuanShangTaskData != null && TaskManager.XuanShangTaskData.RewardTaskDataList != null)
            {
                for (int i = 0; i < TaskManager.XuanShangTaskData.RewardTaskDataList.Count; i++)
                {
                    XuanShangTaskVO vo = XuanShangTaskVO.GetXSTaskVO(TaskManager.XuanShangTaskData.RewardTaskDataList[i].TaskId);
                    bool isOngoing = false;
                    if (vo != null)
                    {
                        // Type 1 entries compare progress by whose entry it is. When RoleId is the
                        // local role, DoingTaskVal1 is checked against the second field of
                        // SelfTarget; otherwise DoingTaskVal2 against the second field of
                        // HelpTarget. Other types use DoingTaskVal1 and SelfTarget, so SelfTarget
                        // "0,5" with DoingTaskVal1 3 is ongoing.
                        if (vo.XuanShangType == 1)
                        {
                            if(TaskManager.XuanShangTaskData.RewardTaskDataList[i].RoleId == Global.Data.RoleID)
                            {
                                if (TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal1 < int.Parse(vo.SelfTarget.Split(',')[1]))
                                {
                                    isOngoing = true;
                                }
                            }
                            else
                            {
                                if (TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal2 < int.Parse(vo.HelpTarget.Split(',')[1]))
                                {
                                    isOngoing = true;
                                }
                            }
                            
                        }
                        else
                        {
                            if (TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal1 < int.Parse(vo.SelfTarget.Split(',')[1]))
                            {
                                isOngoing = true;
                            }
                            else
                            {
                                isOngoing = false;
                            }
                        }
                    }
                    if (TaskManager.XuanShangTaskData.RewardTaskDataList[i].IsAccess == 1 && TaskManager.XuanShangTaskData.RewardTaskDataList[i].TaskStatus == 0 && isOngoing == true)
                    {
                        if(vo == null)
                        {
                            continue;
                        }

                        GameObject item = XuanShangTaskPool();
                        // Type 1 rows are named "B|id" and others "C|id"; ClickXuanShangTask
                        // parses only the part after '|'.
                        if(vo.XuanShangType == 1)
                            item.name = "B|" + TaskManager.XuanShangTaskData.RewardTaskDataList[i].TaskId.ToString();
                        else
                            item.name = "C|" + TaskManager.XuanShangTaskData.RewardTaskDataList[i].TaskId.ToString();
                        // Type 0 formats TaskDis with DoingTaskVal1. Other types split TaskDis on
                        // '|': part 1 with DoingTaskVal1 for the local role's entry, part 0 with
                        // DoingTaskVal2 otherwise.
                        if (vo.XuanShangType == 0)
                        {
                            item.GetComponent<UILabel>().text = TMLocalization.Get("STR_XUANSHANGRENWU6765") + string.Format(vo.TaskDis, TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal1.ToString());
                        }
                        else
                        {
                            if (TaskManager.XuanShangTaskData.RewardTaskDataList[i].RoleId == Global.Data.RoleID)
                            {
                                item.GetComponent<UILabel>().text = TMLocalization.Get("STR_XUANSHANGRENWU6765") + string.Format(vo.TaskDis.Split('|')[1], TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal1.ToString());
                            }
                            else
                            {
                                item.GetComponent<UILabel>().text = TMLocalization.Get("STR_ZHUZHANRENWU6766") + string.Format(vo.TaskDis.Split('|')[0], TaskManager.XuanShangTaskData.RewardTaskDataList[i].DoingTaskVal2.ToString());
                            }
                        }
                        UIEventListener.Get(item).onClick = ClickXuanShangTask;
                    }
                }
                StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");
            }
        }


        #endregion



        /// <summary>
        /// 点击悬赏任务
        /// </summary>
        /// <param name="obj"></param>
        private void ClickXuanShangTask(GameObject obj)
        {
            // Parses the id after '|' in the row name, takes the RoleId of the first reward entry
            // with that TaskId, and passes both to XuanShangTaskUILogic.DOTask. No match, or a
            // RoleId of 0, does nothing.
            if(obj == null)
            {
                return;
            }
            XuanShangTaskVO xsTaskVO = XuanShangTaskVO.GetXSTaskVO(int.Parse(obj.transform.name.Split('|')[1]));

            if (xsTaskVO == null)
            {
                return;
            }
            int roleId = 0;
            if (obj != null)
            {
                for(int i = 0; i < TaskManager.XuanShangTaskData.RewardTaskDataList.Count; i++)
                {
                    if(int.Parse(obj.transform.name.Split('|')[1]) == TaskManager.XuanShangTaskData.RewardTaskDataList[i].TaskId)
                    {
                        roleId = TaskManager.XuanShangTaskData.RewardTaskDataList[i].RoleId;
                        break;
                    }
                }
            }
            if(roleId != 0)
            {
                AldaRix.GameEngine.XuanShangTaskUILogic.DOTask(xsTaskVO.ID,roleId);
            }
        }

        /// <summary>
        /// 特效
        /// </summary>
        /// <param name="flag"></param>
        public void ShowEffect(bool flag)
        {
            // Shows or hides m_AnimMainTaskRect if it was found.
            if (null != m_AnimMainTaskRect)
            {
                m_AnimMainTaskRect.SetActive(flag);
            }
        }

        /// <summary>
        /// 任务系统是否开放
        /// </summary>
        /// <param name="gongnengId"></param>
        /// <returns></returns>
        private bool TaskIsOpen(GongNengIDs gongnengId)
        {
            // When "TaskSystemOpenParam00001" is "1", the check goes through
            // UIHelper.IsGongNengOpenedOrHint with false and drops the hint text. Any other value
            // uses GongnengYugaoMgr.IsGongNengOpened.
            bool isOpenedTask = false;
            if(ConfigSystemParam.GetSystemParamByName("TaskSystemOpenParam00001", true) == "1")
			{
                string hintStr;
                isOpenedTask = UIHelper.IsGongNengOpenedOrHint(gongnengId, false, out hintStr);
			}
			else
			{
                isOpenedTask = GongnengYugaoMgr.IsGongNengOpened(gongnengId);
            }
            return isOpenedTask;
        }

        /// <summary>
        /// 界面刷新任务列表
        /// </summary>
		public void RefreshTasks(int newTaskID = -1, int triggerType  = -1 )
        {
            // Central refresh. With newTaskID below 0 it rebuilds every fixed row from TaskManager
            // and role data, showing waiting placeholders through AddWaitingTask where no task is
            // held. With a task id it fills only that task's class slot. It then writes texts for
            // each held task, the Zhuanzhi row, and the side and bounty rows, and schedules a
            // layout. Main-task handling also stores the route through SetTargetPos.
            bool MainTask = m_zhuanzhiinfo.gameObject.activeSelf;
            bool OtherTask = m_OtherTaskInfo.gameObject.activeSelf;
            // Filled by TaskManager.CanDoPaoHuanTask; a daily task is looked up only while
            // expAmount is at most expTotal.
            int expAmount = 0;
            int expTotal = 10;
            Server.Data.TaskData maintask = null;
            Server.Data.TaskData othertask1 = null;
            Server.Data.TaskData wuzicaijiTask = null;
            Server.Data.TaskData zmrcTask = null;
            Server.Data.TaskData syTask = null;
            if (newTaskID < 0)
            {
                // A missing task list, or no held main task, shows the next main task as a
                // placeholder.
                if (Global.Data.roleData.TaskDataList == null)
                {
                    AddWaitingTask(TaskClasses.Main);
                }


                Super.FindHavingMainTask(0, out maintask);

                if (maintask == null)
                {
                    AddWaitingTask(TaskClasses.Main);
                }

                // The daily row is handled only when _ActiveTaskClass equals RePeat and the map is
                // not an isKuaFuMap one. Order of choice: feature closed hides it; an available
                // daily shows it; otherwise ExpFuBen if not complete and open, then EveryDayDo if
                // open, else it stays hidden.
                if (_ActiveTaskClass == (int)TaskClasses.RePeat && !Global.isKuaFuMap(-1))
                {
                    #region 日常循环任务判断自动引导显示
                    CurrOtherTaskType = OtherTaskType.RiChangTask;

                    if (!TaskIsOpen(GongNengIDs.RiChangRenWu))
                    {
                        m_OtherTaskInfo.gameObject.SetActive(false);
                        RoadOtherTaskID = -1;
                    }
                    else if (TaskManager.CanDoPaoHuanTask(_ActiveTaskClass, out expAmount, out expTotal))
                    {
                        m_OtherTaskInfo.gameObject.SetActive(true);

                        if (expAmount <= expTotal)
                        {
                            Super.FindHavingMainTask(_ActiveTaskClass, out othertask1);
                            if (othertask1 == null)
                            {
                                AddWaitingTask(TaskClasses.DailyTask);
                                OtherTaskCompleted = true;
                                // RoadOtherTaskID 0 with OtherTaskCompleted true makes a click
                                // walk to the daily NPC instead of following a task.
                                RoadOtherTaskID = 0;
                            }
                        }
                    }
                    else
                    {
                        RoadOtherTaskID = -1;
                        m_OtherTaskInfo.gameObject.SetActive(false);
						if (!Global.IsExpFuBenComplete() && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingYanFuben))
                        {
                            CurrOtherTaskType = OtherTaskType.ExpFuBen;
                            m_OtherTaskInfo.gameObject.SetActive(true);
                            OtherTaskCompleted = false;
                            m_OtherTaskInfo.GetComponent<TextBlock>().Text = TMLocalization.Get("STR_JINGYANFUBENDIANJI6767");
                        }
						else if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MeiRiBiZuo))
                        {
                            CurrOtherTaskType = OtherTaskType.EveryDayDo;
                            m_OtherTaskInfo.gameObject.SetActive(true);
                            OtherTaskCompleted = false;
                            m_OtherTaskInfo.GetComponent<TextBlock>().Text = TMLocalization.Get("STR_MEIRIBIZUODIANJI6768");
                        }
                    }
                    #endregion
                }

                // Without a held type-12 task, a placeholder appears when the WuZiCaiJi feature is
                // open, Global.CanGetWuZiCaiJiTask is true and the map is not an isKuaFuMap one.
                // WuZiCaiJiTaskCompleted true makes a click walk to NPC 33.
                if (Global.Data.roleData.TaskDataList == null || TaskManager.GetTaskDataByTaskType(12) == null)
                {
                    if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WuZiCaiJi) && Global.CanGetWuZiCaiJiTask && !Global.isKuaFuMap(-1))
                    {//临时显示物资采集任务
                        wuzicaijiTask = TaskManager.GetTaskDataByTaskType(12);
                        m_WuZiCaiJiTaskInfo.gameObject.SetActive(true);
                        AddWaitingTask(TaskClasses.WuZiCaiJi);
                        WuZiCaiJiTaskCompleted = true;
                    }
                    else
                    {
                        m_WuZiCaiJiTaskInfo.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!Global.isKuaFuMap(-1))
                    {
                        TaskData data = null;
                        data = TaskManager.GetTaskDataByTaskType(12);
                        wuzicaijiTask = data;
                        m_WuZiCaiJiTaskInfo.gameObject.SetActive(true);
                    }
                }
            // Without a held type-13 task, the placeholder shows while runs remain: DayMaxNum 3
            // with FinishTimes 2 leaves 1, so it shows.
            if(!Global.IsForbidFun((int)OpenFunParamTypes.BanShenYuanMoFang))
            {
                if (TaskManager.GetTaskDataByTaskType(13) == null)
                {
                    m_ShenYuanShangJinTaskInfo.gameObject.SetActive(false);
                    if (TaskManager.SYSJTaskData != null && int.Parse(KFTaskConfigsVO.GetParamsByName("DayMaxNum")) - TaskManager.SYSJTaskData.FinishTimes > 0)
                    {
                        m_ShenYuanShangJinTaskInfo.gameObject.SetActive(true);
                        AddWaitingTask(TaskClasses.ShenYuanShangJin);
                    }
                }
                else
                {
                    m_ShenYuanShangJinTaskInfo.gameObject.SetActive(true);
                    TaskData data = null;
                    data = TaskManager.GetTaskDataByTaskType(13);
                    syTask = data;
                }
            }

            //战盟任务的分享按钮问题
            if (TaskManager.GetTaskDataByTaskType(7) == null && !Global.isKuaFuMap(-1))
            {
                m_ZMRCFXSpr.gameObject.SetActive(false);
                m_ZhanMengRiCHangTaskInfo.gameObject.SetActive(false);
                if (Global.Data.roleData.Faction > 0 && (TaskIsOpen(GongNengIDs.ZhanMengRiChang)))
                {//如果有帮会，并且帮会日常开辟了
                    if (Global.GetRoleCommonUseParamsValue((int)RoleCommonUseIntParamIndexes.HuaYuanHaoGan) < int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes", true)))
                    {//没有上限
                        m_ZhanMengRiCHangTaskInfo.gameObject.SetActive(true);
                        AddWaitingTask(TaskClasses.ZhanMengDaily);
                        ZMRCTaskCompleted = true;
                    }
                    else
                    {
                        m_ZhanMengRiCHangTaskInfo.gameObject.SetActive(false);

                        TaskManager.ZhanMengTaskList = null;
                        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                        if (hintQueueUILogic != null) { hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang); }
                    }
                }
            }
            else if(!Global.isKuaFuMap(-1))
            {
                Server.Data.TaskData data = TaskManager.GetTaskDataByTaskType(7);
                zmrcTask = data;
                m_ZhanMengRiCHangTaskInfo.gameObject.SetActive(true);
                // Share sprite by Quality: 0 and 1 hide it, 2 to 4 show it, and any other value
                // leaves it as it was.
                switch (data.Quality)
                {
                    case 0:
                    case 1:
                        m_ZMRCFXSpr.gameObject.SetActive(false);
                        break;
                    case 2:
                    case 3:
                    case 4:
                        m_ZMRCFXSpr.gameObject.SetActive(true);
                        break;
                }
            }
        }else
        {//刷新单个选项
            // Single-task path. The task's class picks which slot is filled. Zhuanshen fills none
            // but continues to the shared code below; any other class returns before any text
            // changes.
            TaskData othertask2 = TaskManager.GetTaskDataByID(newTaskID);

            TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(newTaskID);
            if (taskVO == null)
            {
                return;
            }
            if (taskVO.TaskClass == (int)TaskClasses.Main)
            {
                maintask = othertask2;
            }
            else if (taskVO.TaskClass == (int)TaskClasses.RePeat)
            {
                othertask1 = othertask2;
            }
            else if (taskVO.TaskClass == (int)TaskClasses.Zhuanshen)
            {
            }
            else if (taskVO.TaskClass == (int)TaskClasses.WuZiCaiJi)
            {
                wuzicaijiTask = othertask2;
            }
            else if (taskVO.TaskClass == (int)TaskClasses.ShenYuanShangJin)
            {
                syTask = othertask2;
            }
            else if (taskVO.TaskClass == (int)TaskClasses.ZhanMengDaily)
            {
                zmrcTask = othertask2;
                if (othertask2 != null)
                {
                    //战盟任务的分享按钮问题
                    switch (othertask2.Quality)
                    {
                        case 0:
                        case 1:
                            m_ZMRCFXSpr.gameObject.SetActive(false);
                            break;
                        case 2:
                        case 3:
                        case 4:
                            m_ZMRCFXSpr.gameObject.SetActive(true);
                            UserHelpManager.Instance.OnZhanMengChange();
                            break;
                    }
                }
               
            }
            else
            {
                return;//任务列表没有其他
            }
        }
            // On isKuaFuMap maps the main row is hidden and the main-task block below is skipped.
            if (Global.isKuaFuMap(-1))
            {
                m_MainTaskInfo.gameObject.SetActive(false);
            }
            if (maintask != null && !Global.isKuaFuMap(-1))
            {
                RoadMainTaskID = maintask.DoingTaskID;
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(maintask.DoingTaskID);
                string title = vo.Title;
                int taskClass = vo.TaskClass;
                nTaskType = vo.TargetType1;
                string taskClassName = Super.GetTaskClassName(taskClass);
                bool complete = Super.JugeTaskTargetComplete(vo, 1, maintask.DoingTaskVal1);
                string str = string.Empty;

                //主线任务当前等级提示
				if (vo.LimitLevel > Global.Data.roleData.Level)//小于当前任务要求
                {
                    m_isMainTaskLimitByLevel = true;
                    str += string.Format(TMLocalization.Get("STR_DENGJIDADAOHOU457"), Global.SetLevel(vo.LimitLevel, true));
                }
                else
                {
                    if (m_isMainTaskLimitByLevel)
                    {
                        m_mainTaskGuideArrow.SetActive(true);
                        m_isMainTaskLimitByLevel = false;
                        ShowYinDaoJianTou(false);
                    }
                }

                if (!String.IsNullOrEmpty(str))
                {
                    if (!showYinDaoFinish || breforeMainTaskId != maintask.DoingTaskID)
                    {
                        int[] hideList = ConfigSystemParam.GetSystemParamIntArrayByName("TaskLimitGuide", ',');
                        if(hideList != null && hideList.Length > 0)
                        {
                            if(Array.IndexOf(hideList, maintask.DoingTaskID) >= 0)
                            {
                                ShowYinDaoJianTou(false);
                            }
                            else
                            {
                                ShowYinDaoJianTou(true);
                            }
                        }
                        else
                        {
                            ShowYinDaoJianTou(true);
                        }
                        
                        showYinDaoFinish = true;
                        breforeMainTaskId = maintask.DoingTaskID;
                    }
                    // The level-lock text replaces the row text here, before the progress handling
                    // below.
                    m_MainTaskInfo.GetComponent<TextBlock>().Text = TMTools.GetString("[e3a64e]", Super.GetTypeStr(vo), vo.Title, "[-]", string.Format(TMLocalization.Get("STR_DENGJIDADAOHOUJIE453"), Global.SetLevel(vo.LimitLevel, true)));
                }
                bool showComplete = true;
                if (!complete)
                {
                    bool bTaketimable = false;
                    // A task with Taketime above 0 fails once GetCorrectLocalTime minus
                    // AddDateTime reaches Taketime * 1000; Taketime 600 gives a threshold of
                    // 600000. A publish window that does not contain the current time also marks
                    // it failed.
                    int taskTaketime = vo.Taketime;
                    if (taskTaketime > 0 && Global.GetCorrectLocalTime() - maintask.AddDateTime >= taskTaketime * 1000)
                    {
                        bTaketimable = true;
                        str += StringUtil.substitute(Global.GetLang("{0}{1}"), title, Global.GetColorStringForNGUIText("FF0000", TMLocalization.Get("STR_SHIBAI6770")));
                    }
                    string PubStartT = vo.PubStartTime;
                    string PubEndT = vo.PubEndTime;
                    if (!String.IsNullOrEmpty(PubStartT) && !String.IsNullOrEmpty(PubEndT))
                    {
                        double dtCorrTime = Global.GetCorrectLocalTime();
                        {
                            double dtStart = AldaRix.GameEngine.Common.ConvertExt.SafeConvertToTicks(PubStartT);
                            double dtEnd = AldaRix.GameEngine.Common.ConvertExt.SafeConvertToTicks(PubEndT);
                            if (dtCorrTime < dtStart || dtCorrTime > dtEnd)
                            {//提示任务失败
                                bTaketimable = true;
                                str += StringUtil.substitute(Global.GetLang("{0}{1}"), title, Global.GetColorStringForNGUIText("FF0000", TMLocalization.Get("STR_SHIBAI6770")));
                            }
                        }
                    }

                    // A failed task shows only the failure text, and the complete/progress update
                    // below is skipped.
                    if (bTaketimable)
                    {
                        m_MainTaskInfo.GetComponent<TextBlock>().Text = str + "[-]";
                        showComplete = false;
                    }
                }
                if (showComplete)
                {
                    if (!complete)
                    {
                        // A level-locked task's text is rebuilt rather than appended. Otherwise
                        // GetTaskInfoPartStr supplies the progress text and also stores the route.
                        if (!string.IsNullOrEmpty(str))
                        {
                            str = TMTools.GetString("[e3a64e]", Super.GetTypeStr(vo), vo.Title, "[-]", string.Format(TMLocalization.Get("STR_DENGJIDADAOHOUJIE453"), Global.SetLevel(vo.LimitLevel, true)));
                        }
                        else
                        {
                            str += GetTaskInfoPartStr(maintask, vo, 1);
                        }
                    }
                    else//完成任务自动引导转跳
                    {
                        // trigger type 1 on a completed task with TargetType1 not 0 plays the
                        // completion effect. The row then shows the hand-in NPC text and the route
                        // goes to that NPC.
                        if (triggerType == 1 && vo.TargetType1 != 0)
                        {
                            SetEffectEnable1(true);
                        }

                        str += Super.GetTaskDestNPCDesc(vo);
                        if (str.Length > 0)
                        {
                            string npcName = Super.GetTaskDestNPCName(vo);//任务去找的Npc名字
                            if (string.Empty != npcName)
                            {
                                int taskId = -1;
                                int npcId = -1;
                                int mapId = -1;
                                Super.GetTaskDestNPCID(vo, ref taskId, ref npcId, ref mapId);
                                SetTargetPos(npcId, maintask.DoingTaskID, mapId, taskId, -1, -1);
                            }
                        }
                        if (vo.TaskClass == (int)TaskClasses.RePeat)
                        {
                            OtherTaskCompleted = true;
                        }

						//新手流程中,完成任务后引导点击
						if(Global.Data.roleData.IsFlashPlayer >= 1 && 101 <= maintask.DoingTaskID && maintask.DoingTaskID <= 105
                            && !PlayZone.GetInstance().gameGuideLogic.bSetVisible && TaskManager.CurrDoTask == TaskClasses.Main)
						{
							BodyClick();
						}
						
                    }
                    SwitchToTask(TaskID, str, triggerType);
                    OldMainTaskInfoStr = m_MainTaskInfo.GetComponent<TextBlock>().Text;
                }
            }
            else
            {
                // With no main task shown, it checks the task after CompletedMainTaskID, or after
                // "FirstMainTaskID" when none is completed. A NextTask of 0 or less shows the
                // STR_GONGXININWANCHENGQUAN464 text.
                int maintaskid = Global.Data.roleData.CompletedMainTaskID;
                if (maintaskid <= 0)
                {
                    maintaskid = (int)ConfigSystemParam.GetSystemParamIntByName("FirstMainTaskID");
                }

                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(maintaskid);
                if (vo != null)
                {
                    maintaskid = vo.NextTask;
                    if (maintaskid <= 0)
                    {
                        m_MainTaskInfo.GetComponent<TextBlock>().Text = TMLocalization.Get("STR_GONGXININWANCHENGQUAN464");
                    }
                }
            }

            if (!Global.IsForbidFun((int)OpenFunParamTypes.BanShenYuanMoFang))
            {
                if (syTask != null)
                {
                    // A held ShenYuanShangJin task sends SendRequestKuaFuCondition on every
                    // refresh, and its YiWanChengLabel shows only when the target is met.
                    GameInstance.Game.SendRequestKuaFuCondition();

                    SYSJTaskID = syTask.DoingTaskID;
                    SYSJTaskCompleted = false;
                    TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(syTask.DoingTaskID);
                    bool bcomplete = Super.JugeTaskTargetComplete(vo, 1, syTask.DoingTaskVal1);
                    string str = string.Empty;
                    GameObject otherTaskBak = m_ShenYuanShangJinTaskInfo.transform.FindChild("YiWanChengLabel").gameObject;
                    if (!bcomplete)
                    {
                        str += GetOtherTaskInfoPartStr(syTask, vo, 1);
                        otherTaskBak.SetActive(false);
                    }
                    else
                    {
                        SYSJTaskCompleted = true;
                        str += Super.GetTaskDestNPCDesc(vo);
                        otherTaskBak.SetActive(true);
                    }
                    SwitchToTask(TaskID, str, triggerType, TaskClasses.ShenYuanShangJin);
                }
                else
                {
                    // With no task and no runs left, the row is hidden and RefreshKuaFuState may
                    // switch the box to the team tab.
                    if (TaskManager.GetTaskDataByTaskType(13) == null)
                    {
                        if (TaskManager.SYSJTaskData != null && int.Parse(KFTaskConfigsVO.GetParamsByName("DayMaxNum")) > TaskManager.SYSJTaskData.FinishTimes)
                        {
                            GameInstance.Game.SendRequestKuaFuCondition();
                            m_ShenYuanShangJinTaskInfo.gameObject.SetActive(true);
                            AddWaitingTask(TaskClasses.ShenYuanShangJin);
                            GameObject otherTaskBak = m_ShenYuanShangJinTaskInfo.transform.FindChild("YiWanChengLabel").gameObject;
                            otherTaskBak.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_ShenYuanShangJinTaskInfo.gameObject.SetActive(false);
                            GameObject otherTaskBak = m_ShenYuanShangJinTaskInfo.transform.FindChild("YiWanChengLabel").gameObject;
                            otherTaskBak.gameObject.SetActive(false);
                            RefreshKuaFuState();
                        }
                    }
                }
            }

            if (zmrcTask != null && !Global.isKuaFuMap(-1))
            {
                ZMRCTaskID = zmrcTask.DoingTaskID;
                ZMRCTaskCompleted = false;
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(zmrcTask.DoingTaskID);
                bool bcomplete = Super.JugeTaskTargetComplete(vo, 1, zmrcTask.DoingTaskVal1);
                string str = string.Empty;
                if (!bcomplete)
                {
                    str += GetOtherTaskInfoPartStr(zmrcTask, vo, 1);
                }
                else
                {
                    ZMRCTaskCompleted = true;
                    str += Super.GetTaskDestNPCDesc(vo);

                    TaskData data = TaskManager.GetTaskDataByTaskType(7);
                    // On completion, when the player was working on this class, it also walks to
                    // the hand-in NPC or NPC 232 automatically, but only if that NPC is on the
                    // current map.
                    if (data == null || (ZMRCTaskCompleted && ZMRCTaskID != -1 && TaskManager.CurrDoTask == TaskClasses.ZhanMengDaily))
                    {
                        int AutoFindRoadTaskId = -1;
                        TaskVO taskVO = null;
                        if (data != null)
                        {
                            taskVO = ConfigVO<TaskVO>.Instance.GetData(data.DoingTaskID);
                        }
                        NPCInfoVO npcInfo = null;
                        int destnpc = 0;
                        if (taskVO != null && data != null && Super.JugeTaskComplete(taskVO, data.DoingTaskVal1, 0))
                        {
                            npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(taskVO.DestNPC);
                            destnpc = taskVO.DestNPC;
                        }
                        else
                        {
                            npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(232);
                            destnpc = 232;
                        }
                        if (npcInfo != null)
                        {
                            Point npcPoint = ConfigMap.GetNPCPointByID(npcInfo.MapCode, destnpc);
                            Global.Data.TargetNpcID = destnpc;
                            int delayTime = (AutoFindRoadTaskId == 60900) ? 30 : 0;
                            if (npcInfo.MapCode == Global.Data.roleData.MapCode)
                            {
                                Global.Data.GameScene.AutoFindRoad(npcInfo.MapCode, npcPoint, 2 + delayTime, ExtActionTypes.EXTACTION_NPCDLG);
                            }
                        }
                    }
                }
                SwitchToTask(TaskID, str, triggerType, TaskClasses.ZhanMengDaily);
                // Quality 2 or more shows the share sprite only when ShareTimes is 0; lower
                // quality always hides it.
                if (zmrcTask.Quality >= 2)
                {
                    if (zmrcTask.ShareTimes > 0)//剩余分享次数 
                    {
                        m_ZMRCFXSpr.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_ZMRCFXSpr.gameObject.SetActive(true);
                        UserHelpManager.Instance.OnZhanMengChange();
                    }
                }
                else
                {
                    m_ZMRCFXSpr.gameObject.SetActive(false);
                }
            }
            if (wuzicaijiTask != null && !Global.isKuaFuMap(-1))
            {
                WuZiCaiJiTaskID = wuzicaijiTask.DoingTaskID;
                WuZiCaiJiTaskCompleted = false;
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(wuzicaijiTask.DoingTaskID);
                bool bcomplete = Super.JugeTaskTargetComplete(vo, 1, wuzicaijiTask.DoingTaskVal1);
                string str = string.Empty;
                if (!bcomplete)
                {
                    str += GetOtherTaskInfoPartStr(wuzicaijiTask, vo, 1);
                }
                else
                {
                    WuZiCaiJiTaskCompleted = true;
                    str += Super.GetTaskDestNPCDesc(vo);
                }
                SwitchToTask(TaskID, str, triggerType, TaskClasses.WuZiCaiJi);
            }
            if (othertask1 != null && !Global.isKuaFuMap(-1))
            {
                RoadOtherTaskID = othertask1.DoingTaskID;
                OtherTaskCompleted = false;
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(othertask1.DoingTaskID);
                bool bcomplete = Super.JugeTaskTargetComplete(vo, 1, othertask1.DoingTaskVal1);
                string str = string.Empty;
					// A daily task of a class other than _ActiveTaskClass returns from the whole
					// method, skipping the Zhuanzhi, side and bounty rows and the layout.
					if (_ActiveTaskClass != vo.TaskClass)
						return;
                if (!bcomplete)
                {
                    str += GetOtherTaskInfoPartStr(othertask1, vo, 1);
                }
                else
                {
                    OtherTaskCompleted = true;
                    str += Super.GetTaskDestNPCDesc(vo);
                }
                SwitchToTask(TaskID, str, triggerType, TaskClasses.DailyTask);
            }
            //转生任务
            Server.Data.TaskData data1 = null;
            // The Zhuanzhi row shows progress text or hand-in NPC text for a task found with
            // Super.FindHavingMainTask(11, ...), and is hidden when there is none.
            Super.FindHavingMainTask(11, out data1);
            if (data1 == null)
            {
                m_zhuanzhiinfo.gameObject.SetActive(false);
            }
            else
            {
                string str = string.Empty;
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(data1.DoingTaskID);
                m_zhuanzhiinfo.gameObject.SetActive(true);
                bool bcomplete = Super.JugeTaskTargetComplete(vo, 1, data1.DoingTaskVal1);
                if (!bcomplete)
                {
                    str += GetTaskInfoPartStr(data1, vo, 1);
                }
                else
                {
                    str += Super.GetTaskDestNPCDesc(vo);
                }
                m_zhuanzhiinfo.text = str;
            }

            // Side and bounty rows are rebuilt on every refresh that reaches this point.
            InitZhiXianTask();
            InitXuanShangTask();
            if (aTmUIPanel != null && aTmUIPanel.gameObject.activeInHierarchy)
            {
                StartCoroutine(SetReposition(), "TaskBoxMiniUILogic.SetReposition");
            }
        }

        /// <summary>
        /// 切换任务显示
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="newTaskStr"></param>
        private void SwitchToTask(int taskID,string newTaskStr, int trigerType = -1, TaskClasses tasktype = TaskClasses.Main)
        {
            // Writes newTaskStr to the row for tasktype; both trigerType branches write the same
            // row. Any class other than the four named goes to the other-task row and resets
            // CurrOtherTaskType. Afterwards all five fixed rows are resized.
            if(trigerType != 0)
            {
                if (tasktype == TaskClasses.Main)
                {
                    m_MainTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.WuZiCaiJi)
                {
                    m_WuZiCaiJiTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.ZhanMengDaily)
                {
                    m_ZhanMengRiCHangTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.ShenYuanShangJin)
                {
                    m_ShenYuanShangJinTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else
                {
                    CurrOtherTaskType = OtherTaskType.RiChangTask;
                    m_OtherTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
            }
            else
            {
                if (tasktype == TaskClasses.Main)
                {
                    m_MainTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.WuZiCaiJi)
                {
                    m_WuZiCaiJiTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.ZhanMengDaily)
                {
                    m_ZhanMengRiCHangTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else if (tasktype == TaskClasses.ShenYuanShangJin)
                {
                    m_ShenYuanShangJinTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
                else
                {
                    CurrOtherTaskType = OtherTaskType.RiChangTask;
                    m_OtherTaskInfo.GetComponent<TextBlock>().text = newTaskStr;
                }
            }
            SetTaskSprite(m_MainTaskInfo);
            SetTaskSprite(m_WuZiCaiJiTaskInfo);
            SetTaskSprite(m_ZhanMengRiCHangTaskInfo);
            SetTaskSprite(m_ShenYuanShangJinTaskInfo);
            SetTaskSprite(m_OtherTaskInfo);
        }



        /// <summary>
        /// 添加一个等待任务
        /// </summary>
        /// <param name="taskClass"></param>
        /// <returns>是否有等待任务</returns>
        private bool AddWaitingTask(TaskClasses taskClass)
        {
            // Shows the next task of a class the role does not hold. Returns false with no change
            // when Super.FindNextTask finds none, otherwise true. For Main it writes either a
            // level note, showing the guide arrow only while showYinDaoFinish is false, or the
            // source-NPC text, and routes to the source NPC. Other classes get the source-NPC
            // text; ShenYuanShangJin gets a fixed two-line text.
            int waitingTaskID = 0;

            TaskVO nextTaskVO = Super.FindNextTask(taskClass);


            if (nextTaskVO == null)
            {
                return false;
            }

            if (taskClass == TaskClasses.Main)
            {
                // Cleared first, so the main row shows only what this call writes.
                m_MainTaskInfo.GetComponent<TextBlock>().Text = null;

                //必须等级以上才能开启下一直线任务
                String str = string.Empty;

                if (nextTaskVO.LimitLevel > Global.Data.roleData.Level)//小于当前任务要求
                {
                    str += string.Format(TMLocalization.Get("STR_DENGJIDADAOHOU457"), Global.SetLevel(nextTaskVO.LimitLevel, true));
                }
                if (!string.IsNullOrEmpty(str))
                {
                    //显示做完等级要求接取，并引导到npc
					if (!showYinDaoFinish)
					{
						ShowYinDaoJianTou(true);
						showYinDaoFinish = true;
					}
					m_MainTaskInfo.GetComponent<TextBlock>().Text = Global.GetColorStringForNGUIText("e3a64e", Super.GetTypeStr(nextTaskVO) + nextTaskVO.Title) + string.Format(TMLocalization.Get("STR_DENGJIDADAOHOUJIE453"), Global.SetLevel(nextTaskVO.LimitLevel,true));
                }
                else
                {
                    m_MainTaskInfo.GetComponent<TextBlock>().Text = Super.GetTaskSourceNPCDesc(nextTaskVO);
                }

                if (m_MainTaskInfo.GetComponent<TextBlock>().Text.Length > 0)
                {
                    string npcName = Super.GetTaskSourceNPCName(nextTaskVO);
                    if (string.Empty != npcName)//任务去找的Npc名字不为空
                    {
                        int taskId;
                        int npcId;
                        int mapId;
                        Super.GetTaskSourceNPCID(nextTaskVO, out taskId, out npcId, out mapId);
                        // waitingTaskID is still 0 here.
                        SetTargetPos(npcId, waitingTaskID, mapId, taskId, -1, -1);
                    }
                }
            }
            else if (taskClass == TaskClasses.DailyTask)
            {

                CurrOtherTaskType = OtherTaskType.RiChangTask;
                
                  m_OtherTaskInfo.GetComponent<TextBlock>().Text = Super.GetTaskSourceNPCDesc(nextTaskVO);
            }
            else if (taskClass == TaskClasses.WuZiCaiJi)
            {

                m_WuZiCaiJiTaskInfo.GetComponent<TextBlock>().Text = Super.GetTaskSourceNPCDesc(nextTaskVO);
            }
            else if (taskClass == TaskClasses.ZhanMengDaily)
            {
                m_ZhanMengRiCHangTaskInfo.GetComponent<TextBlock>().Text = Super.GetTaskSourceNPCDesc(nextTaskVO);
            }
            else if (taskClass == TaskClasses.ShenYuanShangJin)
            {
                m_ShenYuanShangJinTaskInfo.GetComponent<TextBlock>().Text = string.Format("{0}\n{1}", TMLocalization.Get("STR_SHANGJINSHENYUANSHANGJIN329"), TMLocalization.Get("STR_DIANJIJIEQUSHANGJIN236"));
            }
            SetTaskSprite(m_MainTaskInfo);
            SetTaskSprite(m_OtherTaskInfo);
            SetTaskSprite(m_WuZiCaiJiTaskInfo);
            SetTaskSprite(m_ZhanMengRiCHangTaskInfo);
            SetTaskSprite(m_ShenYuanShangJinTaskInfo);
            return true;
        }

        /// <summary>
        /// 获取任务描述,缺少转跳坐标
        /// </summary>
        /// <param name="taskVO"></param>
        /// <returns></returns>
        private string GetTaskSourceNPCDesc(TaskVO taskVO)
        {
            // Builds text from the task's SourceNPC by formatting STR_QUZHAOJIEQU4846 with the map
            // and NPC names. For RePeat tasks it returns an empty string and, when there is no
            // daily record or RecNum is 0, clicks NPC 119 as a side effect. A SourceNPC of -1 or
            // an unknown NPC gives an empty string.
            string str = string.Empty;
            int sourceNpcId = taskVO.SourceNPC;
            if (sourceNpcId != -1)//对应xml中TaskList里的NPCid
            {
                NPCInfoVO npcInfo = ConfigVO<NPCInfoVO>.Instance.GetData(sourceNpcId);//查询任务对应的Npc

                if (npcInfo != null)
                {
                    string mapName = Super.EncodingTaskDescMapName(npcInfo.MapCode);//查询任务地图名字
                    string npcName = Super.EncodingTaskDescSName(npcInfo.SName);//查询任务对应npc名字
                    if (taskVO.TaskClass == (int)TaskClasses.RePeat)
                    {
                        var item = TaskManager.FindDailyTaskDataByTaskClass((int)TaskClasses.RePeat);
                        if (item == null || item.RecNum == 0)
                        {
                            PlayZone.GetInstance().ClickNPC(119, 1);
                        }
					}
					else
					{
						str = StringUtil.substitute(TMLocalization.Get("STR_QUZHAOJIEQU4846"), new object[] { mapName, npcName });
					}
                }
            }
            return str;
        }


        /// <summary>
        /// 获取任务进度描述
        /// </summary>
        /// <param name="taskData"></param>
        /// <param name="taskVO"></param>
        /// <param name="TargetID"></param>
        /// <returns></returns>
        private string GetTaskInfoPartStr(Server.Data.TaskData taskData, TaskVO taskVO, int TargetID)
        {
            // Builds target text plus a progress count and, for main tasks, stores the route. The
            // taskId variable receives a map code from GetTaskTargetID and is compared with the
            // current map. A target on another map whose type is not 0 routes to the destination
            // NPC instead.
            string partStr = string.Empty;//完整的消息
			string numStr = Super.GetTaskTargetNum(taskVO, taskData.DoingTaskVal1, TargetID);//需要杀掉的怪物数量(9/10)
            partStr = Super.GetTaskTargetDesc(taskVO, TargetID, true);//具体的任务引导描写(杀掉怪物)
            if (partStr.Length > 0)
            {
                string str = Super.GetTaskTargetName(taskVO, TargetID);//获取任务引导目标名字(野怪名字)
                if (string.Empty != str || taskVO.TargetType1 == 20 || taskVO.TargetType1 == 4)
                {
                    int taskId = -1;
                    int targetId = -1;
                    int mapId = -1;
                    int npcId1;
                    int maptype;
                    int loadingType = -1;
                    int loadingParam = -1;
                    Super.GetTaskTargetID(taskVO, TargetID, out npcId1, out taskId, out targetId, out mapId, out maptype, false, out loadingType, out loadingParam);
                    //当前任务目标不在本地图
					if (taskId != Global.Data.roleData.MapCode && ConfigMap.GetMapType(taskId) != 0)
                    {
                        Super.GetTaskDestNPCID(taskVO, ref taskId, ref targetId, ref mapId);//destNPC(目的地Npc)
                        if (taskVO.TaskClass == (int)TaskClasses.Main)//主线任务
                        {
                            SetTargetPos(targetId, taskData.DoingTaskID, mapId, taskId);
                        }
                    }
                    else if (taskVO.TaskClass == (int)TaskClasses.Main)//主线任务
                    {
                        taskId = (taskId != -1) ? taskId : taskVO.TargetMapCode1;
                        SetTargetPos(targetId, taskData.DoingTaskID, mapId, taskId, loadingType, loadingParam);
                    }
                }
                // The count such as "9/10" is appended only for target types other than 0, 20 and
                // 4.
                if (!String.IsNullOrEmpty(numStr) && taskVO.TargetType1 != 0 && taskVO.TargetType1 != 20 && taskVO.TargetType1 != 4)
                {
                    partStr = Server.Tools.StringUtil.substitute("{0}{1}", partStr, numStr);
                }
            }
            return partStr;
        }

        /// <summary>
        /// 获取支线,悬赏,战盟任务,战力衡量任务描述
        /// </summary>
        /// <param name="taskVO"></param>
        /// <returns></returns>
        private string GetOtherTaskInfoPartStr(Server.Data.TaskData taskData, TaskVO taskVO, int TargetID)
        {
            // Same text as GetTaskInfoPartStr, but it stores no route and appends any non-empty
            // count regardless of target type.
            string partStr = string.Empty;
            string numStr = Super.GetTaskTargetNum(taskVO, taskData.DoingTaskVal1, TargetID);//需要杀掉的怪物数量(9/10)
            partStr = Super.GetTaskTargetDesc(taskVO, TargetID, true);//具体的任务引导描写(杀掉怪物)
            if (partStr.Length > 0)
            {
                string str = Super.GetTaskTargetName(taskVO, TargetID);//获取任务引导目标名字(野怪名字)
                if (string.Empty != str)
                {
                    int taskId = -1;
                    int targetId = -1;
                    int mapId = -1;
                    int npcId1;
                    int maptype;
                    int loadingType = -1;
                    int loadingParam = -1;
                    Super.GetTaskTargetID(taskVO, TargetID, out npcId1, out taskId, out targetId, out mapId, out maptype, false, out loadingType, out loadingParam);
                    //当前任务目标不在本地图
					if (taskId != Global.Data.roleData.MapCode && ConfigMap.GetMapType(taskId) != 0)
                    {
                        Super.GetTaskDestNPCID(taskVO, ref taskId, ref targetId, ref mapId);//destNPC(目的地Npc)
                    }
                }
                if (!String.IsNullOrEmpty(numStr))
                {
                    partStr = Server.Tools.StringUtil.substitute("{0}{1}", partStr, numStr);
                }
            }
            return partStr;
        }

        /// <summary>
        /// 点击分享战盟任务
        /// </summary>
        private void FenXiangZhanMengRiChangTask()
        {
            // Shares the held ZhanMeng daily task by its DbID; without one, nothing is sent.
            TaskData taskData = TaskManager.GetTaskDataByTaskType(7);
            if (taskData != null)
            {
                GameInstance.Game.FenXiangZhanMengTask(taskData.DbID);
            }
        }

        /// <summary>
        /// 多行任务文本时调整背景、选中框、碰撞区和特效的大小与位置
        /// </summary>
        /// <param name="taskLb"></param>
        private void SetTaskSprite(UILabel taskLb)
        {
            // Resizes a row's decorations for text of three lines or more. It acts only when
            // Context.IsDNY is true, the language is not "zh", and the label is at least three
            // font sizes tall: fontSize 22 needs a height of 66 or more.
            if (!Context.IsDNY || TMLocalization.CurLanguage == "zh" || taskLb.height < taskLb.fontSize * 3)
            {
                return;
            }

            Transform sprite = taskLb.transform.Find("Sprite");
            if (sprite != null)
            {
                // The background becomes label height plus half a font size: 66 + 11 = 77. It is
                // centered at y 0, or at minus half the height for a TopLeft pivot.
                sprite.GetComponent<UISprite>().height = taskLb.height + taskLb.fontSize / 2;
                sprite.localPosition = new Vector3(sprite.localPosition.x, 0, sprite.localPosition.z);
                if (taskLb.pivot == UIWidget.Pivot.TopLeft)
                {
                    sprite.localPosition = new Vector3(sprite.localPosition.x, -taskLb.height / 2, sprite.localPosition.z);
                }
            }

            BoxCollider box = taskLb.GetComponent<BoxCollider>();
            // The collider is centered at x 115 and is 240 wide, with the background's y position
            // and height.
            box.center = new Vector3(115, sprite.localPosition.y, 0);
            box.size = new Vector3(240, sprite.GetComponent<UISprite>().height, 0);

            Transform chooseSprite = taskLb.transform.Find("ChooseSprite");
            if (chooseSprite != null)
            {
                chooseSprite.GetComponent<UISprite>().height = taskLb.height + taskLb.fontSize / 2;
                chooseSprite.localPosition = new Vector3(chooseSprite.localPosition.x, 0, chooseSprite.localPosition.z);
                if (taskLb.pivot == UIWidget.Pivot.TopLeft)
                {
                    chooseSprite.localPosition = new Vector3(chooseSprite.localPosition.x, -taskLb.height / 2, chooseSprite.localPosition.z);
                }
            }

            Transform teXiao = taskLb.transform.Find("TeXiaoObj");
            if (teXiao != null)
            {
                // Effect height scale grows with the text: 1.4 up to a height of 70, 1.8 from 71
                // to 90, and 2.3 above 90.
                teXiao.localScale = new Vector3(1.1f, 1.4f, 1f);
                if (taskLb.height > 70)
                {
                    teXiao.localScale = new Vector3(1.1f, 1.8f, 1f);
                }
                if (taskLb.height > 90)
                {
                    teXiao.localScale = new Vector3(1.1f, 2.3f, 1f);
                }
            }

            // The double-reward and share sprites, when the row has them, move to fixed positions
            // under the taller text.
            Transform shuangBei = taskLb.transform.Find(ZhanMengRiChangShuangBeiObj);
            if (shuangBei != null)
            {
                shuangBei.localPosition = new Vector3(0, -24, 0);
            }

            Transform fenXiang = taskLb.transform.Find(ZMRCFXSpr);
            if (fenXiang != null)
            {
                fenXiang.localPosition = new Vector3(205, -58, 0);
            }
        }
    }
