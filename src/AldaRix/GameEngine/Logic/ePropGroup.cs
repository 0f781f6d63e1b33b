/*
 * Values are set explicitly and run opposite to declared order: AttribPoint is 0 and
 * AttribAddPoint is 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ePropGroup
    {
        // Global.GetCurrentRolePropOutGuoShi 的级别：0 升级所得点数，1 各属性的点数
        AttribAddPoint = 1,
        AttribPoint = 0
    }
}
