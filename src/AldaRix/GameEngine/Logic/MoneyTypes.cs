using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 货币类型 (表里的 Cost/CostType 列)。行里给出的数值：1、8 金币 (WeddingPartyUILogic 与
    /// Global.GetRoleOwnNumByMoneyType)，40 元宝，50 绑定元宝，KuaFuStoreUILogic 的 "Cost == 1 || 40 || 50"
    /// 与 GameStoreBaseUILogic 的 "YuanBao || JuLongYB || GlobCoin" 是同一个判断；13 熔炼值 (HuoBiTongYong)；
    /// 19 巨龙币 (DigMoney, PlayZone.Responds.DigAndOrnament)；333、334 神器精华、钥匙 (PlayZone.Responds.HunQiAndFlowers)。其余没有行给出数值，
    /// 保持声明顺序的值，与上面重叠的移到末尾之后
    /// </summary>
    public enum MoneyTypes
    {
        YuanBao = 40,
        JuLongYB = 50,
        GlobCoin = 1,
        ChengJiu = 3,
        ShengWang = 4,
        ZhanHunMoney = 5,
        SpriteMoney = 6,
        BaraveMoney = 7,
        HunJing = 29,
        BindYuanBao = 50,
        TongQian = 1,
        JunGongZhi = 11,
        ZhanGong = 12,
        EquipPower = 30,
        ZhanChangMoney = 14,
        LuckMoney = 15,
        DigMoney = 19,
        GodTreasureKey = 334,
        GodTreasureElite = 333,
        YinLiang = 8,
        LieShaZhi = 20,
        JiFenZhi = 21,
        JingYuanZhi = 13,
        ZhanHun = 23,
        PowderOfOrnament = 24,
        GodHeadLingLi = 25,
        Exp = 26,
        None = 27,
        JinBi = 1
    }
}
