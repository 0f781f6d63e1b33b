/*
 * Map point kinds as int constants 0 to 7; None is the highest value, 7, not 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class MapPointType
    {
        public const int QiZhiGreen = 0;
        public const int TeamRole = 1;
        public const int NPC = 2;
        public const int Boss = 3;
        public const int Rarity = 4;
        public const int Monster = 5;
        public const int OtherRole = 6;
        public const int None = 7;
    }
}
