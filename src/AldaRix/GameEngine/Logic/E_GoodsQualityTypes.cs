/*
 * Six quality levels starting at Quality1 = 0, so each value is its number minus one.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum E_GoodsQualityTypes
    {
        Quality1,
        Quality2,
        Quality3,
        Quality4,
        Quality5,
        Quality6
    }
}
