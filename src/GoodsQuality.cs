/*
 * Goods quality grades, with one value for each grade, in declared order.
 */
using System;
using System.Collections.Generic;

public enum GoodsQuality
{
    Green,
    Blue,
    Purple,
    Orange,
    Red,
    White,
    CheMin,
    LiangBai
}
