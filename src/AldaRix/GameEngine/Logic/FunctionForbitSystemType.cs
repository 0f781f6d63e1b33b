/*
 * System kinds numbered 0 to 4, with AllTeamRank first and WorldBoss last.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FunctionForbitSystemType
    {
        AllTeamRank,
        SYSD,
        HunDunMoWang,
        CityWarActivity,
        WorldBoss
    }
}
