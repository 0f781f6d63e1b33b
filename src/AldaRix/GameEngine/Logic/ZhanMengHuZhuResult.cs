/*
 * Outcome codes numbered from 0 in declared order: Result_Success is 0 and Result_OtherHelpFull is
 * 6.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ZhanMengHuZhuResult
    {
        Result_Success,
        Result_YunShiClose,
        Result_SelfHelpFull,
        Result_OtherOffline,
        Result_OtherFightTeam,
        Result_NoFindTask,
        Result_OtherHelpFull
    }
}
