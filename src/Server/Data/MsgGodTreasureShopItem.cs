/*
 * Five int fields under tags 1 to 5; m_buyTimes and m_maxBuyTimes are sent side by side for the
 * reader to compare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 神殿的一件商品: ID, 物品, 要的神系精华, 已换的次数和上限
    /// </summary>
    [ProtoContract]
    public class MsgGodTreasureShopItem
    {
        [ProtoMember(1)]
        public int m_id;

        [ProtoMember(2)]
        public int m_goodsId;

        [ProtoMember(3)]
        public int m_price;

        [ProtoMember(4)]
        public int m_buyTimes;

        [ProtoMember(5)]
        public int m_maxBuyTimes;
    }
}
