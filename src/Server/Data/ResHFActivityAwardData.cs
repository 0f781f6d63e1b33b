/*
 * Protobuf reply with the same type and value fields as ReqHFActivityAwardData, plus an integer
 * resCode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResHFActivityAwardData
    {
        [ProtoMember(1)]
        public int type;

        [ProtoMember(2)]
        public int value;

        [ProtoMember(3)]
        public int resCode;
    }
}
