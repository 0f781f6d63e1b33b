/*
 * Cloth slots with None at 0, followed by YiFu at 1 through HunQi at 8.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FashionClothType
    {
        None,
        YiFu,
        ZhuShou,
        FuShou,
        LianTiFu,
        ShuangShou,
        MaoZi,
        Wing,
        HunQi
    }
}
