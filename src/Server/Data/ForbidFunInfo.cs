/*
 * Protobuf-net row for one FunID: a StartTime to EndTime span as longs and its own Res code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ForbidFunInfo
    {
        [ProtoMember(1)]
        public long EndTime;

        [ProtoMember(2)]
        public int Res;

        [ProtoMember(3)]
        public long StartTime;

        [ProtoMember(4)]
        public int FunID;
    }
}
