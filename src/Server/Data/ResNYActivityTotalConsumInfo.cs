/*
 * Protobuf pair of an integer id and an integer state for that id.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResNYActivityTotalConsumInfo
    {
        [ProtoMember(1)]
        public int state;

        [ProtoMember(2)]
        public int id;
    }
}
