using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum CommonUseParam
    {
        JingMaiLv,
        WushuLv,
        ChengjiuLv,
        ZhanHunLv,
        GlobalGrade
    }
}
