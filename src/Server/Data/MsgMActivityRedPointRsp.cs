/*
 * Protobuf message mapping integer keys to boolean flags, serialized as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgMActivityRedPointRsp
    {
        [ProtoMember(1)]
        public Dictionary<int, bool> m_redpoint;
    }
}
