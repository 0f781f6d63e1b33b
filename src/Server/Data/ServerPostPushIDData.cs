/*
 * Protobuf message carrying one int, iPushIDChatOrder, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ServerPostPushIDData
    {
        [ProtoMember(1)]
        public int iPushIDChatOrder;
    }
}
