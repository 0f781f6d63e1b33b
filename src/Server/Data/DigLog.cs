/*
 * Protobuf-net log row: a goodsId, a roleName and a count.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class DigLog
    {
        [ProtoMember(1)]
        public int goodsId;

        [ProtoMember(2)]
        public string roleName;

        [ProtoMember(3)]
        public int count;
    }
}
