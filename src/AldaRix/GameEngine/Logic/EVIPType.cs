using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EVIPType
    {
        // VIP buff 的值是买的月数：VipManager.IsVipOfMonth / IsVipOfSeason / IsVipOfHalfYear 比 1、3、6
        MONTH = 1,
        SEASON = 3,
        HALFYEAR = 6,
        MaxVipLeve
    }
}
