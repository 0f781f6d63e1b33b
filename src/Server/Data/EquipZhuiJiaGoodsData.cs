/*
 * Protobuf-net reply pairing an int ResultType with a GoodsData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EquipZhuiJiaGoodsData
    {
        [ProtoMember(1)]
        public int ResultType;

        [ProtoMember(2)]
        public GoodsData goodsData;
    }
}
