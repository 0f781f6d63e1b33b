/*
 * Protobuf response pairing an integer result code (field one) with a MsgMActivity payload (field
 * two).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgMActivityRsp
    {
        [ProtoMember(1)]
        public int m_ret;

        [ProtoMember(2)]
        public MsgMActivity m_activity;
    }
}
