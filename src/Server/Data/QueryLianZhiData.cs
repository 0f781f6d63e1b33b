/*
 * Protobuf reply carrying an integer ErrorCode and an integer HadDoCnt count.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QueryLianZhiData
    {
        [ProtoMember(1)]
        public int ErrorCode;

        [ProtoMember(2)]
        public int HadDoCnt;
    }
}
