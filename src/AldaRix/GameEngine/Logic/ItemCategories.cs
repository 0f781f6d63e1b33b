using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品表的 Categoriy 列
    /// </summary>
    public enum ItemCategories
    {
        // 装备为 0..32 (GEquipTips.Menus: Categoriy >= 0 && <= 32)，其中 7..10 不是穿在身上的装备：
        // GoodsIcon 的 "< Pet && != AskEquip && != EquipGem && != Decorations && != pingkunzhihuan"
        // 与 GoodIconTip 的 "< 33 && != 9 && != 10 && != 7 && != 8" 是同一个判断
        Weapon = 0,
        TouKui = 0,
        KaiJia = 1,
        HuShou = 2,
        HuTui = 3,
        XueZi = 4,
        XiangLian = 5,
        // 戒指分左右手 (GoodIconTip: Categoriy == 6 时取左右手各一件)
        JieZhi = 6,
        Decorations = 7,
        pingkunzhihuan = 8,
        // 9 有宠物资质条 (GEquipTips.SetText)，GoodsIcon 只给 AskEquip 显示宠物
        AskEquip = 9,
        EquipGem = 10,
        // 武器 11..24 (RoleDataHelper, GoodIconTip: "GoodsCategoriy >= 11 && GoodsCategoriy <= 24 //武器")
        BingQi = 11,
        TaoTuoZhang = 24,
        Boots = 32,
        // 精灵 (KuaFuStoreUILogic: Categoriy == 33 的物品换成宠物 ID)
        Pet = 33,
        // GoodsManager.PetsGemsAndFashion 的 "categoriyG >= 0 && categoriyG < STONE" 即装备 (同 GEquipTips.SetText 的 < 33)
        STONE = 33,
        // 宝石: GGoodTips.Menus 给 90 类物品显示镶嵌按钮 (BaoShiEquip)
        Gem = 90,
        // 时装武器 263..271、275..280，每个职业三种 (GoodsManager.PetsGemsAndFashion.IsFashionWeapon*)；GoodsManager.FashionAndGems 按
        // Warrior..Magician-1、Magician..Archer-1、Archer..Archer+2、Wizzard..Wizzard+2、Warrior..Wizzard+5 取
        Fashion_Weapon_Warrior = 263,
        Fashion_Weapon_Magician = 266,
        Fashion_Weapon_Archer = 269,
        // 时装衣服 Fashion_Head..Fashion_Head+2 = 272..274 (IsFashionWeapon 不含 272..274)
        Fashion_Head = 272,
        Fashion_Weapon_Wizzard = 275,
        // 以下三种没有行给出数值，接在时装武器之后 (IsFashion: Fashion_Head..Fashion_ZuoQi)
        Fashion_HunQi = 281,
        Fashion_Wing = 282,
        Fashion_ZuoQi = 283,
        // 铭文 (GEquipTips.Menus: Categoriy == 500 且铭文功能开启)
        MingWen = 500,
        // 以下没有行给出数值，接在行里用到的类型之后
        ItemCangBaoTu = 501,
        ShiShi,
        LingShiStar_Yellow,
        LingShiStar_Prismatic,
        Surface,
        DunJiaMingWenShi,
        xingzuophi_Pass,
        baojizhongzi_Pass,
        HuFu,
        // 一键出售的类型 (SpriteOneKeyQuickSaleOut 的第一个参数)：2 装备，3 宠物、坐骑 (GEquipTips.Awake 按 9、10 类选 3)，
        // 1 其余物品 (TestCodeUILogic 把背包先按 2 再按 1 卖)
        CONSUME = 1,
        YUSHENGDAN = 511,
        TimeLimitGiftPackage,
        Ornament,
        ChongWu,
        ShouHuChong
    }
}
