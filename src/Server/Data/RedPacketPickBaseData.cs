/*
 * Protobuf record of one pick, holding the picking role, an integer IsBest marker and the money
 * count picked.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RedPacketPickBaseData
    {
        [ProtoMember(1)]
        public RolePacketBaseData RoleData;

        [ProtoMember(2)]
        public int IsBest;

        [ProtoMember(3)]
        public int PickMoneyCount;
    }
}
