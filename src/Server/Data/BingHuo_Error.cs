/*
 * Result codes with implicit values set by declaration position, from 0 for Error_SingUp_Succeed
 * to 15 for InHYSYBattleScene.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum BingHuo_Error
    {
        Error_SingUp_Succeed,
        Error_SingUp_UnSingUpSucceed,
        Error_SingUp_MatchSucceed,
        Error_SingUp_Condition,
        Error_SingUp_AlreadySingUp,
        Error_SingUp_MustBeTeamLeader,
        Error_SingUp_UnSingUp_TeamLeader,
        Error_SingUp_NoTimes,
        Error_SingUp_OtherPlayer_NoTimes,
        Error_SingUp_TeamMemberLevelLimite,
        Error_SingUp_NoReachTime,
        Error_SingUp_MatchNotSucceed,
        Error_SingUp_ActiveOver,
        Error_SingUp_OtherActivity,
        Error_HYSY_SendCmdToKuaFuGateFailed,
        /// <summary>
        /// Inserting or reordering members shifts every later value, so codes that were already
        /// stored or sent would map to different members.
        /// </summary>
        InHYSYBattleScene
    }
}
