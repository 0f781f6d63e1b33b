/*
 * Protobuf-net message pairing a long ID with a list of int role ids.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GVoicePriorityData
    {
        [ProtoMember(1)]
        public long ID;

        [ProtoMember(2)]
        public List<int> RoleIdList;
    }
}
