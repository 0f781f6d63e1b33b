/*
 * Four members are moved out to large codes, so the values 6, 10, 12 and 13 belong to no member
 * and the range is not contiguous; code that loops or indexes by value has to allow for those
 * gaps.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 活动表的 ActivityTeam 列。行里给出的：800 物资采集 (WuZiCaiJiTaskUILogic)，1009 铁血炼狱 (TieXueLuJingUILogic)，
    /// 3000 战盟烤火 (ActivityItemZMKH)，6002 龙战 (DragonBattleUILogic)；其余按声明顺序
    /// </summary>
    public enum ActivityTeamType
    {
        LangHunYaoSai = 0,
        ZhuShenShengLian = 1,
        ShiLianZhiDi = 2,
        YongZheShiLian = 3,
        TanLanDongKu = 4,
        JingYanFuBen = 5,
        WuZiCaiJi = 800,
        ShiJieBoss = 7,
        WanMoTa = 8,
        ZhanMengDaTi = 9,
        ZhanMengKaoHuo = 3000,
        WangZheXiaGu = 11,
        TieXueLuJing = 1009,
        DragonBattle = 6002,
        ChiSeYaoSai = 14,
        KaLiMa = 15,
        LostTower = 16,
        LostCity = 17,
        TeamAltar = 18,
        ZhanMengRiChang = 19,
        LingHunChuanDao = 20,
        RiChangRenWu = 21,
        JingJiChang = 22,
        CangBaoTu = 23,
        XueSeChengBao = 24,
        EMoGuangChang = 25,
        LieMoXingDong = 26,
        LuoLanChengZhan = 27,
        LuoLanShengYan = 28,
        ZhanMengZhanChang = 29,
        AngelPalace = 30,
        ShengTianTa = 31,
        WeddingPartyHaoHua = 32,
        WeddingPartyNormal = 33,
        /// <summary>
        /// None is an ordinary value in the middle of the range, so default(ActivityTeamType),
        /// which is 0, is LangHunYaoSai and not None.
        /// </summary>
        None = 34,
        BossJiTan2 = 35,
        ShuiJingHuanJing = 36,
        BaBieTa = 37,
        HuanYingSiYuan = 38,
        HunDunMoWang = 39,
        ShiJiePaiMingBang = 40,
        ShenYuanSaoDang = 41,
        CityWar = 42,
        WorldBoss = 43,
        ShenYuanZhengBa = 44,
        TianTiSai = 45,
        HuangJinBuDui = 46,
        ShenYuanShangJinTask = 47,
        KuaFuFBEXP = 48,
        KuaFuFB = 49,
        DevilSquare = 50,
        /// <summary>
        /// BloodCastle is the highest value in the 0 to 51 run, but DragonBattle at 6002 is the
        /// largest value overall.
        /// </summary>
        BloodCastle = 51
    }
}
