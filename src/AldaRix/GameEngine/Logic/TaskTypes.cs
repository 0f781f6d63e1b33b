using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TaskTypes
    {
        TASK_MainLine = 0,

        /// <summary>
        /// 赏金任务交给 ShowTaskPart 的类型: 打开悬赏任务面板
        /// </summary>
        lasttime = TaskClasses.PanelComplete,
    }
}
