/*
 * Bag modes numbered 0 to 7 by position, from JingLingCangKu at 0 to ZhongShenCangKu at 7.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum BaoGuoMode
    {
        JingLingCangKu,
        BackPack,
        CangKu,
        JiaoYi,
        NpcGouMai,
        JinDanCangKu,
        ChuShou,
        ZhongShenCangKu
    }
}
