/*
 * The values run from -1 to -12 with no gaps, and ActiveCodeCallBackStatus starts at -13, so one
 * returned int can be matched against either enum without overlap.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 激活码网页返回值: 错误为负数(与 ActiveCodeCallBackStatus 的错误不重号), 0 成功
    /// </summary>
    public enum ActiveCodeCallBackStatusCode
    {
        CanShuCuoWu = -1,
        QingQiuChao = -2,
        YiJingShiYong = -3,
        ChouShu = -4,
        FuWuQiFenQu = -5,
        JiHuoMaChaoShi = -6,
        JiHuoMaBuDuimei = -7,
        FenLeiWei7 = -8,
        YiJingShiYongGongGemail = -9,
        LiPinMaYongJinChao = -10,
        LiPinMaBuCunZai = -11,
        LiPinMaCuoWu = -12,
        Success = 0
    }
}
