/*
 * Protobuf notice carrying a list of GoodsData together with an integer index and one string
 * parameter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NotifyMsgWithGoodsData
    {
        [ProtoMember(1)]
        public List<GoodsData> goodsDataList;

        [ProtoMember(2)]
        public int index;

        [ProtoMember(3)]
        public string param1;
    }
}
