/*
 * Protobuf lookup reply carrying an error code, the long RedPacketId, an OperationType, the
 * packet's RedPacketBaseData and a RolePacketBaseData role.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RedPacketLookUpData
    {
        [ProtoMember(1)]
        public int ErrorCode;

        [ProtoMember(2)]
        public long RedPacketId;

        [ProtoMember(3)]
        public int OperationType;

        [ProtoMember(4)]
        public RedPacketBaseData RedPacket;

        [ProtoMember(5)]
        public RolePacketBaseData RoleData;
    }
}
