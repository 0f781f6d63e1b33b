/*
 * Tower result codes kept as int constants so they compare directly with plain ints; 0 is Success.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class TowerErrorCodes
    {
        public const int Success = 0;
        public const int GoldNotEnough = 1;
        public const int SweepTimes = 2;
        public const int FunctionNotOpen = 3;
        public const int GoodsNotEnough = 4;
    }
}
