/*
 * Protobuf reply with an errorCode int, a long dbid and a star int, on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SurfaceStarUp
    {
        [ProtoMember(1)]
        public int errorCode;

        [ProtoMember(2)]
        public long dbid;

        [ProtoMember(3)]
        public int star;
    }
}
