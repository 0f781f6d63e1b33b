/*
 * Protobuf entry for a buy request: goods id, long database id, the counts nNumBuy and nCurNumBuy,
 * the per-unit price, and the requester's name.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RequestBuyGood
    {
        [ProtoMember(1)]
        public int nGoodID;

        [ProtoMember(2)]
        public long nDBID;

        [ProtoMember(3)]
        public int nNumBuy;

        [ProtoMember(4)]
        public int nCurNumBuy;

        /// <summary>
        /// 每个出的钻石
        /// </summary>
        [ProtoMember(5)]
        public int nPrice;

        /// <summary>
        /// 求购的人
        /// </summary>
        [ProtoMember(6)]
        public string strRoleName;
    }
}
