/*
 * Protobuf message for one shop entry. It carries GoodsID, ZhanMengLv, MoneyType, Price,
 * GouMaiNum, Discount, BangDing and ServerBuyMaxNum, all ints on tags 1 to 8.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ShopGoodsInfo
    {
        [ProtoMember(1)]
        public int GoodsID;

        [ProtoMember(2)]
        public int ZhanMengLv;

        [ProtoMember(3)]
        public int MoneyType;

        [ProtoMember(4)]
        public int Price;

        [ProtoMember(5)]
        public int GouMaiNum;

        [ProtoMember(6)]
        public int Discount;

        [ProtoMember(7)]
        public int BangDing;

        [ProtoMember(8)]
        public int ServerBuyMaxNum;
    }
}
