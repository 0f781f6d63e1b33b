/*
 * Numbers every map scene type with an explicit value, so the stored and compared values do not
 * depend on member order. World and CommonMap are aliases of Normal (0), which leaves 34 and 48
 * without a name; a map typed World, CommonMap or Normal compares equal to all three.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 地图的场景类型 (SettingMap 的 MapType 列；没有配置时用 ConfigMap 的 MapTypes，Normal 同为 0)
    /// </summary>
    public enum SceneUIClasses
    {
        // 普通地图为 0：FuBenBaseUILogic / DragonBattleUILogic 的 normalmapteamlimit 判断、
        // MainUILogic.MiniMapAndTopBtns 与 PlayZone.Responds.MountsV2 的神秘商店、PlayZone_CMDFunction 的城战提示都这样比
        Normal = 0,
        KaLiMaTemple = 1,
        NoView = 2,
        PKKing = 3,
        Battle = 4,
        Demon = 5,
        MainCity = 6,
        // Global.NoTeamList 只列出数值 (1, 9, 12..14, 16..18, 20, 43, 47, 49..53, 60, 65)，没有名字；
        // 城市、普通地图和非地图的类型不放在这些数值上
        Default = 7,
        MapScene = 8,
        ShuiJingHuanJing = 9,
        HuanYingSiYuan = 10,
        BaBieTa = 11,
        ZhanMengShenYuanA = 12,
        ZhanMengShenYuanB = 13,
        ZhanMengShenYuanC = 14,
        /// <summary>
        /// None (15), Invalid (37) and Unknown (45) are separate values, so a check against one of
        /// them does not match the others.
        /// </summary>
        None = 15,
        BloodCastle = 16,
        AngelTemple = 17,
        Challenge = 18,
        Other = 19,
        YongZheShiLian = 20,
        JingJiChang = 21,
        DragonBattle = 22,
        TieXueLuJing = 23,
        WangZheXiaGu = 24,
        VIPFuBen = 25,
        NormalCopy = 26,
        TaskCopy = 27,
        ZuDuiBoss = 28,
        ZuDuiFuBenBoss = 29,
        PaTa = 30,
        ShengTianTaTower = 31,
        ZhanMengZhanChang = 32,
        CityMain = 33,
        // OtherRoleInfoUILogic 的切磋、送花、求婚按 World 查的地图, 求婚接着由 MarrySystemUIManager 按 Normal 查: 同一类
        World = Normal,
        LostTower = 35,
        LuoLanChengZhan = 36,
        Invalid = 37,
        ZhanMengLingDi = 38,
        ZhuShenShengLian = 39,
        GuZhanChang = 40,
        JinBiFuBen = 41,
        JingYanFuBen = 42,
        LostCity5 = 43,
        AllCity = 44,
        Unknown = 45,
        All = 46,
        CangBaoTuCopy = 47,
        CommonMap = Normal,
        ZhanMengJingjiChang = 49,
        /// <summary>
        /// LostCity to LostCity4 are 50 to 54, but LostCity5 is 43, so the lost city types do not
        /// form one contiguous range.
        /// </summary>
        LostCity = 50,
        LostCity1 = 51,
        LostCity2 = 52,
        LostCity3 = 53,
        LostCity4 = 54,
        TeamAltar = 55,
        Fighting = 56,
        BossFamily = 57,
        // Global.isKuaFuMap: KingOfBattle 到 BattleFieldNew 之间（含两端）都是跨服地图
        KingOfBattle = 58,
        Challenge_KF = 59,
        KFXuHuanFuBen = 60,
        KFMiJiShouHuFuBen = 61,
        /// <summary>
        /// A member appended with 63 or higher would fall outside the cross-server range that ends
        /// here.
        /// </summary>
        BattleFieldNew = 62
    }
}
