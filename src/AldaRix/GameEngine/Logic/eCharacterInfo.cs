/*
 * Four character stats numbered 0 to 3 in declared order, from ProductionMuscle to
 * ProductionZhiLi.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum eCharacterInfo
    {
        ProductionMuscle,
        ProductionMinJie,
        ProductionShengMing,
        ProductionZhiLi
    }
}
