/*
 * Protobuf wrapper for a SearchRoleData list; it is null on read when it was sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ListRolesData
    {
        [ProtoMember(1)]
        public List<SearchRoleData> SearchRoleDataList;
    }
}
