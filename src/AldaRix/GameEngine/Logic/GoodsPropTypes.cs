using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GoodsPropTypes
    {
        // Global.GetCurrentRoleProp 第 2 级的下标：8 最大攻击，10 最大魔攻 (DataStatistics.ReportData_1)
        MaxAttackV = 8,
        MaxMAttackV = 10,
        // 第三种攻击的最大值：GoodsManager.Attributes 的 SaGodAttack [47]/[48]
        MaxDSAttackV = 48
    }
}
