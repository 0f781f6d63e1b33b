/*
 * Protobuf bundle of three XML strings for the mall, its tabs and QiangGou, plus the recommended
 * mall IDs as an int list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MallSaleData
    {
        [ProtoMember(1)]
        public string MallXmlString;

        [ProtoMember(2)]
        public string MallTabXmlString;

        [ProtoMember(3)]
        public string QiangGouXmlString;

        [ProtoMember(4)]
        public List<int> LisRecommendMallID;
    }
}
