/*
 * Damage display kinds numbered 0 to 11 by position, from Normal at 0 to JianSu at 11.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum DmgInfoType
    {
        Normal,
        XiShou,
        HuiFu,
        LeaderNormal,
        HolyShield,
        FanTan,
        Miss,
        ZhuoYueAttack,
        JiFen,
        Vertigo,
        DingShen,
        JianSu
    }
}
