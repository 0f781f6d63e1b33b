/*
 * Lists the share kinds; members take implicit values in declaration order, from 0
 * (ShareType_BingHuoZhanGe) to 9 (ShareType_MengZhan).
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    public enum ShareType
    {
        ShareType_BingHuoZhanGe,
        ShareType_ChiSeYaoSai,
        ShareType_JingJiChang,
        ShareType_LevelRank,
        ShareType_QinPengBang,
        ShareType_TieXueLuJing,
        ShareType_ZhanLiRank,
        ShareType_LuoLanMengZhu,
        ShareType_LuoLanChengYuan,
        ShareType_MengZhan
    }
}
