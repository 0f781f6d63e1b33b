/*
 * Values start at 1, so no member equals 0, the value default(ePropType) takes.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ePropType
    {
        // Global.GetCurrentRoleProp 的级别：2 数值类（二次属性），1 四大属性
        EErCiPro = 2,
        ChrAttrib = 1
    }
}
