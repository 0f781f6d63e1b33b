/*
 * Shield operation results, from Succeed at 0 to CoinNotEnough at 6, covering both outcomes and
 * failures.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ShieldErrorType
    {
        Succeed,
        Created,
        Upgrate,
        ShengJie,
        TitleNotExist,
        TalentLessLv,
        CoinNotEnough
    }
}
