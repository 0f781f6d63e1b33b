/*
 * Protobuf view of one red packet, holding the Sender and RoleData roles, the RedPacketBaseData
 * settings, the count and sum already picked, three times kept as strings, and the long PacketId.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RedPacketData
    {
        [ProtoMember(1)]
        public RolePacketBaseData Sender;

        [ProtoMember(2)]
        public RedPacketBaseData RedPacket;

        [ProtoMember(3)]
        public int HadPickedTimes;

        [ProtoMember(4)]
        public int HadPickedMoneyCount;

        [ProtoMember(5)]
        public RolePacketBaseData RoleData;

        [ProtoMember(6)]
        public string SendPacketTime;

        [ProtoMember(7)]
        public string EndPacketTime;

        [ProtoMember(8)]
        public string EndRecordPacketTime;

        [ProtoMember(9)]
        public long PacketId;
    }
}
