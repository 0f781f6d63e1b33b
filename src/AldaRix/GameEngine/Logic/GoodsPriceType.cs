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
        hunjing,
        luck
    }
}
