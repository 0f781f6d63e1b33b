using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum CopyTeamErrorCodes
    {
        ERR_NO_TEAM,
        ERR_TEAM_IS_DESTORYED,
        ERR_ALLREADY_HAS_TEAM,
        ERR_NOT_TEAM_LEADER,
        ERR_TEAM_IS_FULL,
        ERR_FORCE_LOW,
        ERR_NO_ACCEPTABLE_TEAM,
        ERR_HAS_NORMALTEAM,
        NotInNormalMap,
        ERR_LEAVE_TEAM,
        ERR_KICK_OUT,
        ServerException,
        CenterServerFailed,
        TeamAlreadyStart,
        NotInMyTeam,
        MemeberNotReady,
        KFServerIsBusy,
        EnterNumError,
        AllreadyHasTeam2,
        RealyKickTeamMembers,
        NeedTaskError
    }
}
