/*
 * Protobuf settings for one red packet: a lucky text, a packet count, integer packet and money
 * types, and two separate totals, TotalZuanShi and TotalMoneyCount.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RedPacketBaseData
    {
        [ProtoMember(1)]
        public int TotalZuanShi;

        [ProtoMember(2)]
        public string LuckyTxt;

        [ProtoMember(3)]
        public int PacketCount;

        [ProtoMember(4)]
        public int RedPacketType;

        [ProtoMember(5)]
        public int MoneyType;

        [ProtoMember(6)]
        public int TotalMoneyCount;
    }
}
