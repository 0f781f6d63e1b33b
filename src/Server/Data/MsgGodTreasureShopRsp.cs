/*
 * Wraps the m_items list of MsgGodTreasureShopItem; an empty list reads back as null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 神殿(众神宝藏的商店)的商品
    /// </summary>
    [ProtoContract]
    public class MsgGodTreasureShopRsp
    {
        [ProtoMember(1)]
        public List<MsgGodTreasureShopItem> m_items;
    }
}
