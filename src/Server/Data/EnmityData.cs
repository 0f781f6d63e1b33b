/*
 * Protobuf-net message for one RoleID: a ClearAll flag plus the int lists AddIDs and RemoveIDs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EnmityData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public bool ClearAll;

        [ProtoMember(3)]
        public List<int> AddIDs;

        [ProtoMember(4)]
        public List<int> RemoveIDs;
    }
}
