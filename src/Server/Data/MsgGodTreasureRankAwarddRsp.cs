/*
 * Three lists matched by index: m_roleNames, m_drawTimes and m_awards must be built in the same
 * order and length for entries to line up.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 众神宝藏的排行: 按抽奖次数排的角色名和次数, 第i名的奖励
    /// </summary>
    [ProtoContract]
    public class MsgGodTreasureRankAwarddRsp
    {
        [ProtoMember(1)]
        public List<string> m_roleNames;

        [ProtoMember(2)]
        public List<int> m_drawTimes;

        [ProtoMember(3)]
        public List<GoodsData> m_awards;
    }
}
