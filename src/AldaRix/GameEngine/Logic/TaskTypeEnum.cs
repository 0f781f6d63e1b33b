/*
 * A single named task class whose value 7 is the TaskClass compared by
 * TaskManager.GetTaskDataByTaskType.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TaskTypeEnum
    {
        // 战盟日常任务的任务类 (TaskBoxMiniUILogic: GetTaskDataByTaskType(7))
        ZhanMengRiChang = 7
    }
}
