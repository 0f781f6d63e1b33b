/*
 * Protobuf message holding the SaleGoodsData entries in one repeated field under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 交易行的搜索结果(MARKETGOODSLIST2)
    /// </summary>
    [ProtoContract]
    public class SaleGoodsSearchResultData
    {
        [ProtoMember(1)]
        public List<SaleGoodsData> saleGoodsDataList;
    }
}
