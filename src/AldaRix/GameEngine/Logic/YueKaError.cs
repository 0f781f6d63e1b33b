using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum YueKaError
    {
        YK_CannotAward_AlreadyAward,
        YK_CannotAward_BagNotEnough,
        YK_CannotAward_ConfigError,
        YK_CannotAward_DayHasPassed,
        YK_CannotAward_DBError,
        YK_CannotAward_HasNotYueKa,
        YK_CannotAward_ParamInvalid,
        YK_CannotAward_TimeNotReach
    }
}
