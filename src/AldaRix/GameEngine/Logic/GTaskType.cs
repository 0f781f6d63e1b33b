/*
 * Task type codes, each given an explicit value instead of declaration order.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GTaskType
    {
        // 领取深渊赏金任务后寻路的任务：TaskBoxMiniUILogic 按任务类 13 取它
        TASK_TYPE_KFHUODONG = 13
    }
}
