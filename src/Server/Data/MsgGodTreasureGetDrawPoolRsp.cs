/*
 * A single GoodsData list at tag 1; receivers see null rather than an empty list when nothing is
 * sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 众神宝藏的奖池: 能抽到的物品
    /// </summary>
    [ProtoContract]
    public class MsgGodTreasureGetDrawPoolRsp
    {
        [ProtoMember(1)]
        public List<GoodsData> m_goodsList;
    }
}
