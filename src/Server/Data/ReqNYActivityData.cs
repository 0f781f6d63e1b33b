/*
 * Protobuf request carrying a single integer type as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ReqNYActivityData
    {
        [ProtoMember(1)]
        public int type;
    }
}
