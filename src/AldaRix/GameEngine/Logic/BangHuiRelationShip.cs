/*
 * Relations numbered 0 to 7 in order. NormalBangHui, value 0, is also what GData returns when no
 * entry matches.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum BangHuiRelationShip
    {
        NormalBangHui,
        BangHuiHostile,
        BangHui_Enemy,
        BangHuiAllied,
        BangHuiWarApply,
        FightTeamLeague,
        BangHui_Dissolve,
        BangHui_Leagure
    }
}
