/*
 * Numbers the currencies a price can be given in; no member has the value 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 价格的货币, 以"单位,价格"交给物品提示, 与提示的价格类型(PriceTypeIndex)同值: GoodIconTip.PriceIconUnits的图标,
    /// GEquipTips/GGoodTips按它算买得起的数量和缺钱时的指引(2钻石, 4金币, 8声望, 11勇者币, 13魂晶; 333, 334天威)
    /// </summary>
    public enum GoodsPriceUnitTypes
    {
        Zhuanshi = 2,
        BindZhuanshi = 3,
        BindJinBi = 4,
        /// <summary>
        /// JunGong takes the implicit value 5, and below it EquipPower is 15 and None is 16.
        /// </summary>
        JunGong,
        ZhanGong = 6,
        ChengJiuZhi = 7,
        ShengWang = 8,
        ZhanHunBi = 9,
        JingLingBi = 10,
        YongZheJiFen = 11,
        ZhanChangBi = 12,
        HunJing = 13,
        LuckMoney = 14,
        EquipPower,
        None,
        GodTreasureElite = 333,
        GodTreasureKey = 334
    }
}
