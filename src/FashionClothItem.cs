/*
 * Formats a fashion item's remaining time and reports through hasExpire whether it has run out.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using System;
using UnityEngine;

public class FashionClothItem
{

    /// <summary>
    /// 时装剩余时间的显示; 已过期时 hasExpire 为 true。永久的时装为空串
    /// </summary>
    public static string CalcFashionLeftTime(GoodsData goodsData, GoodVO vo, ref bool hasExpire)
    {
        hasExpire = false;
        if (goodsData == null || !GoodsManager.IsTimeLimitGoods(goodsData))
        {
            return string.Empty;
        }
        DateTime endTime;
        // An end time that cannot be parsed counts as expired.
        if (!DateTime.TryParse(goodsData.Endtime, out endTime))
        {
            hasExpire = true;
            return TMLocalization.Get("STR_YIGUOQI");
        }
        // Seconds are truncated toward zero, so an end 90.7 s away shows 90, and an end exactly at
        // the current time counts as expired.
        long leftSecs = (long)(endTime - Global.GetCorrectDateTime()).TotalSeconds;
        if (leftSecs <= 0)
        {
            hasExpire = true;
            return TMLocalization.Get("STR_YIGUOQI");
        }
        return UIHelper.FormatSecs(leftSecs);
    }
}
