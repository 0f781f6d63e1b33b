/*
 * Protobuf-net message of three ints: passLayerCount, sweepTimes and type. Any field missing on
 * the wire reads back as 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ClimbingTowerData
    {
        [ProtoMember(1)]
        public int passLayerCount;

        [ProtoMember(2)]
        public int sweepTimes;

        [ProtoMember(3)]
        public int type;
    }
}
