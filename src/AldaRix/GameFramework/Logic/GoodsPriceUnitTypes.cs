using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    public enum GoodsPriceUnitTypes
    {
        ChengJiuZhi,
        ShengWang,
        ZhanHunBi,
        JingLingBi,
        YongZheJiFen,
        ZhanChangBi,
        HunJing,
        LuckMoney,
        GodTreasureKey,
        GodTreasureElite,
        BindZhuanshi,
        Zhuanshi,
        BindJinBi,
        JunGong,
        ZhanGong,
        EquipPower,
        None
    }
}
