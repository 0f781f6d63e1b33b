/*
 * Equipment slots numbered by position. NotEquipGridIndex takes 0, so real slots run from TouKui
 * at 1 to WuQi at 10.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EquipGridIndex
    {
        NotEquipGridIndex,
        TouKui,
        ShangYi,
        HuShou,
        HuTui,
        XieZi,
        XiangLian,
        JieZhi_ZuoShou,
        JieZhi_YouShou,
        FuWuQi,
        WuQi
    }
}
