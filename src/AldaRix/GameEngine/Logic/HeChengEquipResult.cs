/*
 * Result codes for equipment synthesis, numbered 0 (AddWrongNum) through 12 (LowZuanShi);
 * inserting a member shifts every later value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum HeChengEquipResult
    {
        AddWrongNum,
        NotEquip,
        NotFoundItem,
        NotHaveEnoughItem,
        QualityNotEqual,
        LackCailiao,
        LackZuanshi,
        NotHaveGold,
        LackConfig,
        FuncNoOpen,
        LackGoods,
        EquipAwaken_UpgradeNofu,
        LowZuanShi
    }
}
