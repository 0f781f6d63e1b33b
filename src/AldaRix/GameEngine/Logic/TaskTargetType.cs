/*
 * Kinds of task objectives, valued implicitly from TT_KILL_NPC = 0 up to TT_LEVEL_INCREASE = 9.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TaskTargetType
    {
        TT_KILL_NPC,
        TT_KILL_MONSTER,
        TT_KILL_ITEM,
        TT_COLLECT_GOODS,
        TT_USE_GOODS,
        TT_TALK,
        TT_ENTER_MAP,
        TT_KUAFU_BATTLE,
        TT_GUILD_BATTLE,
        TT_LEVEL_INCREASE
    }
}
