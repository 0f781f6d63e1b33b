/*
 * Error is 0 and Success is 1, so a zero result does not mean success.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EquipInsureErrorCode
    {
        Error,
        Success,
        ExceedMaxCount,
        GoodsNone,
        MaxCount,
        NotInsure,
        YuanBaoNotEnough
    }
}
