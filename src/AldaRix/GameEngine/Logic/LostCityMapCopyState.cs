/*
 * Map copy states as int constants, rising from None at 0 to ReachOut at 5.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class LostCityMapCopyState
    {
        public const int None = 0;
        public const int Opening = 1;
        public const int Opened = 2;
        public const int Preparing = 3;
        public const int Ready = 4;
        public const int ReachOut = 5;
    }
}
