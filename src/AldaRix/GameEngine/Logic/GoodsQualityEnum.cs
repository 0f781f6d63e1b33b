/*
 * Goods quality grades, implicitly numbered from WHITE (0) up to ORANGE (5).
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GoodsQualityEnum
    {
        WHITE,
        GREEN,
        BLUE,
        PURPLE,
        GOLD,
        ORANGE
    }
}
