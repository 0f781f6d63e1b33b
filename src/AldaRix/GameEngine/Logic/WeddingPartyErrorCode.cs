/*
 * Wedding party error codes, numbered implicitly from Failed = 0 up to JoinPartyLevelNotEnough =
 * 23. There is no success member, so a default-initialized value reads as Failed. Adding a member
 * anywhere but the end shifts every later code.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum WeddingPartyErrorCode
    {
        Failed,
        PartyNotFound,
        InvalidParam,
        BindDiamondNotEnoughMoney,
        DiamondNotEnoughMoney,
        JinBiNotEnoughMoney,
        CostBindDiamondError,
        CostDiamondError,
        CostJinBiError,
        NotMarry,
        AlreadyRequest,
        AlreadyStart,
        NotOriginator,
        NotStart,
        ZeroPartyJoinCount,
        ZeroPlayerJoinCount,
        NotOpen,
        BagNotEnough,
        NotInPartySignUp,
        TodayHaveLuxuryParty,
        InMapCopy,
        InKuaiFu,
        NotJoinMySelfParty,
        JoinPartyLevelNotEnough
    }
}
