/*
 * Message states numbered by position, from Normal at 0 to CMD_CHAT at 8; ChatMsg.msgState holds
 * these values.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum ChatMsgState
    {
        // 普通消息: 发送时的默认值 default(ChatMsgState)
        Normal,
        OpenedHongBao,
        Sending,
        RedEnvelope,
        Announce,
        CHATMSGSTATE_FULL,
        State_Normal,
        ChatMsgStateNormal,
        CMD_CHAT
    }
}
