/*
 * Numbers the red-dot tip kinds. Every member has an explicit value, so code compares these
 * numbers, not the declaration order.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 红点提示的编号。行里给出的：301/302/303 世界、战盟、个人红包 (PlayZone.Responds.BangHuiAndRedPackets 按红包类型 1/2/3 点亮，
    /// 与 ChatWorld/ChatFaction/ChatPrivate 同)，15002 战盟申请 (FightTeamManagerLogic 注册 GuildApply 后点亮 15002)；
    /// 其余按声明顺序
    /// </summary>
    public enum ActivityTipTypes
    {
        RiChangHuoDong = 0,
        XueSeChengBao = 1,
        DaimonSquare = 2,
        LostCity = 3,
        DragonBattle = 4,
        IronBlood = 5,
        ShiJieBoss = 6,
        ChiSeYaoShai = 7,
        BangHuiDaTi = 8,
        KingOfBattleCombat = 9,
        BangHuiKaoHuo = 10,
        BingHuo = 11,
        KaLiMa = 12,
        LangHunYaoShai = 13,
        LuoLanChengAward = 14,
        AngelTemple = 15,
        BaBieTa_Award = 16,
        SkillAoYi = 17,
        /// <summary>
        /// PrivateMsg (18) and the ChatAdapter tips (19 to 21) are separate values from ChatWorld,
        /// ChatFaction and ChatPrivate (301 to 303).
        /// </summary>
        PrivateMsg = 18,
        ChatAdapterWorld = 19,
        ChatAdapterPrivate = 20,
        ChatAdapterFaction = 21,
        GuildCanDonate = 22,
        GuildFuLi = 23,
        /// <summary>
        /// GuildApply takes 15002 instead of following the run, so no member has the value 24.
        /// </summary>
        GuildApply = 15002,
        GuildIcon = 25,
        GuildDonate = 26,
        GuildManager = 27,
        GuildHouse = 28,
        MergeServerZhanMeng = 29,
        MergeServerBoss = 30,
        MergeServerShop = 31,
        MergeServerLogin = 32,
        MergeServerLuoLan = 33,
        MergeServerTotalLogin = 34,
        MergeServerTotalCharge = 35,
        MergeServerTotalConsume = 36,
        VipGift = 37,
        LevelGift = 38,
        OnLineGift = 39,
        BangHuiTanHe = 40,
        HunQi = 41,
        ShenYuanZhengBa = 42,
        MainIconSuperR = 43,
        BaBieTa_InTime = 44,
        WeddingPartyHaoHua = 45,
        WeddingPartyNormal = 46,
        NewYear = 47,
        DragonChouJiang = 48,
        BaoZangChouJiang = 49,
        ShiPinChouJiang = 50,
        ChatWorld = 301,
        ChatFaction = 302,
        ChatPrivate = 303,
        /// <summary>
        /// ShiPinZhuangPei is 54, so no member has 51 to 53.
        /// </summary>
        ShiPinZhuangPei = 54
    }
}
