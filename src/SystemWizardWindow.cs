/// <summary>
/// 系统向导窗口的编号 (PlayZone.RemoveSystemWizardWindow)
/// </summary>
public static class SystemWizardWindow
{
    /// <summary>
    /// 任务完成的向导图标
    /// </summary>
    public const int CompleteTaskID = (int)SystemHintWindow.WizardTypes.TaskOk;
}
