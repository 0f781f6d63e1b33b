/*
 * One log record naming two roles, an item with its forge and excellence details, and its
 * YinLiang, Tax and TotalPrice amounts, sent via protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BaiTanLogItemData
    {
        [ProtoMember(1)]
        public int record_type;

        [ProtoMember(2)]
        public int rid;

        [ProtoMember(3)]
        public int GoodsID;

        [ProtoMember(4)]
        public int GoodsNum;

        [ProtoMember(5)]
        public int ForgeLevel;

        [ProtoMember(6)]
        public int Excellenceinfo;

        /// <summary>
        /// Both the int Excellenceinfo and this long-to-double map are sent; the map is null on
        /// receipt when it is empty.
        /// </summary>
        [ProtoMember(7)]
        public Dictionary<long, double> ExcellenceDic;

        [ProtoMember(8)]
        public int YinLiang;

        [ProtoMember(9)]
        public int Tax;

        [ProtoMember(10)]
        public int TotalPrice;

        [ProtoMember(11)]
        public int OtherRoleID;

        [ProtoMember(12)]
        public string OwerRName;

        [ProtoMember(13)]
        public string OtherRName;

        /// <summary>
        /// BuyTime travels as a string, not a timestamp, so serialization does no conversion.
        /// </summary>
        [ProtoMember(14)]
        public string BuyTime;

        [ProtoMember(15)]
        public int IsFetched;
    }
}
