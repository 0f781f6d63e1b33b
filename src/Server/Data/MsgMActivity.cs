using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgMActivity
    {
        [ProtoMember(1)]
        public int m_type;

        /// <summary>
        /// 进度 (每日充值: 今天充的钻石) 和要达到的值
        /// </summary>
        [ProtoMember(2)]
        public int m_value;

        [ProtoMember(3)]
        public int m_target;

        /// <summary>
        /// 奖励的状态: 0 未达到, 1 可领, 2 已领
        /// </summary>
        [ProtoMember(4)]
        public int m_state;

        [ProtoMember(5)]
        public List<GoodsData> m_goods;
    }
}
