/*
 * Invitation tip kinds. None is second, so XuanShangTask has value 0.
 */
using System;
using System.Collections.Generic;

public enum YaoQingTipType
{
    XuanShangTask,
    None,
    TeamFubenEnter,
    TeamFubenInvite,
    TransTeamLeader,
    QiyuTask
}
