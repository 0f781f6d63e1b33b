/*
 * Result codes: Success is 0, and the eleven other members follow in declaration order, ending
 * with IsNotOpen at 11.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum HolyShieldErr
    {
        Success,
        TokenApplicationNotExist,
        NoHaveBind,
        NoHave,
        MissMoney,
        FailureMoney,
        DecreaseYuanbao,
        DecreaseMoney,
        XML,
        ErrorRef,
        IsMaxLv,
        IsNotOpen
    }
}
