using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    public enum CostType
    {
        None,
        JinBi,
        BJinBi,
        RongLianZhi,
        ZhanHun,
        GodTreasureKey,
        GodTreasureElite,
        GodHeadLingLi,
        YuanBao,
        BYuanBao,
        PowderOfOrnament,
        EquipPower,
        ShengWang,
        JingLing,
        ShiLian,
        ZhanGong,
        LingJing,
        PetFenMo,
        ChengJiu,
        XunBaoJiFen,
        ZhanChangBi,
        DragonMoney
    }
}
