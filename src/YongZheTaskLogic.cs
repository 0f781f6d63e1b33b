/*
 * Task panel for the blood castle scene, opened at main-UI-close level and not full screen. Server
 * updates fill the rank rows, the scene task state and numbered info lines. Task and info values
 * are kept in fields so OnUILoadFinish can repaint them once the prefab loads. A static save
 * record carries the task across scenes, and a static debug command writes that record to a text
 * file.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 勇者(血色城堡)任务面板
/// </summary>
public class YongZheTaskLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public YongZheTaskLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YongZheTask;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_YONGZHETASK_PATH);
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
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // Closes directly rather than through CloseByPublicUI.
        Close();
    }

    /// <summary>
    /// 血色城堡里跨场景保留的任务进度
    /// </summary>
    public static YongZheTaskSaveData saveData;

    /// <summary>
    /// 任务信息面板(任务框展开时藏起来)
    /// </summary>
    public GameObject m_InfoPanel;

    /// <summary>
    /// 排行
    /// </summary>
    public List<BloodRankData> RankList = new List<BloodRankData>();

    /// <summary>
    /// 场景任务：类型、状态、数值、附加文字
    /// </summary>
    public int TaskType;
    public int TaskState;
    public int TaskValue;
    public string TaskText = string.Empty;

    /// <summary>
    /// 各信息行的文字(行号 -> 文字)
    /// </summary>
    public Dictionary<int, string> InfoTexts = new Dictionary<int, string>();

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Falls back to the panel's own object when the prefab has no InfoPanel child.
        m_InfoPanel = GetGameObject("InfoPanel");
        if (m_InfoPanel == null && aTmUIPanel != null)
        {
            m_InfoPanel = aTmUIPanel.gameObject;
        }
        // A saved type above 0 replays the task. The saved value is passed as the state, and the
        // value argument is 0.
        if (saveData != null && saveData.type > 0)
        {
            HandleSceneTaskStatus(saveData.type, saveData.value, 0, string.Empty);
        }
        // Repaints every stored info line on the freshly loaded prefab.
        foreach (var kv in InfoTexts)
        {
            SetInfoLabel(kv.Key, kv.Value);
        }
    }

    /// <summary>
    /// 排行数据
    /// </summary>
    public void HandleRankData(List<BloodRankData> list)
    {
        // Clearing first means a null list leaves RankList empty.
        RankList.Clear();
        if (list != null)
        {
            RankList.AddRange(list);
        }
        // Rows are found by path, so entry 0 writes RankGrid/Rank0/Name and RankGrid/Rank0/Score.
        // Rows past the list's length keep their old text.
        for (int i = 0; i < RankList.Count; i++)
        {
            GetLabel("RankGrid/Rank" + i + "/Name").text = RankList[i].RoleName;
            GetLabel("RankGrid/Rank" + i + "/Score").text = RankList[i].Score.ToString();
        }
    }

    /// <summary>
    /// 场景任务的状态
    /// </summary>
    public void HandleSceneTaskStatus(int type, int state, int value, string text)
    {
        TaskType = type;
        TaskState = state;
        TaskValue = value;
        // Null text is stored as empty, so the label falls back to showing the state number.
        TaskText = text ?? string.Empty;
        UILabel lbl = GetLabel("TaskState_Lbl");
        if (lbl != null)
        {
            // For example, state 2 with no text shows "2".
            lbl.text = string.IsNullOrEmpty(TaskText) ? state.ToString() : TaskText;
        }
    }

    /// <summary>
    /// 第 line 行信息显示 text
    /// </summary>
    public void ShowBloodCastInfo(int line, string text)
    {
        // Stored so OnUILoadFinish can repaint it later. A second call for the same line replaces
        // the text.
        InfoTexts[line] = text ?? string.Empty;
        SetInfoLabel(line, InfoTexts[line]);
    }

    private void SetInfoLabel(int line, string text)
    {
        UILabel lbl = GetLabel("Info" + line + "_Lbl");
        if (lbl != null)
        {
            lbl.text = text;
        }
    }

    /// <summary>
    /// 调试命令：把保存的任务进度写到 persistentDataPath/YongZheTaskDebug.txt
    /// </summary>
    public static void OutDebugFileForChat()
    {
        StringBuilder sb = new StringBuilder();
        // The first line is the local time of the dump.
        sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        if (saveData == null)
        {
            sb.AppendLine("saveData: null");
        }
        else
        {
            sb.AppendFormat("state={0} mapCode={1} backtime={2} value={3} type={4} copyState={5}", saveData.state, saveData.mapCode, saveData.backtime, saveData.value, saveData.type, saveData.copyState);
            sb.AppendLine();
            if (saveData.ext != null)
            {
                // ext is written comma-separated, so an array of 1 and 2 gives "ext=1,2".
                sb.AppendLine("ext=" + string.Join(",", Array.ConvertAll(saveData.ext, x => x.ToString())));
            }
        }
        // A write failure is logged instead of thrown.
        try
        {
            // Each call overwrites the previous file.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "YongZheTaskDebug.txt"), sb.ToString());
        }
        catch (Exception ex)
        {
            MUDebug.LogError("YongZheTaskLogic.OutDebugFileForChat: " + ex.Message);
        }
    }
}
