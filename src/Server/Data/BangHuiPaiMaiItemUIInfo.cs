using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 战盟拍卖的一件拍品: 编号, 物品和数量, 现在的价, 下一口竞价, 一口价 (钻石), 出价最高的人, 状态 (0拍卖中 1已卖出)
    /// </summary>
    [ProtoContract]
    public class BangHuiPaiMaiItemUIInfo
    {
        [ProtoMember(1)]
        public int ID;

        [ProtoMember(2)]
        public int GoodsID;

        [ProtoMember(3)]
        public int GoodsNum;

        [ProtoMember(4)]
        public int CurPrice;

        [ProtoMember(5)]
        public int NextPrice;

        [ProtoMember(6)]
        public int MaxPrice;

        [ProtoMember(7)]
        public string BidderName;

        [ProtoMember(8)]
        public int State;
    }
}
