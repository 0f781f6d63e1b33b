/*
 * Protobuf-net row pairing a GoodsData award list with an int LimitValue.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ColorfulGiftTable
    {
        [ProtoMember(1)]
        public List<GoodsData> AwardGoods;

        [ProtoMember(2)]
        public int LimitValue;
    }
}
