/*
 * Protobuf message for one shop slot: PlacesID, a nested ShopGoodsInfo on tag 2, BuyTimes,
 * ShopDataID, SalesID, and four strings (JSMall, GSMall, FSMall and SDMall). Because goodsInfo is
 * a reference field, it is null until it is set.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ShopItemData
    {
        [ProtoMember(1)]
        public int PlacesID;

        [ProtoMember(2)]
        public ShopGoodsInfo goodsInfo;

        [ProtoMember(3)]
        public int BuyTimes;

        [ProtoMember(4)]
        public int ShopDataID;

        [ProtoMember(5)]
        public int SalesID;

        [ProtoMember(6)]
        public string JSMall;

        [ProtoMember(7)]
        public string GSMall;

        [ProtoMember(8)]
        public string FSMall;

        [ProtoMember(9)]
        public string SDMall;
    }
}
