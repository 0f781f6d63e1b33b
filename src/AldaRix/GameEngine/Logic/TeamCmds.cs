/*
 * Team command kinds valued implicitly from Create = 0 to Refuse = 17, so inserting a member
 * shifts every later value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TeamCmds
    {
        Create,
        Team,
        Uninvite,
        Invite,
        Apply,
        AcceptInvite,
        RefuseInvite,
        AcceptApply,
        GetAway,
        LeaveTeam,
        AppointLeader,
        Quit,
        GetThingOpt,
        Ready,
        QuickJoinTeam,
        Start,
        FriendInvite,
        Refuse
    }
}
