/*
 * Protobuf-net reply carrying an int result and a GoodsData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EpigraphLevelUpData
    {
        [ProtoMember(1)]
        public int result;

        [ProtoMember(2)]
        public GoodsData goodsData;
    }
}
