/*
 * By position, EDIFFICULTY_NORMAL is 0 and EDIFFICULTY_TEAM is 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EDifficultyType
    {
        EDIFFICULTY_NORMAL,
        EDIFFICULTY_TEAM
    }
}
