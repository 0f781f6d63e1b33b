/*
 * Protobuf reply with an m_retCode and the m_goodsList of GoodsData; the list arrives null when it
 * was sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgDrawGoodsList
    {
        [ProtoMember(1)]
        public int m_retCode;

        /// <summary>
        /// 抽到的物品
        /// </summary>
        [ProtoMember(2)]
        public List<GoodsData> m_goodsList;
    }
}
