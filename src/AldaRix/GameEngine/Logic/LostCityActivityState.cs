/*
 * Two int constants: FightEnter is 0 and FightOver is 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class LostCityActivityState
    {
        public const int FightEnter = 0;
        public const int FightOver = 1;
    }
}
