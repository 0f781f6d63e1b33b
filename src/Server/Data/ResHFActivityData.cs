/*
 * Protobuf reply carrying a byte array, objArray, tagged by an integer type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResHFActivityData
    {
        [ProtoMember(1)]
        public byte[] objArray;

        [ProtoMember(2)]
        public int type;
    }
}
