/*
 * Protobuf-net reward message: Exp and Money ints, a GoodsData list, and an int Result.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopyWolfAwardsData
    {
        [ProtoMember(1)]
        public int Exp;

        [ProtoMember(2)]
        public int Money;

        [ProtoMember(3)]
        public List<GoodsData> GoodsList;

        [ProtoMember(4)]
        public int Result;
    }
}
