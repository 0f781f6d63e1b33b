/*
 * Starts one-time guide sequences when game events fire. Each event calls TriggerGuide with a type
 * and a parameter. TriggerGuide scans the NewerGuideVO table in order and starts the first entry
 * that matches and is not finished. It marks that entry's FunctionID finished at once and saves
 * the set to PlayerPrefs under a per-role key. A new guide is refused while SystemHelpMgr reports
 * an active help, and StopGuide resets that state.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 新手指引：游戏里的事件(接任务、打开界面、进副本…)按 NewerGuideVO 找出要开始的指引，
/// 交给 SystemHelpMgr 一步步显示。指引表里 TriggerCondition 为 TriggleTypes 的值，
/// TimeParameters 为事件的参数(任务ID、界面类型、地图…；空或 -1 为不限)。
/// 每种指引(FunctionID)每个角色只做一次，做过的记在 PlayerPrefs。
/// </summary>
public class UserHelpManager
{
    /// <summary>
    /// 触发指引的事件
    /// </summary>
    public enum TriggleTypes
    {
        NewTask = 10,
        CompleteTask = 11,
        OpenUI = 12,
        ClickChildTask = 13,
        EnterFuBen = 14,
        EnterBloodCastle = 15,
        BagFull = 16,
        GoldNotEnough = 17,
        ZhanMengChange = 18,
        FirstTask = 19,
        HelpEvent = 20,
        LeaveMap = 21,
    }

    private static UserHelpManager m_Instance;

    public static UserHelpManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UserHelpManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 已为当前角色读过做过的指引
    /// </summary>
    public bool IsInit = false;

    /// <summary>
    /// 当前角色做过的指引(FunctionID)
    /// </summary>
    private HashSet<int> m_Finished = new HashSet<int>();

    /// <summary>
    /// 正在做的指引(FunctionID)，没有时为 -1
    /// </summary>
    public int CurFunctionID = -1;

    private string FinishedKey
    {
        // The key includes the role ID, so each role on the device keeps its own list. With no
        // global data it falls back to role 0.
        get { return string.Format("{0}:UserHelpFinished", Global.Data != null ? Global.Data.RoleID : 0); }
    }

    /// <summary>
    /// 进游戏(选好角色)时读当前角色做过的指引
    /// </summary>
    public void InitData()
    {
        m_Finished.Clear();
        CurFunctionID = -1;
        // Saved as comma-separated FunctionIDs, for example "3,7,12".
        string saved = PlayerPrefs.GetString(FinishedKey, string.Empty);
        if (!string.IsNullOrEmpty(saved))
        {
            string[] ids = saved.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                int id = Global.SafeConvertToInt32(ids[i]);
                // Entries that do not give a positive number are dropped.
                if (id > 0)
                {
                    m_Finished.Add(id);
                }
            }
        }
        IsInit = true;
    }

    /// <summary>
    /// 正在显示指引
    /// </summary>
    public bool IsInGuideHelp()
    {
        // Also clears CurFunctionID when the help has ended on its own, keeping it in step with
        // SystemHelpMgr.
        if (SystemHelpMgr.ActiveHelpID <= 0)
        {
            CurFunctionID = -1;
            return false;
        }
        return true;
    }

    /// <summary>
    /// 开始第一个满足 type/param 的、没做过的指引；开始了返回 true
    /// </summary>
    public bool TriggerGuide(TriggleTypes type, int param)
    {
        // Nothing in this class sets IsInit back to false, so a role switch needs an explicit
        // InitData call to load that role's list.
        if (!IsInit)
        {
            InitData();
        }
        if (IsInGuideHelp())
        {
            return false;
        }
        // -1 when role data is missing, which matches no entry that names an occupation.
        int occupation = (Global.Data != null && Global.Data.roleData != null) ? (int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) : -1;
        ListView<NewerGuideVO> list = ConfigVO<NewerGuideVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            NewerGuideVO vo = list[i];
            // Only entries for this event, without a positive PrevID and not yet finished, can
            // start here.
            if (vo.TriggerCondition != (int)type || vo.PrevID > 0 || m_Finished.Contains(vo.FunctionID))
            {
                continue;
            }
            // A negative Occupation on an entry means any occupation.
            if (vo.Occupation >= 0 && vo.Occupation != occupation)
            {
                continue;
            }
            // For example, TimeParameters "1050" starts only for param 1050, while an empty value
            // or "-1" matches any param.
            if (!string.IsNullOrEmpty(vo.TimeParameters) && vo.TimeParameters != "-1" && Global.SafeConvertToInt32(vo.TimeParameters) != param)
            {
                continue;
            }
            StartGuide(vo);
            return true;
        }
        return false;
    }

    private void StartGuide(NewerGuideVO vo)
    {
        CurFunctionID = vo.FunctionID;
        // 开始就算做过：中途离开不再重复
        MarkFinished(vo.FunctionID);
        SystemHelpMgr.ShowHint(vo.ID, 0);
    }

    private void MarkFinished(int functionID)
    {
        // Zero, negative or already recorded IDs cause no write.
        if (functionID <= 0 || m_Finished.Contains(functionID))
        {
            return;
        }
        m_Finished.Add(functionID);
        List<string> ids = new List<string>();
        foreach (int id in m_Finished)
        {
            ids.Add(id.ToString());
        }
        // The whole set is rewritten each time, in the set's own order.
        PlayerPrefs.SetString(FinishedKey, string.Join(",", ids.ToArray()));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 结束当前指引
    /// </summary>
    public void StopGuide()
    {
        if (SystemHelpMgr.ActiveHelpID > 0)
        {
            SystemHelpMgr.Reset();
        }
        CurFunctionID = -1;
    }

    /// <summary>
    /// 任务变化(接到、完成)
    /// </summary>
    public void OnTaskChange(int taskID, TriggleTypes type)
    {
        TriggerGuide(type, taskID);
    }

    /// <summary>
    /// 进游戏后的第一个任务
    /// </summary>
    public void OnFirstTask()
    {
        TriggerGuide(TriggleTypes.FirstTask, -1);
    }

    /// <summary>
    /// 打开了界面 uiType
    /// </summary>
    public void OnOpenUI(int uiType)
    {
        TriggerGuide(TriggleTypes.OpenUI, uiType);
    }

    /// <summary>
    /// 点了支线任务 zhiXianID；有指引开始时返回 true
    /// </summary>
    public bool OnClickChildTask(int zhiXianID)
    {
        return TriggerGuide(TriggleTypes.ClickChildTask, zhiXianID);
    }

    /// <summary>
    /// 加入或离开了战盟
    /// </summary>
    public void OnZhanMengChange()
    {
        TriggerGuide(TriggleTypes.ZhanMengChange, -1);
    }

    public void OnEnterFuBen(int mapCode)
    {
        TriggerGuide(TriggleTypes.EnterFuBen, mapCode);
    }

    public void OnEnterBloodCastle()
    {
        TriggerGuide(TriggleTypes.EnterBloodCastle, -1);
    }

    /// <summary>
    /// 背包第一次满了
    /// </summary>
    public void OnBagFullGuide()
    {
        TriggerGuide(TriggleTypes.BagFull, -1);
    }

    /// <summary>
    /// 缺钱时先看有没有对应的指引(如首充)；有指引开始时返回 true，调用者就不再打开缺钱窗口
    /// </summary>
    public bool OnFirstGoldNotEnough(BaodianUILogic.GuideType winType)
    {
        return TriggerGuide(TriggleTypes.GoldNotEnough, (int)winType);
    }

    /// <summary>
    /// 服务器要求开始指引 index(NewerGuideVO 的 ID)
    /// </summary>
    public void TriggleHelpEvent(int index)
    {
        // Unlike TriggerGuide, this ignores finished state, occupation and PrevID, and replaces
        // any running guide.
        NewerGuideVO vo = ConfigVO<NewerGuideVO>.Instance.GetData(index);
        if (vo == null)
        {
            return;
        }
        StopGuide();
        StartGuide(vo);
    }

    /// <summary>
    /// 指引中离开了地图
    /// </summary>
    public void OnGuideLeaveMap()
    {
        StopGuide();
    }

    /// <summary>
    /// 跳过(或断线时结束)指引
    /// </summary>
    public void OnSkipGuide()
    {
        StopGuide();
    }
}
