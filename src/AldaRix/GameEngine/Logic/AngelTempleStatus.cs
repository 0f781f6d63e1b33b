/*
 * Fight phases numbered 0 to 3 in order, from FIGHT_STATUS_NULL through FIGHT_STATUS_END.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum AngelTempleStatus
    {
        FIGHT_STATUS_NULL,
        FIGHT_STATUS_PREPARE,
        FIGHT_STATUS_BEGIN,
        FIGHT_STATUS_END
    }
}
