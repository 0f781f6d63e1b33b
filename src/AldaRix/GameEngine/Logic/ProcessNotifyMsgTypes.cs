/*
 * Names the kinds of process notification: showing a message, agree, refuse, refresh and team
 * notices.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ProcessNotifyMsgTypes
    {
        SHOW_NOTIFY_MSG,
        AGREE_MSG,
        REFUSE_MSG,
        REFRESH,
        TEAM_NOTIFY_MSG
    }
}
