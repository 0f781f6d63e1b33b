/*
 * Price currency kinds, numbered 0 to 11 in declaration order from yinliang to brave; hunjing is
 * set to 13, so luck follows at 14 and no member has 12.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GoodsPriceType
    {
        yinliang,
        zijin,
        yuanbao,
        jinbi,
        tiaojiang,
        furongjin,
        bangong,
        yaobi,
        huanyuanbi,
        zhanhun,
        sprite,
        brave,
        // 魂晶的图标和指引是13 (GoodIconTip.PriceIconUnits, GEquipTips)
        hunjing = 13,
        luck
    }
}
