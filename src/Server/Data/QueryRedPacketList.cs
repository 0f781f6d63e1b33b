/*
 * Protobuf reply with RedPacketData entries and a HadPickedList of long ids, the same type as
 * PacketId.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QueryRedPacketList
    {
        [ProtoMember(1)]
        public List<long> HadPickedList;

        [ProtoMember(2)]
        public List<RedPacketData> RedPackets;
    }
}
