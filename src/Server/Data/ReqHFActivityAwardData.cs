/*
 * Protobuf request carrying two integers, type and value, as fields one and two.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ReqHFActivityAwardData
    {
        [ProtoMember(1)]
        public int type;

        [ProtoMember(2)]
        public int value;
    }
}
