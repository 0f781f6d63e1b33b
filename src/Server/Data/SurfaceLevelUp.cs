/*
 * Protobuf reply with three ints: errorCode, dbid and level, on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SurfaceLevelUp
    {
        [ProtoMember(1)]
        public int errorCode;

        [ProtoMember(2)]
        public int dbid;

        [ProtoMember(3)]
        public int level;
    }
}
