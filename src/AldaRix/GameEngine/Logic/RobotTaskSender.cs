/*
 * Keeps one shared record of an idle task, made up of a serial type, a task ID and a completion
 * time. getInstance creates the record on first use, and Initialize overwrites all three values.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 挂机任务的信息 (服务器 TASKLIST_KEY): 序列类型, 任务ID, 完成时间
    /// </summary>
    public class RobotTaskSender
    {
        private static RobotTaskSender s_Instance;

        public int SerialType;
        public int TaskID;
        public string CompleteTime = string.Empty;

        public static RobotTaskSender getInstance()
        {
            if (null == s_Instance)
            {
                s_Instance = new RobotTaskSender();
            }
            return s_Instance;
        }

        public void Initialize(int serialType, int taskID, string completeTime)
        {
            SerialType = serialType;
            TaskID = taskID;
            // A null time is stored as empty, so this call never leaves CompleteTime null.
            CompleteTime = completeTime ?? string.Empty;
        }
    }
}
