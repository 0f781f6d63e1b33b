using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 消费/货币类型，与 MoneyTypes 同一套数值 (KuaFuStoreUILogic 把 Cost 直接转成 CostType)：
    /// 1、8 金币，40 元宝，50 绑定元宝 (WeddingPartyUILogic)，13 熔炼值 (HuoBiTongYong 按 13 读 RongLianZhi)，
    /// 333、334 神器精华、钥匙 (PlayZone.Responds.HunQiAndFlowers 的 RefreshHuoBi)；同名的货币取 MoneyTypes 的值，其余接在其后
    /// </summary>
    public enum CostType
    {
        None = 0,
        JinBi = 1,
        BJinBi = 8,
        RongLianZhi = 13,
        ZhanHun = 23,
        GodTreasureKey = 334,
        GodTreasureElite = 333,
        GodHeadLingLi = 25,
        YuanBao = 40,
        BYuanBao = 50,
        PowderOfOrnament = 24,
        EquipPower = 30,
        ShengWang = 4,
        JingLing = 31,
        ShiLian = 32,
        ZhanGong = 12,
        LingJing = 33,
        PetFenMo = 34,
        ChengJiu = 3,
        XunBaoJiFen = 35,
        ZhanChangBi = 14,
        DragonMoney = 36
    }
}
