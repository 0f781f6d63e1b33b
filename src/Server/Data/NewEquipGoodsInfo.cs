/*
 * Protobuf message carrying one integer goods database id, goodsDbID, as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NewEquipGoodsInfo
    {
        [ProtoMember(1)]
        public int goodsDbID;
    }
}
