/*
 * A red packet list plus HadPickedDict keyed by long; both are null on receipt when they are
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiQueryRedPacketList
    {
        [ProtoMember(1)]
        public List<RedPacketData> RedPackets;

        [ProtoMember(2)]
        public Dictionary<long, int> HadPickedDict;
    }
}
