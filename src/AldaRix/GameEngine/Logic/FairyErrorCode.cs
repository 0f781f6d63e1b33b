/*
 * Error codes numbered 0 to 13 in declaration order. DataError is 0, NoOpen is 13, and no member
 * stands for success.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FairyErrorCode
    {
        DataError,
        LvError,
        GoldNoEnough,
        NoHaveFairy,
        NoHaveItem,
        LvMAX,
        OperatorError,
        FeingdOutError,
        StatusError,
        FeingdinCountError,
        LingJingCountError,
        KongXianBeiZhanyongError,
        NoBaoKongJiangError,
        NoOpen
    }
}
