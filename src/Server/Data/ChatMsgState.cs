using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum ChatMsgState
    {
        OpenedHongBao,
        Sending,
        RedEnvelope,
        Announce,
        CHATMSGSTATE_FULL,
        State_Normal,
        ChatMsgStateNormal,
        CMD_CHAT,
        Normal
    }
}
