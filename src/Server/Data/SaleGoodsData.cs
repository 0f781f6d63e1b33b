/*
 * Protobuf message pairing a GoodsData sub-message on tag 1 with the seller's RoleName string on
 * tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 交易行里在卖的一件物品: 物品(SaleYuanBao为售价)和卖家
    /// </summary>
    [ProtoContract]
    public class SaleGoodsData
    {
        [ProtoMember(1)]
        public GoodsData SalingGoodsData;
        [ProtoMember(2)]
        public string RoleName;
    }
}
