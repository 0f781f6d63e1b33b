/*
 * Integer codes for activity kinds, kept as plain constants instead of an enum.
 */
using System;
using System.Collections.Generic;

public static class ActivityType
{
    public const int Type_WaiGuanQiangHua = 0;
    public const int Type_WaiGuanUpTip = 1;
    public const int ShengWang = 2;
}
