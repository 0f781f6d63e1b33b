/*
 * Protobuf message for one item: a long goods_dbid, categoriy, bagIndex, goodId, rid, state and
 * forgeStar. goods_dbid is 64-bit, while the other IDs are 32-bit ints.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SurfaceData
    {
        [ProtoMember(1)]
        public long goods_dbid;

        [ProtoMember(2)]
        public int categoriy;

        [ProtoMember(3)]
        public int bagIndex;

        [ProtoMember(4)]
        public int goodId;

        [ProtoMember(5)]
        public int rid;

        [ProtoMember(6)]
        public int state;

        [ProtoMember(7)]
        public int forgeStar;
    }
}
