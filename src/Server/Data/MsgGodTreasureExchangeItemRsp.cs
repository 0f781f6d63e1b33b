/*
 * Protobuf reply with m_errCode, then m_id, m_goodsId, m_buyTimes and m_maxBuyTimes, the same
 * fields as MsgGodTreasureShopItem except m_price.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgGodTreasureExchangeItemRsp
    {
        [ProtoMember(1)]
        public int m_errCode;

        [ProtoMember(2)]
        public int m_id;

        [ProtoMember(3)]
        public int m_buyTimes;

        [ProtoMember(4)]
        public int m_maxBuyTimes;

        [ProtoMember(5)]
        public int m_goodsId;
    }
}
