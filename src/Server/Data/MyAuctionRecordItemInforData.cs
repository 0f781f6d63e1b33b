/*
 * Protobuf row for one auction record, with a goods string, an integer time, the role's own price
 * and the current price, and an integer money type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MyAuctionRecordItemInforData
    {
        [ProtoMember(1)]
        public string GoodsStr;

        [ProtoMember(2)]
        public int AuctionTime;

        [ProtoMember(3)]
        public int myPrice;

        [ProtoMember(4)]
        public int moneyType;

        [ProtoMember(5)]
        public int currentPrice;
    }
}
