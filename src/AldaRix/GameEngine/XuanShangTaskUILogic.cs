/*
 * Drives the bounty task panel. It shows today's free count and one row per task, and lets the
 * player accept a task or claim its reward by sending a "roleID:taskID" command. Opening the panel
 * requests panel data; InitUI replaces TaskList with a received list and redraws, and
 * RefreshTaskJieQuState patches one task locally and redraws. GetNewTaskItem and
 * OtherPlayerRefresh ignore their arguments and request the data again. The panel also keeps the
 * invite candidates, filled from online friends or online guild members, and the assist partner
 * shown in its label.
 */
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using System.Text;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 悬赏任务: 今天还能免费接的次数, 每个任务一行(描述和进度; 没接的可接取, 做完的可领奖)
    /// </summary>
    public class XuanShangTaskUILogic : TMUIBase
    {
        private const string n_CloseBtn = "CloseBtn";
        private const string n_TaskGrid = "TaskGrid";
        private const string n_TaskItem = "TaskItem";
        private const string n_FreeCount = "FreeCount";

        // 悬赏任务的接取(JIEQUXUANSHANGTASK), 领奖(XUANSHANGTASKLINGQUREWARD)
        private const int CMD_JIEQU_XUANSHANG_TASK = 1636;
        private const int CMD_LINGQU_XUANSHANG_AWARD = 1634;

        private TMButton m_CloseBtn;
        private UIGrid m_TaskGrid;
        private GameObject m_TaskItem;
        private UILabel m_FreeCount;

        public XuanShangTaskUILogic()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_XuanShangTask;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }

        public override void Open()
        {
            // A second Open closes the open instance first, then reloads the layout as a
            // full-screen window.
            m_bIsFullScreenUI = true;
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_XUANSHANGTASK_PATH);
            OpenForm();
        }

        protected override void InitializeComponent(bool bSuccess)
        {
            base.InitializeComponent(bSuccess);
            m_CloseBtn = GetTMButton(n_CloseBtn);
            if (m_CloseBtn != null)
            {
                m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
            }
            m_TaskGrid = GetGrid(n_TaskGrid);
            m_TaskItem = GetGameObject(n_TaskItem);
            m_FreeCount = GetLabel(n_FreeCount);
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            // 次数和任务列表
            GameInstance.Game.XuanShangTaskPanelInfo();
        }

        private void OnCloseBtnClick(GameObject go)
        {
            CloseByPublicUI(null, false);
        }
    

        /// <summary>
        /// 悬赏任务列表(服务器最近一次给的)
        /// </summary>
        public List<RewardTaskData> TaskList = new List<RewardTaskData>();

        /// <summary>
        /// 邀请助战的候选人：角色ID -> 名字
        /// </summary>
        public Dictionary<int, string> InviteCandidates = new Dictionary<int, string>();

        /// <summary>
        /// 反找队伍时对方的信息
        /// </summary>
        public int ZhuZhanCategoryId;
        public int ZhuZhanLevel;
        public string ZhuZhanName = string.Empty;

        /// <summary>
        /// 去做悬赏任务 taskID(roleId 为任务的主人)：关掉悬赏界面，提示任务目标
        /// </summary>
        public static void DOTask(int taskID, int roleId)
        {
            // An unknown task ID does nothing: the panel stays open and no hint is shown.
            XuanShangTaskVO vo = XuanShangTaskVO.GetXSTaskVO(taskID);
            if (vo == null)
            {
                return;
            }
            XuanShangTaskUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XuanShangTask) as XuanShangTaskUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.Close();
            }
            // The player's own task shows SelfTarget and someone else's shows HelpTarget; an empty
            // target only closes the panel.
            string target = roleId == Global.Data.roleData.RoleID ? vo.SelfTarget : vo.HelpTarget;
            if (!string.IsNullOrEmpty(target))
            {
                Super.HintMainText(target);
            }
        }

        /// <summary>
        /// 接到了新的悬赏任务：重新要面板数据
        /// </summary>
        public void GetNewTaskItem(int taskID)
        {
            GameInstance.Game.XuanShangTaskPanelInfo();
        }

        /// <summary>
        /// 悬赏任务列表
        /// </summary>
        public void InitUI(List<RewardTaskData> list)
        {
            // Clearing before copying means a null list empties the task data instead of keeping
            // the old tasks.
            TaskList.Clear();
            if (list != null)
            {
                TaskList.AddRange(list);
            }
            RefreshTaskList();
        }

        /// <summary>
        /// 任务 taskID 已接取
        /// </summary>
        public void RefreshTaskJieQuState(int taskID)
        {
            // Every entry with that ID is marked accepted, so the redraw hides its accept button
            // and can show the claim button once progress is done.
            for (int i = 0; i < TaskList.Count; i++)
            {
                if (TaskList[i].TaskId == taskID)
                {
                    TaskList[i].IsAccess = 1;
                }
            }
            RefreshTaskList();
        }

        /// <summary>
        /// 别人中止了任务 taskID(point 为得到的点数，name 为对方)：重新要面板数据
        /// </summary>
        public void OtherPlayerRefresh(int taskID, int point, string name)
        {
            GameInstance.Game.XuanShangTaskPanelInfo();
        }

        /// <summary>
        /// 反找队伍：对方同意助战
        /// </summary>
        public void SetZhuZhanInfo(int categoryId, int level, string name)
        {
            ZhuZhanCategoryId = categoryId;
            ZhuZhanLevel = level;
            // The label uses the level argument: name "ABC" and level 30 give "ABC Lv30", and a
            // null name shows as empty.
            ZhuZhanName = name ?? string.Empty;
            UILabel lbl = GetLabel("ZhuZhan_Lbl");
            if (lbl != null)
            {
                lbl.text = string.Format("{0} Lv{1}", ZhuZhanName, level);
            }
        }

        /// <summary>
        /// 邀请候选人换成在线的好友
        /// </summary>
        public void ShowhaoYouList()
        {
            // The candidates are rebuilt from scratch, keeping only friends with FriendType 0 and
            // a positive OnlineState; they are keyed by role ID, so a repeated ID keeps the last
            // name.
            InviteCandidates.Clear();
            List<FriendData> friends = Global.Data.FriendDataList;
            if (friends != null)
            {
                for (int i = 0; i < friends.Count; i++)
                {
                    if (friends[i].FriendType == 0 && friends[i].OnlineState > 0)
                    {
                        InviteCandidates[friends[i].OtherRoleID] = friends[i].OtherRoleName;
                    }
                }
            }
            RefreshInviteLabel();
        }

        /// <summary>
        /// 邀请候选人换成在线的盟友(自己除外)
        /// </summary>
        public void ShowMengYouList(List<BangHuiMemberData> members)
        {
            InviteCandidates.Clear();
            if (members != null)
            {
                for (int i = 0; i < members.Count; i++)
                {
                    // Offline members and the player's own role are skipped, and this set replaces
                    // any friends listed before.
                    if (members[i].OnlineState > 0 && members[i].RoleID != Global.Data.roleData.RoleID)
                    {
                        InviteCandidates[members[i].RoleID] = members[i].RoleName;
                    }
                }
            }
            RefreshInviteLabel();
        }

        /// <summary>
        /// 每个任务一行(行名是任务ID): 描述和进度, 没接的显示接取, 接了做完没交的显示领奖
        /// </summary>
        private void RefreshTaskList()
        {
            // The free count comes from TaskManager's shared bounty data, not from the task list,
            // and stays unchanged when that data is null.
            if (TaskManager.XuanShangTaskData != null)
            {
                m_FreeCount.text = TaskManager.XuanShangTaskData.FreeCount.ToString();
            }
            for (int i = 0; i < TaskList.Count; i++)
            {
                XuanShangTaskVO vo = XuanShangTaskVO.GetXSTaskVO(TaskList[i].TaskId);
                // A task whose ID has no config entry gets no row.
                if (vo == null)
                {
                    continue;
                }
                int taskID = TaskList[i].TaskId;
                // Rows are named by task ID, so a later redraw finds and reuses the existing row
                // instead of adding a duplicate; new rows are cloned from the TaskItem template.
                Transform row = m_TaskGrid.transform.Find(taskID.ToString());
                GameObject go = row != null ? row.gameObject : NGUITools.AddChild(m_TaskGrid.gameObject, m_TaskItem);
                go.SetActive(true);
                go.name = taskID.ToString();
                new XuanShangTaskItem().InitItemData(TaskList[i], go);
                // TaskDis is a format string whose {0} is filled with the progress value
                // DoingTaskVal1.
                GetLabel("DesLabel", go).text = string.Format(vo.TaskDis, TaskList[i].DoingTaskVal1);
                // The goal is the second comma-separated field of SelfTarget, so that field must
                // be an integer: with "1,5", a progress of 5 or more counts as done.
                bool done = TaskList[i].DoingTaskVal1 >= int.Parse(vo.SelfTarget.Split(',')[1]);
                TMButton jieQu = GetTMButton("JieQuBtn", go);
                jieQu.gameObject.SetActive(TaskList[i].IsAccess == 0);
                // Handlers are assigned rather than added, so each redraw replaces the previous
                // one. taskID is declared inside the loop, so each row's handler sends its own ID,
                // e.g. "10001:7".
                jieQu.MouseLeftButtonUp = (GameObject s) =>
                {
                    GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, taskID), CMD_JIEQU_XUANSHANG_TASK);
                };
                TMButton lingQu = GetTMButton("LingQuBtn", go);
                // Claim shows only when IsAccess is 1, TaskStatus is 0 and the goal is reached, so
                // an accepted but unfinished task shows neither button.
                lingQu.gameObject.SetActive(TaskList[i].IsAccess == 1 && TaskList[i].TaskStatus == 0 && done);
                lingQu.MouseLeftButtonUp = (GameObject s) =>
                {
                    GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, taskID), CMD_LINGQU_XUANSHANG_AWARD);
                };
            }
            m_TaskGrid.Reposition();
        }

        private void RefreshInviteLabel()
        {
            UILabel lbl = GetLabel("InviteList_Lbl");
            if (lbl == null)
            {
                return;
            }
            // Each candidate name is followed by a newline, in the dictionary's enumeration order;
            // an empty set clears the label.
            StringBuilder sb = new StringBuilder();
            foreach (var kv in InviteCandidates)
            {
                sb.Append(kv.Value).Append('\n');
            }
            lbl.text = sb.ToString();
        }
}
}
