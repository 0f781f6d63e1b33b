/*
 * Continues the error numbering from -13 to -17 after the other enum stops at -12, and adds one
 * positive value, 1, which is not an error.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 激活码网页返回值(续 ActiveCodeCallBackStatusCode): 错误为负数, 背包空间满为正数
    /// </summary>
    public enum ActiveCodeCallBackStatus
    {
        LiBaoMaBuKeYong = -13,
        QiTaRenZhengZaiXiao = -14,
        FuWuQiCuoWu = -15,
        GongNengWeiKaiQi = -16,
        LingQuHuoDongLiWu = -17,
        BeiBaoKongJiaMan = 1
    }
}
