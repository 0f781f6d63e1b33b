using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class GPKModes
    {
        public const int Team = 0;
        public const int Faction = 1;
        public const int Enemy = 2;
    }
}
