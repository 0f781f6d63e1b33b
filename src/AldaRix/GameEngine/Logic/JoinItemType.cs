/*
 * Join item kinds numbered by position; DuoRenFuBen is 0, and None is 1, not 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum JoinItemType
    {
        DuoRenFuBen,
        None,
        RewardTask,
        BingHuo,
        TieXueLuJing,
        DragonBattle,
        FightTeamArena,
        HuanYingSiYuan
    }
}
