/*
 * Parameter indexes with explicit values: JingMaiLv 7 and WushuLv 8, then ChengjiuLv, ZhanHunLv
 * and GlobalGrade at 20, 21 and 22.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum CommonUseParam
    {
        // Global.CanActiveNextJingMaiLevel / CanActiveNextWuXueLevel: 下一级 = 1 + 参数 7 / 8
        JingMaiLv = 7,
        WushuLv = 8,
        // 以下没有行给出数值，取不与行里下标重叠的值 (见 RoleCommonUseIntParamsIndexs)
        ChengjiuLv = 20,
        ZhanHunLv = 21,
        GlobalGrade = 22
    }
}
