/*
 * Protobuf record for one store entry: PlacesID, the four mall strings JSMall, GSMall, FSMall and
 * SDMall, the ShopGoodsInfo, NewMallID and SalesID, and separate TotalBuyTimes and RoleBuyTimes
 * counters.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFSecretStoreData
    {
        [ProtoMember(1)]
        public int PlacesID;

        [ProtoMember(2)]
        public string JSMall;

        [ProtoMember(3)]
        public string GSMall;

        [ProtoMember(4)]
        public string FSMall;

        [ProtoMember(5)]
        public string SDMall;

        [ProtoMember(6)]
        public ShopGoodsInfo goodsInfo;

        [ProtoMember(7)]
        public int NewMallID;

        [ProtoMember(8)]
        public int SalesID;

        [ProtoMember(9)]
        public int TotalBuyTimes;

        [ProtoMember(10)]
        public int RoleBuyTimes;
    }
}
