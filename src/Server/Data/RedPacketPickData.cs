/*
 * Protobuf pick result combining the packet's RedPacketData, the role's own pick record, and a
 * list of pick records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RedPacketPickData
    {
        [ProtoMember(1)]
        public RedPacketData PacketData;

        [ProtoMember(2)]
        public RedPacketPickBaseData RoleMyData;

        [ProtoMember(3)]
        public List<RedPacketPickBaseData> RoleDataList;
    }
}
