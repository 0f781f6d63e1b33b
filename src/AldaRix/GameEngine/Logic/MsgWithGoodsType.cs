/*
 * Kinds of goods-carrying message, numbered 0 to 29 by declaration order. Inserting a member would
 * renumber every member after it.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MsgWithGoodsType
    {
        KillBossGetGoods,
        JingJiChangConWin,
        JingJiChangOverWin,
        JingJiChangTenChange,
        ZhanShenTaTenChange,
        BattleKilling,
        OverBattleKilling,
        PKKing,
        OverPKKing,
        BroadcastInfos,
        JinBiFuBen,
        FuBenBestInfo,
        JingYanFuBen,
        ZhanLingZhanQi,
        ZhanLingHuangGong,
        KaoHuoState,
        KaoHuoTotalAward,
        KaoHuoRank,
        NewFireKing,
        BossBorn,
        XinFuBossBorn,
        FallRoleGoods,
        FallRoleGoodsKill,
        FireKillOne,
        BattleKillOne,
        AwardGoodsListTips,
        ShiLuoZhiTa,
        ClimbingTower,
        KuaFuBabelTower,
        /// <summary>
        /// Last member, value 29.
        /// </summary>
        NeedQueryMeditateInfo
    }
}
