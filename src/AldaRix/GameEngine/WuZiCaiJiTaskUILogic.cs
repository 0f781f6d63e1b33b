/*
 * Drives the window for the WuZiCaiJi task: Open loads the layout by path, and InitializeComponent
 * binds the named child widgets, wires the buttons and fills the content through ShowWuZiCaiJiUI.
 * That content comes from config tables (ActivityAllVO, TaskVO, TeShuTaskAwardVO, GeRenYunShiVO)
 * combined with the player's current task data, level and stored luck value. The static
 * EnterWZCJHandler holds the checks and routing behind the solo-entry button. The match button
 * hands off to TeamUIManager with team target 17, and RefreshMatchState keeps that button's text
 * in step with the match state. A blurred background texture is fetched when the window
 * initializes and released when it closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

namespace AldaRix.GameEngine
{
    public class WuZiCaiJiTaskUILogic : TMUIBase
    {
        /// <summary>
        /// Child names used by the Get* lookups in InitializeComponent; each must match a child of
        /// the loaded layout, or that lookup has nothing to bind.
        /// </summary>
        protected const string n_BtnClose = "BtnClose";
        protected const string n_BtnHint = "BtnHint";
        protected const string n_DanRenBtnEnter = "DanRenBtnEnter";
        protected const string n_Collider = "Collider";
        protected const string n_PiPeiBtnEnter = "PiPeiBtnEnter";
        protected const string n_ZuDuiBtnEnter = "ZuDuiBtnEnter";
        protected const string n_TitleLb = "TitleLb";
        protected const string n_NameLb = "NameLb";
        protected const string n_NameSubLb = "NameSubLb";
        protected const string n_DescLb = "DescLb";
        protected const string n_HelpLb = "HelpLb";
        protected const string n_ActivityLeftTimeLbValue = "ActivityLeftTimeLbValue";
        protected const string n_LuckLabelValue = "LuckLabelValue";
        protected const string n_LastNumValue = "LastNumValue";
        protected const string n_InfoGrid = "InfoGrid";
        protected const string n_HelpPanel = "HelpPanel";
        protected const string n_ActivityPanel = "ActivityPanel";
        protected const string n_RewardGrid = "RewardGrid";
        protected const string n_ActivityBgSpr = "ActivityBgSpr";
        private const string Background = "Background";

        protected TMButton m_BtnClose;
        protected TMButton m_BtnHint;
        protected TMButton m_DanRenBtnEnter;
        protected TMButton m_Collider;
        protected TMButton m_PiPeiBtnEnter;
        protected TMButton m_ZuDuiBtnEnter;
        protected UILabel m_TitleLb;
        protected UILabel m_NameLb;
        protected UILabel m_NameSubLb;
        protected UILabel m_DescLb;
        protected UILabel m_HelpLb;
        protected UILabel m_ActivityLeftTimeLbValue;
        protected UILabel m_LuckLabelValue;
        protected UILabel m_LastNumValue;
        protected GameObject m_InfoGrid;
        protected GameObject m_HelpPanel;
        protected GameObject m_ActivityPanel;
        protected UIGrid m_RewardGrid;
        protected ShowNetImage m_ActivityBgSpr;

        /// <summary>
        /// Holds the blurred background texture, which is fetched in InitializeComponent and handed
        /// back in Close.
        /// </summary>
        private UITexture m_Background;
        private static Action esc;

        public WuZiCaiJiTaskUILogic()
            : base()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_WuZiCaiJi;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

        public override void Open()
        {
            // Closing an already open window first means the layout load and every binding below
            // start again from scratch.
            if (isOpen())
            {
                Close();
            }

            base.Open();
            m_nWindowAllColse = true;

            // OpenForm runs after the layout path is requested, so the load is already under way
            // when the form opens.
            LoadUIByPath(UIConst.UI_WuZiCaiJi_Path);

            OpenForm();
        }

        public override void Close()
        {
            // This uses Unity's object truth test, so a destroyed texture widget skips the
            // release. Nulling mainTexture afterwards lets the next InitializeComponent see an
            // empty slot and fetch a fresh blur texture.
            if (m_Background)
            {
                UIManage.GetInstance().ReleaseBlurSceneBackground(m_Background.mainTexture as RenderTexture, true);
                m_Background.mainTexture = null;
            }
            base.Close();
        }

        /// <summary>
        /// If loading failed, the window closes and no field is bound, so later handlers would see
        /// null widgets. On success, it binds the widgets by name, attaches the five click
        /// handlers, fetches a blur background only when the texture slot is empty (Close clears
        /// it), and builds the content with ShowWuZiCaiJiUI last, once every widget it writes to is
        /// bound.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }

            m_BtnClose = GetTMButton(n_BtnClose);
            m_BtnHint = GetTMButton(n_BtnHint);
            m_DanRenBtnEnter = GetTMButton(n_DanRenBtnEnter);
            m_Collider = GetTMButton(n_Collider);
            m_PiPeiBtnEnter = GetTMButton(n_PiPeiBtnEnter);
            m_TitleLb = GetLabel(n_TitleLb);
            m_NameLb = GetLabel(n_NameLb);
            m_NameSubLb = GetLabel(n_NameSubLb);
            m_DescLb = GetLabel(n_DescLb);
            m_HelpLb = GetLabel(n_HelpLb);
            m_ActivityLeftTimeLbValue = GetLabel(n_ActivityLeftTimeLbValue);
            m_LuckLabelValue = GetLabel(n_LuckLabelValue);
            m_LastNumValue = GetLabel(n_LastNumValue);
            m_InfoGrid = GetGameObject(n_InfoGrid);
            m_HelpPanel = GetGameObject(n_HelpPanel);
            m_ActivityPanel = GetGameObject(n_ActivityPanel);
            m_RewardGrid = GetGrid(n_RewardGrid);
            m_Background = GetUITexture(Background);
            m_ActivityBgSpr = GetNetImage(n_ActivityBgSpr);

            m_BtnClose.MouseLeftButtonUp = OnBtnCloseClick;
            m_BtnHint.MouseLeftButtonUp = OnBtnHintClick;
            m_DanRenBtnEnter.MouseLeftButtonUp = OnDanRenBtnEnterClick;
            m_Collider.MouseLeftButtonUp = OnColliderClick;
            m_PiPeiBtnEnter.MouseLeftButtonUp = OnPiPeiBtnEnterClick;

            if (m_Background != null && m_Background.mainTexture == null)
            {
                m_Background.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            }

            ShowWuZiCaiJiUI();
        }
        /// <summary>
        /// Applies fixed layout tweaks. The hint button sits at (0, 187), the help panel's "bg"
        /// sprite is set to height 500 at (0, -63), and Find throws a null reference if that child
        /// is absent.
        /// </summary>
        protected override void InitializeComponent_Local()
        {
            m_BtnHint.transform.localPosition = new Vector3(0, 187f, 0f);
            // For the "ru" language only, the hint button moves 175 units along x.
            if (TMLocalization.CurLanguage == "ru")
            {
                m_BtnHint.transform.localPosition = new Vector3(175f, 187f, 0f);
            }
            m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().height = 500;
            m_HelpPanel.transform.Find("bg").localPosition = new Vector3(0, -63, 0);
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            // The match button's text is set here as well as on demand, so the window opens
            // showing the current match state.
            RefreshMatchState();
        }

        private void OnBtnCloseClick(GameObject go)
        {
            IsOnClose = true;
            Close();
        }

        private void OnBtnHintClick(GameObject go)
        {
            // The help panel is shown here and hidden again by OnColliderClick.
            m_HelpPanel.SetActive(true);
        }

        /// <summary>
        /// Returns false only when one of the three guards shows a hint. Every path past the guards
        /// returns true, including the paths that start no routing, and the solo button treats true
        /// as permission to close the window.
        /// </summary>
        public static bool EnterWZCJHandler()
        {
            // Each link of the chain is null-checked, so a missing scene, leader or action object
            // lets this guard pass.
            if (PlayZone.GetInstance().scene != null
                && PlayZone.GetInstance().scene.Leader != null
                && PlayZone.GetInstance().scene.Leader.RoleAction != null
                && PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"), 0);
                return false;
            }

            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WuZiCaiJi))
            {
                Super.HintMainText(TMLocalization.Get("STR_HUODONGWEIKAIQI6786"), 0);
                return false;
            }

            if (!Global.CanGetWuZiCaiJiTask)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG6787"), 0);
                return false;
            }

            // The current task type is set before the other windows are closed and any routing
            // starts.
            TaskManager.CurrDoTask = TaskClasses.WuZiCaiJi;

            // The activity window and both public windows are closed only if they exist and are
            // open.
            ActityBaseUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.Close();
            }

            if (GameUIFrameLogic.GetInstance().m_iPublicTopUILogic != null && GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.ClosePublic();
            }

            if (GameUIFrameLogic.GetInstance().m_iPublicUILogic != null && GameUIFrameLogic.GetInstance().m_iPublicUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_iPublicUILogic.ClosePublic();
            }

            SceneUIClasses curMapUIClass = Global.GetMapSceneUIClass();
            // In the ZhanMengLingDi map, the client leaves that map first, and routing waits for
            // the loading screen's finish callback, because a map change comes first.
            if (curMapUIClass == SceneUIClasses.ZhanMengLingDi)
            {
                GameInstance.Game.OutZhanMengLingDi();
                TMUIBase tmUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                LoadingMapUILogic loadingMapUI = tmUI as LoadingMapUILogic;
                if (loadingMapUI != null)
                {
                    // The callback only runs if the loading window instance exists at this moment;
                    // otherwise the map is left but no routing is queued.
                    loadingMapUI.SetFinishCallBack(() =>
                    {
                        var tinyUI = TaskManager.GetTaskDataByTaskType((int)TaskClasses.WuZiCaiJi);
                        // The task data is read when the callback runs, not when it is registered.
                        // With no task, the player is routed to NPC 33 with an NPC-dialog action;
                        // otherwise auto-routing continues the task in progress.
                        if (tinyUI == null)
                        {
                            int taskId = -1;
                            // When NPC 33 has no config row, nothing is routed and no hint is
                            // shown.
                            NPCInfoVO itemVo = ConfigVO<NPCInfoVO>.Instance.GetData(33);
                            if (itemVo != null)
                            {
                                Point p = ConfigMap.GetNPCPointByID(itemVo.MapCode, 33);
                                Global.Data.TargetNpcID = 33;
                                int cumAdd = (taskId == 60900 ? 30 : 0);
                                Global.Data.GameScene.AutoFindRoad(itemVo.MapCode, p, 2 + cumAdd, ExtActionTypes.EXTACTION_NPCDLG, -1);
                            }
                        }
                        else
                        {
                            Super.ProccessAutoTaskFindRoad(tinyUI.DoingTaskID);
                        }
                    });
                }
                // Returns true as soon as the callback is registered, before any routing has
                // happened.
                return true;
            }
            else
            {
                TaskData data = TaskManager.GetTaskDataByTaskType((int)TaskClasses.WuZiCaiJi);
                if (data != null)
                {
                    // When the task being done has no config row, this returns true without
                    // routing.
                    TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(data.DoingTaskID);
                    if (vo == null)
                    {
                        return true;
                    }

                    // The first target of the task is checked against DoingTaskVal1. If it is
                    // complete, the player is routed to NPC 33; if not, auto-routing continues
                    // toward the task's target.
                    bool complete = Super.JugeTaskTargetComplete(vo, 1, data.DoingTaskVal1);
                    if (complete)
                    {
                        int taskId = -1;
                        NPCInfoVO itemVo = ConfigVO<NPCInfoVO>.Instance.GetData(33);
                        if (itemVo != null)
                        {
                            Point p = ConfigMap.GetNPCPointByID(itemVo.MapCode, 33);
                            Global.Data.TargetNpcID = 33;
                            int cumAdd = (taskId == 60900 ? 30 : 0);
                            Global.Data.GameScene.AutoFindRoad(itemVo.MapCode, p, 2 + cumAdd, ExtActionTypes.EXTACTION_NPCDLG, -1);
                        }
                    }
                    else
                    {
                        Super.ProccessAutoTaskFindRoad(data.DoingTaskID);
                    }
                }
                else if (Global.CanGetWuZiCaiJiTask)
                {
                    // The player has no task of this type but may still take one, so the route
                    // goes to NPC 33.
                    int taskId = -1;
                    NPCInfoVO itemVo = ConfigVO<NPCInfoVO>.Instance.GetData(33);
                    if (itemVo != null)
                    {
                        Point p = ConfigMap.GetNPCPointByID(itemVo.MapCode, 33);
                        Global.Data.TargetNpcID = 33;
                        int cumAdd = (taskId == 60900 ? 30 : 0);
                        Global.Data.GameScene.AutoFindRoad(itemVo.MapCode, p, 2 + cumAdd, ExtActionTypes.EXTACTION_NPCDLG, -1);
                    }
                }
            }

            // This is also reached when there is no task data and none can be taken, so true does
            // not mean that routing started.
            return true;
        }

        private void OnDanRenBtnEnterClick(GameObject go)
        {
            // The window closes only when the handler passes its guards, so a failed check leaves
            // it open with the hint showing.
            Boolean _success = EnterWZCJHandler();
            if (_success)
            {
                this.Close();
            }
        }

        private void OnColliderClick(GameObject go)
        {
            // The collider click hides the help panel that OnBtnHintClick shows.
            m_HelpPanel.SetActive(false);
        }

        private void OnPiPeiBtnEnterClick(GameObject go)
        {
            if (PlayZone.GetInstance().scene != null
                && PlayZone.GetInstance().scene.Leader != null
                && PlayZone.GetInstance().scene.Leader.RoleAction != null
                && PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"), 0);
                return;
            }

            // These guards match EnterWZCJHandler, except that the feature-closed hint uses a
            // different localization key.
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WuZiCaiJi))
            {
                Super.HintMainText(TMLocalization.Get("STR_HUODONGKAIQI6788"), 0);
                return;
            }

            if (!Global.CanGetWuZiCaiJiTask)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG6787"), 0);
                return;
            }

            // 17 is the same team target that RefreshMatchState compares against.
            TeamUIManager.AutoMatchHandler(17);
        }

        /// <summary>
        /// When team target 17 is active, the text comes from the match state. States other than
        /// NotMatch and Matching leave the text as it was. With any other target, the NotMatch text
        /// is shown.
        /// </summary>
        public void RefreshMatchState()
        {
            if (TeamUIManager.CurTeamTarget == 17)
            {
                switch (TeamUIManager.MatchState)
                {
                    case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                        m_PiPeiBtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                        break;
                    case TeamUIManager.NewTeamAutoMatchState.Matching:
                        m_PiPeiBtnEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                m_PiPeiBtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
            }
        }

        /// <summary>
        /// Fills the window from config and player state. Reward icons are added to m_RewardGrid
        /// without clearing it, so each call appends two more icons.
        /// </summary>
        public void ShowWuZiCaiJiUI()
        {
            ActivityAllVO activityVO = null;
            AldaRix.Common.DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
            while (enumerator.MoveNext())
            {
                ActivityAllVO vo = enumerator.Current.Value;
                if (vo == null)
                {
                    continue;
                }

                // Only the first activity found with ActivityTeam 800 is used; if there is none,
                // the background image is left unset.
                if (vo.ActivityTeam == 800)
                {
                    activityVO = vo;
                    break;
                }
            }

            if (activityVO != null)
            {
                // The image path is the fixed folder plus PicId, and the texture is then sized to
                // its pixels.
                m_ActivityBgSpr.ShowImage("NetImages/GameRes/MU2ImagesNew/activity/" + activityVO.PicId);
                m_ActivityBgSpr.GetComponent<UITexture>().MakePixelPerfect();
                m_ActivityBgSpr.MakePixelPerfect = true;
            }

            TaskVO taskVo = null;
            ListView<TaskVO> taskVOs = ConfigVO<TaskVO>.Instance.GetDataList();
            if (taskVOs != null)
            {
                foreach (TaskVO taskVO in taskVOs)
                {
                    // The first TaskVO with the WuZiCaiJi task class supplies the ID and title
                    // used below.
                    if (taskVO.TaskClass == (int)TaskClasses.WuZiCaiJi)
                    {
                        taskVo = taskVO;
                        break;
                    }
                }
            }
            
            // The description and help text always come from the level-1 award row, whatever the
            // player's level.
            TeShuTaskAwardVO wuZiCaiJiVo = TeShuTaskAwardVO.GetDataByLv(1, taskVo.ID);
            if (wuZiCaiJiVo != null)
            {
                // The config stores line breaks as the two characters backslash and n, which are
                // turned into real newlines here.
                string strInfo = wuZiCaiJiVo.TaskRule.Replace("\\n", "\n");

                m_DescLb.text = wuZiCaiJiVo.Des;
                m_HelpLb.text = strInfo;
            }

            // Rewards use the award row for the role's current level, and it may be null.
            TeShuTaskAwardVO awardVo = TeShuTaskAwardVO.GetDataByLv(Global.Data.roleData.Level, taskVo.ID);

            TaskData data = TaskManager.GetTaskDataByTaskType((int)TaskClasses.WuZiCaiJi);
            if (data != null)
            {
                string tmp = taskVo.Title;
                // The task's title in its quality's colour, for example "[7bf883]物资采集[-]" when
                // quality is 1.
                switch (data.Quality)
                {
                    case 0:
                        tmp = "[ffffff]" + tmp + "[-]";
                        break;
                    case 1:
                        tmp = "[7bf883]" + tmp + "[-]";
                        break;
                    case 2:
                        tmp = "[40c7ff]" + tmp + "[-]";
                        break;
                    case 3:
                        tmp = "[d479ff]" + tmp + "[-]";
                        break;
                    case 4:
                        tmp = "[ffa04c]" + tmp + "[-]";
                        break;
                    default:
                        break;
                }
                m_TitleLb.text = tmp;

                // Quality 0–4 selects the award pair, for example quality 2 gives ExpRank3 and
                // ZMGold3. Any other quality, or a missing award row, leaves both values at 0.
                int exp = 0;
                int goldBind = 0;
                if (awardVo != null)
                {
                    switch (data.Quality)
                    {
                        case 0:
                            exp = awardVo.ExpRank1;
                            goldBind = awardVo.ZMGold1;
                            break;
                        case 1:
                            exp = awardVo.ExpRank2;
                            goldBind = awardVo.ZMGold2;
                            break;
                        case 2:
                            exp = awardVo.ExpRank3;
                            goldBind = awardVo.ZMGold3;
                            break;
                        case 3:
                            exp = awardVo.ExpRank4;
                            goldBind = awardVo.ZMGold4;
                            break;
                        case 4:
                            exp = awardVo.ExpRank5;
                            goldBind = awardVo.ZMGold5;
                            break;
                    }
                }

                // A non-zero amount is appended to the id, so goldBind 500 becomes "7002,500".
                // When it is 0, the amount 1 is used instead. The experience icon below follows
                // the same rule with 7003.
                if (goldBind != 0)
                {
                    List<GoodsData> goldBindGoodsData = UIHelper.ParseRewardGoodsList("7002," + goldBind.ToString());
                    if (goldBindGoodsData.Count > 0)
                    {
                        AddAwardGoods(m_RewardGrid, goldBindGoodsData[0]);
                    }
                }
                else
                {
                    List<GoodsData> goldBindGoodsData = UIHelper.ParseRewardGoodsList("7002,1");
                    if (goldBindGoodsData.Count > 0)
                    {
                        AddAwardGoods(m_RewardGrid, goldBindGoodsData[0]);
                    }
                }

                if (exp != 0)
                {
                    List<GoodsData> expGoodsData = UIHelper.ParseRewardGoodsList("7003," + exp.ToString());
                    if (expGoodsData.Count > 0)
                    {
                        AddAwardGoods(m_RewardGrid, expGoodsData[0]);
                    }
                }
                else
                {
                    List<GoodsData> expGoodsData = UIHelper.ParseRewardGoodsList("7003,1");
                    if (expGoodsData.Count > 0)
                    {
                        AddAwardGoods(m_RewardGrid, expGoodsData[0]);
                    }
                }
            }
            else
            {
                // With no active task, both reward icons show the amount 1.
                List<GoodsData> goldBindGoodsData = UIHelper.ParseRewardGoodsList("7002,1");
                if (goldBindGoodsData.Count > 0)
                {
                    AddAwardGoods(m_RewardGrid, goldBindGoodsData[0]);
                }
                List<GoodsData> expGoodsData = UIHelper.ParseRewardGoodsList("7003,1");
                if (expGoodsData.Count > 0)
                {
                    AddAwardGoods(m_RewardGrid, expGoodsData[0]);
                }
            }

            if (awardVo != null)
            {
                // The stored luck value 0–4 picks the GeRenYunShiVO row with the same id and a
                // colour from the same palette as the title. Other values leave the label
                // untouched, and the whole step is skipped when the level's award row is missing.
                switch (Global.GetRoleCommonUseParamsValue((int)UseParams.TASK_LUCK))
                {
                    case 0:
                        m_LuckLabelValue.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(0).Name;
                        m_LuckLabelValue.color = DalbeNo.HexToColorEx(0xffffff);
                        break;
                    case 1:
                        m_LuckLabelValue.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(1).Name;
                        m_LuckLabelValue.color = DalbeNo.HexToColorEx(0x7bf883);
                        break;
                    case 2:
                        m_LuckLabelValue.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(2).Name;
                        m_LuckLabelValue.color = DalbeNo.HexToColorEx(0x40c7ff);
                        break;
                    case 3:
                        m_LuckLabelValue.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(3).Name;
                        m_LuckLabelValue.color = DalbeNo.HexToColorEx(0xd479ff);
                        break;
                    case 4:
                        m_LuckLabelValue.text = ConfigVO<GeRenYunShiVO>.Instance.GetData(4).Name;
                        m_LuckLabelValue.color = DalbeNo.HexToColorEx(0xffa04c);
                        break;
                    default:
                        break;
                }
            }

            // Shows "1/1" only when the feature is open and the task can no longer be taken;
            // otherwise it shows "0/1".
            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WuZiCaiJi))
            {
                m_LastNumValue.text = "0/1";
            }
            else
            {
                if (Global.CanGetWuZiCaiJiTask)
                {
                    m_LastNumValue.text = "0/1";
                }
                else
                {
                    m_LastNumValue.text = "1/1";
                }
            }
        }

        /// <summary>
        /// Appends one icon per call to m_RewardGrid and lays the grid out again each time.
        /// </summary>
        void AddAwardGoods(UIGrid grid, GoodsData gd = null)
        {
            GoodsIcon icon = GoodIconManager.GetGoodsIcon();
            icon.goodsData = gd;
            icon.SetPartent(m_RewardGrid.transform);
            icon.TipType = (int)AldaRix.GameFramework.Logic.TipTypes.OtherPlayerOrNpcInformationText;
            // The click handler reads icon.goodsData when it fires, so the tip shows whatever
            // goods the icon holds at that moment.
            icon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true, null, true, true);
            };
            m_RewardGrid.Reposition();
        }
    }
}
