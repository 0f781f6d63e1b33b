/*
 * Hint and error codes, implicitly numbered from NoBagGrid (0) to NeedUpdateRes (29) in
 * declaration order. Each value comes from its position, so adding or reordering a member
 * renumbers every member after it, and any code that stores or compares the raw numbers has to
 * change with it.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum HintErrCodeTypes
    {
        NoBagGrid,
        NoChongXueNum,
        NoLingLi,
        NoLingFu,
        NoYuanBao,
        CangBaoGeStart,
        YaBiaoStart,
        NoXiaoLaBa,
        NoYaBiaoLing,
        WuXingStart,
        LingDiZhanStart,
        HuangChengZhanStart,
        DblExpAndLingLiStart,
        AddShenFenZheng,
        EnterAFProtect,
        HintReloadXML,
        ForceShenFenZheng,
        HorseLuckyFull,
        ToBuyGoodsID,
        ToBuyFromQiZhenGe,
        ToBuyFromMarket,
        ToBuyFromYinLiang,
        ToBuyMagicDrugs,
        NoShiLianLing,
        NoChuanSongJuan,
        ToVip,
        NoTongQian,
        CallAutoSkill,
        NeedUpdateApp,
        NeedUpdateRes
    }
}
