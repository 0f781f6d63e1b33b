using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MoneyTypes
    {
        YuanBao,
        JuLongYB,
        GlobCoin,
        ChengJiu,
        ShengWang,
        ZhanHunMoney,
        SpriteMoney,
        BaraveMoney,
        HunJing,
        BindYuanBao,
        TongQian,
        JunGongZhi,
        ZhanGong,
        EquipPower,
        ZhanChangMoney,
        LuckMoney,
        DigMoney,
        GodTreasureKey,
        GodTreasureElite,
        YinLiang,
        LieShaZhi,
        JiFenZhi,
        JingYuanZhi,
        ZhanHun,
        PowderOfOrnament,
        GodHeadLingLi,
        Exp,
        None,
        JinBi
    }
}
