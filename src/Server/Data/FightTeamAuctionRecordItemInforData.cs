/*
 * Protobuf-net row for one auction record: a GoodsStr string, an int AuctionTime, a hero name, an
 * isLoseAuction flag, and a price with its moneyType.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FightTeamAuctionRecordItemInforData
    {
        [ProtoMember(1)]
        public string GoodsStr;

        [ProtoMember(2)]
        public int AuctionTime;

        [ProtoMember(3)]
        public string AuctionHeroName;

        [ProtoMember(4)]
        public bool isLoseAuction;

        [ProtoMember(5)]
        public int price;

        [ProtoMember(6)]
        public int moneyType;
    }
}
