/*
 * Failure results numbered 0 to 4 by position. OpResult_NoZuanShi is 0 and OpResult_Failed is 4.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ClientCleanNameResults
    {
        OpResult_NoZuanShi,
        OpResult_ArgsError,
        OpResult_NoComsumCount,
        OpResult_ConsumGoodsNotFound,
        OpResult_Failed
    }
}
