/*
 * Integer constants TimingPreWaveStart 0 and Fighting 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class FightingStatus
    {
        public const int TimingPreWaveStart = 0;
        public const int Fighting = 1;
    }
}
