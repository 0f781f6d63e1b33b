/*
 * Protobuf pair tying an NPCID to an OwnerBHName string.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LuoLanChengZhanQiZhiBuffOwnerData
    {
        [ProtoMember(1)]
        public int NPCID;

        [ProtoMember(2)]
        public string OwnerBHName;
    }
}
