/*
 * Holds one integer constant, None, equal to zero.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class BaoShiEquipType
    {
        public const int None = 0;
    }
}
