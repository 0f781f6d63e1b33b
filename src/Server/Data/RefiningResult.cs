/*
 * Protobuf refining result holding a long-to-double property map, the refining type, an error code
 * and a long dbid.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RefiningResult
    {
        [ProtoMember(1)]
        public Dictionary<long, double> props;

        [ProtoMember(2)]
        public int refiningType;

        [ProtoMember(3)]
        public int errorCode;

        [ProtoMember(4)]
        public long dbid;
    }
}
