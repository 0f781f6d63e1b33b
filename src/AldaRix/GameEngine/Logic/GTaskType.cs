using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GTaskType
    {
        TASK_TYPE_KFHUODONG
    }
}
