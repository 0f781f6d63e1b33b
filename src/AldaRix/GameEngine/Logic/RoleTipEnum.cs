using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleTipEnum
    {
        ROLETIP_VALUE_TYPE_NUM
    }
}
