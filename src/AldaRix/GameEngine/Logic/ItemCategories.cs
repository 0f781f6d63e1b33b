using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ItemCategories
    {
        ItemCangBaoTu,
        MingWen,
        Pet,
        Weapon,
        Boots,
        AskEquip,
        EquipGem,
        Decorations,
        ShiShi,
        LingShiStar_Yellow,
        LingShiStar_Prismatic,
        Surface,
        DunJiaMingWenShi,
        xingzuophi_Pass,
        baojizhongzi_Pass,
        pingkunzhihuan,
        TouKui,
        KaiJia,
        HuShou,
        HuTui,
        XueZi,
        XiangLian,
        JieZhi,
        BingQi,
        TaoTuoZhang,
        HuFu,
        CONSUME,
        STONE,
        YUSHENGDAN,
        Fashion_Weapon_Warrior,
        Fashion_Weapon_Magician,
        Fashion_Weapon_Archer,
        Fashion_Weapon_Wizzard,
        Fashion_Head,
        Fashion_HunQi,
        Fashion_Wing,
        Fashion_ZuoQi,
        TimeLimitGiftPackage,
        Gem,
        Ornament,
        ChongWu,
        ShouHuChong
    }
}
