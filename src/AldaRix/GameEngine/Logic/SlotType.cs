/*
 * Goods slot kinds; only SlotType_Use, pinned to 1, is declared.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum SlotType
    {
        // GoodsData.Using 为 1 是穿在身上
        SlotType_Use = 1
    }
}
