/// <summary>
/// 按任务 ID 查任务表
/// </summary>
public static class TaskVOLogic
{
    /// <summary>
    /// 任务类型，没有这个任务时为 -1
    /// </summary>
    public static int GetTaskClassByID(int taskID)
    {
        TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(taskID);
        return vo != null ? vo.TaskClass : -1;
    }

    /// <summary>
    /// 任务名，没有这个任务时为 null
    /// </summary>
    public static string GetTaskTitleByID(int taskID)
    {
        TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(taskID);
        return vo != null ? vo.Title : null;
    }
}
