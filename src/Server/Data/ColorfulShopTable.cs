/*
 * Protobuf-net row for one shop item: goumaicishu, a money type and amount, an old money type and
 * amount, and jiangli as GoodsData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ColorfulShopTable
    {
        [ProtoMember(1)]
        public int goumaicishu;

        [ProtoMember(2)]
        public int useMoneyType;

        /// <summary>
        /// useMoneyNum is a long while oldMoneyNum is an int, so the two amounts have different
        /// ranges.
        /// </summary>
        [ProtoMember(3)]
        public long useMoneyNum;

        [ProtoMember(4)]
        public int oldMoneyType;

        [ProtoMember(5)]
        public int oldMoneyNum;

        [ProtoMember(6)]
        public List<GoodsData> jiangli;
    }
}
