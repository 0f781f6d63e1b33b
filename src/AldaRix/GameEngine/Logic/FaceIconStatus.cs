/*
 * Icon kinds numbered 0 to 7 by position, TreasureIcon at 0 through TableGameIcon at 7.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FaceIconStatus
    {
        TreasureIcon,
        ArenaIcon,
        EquipForgeIcon,
        WarpIcon,
        TreasureShopIcon,
        AddShopIcon,
        DarenAddShopIcon,
        TableGameIcon
    }
}
