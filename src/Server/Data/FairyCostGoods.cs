/*
 * Protobuf contract for one goods entry: an ID, a count and a Binging value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FairyCostGoods
    {
        [ProtoMember(1)]
        public int GoodsID;

        [ProtoMember(2)]
        public int GoodsNum;

        [ProtoMember(3)]
        public int Binging;
    }
}
