/*
 * Fills an NPC talk window with selectable options and acts on a click. GetNewData rebuilds
 * Options from NpcExtensionID and the role's tasks, then RefreshUI draws one cloned row per
 * option. RefreshUI does nothing until OnUILoadFinish sets m_UILoaded, and OnUILoadFinish calls it
 * again, so data set before the load finishes still appears. A click either accepts or completes a
 * task directly and closes the window, or hands the option's ID and IDType to DPSelectedItem.
 * Close destroys the generated rows and resets the loaded flag.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// NPC对话：NPC 的名字和话，下面一列可选项。选中一项时报告给 DPSelectedItem：
///   IDType 0 = 正在做、在这个 NPC 交的任务(ID 为任务ID)
///   IDType 1 = 这个 NPC 给的、可以接的任务(ID 为任务ID)
///   IDType 2 = 这个 NPC 的功能(ID 为功能ID，NPCInfo.xml 的 Operations)
/// 只显示一个任务时(ShowTaskID，PlayZone.ShowNPCDoingTaskWindow)选中它就接(NEWTASK)或交(COMPTASK)这个任务；
/// 物资采集和战盟日常的任务选中就接，战盟日常选中就交。
/// 预设：Name_Lbl、Talk_Lbl、Grid(列表)、Item(列表项模板，子节点 Title_Lbl)、CloseBtn。
/// </summary>
public class NPCDialogUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Talk_Lbl = "Talk_Lbl";
    private const string n_Grid = "Grid";
    private const string n_Item = "Item";
    private const string n_Title_Lbl = "Title_Lbl";

    private TMButton m_CloseBtn;
    private UILabel m_Name_Lbl;
    private UILabel m_Talk_Lbl;
    private GameObject m_Grid;
    private GameObject m_Item;

    /// <summary>
    /// 对话的 NPC(场景里的角色ID)
    /// </summary>
    public int NpcID = -1;

    /// <summary>
    /// NPC 的配置ID(NPCInfoVO 的 ID)
    /// </summary>
    public int NpcExtensionID = -1;

    /// <summary>
    /// 包着这个对话的子窗口
    /// </summary>
    public GChildWindow WindowNPCDialogWindow;

    /// <summary>
    /// 选中一项时
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    /// <summary>
    /// 一个可选项
    /// </summary>
    public class DialogOption
    {
        public int ID;
        public int IDType;
        public string Title;
    }

    /// <summary>
    /// 当前的可选项
    /// </summary>
    public List<DialogOption> Options = new List<DialogOption>();

    /// <summary>
    /// Rows made by RefreshUI, kept so that CleanUpChildWindows can destroy them later.
    /// </summary>
    private List<GameObject> m_ItemObjs = new List<GameObject>();

    /// <summary>
    /// Stays false until a successful load; RefreshUI returns early while it is false.
    /// </summary>
    private bool m_UILoaded = false;

    public NPCDialogUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NPCDialogUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Reopening closes first, which also destroys the rows and clears the loaded flag.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_NPCDIALOG_PATH);
        OpenForm();
    }

    public override void Close()
    {
        CleanUpChildWindows();
        m_UILoaded = false;
        base.Close();
    }

    /// <summary>
    /// Looks up the labels, grid and row template. The template is hidden so that only its clones
    /// show in the list.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_Name_Lbl = GetLabel(n_Name_Lbl);
        m_Talk_Lbl = GetLabel(n_Talk_Lbl);
        m_Grid = GetGameObject(n_Grid);
        m_Item = GetGameObject(n_Item);
        if (m_Item != null)
        {
            m_Item.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // A failed load leaves m_UILoaded false, so nothing is drawn.
        m_UILoaded = bSuccess;
        RefreshUI();
    }

    /// <summary>
    /// 对话要显示的任务(任务对话时)，-1 为普通对话
    /// </summary>
    public int ShowTaskID = -1;

    /// <summary>
    /// ShowTaskID 是新给的任务(否则是要交的任务)
    /// </summary>
    public bool ShowNewTask = false;

    /// <summary>
    /// 按 NpcID/NpcExtensionID 重新取名字、话和可选项，并刷新界面。
    /// taskID 大于 0 时只显示这个任务(newTask 为新给的任务)
    /// </summary>
    public void GetNewData(int taskID = -1, bool newTask = false)
    {
        // Options is rebuilt from nothing on every call. The order is: tasks to hand in here, the
        // next main, branch and daily tasks, gathering and alliance dailies, then the NPC's
        // functions.
        Options.Clear();
        ShowTaskID = taskID;
        ShowNewTask = newTask;
        // Task mode shows only this one option, with IDType 1 if newTask and 0 otherwise. A task
        // ID missing from config leaves the list empty.
        if (taskID > 0)
        {
            TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(taskID);
            if (taskVO != null)
            {
                Options.Add(new DialogOption { ID = taskID, IDType = newTask ? 1 : 0, Title = taskVO.Title });
            }
            RefreshUI();
            return;
        }

        // DestNPC, SourceNPC and the NPCInfoVO lookup are all matched against the config ID, not
        // the scene NpcID.
        int npcID = NpcExtensionID;
        List<TaskData> doing = (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.TaskDataList : null;
        // IDs of every task the role is doing, so the offers below skip tasks already taken.
        HashSet<int> doingIDs = new HashSet<int>();

        // 在这个 NPC 交的、正在做的任务
        if (doing != null)
        {
            for (int i = 0; i < doing.Count; i++)
            {
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(doing[i].DoingTaskID);
                if (vo == null)
                {
                    continue;
                }
                // Recorded even when the task is handed in at another NPC.
                doingIDs.Add(vo.ID);
                if (vo.DestNPC == npcID)
                {
                    Options.Add(new DialogOption { ID = vo.ID, IDType = 0, Title = vo.Title });
                }
            }
        }

        // 这个 NPC 给的、可以接的任务(各类任务的下一个)
        int level = (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.Level : 0;
        // Only the next task of each of these three classes is offered. It must not already be in
        // progress, must come from this NPC, and the role's level must reach LimitLevel; for
        // example, level 29 against LimitLevel 30 hides it.
        int[] classes = new int[] { (int)TaskClasses.Main, (int)TaskClasses.ZhiXian, (int)TaskClasses.DailyTask };
        for (int i = 0; i < classes.Length; i++)
        {
            TaskVO next = Super.FindNextTask(classes[i]);
            if (next == null || doingIDs.Contains(next.ID))
            {
                continue;
            }
            if (next.SourceNPC != npcID || level < next.LimitLevel)
            {
                continue;
            }
            Options.Add(new DialogOption { ID = next.ID, IDType = 1, Title = next.Title });
        }

        // 这个 NPC 给的物资采集(每天一次): 服务器说今天还能接时; 战盟日常: 在战盟里、今天做的没到 ZhanMengRiChangTimes 次时
        bool zhanMengDaily = Global.Data.roleData.Faction > 0 && null == TaskManager.GetTaskDataByTaskType((int)TaskClasses.ZhanMengDaily)
            && Global.GetRoleCommonUseParamsValue((int)CommonUseIntPamamsEnum.ZhanMengRiChangTimes) < int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes", true));
        // zhanMengDaily holds when the role has a faction, holds no alliance daily task now, and
        // today's count is below the ZhanMengRiChangTimes system parameter. The whole task table
        // is scanned only when at least one of the two kinds can be offered.
        if (Global.CanGetWuZiCaiJiTask || zhanMengDaily)
        {
            ListView<TaskVO> tasks = ConfigVO<TaskVO>.Instance.GetDataList();
            for (int i = 0; i < tasks.Count; i++)
            {
                // A task counts only if its kind is currently allowed.
                bool offered = (tasks[i].TaskClass == (int)TaskClasses.WuZiCaiJi && Global.CanGetWuZiCaiJiTask) || (tasks[i].TaskClass == (int)TaskClasses.ZhanMengDaily && zhanMengDaily);
                if (offered && tasks[i].SourceNPC == npcID && level >= tasks[i].LimitLevel && !doingIDs.Contains(tasks[i].ID))
                {
                    Options.Add(new DialogOption { ID = tasks[i].ID, IDType = 1, Title = tasks[i].Title });
                }
            }
        }

        // 这个 NPC 的功能(仓库、出售……)
        NPCInfoVO npcVO = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
        if (npcVO != null && !string.IsNullOrEmpty(npcVO.Operations))
        {
            // Operations is split on '|' into entries and each entry on ','. For "5,Key" the
            // option gets ID 5 and the localized text of Key; an entry without a comma gets an
            // empty title.
            string[] operations = npcVO.Operations.Split('|');
            for (int i = 0; i < operations.Length; i++)
            {
                string[] fields = operations[i].Split(',');
                Options.Add(new DialogOption { ID = int.Parse(fields[0]), IDType = 2, Title = fields.Length > 1 ? TMLocalization.Get(fields[1]) : string.Empty });
            }
        }

        RefreshUI();
    }

    /// <summary>
    /// 去掉列表里生成的项
    /// </summary>
    public void CleanUpChildWindows()
    {
        for (int i = 0; i < m_ItemObjs.Count; i++)
        {
            if (m_ItemObjs[i] != null)
            {
                Object.Destroy(m_ItemObjs[i]);
            }
        }
        m_ItemObjs.Clear();
    }

    private void RefreshUI()
    {
        if (!m_UILoaded)
        {
            return;
        }

        // The talk text is the NPCInfoVO Function field, which was localized when the row was
        // read.
        NPCInfoVO npcVO = ConfigVO<NPCInfoVO>.Instance.GetData(NpcExtensionID);
        if (m_Name_Lbl != null)
        {
            m_Name_Lbl.text = NPCInfoVOLogic.GetNPCNameByID(NpcExtensionID);
        }
        if (m_Talk_Lbl != null)
        {
            m_Talk_Lbl.text = npcVO != null ? npcVO.Function : string.Empty;
        }

        // Old rows are destroyed before new ones are cloned, so redraws don't pile up. With no
        // grid or template, the list stays empty.
        CleanUpChildWindows();
        if (m_Grid == null || m_Item == null)
        {
            return;
        }

        for (int i = 0; i < Options.Count; i++)
        {
            DialogOption option = Options[i];
            GameObject obj = NGUITools.AddChild(m_Grid, m_Item);
            obj.SetActive(true);
            // Rows are named by their index in Options.
            obj.name = i.ToString();
            UILabel title = GetLabel(n_Title_Lbl, obj);
            if (title != null)
            {
                title.text = option.Title;
            }
            // option is local to each pass, so each row's click passes its own option.
            UIEventListener.Get(obj).onClick = delegate (GameObject go) { OnOptionClick(option); };
            m_ItemObjs.Add(obj);
        }

        UIGrid grid = m_Grid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // Sets the grid's flag to lay the new rows out again.
            grid.repositionNow = true;
        }
    }

    private void OnOptionClick(DialogOption option)
    {
        // In task mode the shown task is accepted (ShowNewTask) or completed with the role's task
        // DbID. If the role has no data for the task, nothing is sent, but the window still
        // closes.
        if (ShowTaskID > 0 && option.ID == ShowTaskID)
        {
            if (ShowNewTask)
            {
                GameInstance.Game.SpriteNewTask(NpcID, option.ID);
            }
            else
            {
                TaskData taskData = Super.GetTaskDataByTaskID(option.ID);
                if (taskData != null)
                {
                    GameInstance.Game.SpriteCompleteTask(NpcID, option.ID, taskData.DbID);
                }
            }
            OnCloseBtnClick(null);
            return;
        }
        // 物资采集、战盟日常: 选中就接(NEWTASK), 也在这里交(COMPTASK)
        int taskClass = TaskVOLogic.GetTaskClassByID(option.ID);
        if (option.IDType == 1 && (taskClass == (int)TaskClasses.WuZiCaiJi || taskClass == (int)TaskClasses.ZhanMengDaily))
        {
            GameInstance.Game.SpriteNewTask(NpcID, option.ID);
            OnCloseBtnClick(null);
            return;
        }
        if (option.IDType == 0 && (taskClass == (int)TaskClasses.WuZiCaiJi || taskClass == (int)TaskClasses.ZhanMengDaily))
        {
            GameInstance.Game.SpriteCompleteTask(NpcID, option.ID, Super.GetTaskDataByTaskID(option.ID).DbID);
            OnCloseBtnClick(null);
            return;
        }
        // Every other option goes to the handler with its ID and IDType. With no handler the click
        // does nothing and the window stays open.
        if (DPSelectedItem != null)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.ID = option.ID;
            e.IDType = option.IDType;
            DPSelectedItem(this, e);
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // After Close, the wrapping child window is hidden as well if one is set.
        Close();
        if (WindowNPCDialogWindow != null)
        {
            WindowNPCDialogWindow.Visibility = false;
        }
    }
}
