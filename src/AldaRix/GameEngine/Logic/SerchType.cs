/*
 * Integer search kinds: none is 0, flower is 1 and team invite is 2.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class SerchType
    {
        public const int Serch_NULL = 0;
        public const int Flower = 1;
        public const int TeamInvite = 2;
    }
}
