/*
 * Protobuf-net reply: an ErrorCode int, a long EquipDbId, a Bind value, and the new RongLian level
 * and value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EquipRongLianResponse
    {
        [ProtoMember(1)]
        public int ErrorCode;

        [ProtoMember(2)]
        public long EquipDbId;

        [ProtoMember(3)]
        public int Bind;

        [ProtoMember(4)]
        public int NewRongLianLevel;

        [ProtoMember(5)]
        public int NewRongLianValue;
    }
}
