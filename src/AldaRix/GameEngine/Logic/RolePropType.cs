using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RolePropType
    {
        // Global.GetCurrentRoleProp 第 0 级的下标 1：未分配的属性点
        IntPropType_FreePoint = 1
    }
}
