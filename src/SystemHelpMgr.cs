using AldaRix.Common;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 系统帮助 (引导): 进出地图、接任务、完成任务时按 NewerGuideVO (TriggerCondition 为 SystemHelpModes,
/// TimeParameters 为地图或任务) 找出帮助, 交给主界面 (RegisterPart) 显示; 玩家按提示操作 (OnAction) 后进到下一步
/// </summary>
public class SystemHelpMgr
{
    /// <summary>
    /// 当前的帮助 (NewerGuideVO 的 ID), 没有时为 0
    /// </summary>
    public static int ActiveHelpID = 0;

    /// <summary>
    /// 帮助超过这么多毫秒没有操作就结束
    /// </summary>
    private const long HELP_TIMEOUT_TICKS = 60 * 1000;

    private static PlayZone m_Part;
    private static long m_ActiveTicks = 0;

    /// <summary>
    /// 显示帮助的主界面
    /// </summary>
    public static void RegisterPart(PlayZone part)
    {
        m_Part = part;
    }

    /// <summary>
    /// 事件 mode (值为 param) 发生: 显示对应的帮助; 显示了时返回 true
    /// </summary>
    public static bool ShowSystemHelp(SystemHelpModes mode, int param)
    {
        ListView<NewerGuideVO> list = ConfigVO<NewerGuideVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            NewerGuideVO vo = list[i];
            if (vo.TriggerCondition == (int)mode && vo.PrevID <= 0 && Global.SafeConvertToInt32(vo.TimeParameters) == param)
            {
                ShowHint(vo.ID, 0);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示帮助 helpID (mode 为显示的方式)
    /// </summary>
    public static void ShowHint(int helpID, int mode)
    {
        NewerGuideVO vo = ConfigVO<NewerGuideVO>.Instance.GetData(helpID);
        if (vo == null)
        {
            Reset();
            return;
        }
        ActiveHelpID = helpID;
        m_ActiveTicks = Global.GetCorrectLocalTime();
        if (m_Part != null)
        {
            m_Part.ShowSystemHelpWindowWindow(helpID, vo.GuideText);
        }
    }

    /// <summary>
    /// 玩家对界面物体 obj 做了 evt: 当前帮助指的是这个物体 (ButtonName) 时进到下一步
    /// </summary>
    public static void OnAction(UIObjIDs obj, HelpStateEvents evt, int param = -1)
    {
        if (ActiveHelpID <= 0 || evt != HelpStateEvents.Clicked)
        {
            return;
        }
        NewerGuideVO vo = ConfigVO<NewerGuideVO>.Instance.GetData(ActiveHelpID);
        if (vo == null || vo.ButtonName != obj.ToString())
        {
            return;
        }
        if (vo.NextID > 0)
        {
            ShowHint(vo.NextID, 0);
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// 帮助长时间没有操作时结束
    /// </summary>
    public static void TimerTick(long nowTicks)
    {
        if (ActiveHelpID > 0 && nowTicks - m_ActiveTicks > HELP_TIMEOUT_TICKS)
        {
            Reset();
        }
    }

    /// <summary>
    /// 结束当前的帮助
    /// </summary>
    public static void Reset()
    {
        ActiveHelpID = 0;
        SystemHelpPart.Reset();
    }
}
