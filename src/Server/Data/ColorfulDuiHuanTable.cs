using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 缤纷活动的一项兑换: 拿 NeedGoods 换 NewGoods, 每人最多换 MaxNum 次
    /// </summary>
    [ProtoContract]
    public class ColorfulDuiHuanTable
    {
        [ProtoMember(1)]
        public List<GoodsData> NeedGoods;

        [ProtoMember(2)]
        public List<GoodsData> NewGoods;

        [ProtoMember(3)]
        public int MaxNum;
    }
}
