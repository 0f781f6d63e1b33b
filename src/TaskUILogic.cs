/*
 * Runs the full-screen task window. The constructor publishes the newest instance through the
 * static Instance, which static helpers such as CheckDailyTaskFinish use. Open loads the prefab,
 * and InitializeComponent wires the close button. Tab clicks and server notifications all end in
 * UpdateTaskCountInfo, which writes the current tab's count into TaskCountLabel. The fields set by
 * InitPartData record the NPC talk that opened the window. NotifySubmitResult compares against the
 * stored m_TaskID.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 任务
/// </summary>
public class TaskUILogic : TMUIBase
{
    /// <summary>
    /// 任务界面(界面框架建立时创建, 打开和关闭都是它)
    /// </summary>
    public static TaskUILogic Instance;

    /// <summary>
    /// The name of the child button that InitializeComponent looks up.
    /// </summary>
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public TaskUILogic()
    {
        // Each new instance replaces the previous one in Instance.
        Instance = this;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TaskUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // The full-screen flag is set before base.Open. An already open window is closed first, so
        // calling Open twice rebuilds it.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_TASK_PATH);
        OpenForm();
    }

    /// <summary>
    /// The handler is assigned with = rather than +=, so repeated initialization does not stack
    /// close handlers.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 任务界面的页签
    /// </summary>
    public TaskClasses m_CurTab = TaskClasses.MainTask;

    /// <summary>
    /// 和 NPC 对话打开时的 NPC、任务、地图
    /// </summary>
    public int m_NpcID;
    /// <summary>
    /// Set by InitPartData and replaced by RefreshDailyTask. NotifySubmitResult closes the window
    /// only for this task.
    /// </summary>
    public int m_TaskID;
    public int m_NpcExtensionID;
    public int m_MapCode;
    public bool m_IsNewTask;

    /// <summary>
    /// TaskClasses 对应的任务类型 (TaskVO.TaskClass)
    /// </summary>
    private static int GetTaskVOClass(TaskClasses type)
    {
        // Main and MainTask share class 0. Any tab not listed, such as ActivityTask, returns -1.
        // For example, DailyTask maps to 8, which is then passed to TaskManager.
        switch (type)
        {
            case TaskClasses.Main:
            case TaskClasses.MainTask:
                return 0;
            case TaskClasses.ZhanMengDaily:
                return 7;
            case TaskClasses.DailyTask:
                return 8;
            case TaskClasses.WuZiCaiJi:
                return 12;
            case TaskClasses.ShenYuanShangJin:
                return 13;
        }
        return -1;
    }

    /// <summary>
    /// 身上 type 类任务的配置, 没有时为 null
    /// </summary>
    public static TaskVO GetMainTaskVO(TaskClasses type)
    {
        TaskData data = TaskManager.GetTaskDataByTaskType(GetTaskVOClass(type));
        // Returns null both when no task of that class is held and when the held task ID has no
        // config row.
        return data != null ? ConfigVO<TaskVO>.Instance.GetData(data.DoingTaskID) : null;
    }

    /// <summary>
    /// 进入游戏时: 打开中的任务界面按新的日常次数刷新
    /// </summary>
    public static void CheckDailyTaskFinish()
    {
        // Does nothing when the window was never created or is closed.
        if (Instance != null && Instance.isOpen())
        {
            Instance.UpdateTaskCountInfo();
        }
    }

    /// <summary>
    /// 和 NPC 对话时打开: 任务 taskID (newTask 为可接的新任务)
    /// </summary>
    public void InitPartData(int npcID, int taskID, int npcExtensionID, int mapCode, bool newTask)
    {
        m_NpcID = npcID;
        m_TaskID = taskID;
        m_NpcExtensionID = npcExtensionID;
        m_MapCode = mapCode;
        m_IsNewTask = newTask;
    }

    private void ShowTab(TaskClasses tab)
    {
        m_CurTab = tab;
        UpdateTaskCountInfo();
    }

    public void ShowMainTaskUI(GameObject go)
    {
        ShowTab(TaskClasses.MainTask);
    }

    public void ShowDailyTaskUI(GameObject go)
    {
        ShowTab(TaskClasses.DailyTask);
    }

    public void ShowXuanShangTaskUI(GameObject go)
    {
        ShowTab(TaskClasses.ActivityTask);
    }

    public void ClickShenYuanShangJinBtn(GameObject go)
    {
        ShowTab(TaskClasses.ShenYuanShangJin);
    }

    public void ShowShenYuanShangJinTaskInfo()
    {
        if (m_CurTab == TaskClasses.ShenYuanShangJin)
        {
            UpdateTaskCountInfo();
        }
    }

    public void InitZhanMengRiChangTaskUI()
    {
        ShowTab(TaskClasses.ZhanMengDaily);
    }

    /// <summary>
    /// 战盟任务分享成功
    /// </summary>
    public void ZhanMengTaskFenXiangBack()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }

    /// <summary>
    /// 刷星的结果
    /// </summary>
    public void NotifyShuaXingResult(int roleID, int taskID, int result)
    {
        // A negative result is shown after the failure text, for example the text followed by -3.
        // The count is refreshed only on success.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        UpdateTaskCountInfo();
    }

    /// <summary>
    /// 交任务的结果 (>= 0 成功)
    /// </summary>
    public void NotifySubmitResult(int result, int npcID, int taskID)
    {
        // A failed submit, or a result for a different task, leaves the window open.
        if (result >= 0 && taskID == m_TaskID)
        {
            Close();
        }
    }

    /// <summary>
    /// 日常任务变了 (isNew 为接到了新的一环)
    /// </summary>
    public void RefreshDailyTask(int taskID, bool isNew)
    {
        m_TaskID = taskID;
        UpdateTaskCountInfo();
    }

    /// <summary>
    /// 日常任务全部完成 (show 时显示完成)
    /// </summary>
    public void ShowCompleteDailyTask(bool show)
    {
        UpdateTaskCountInfo();
    }

    /// <summary>
    /// 当前页签的次数 (日常: 第几环 / 每天的环数)
    /// </summary>
    public void UpdateTaskCountInfo()
    {
        UILabel countLabel = GetLabel("TaskCountLabel");
        if (countLabel == null)
        {
            return;
        }
        // Only the daily and ShenYuanShangJin tabs show a count. Every other tab clears the label.
        if (m_CurTab == TaskClasses.DailyTask)
        {
            int step;
            int total;
            TaskManager.CanDoPaoHuanTask(GetTaskVOClass(TaskClasses.DailyTask), out step, out total);
            // The current step is clamped to the total, so step 12 of total 10 shows 10/10.
            countLabel.text = string.Format("{0}/{1}", Mathf.Min(step, total), total);
        }
        else if (m_CurTab == TaskClasses.ShenYuanShangJin && TaskManager.SYSJTaskData != null)
        {
            // Left unchanged for an open ShenYuanShangJin tab while SYSJTaskData is null, because
            // that case falls through to clearing the label.
            countLabel.text = TaskManager.SYSJTaskData.FinishTimes.ToString();
        }
        else
        {
            countLabel.text = string.Empty;
        }
    }
}
