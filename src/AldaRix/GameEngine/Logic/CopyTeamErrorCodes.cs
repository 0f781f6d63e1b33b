/*
 * Team error codes with explicit negative values from -1 (ERR_NO_TEAM) down to -21
 * (NeedTaskError), one per member with no gaps. Because every value is explicit, reordering
 * members does not change the numbers compared or sent. A new code takes the next unused negative,
 * -22.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 组队的错误码: 回应的结果为负时是错误码 (ProcessCopyTeamCmds 以 1 为成功, 组队回应以负数为失败)
    /// </summary>
    public enum CopyTeamErrorCodes
    {
        ERR_NO_TEAM = -1,
        ERR_TEAM_IS_DESTORYED = -2,
        ERR_ALLREADY_HAS_TEAM = -3,
        ERR_NOT_TEAM_LEADER = -4,
        ERR_TEAM_IS_FULL = -5,
        ERR_FORCE_LOW = -6,
        ERR_NO_ACCEPTABLE_TEAM = -7,
        ERR_HAS_NORMALTEAM = -8,
        NotInNormalMap = -9,
        ERR_LEAVE_TEAM = -10,
        ERR_KICK_OUT = -11,
        ServerException = -12,
        CenterServerFailed = -13,
        TeamAlreadyStart = -14,
        NotInMyTeam = -15,
        MemeberNotReady = -16,
        KFServerIsBusy = -17,
        EnterNumError = -18,
        AllreadyHasTeam2 = -19,
        RealyKickTeamMembers = -20,
        NeedTaskError = -21
    }
}
