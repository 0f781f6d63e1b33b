using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EVIPType
    {
        MONTH,
        SEASON,
        HALFYEAR,
        MaxVipLeve
    }
}
