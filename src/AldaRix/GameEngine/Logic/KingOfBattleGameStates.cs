/*
 * State values 0 to 9 by position, from STATE_ERROR through Started; the members use two naming
 * styles but share one numbering.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum KingOfBattleGameStates
    {
        STATE_ERROR,
        STAT_NOT_ENTER_START,
        STAT_WATING_START,
        STATE_START,
        STATE_FINISH,
        UnOpen,
        SignUpEnd,
        Matching,
        MatchEnd,
        Started
    }
}
