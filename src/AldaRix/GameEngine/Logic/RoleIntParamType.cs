using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleIntParamType
    {
        DailyTaskExperience,
        RoleVipLevel
    }
}
