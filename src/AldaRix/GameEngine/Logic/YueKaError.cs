/*
 * Reward-claim failure codes numbered from 1 upward in declared order, so AlreadyAward is 1,
 * BagNotEnough 2 and TimeNotReach 8; no member is 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 月卡领奖的错误码: 回复里0为成功, 所以从1起
    /// </summary>
    public enum YueKaError
    {
        YK_CannotAward_AlreadyAward = 1,
        YK_CannotAward_BagNotEnough,
        YK_CannotAward_ConfigError,
        YK_CannotAward_DayHasPassed,
        YK_CannotAward_DBError,
        YK_CannotAward_HasNotYueKa,
        YK_CannotAward_ParamInvalid,
        YK_CannotAward_TimeNotReach
    }
}
