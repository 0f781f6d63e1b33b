/*
 * Protobuf contract for one face-to-face trade between two roles. For each side it holds the goods
 * and money put in and a confirm flag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 面对面交易的当前内容(EXCHANGEDATA): 双方放入的物品和金币, 是否已确认交易
    /// </summary>
    [ProtoContract]
    public class ExchangeData
    {
        /// <summary>
        /// Proto member numbers must stay fixed, or stored and sent messages decode into the wrong
        /// fields.
        /// </summary>
        [ProtoMember(1)]
        public int ExchangeID;
        /// <summary>
        /// 发起交易的角色
        /// </summary>
        [ProtoMember(2)]
        public int RequestRoleID;
        /// <summary>
        /// 同意交易的角色
        /// </summary>
        [ProtoMember(3)]
        public int AgreeRoleID;
        /// <summary>
        /// Goods from the requesting role; AgreeGoodsList holds the agreeing role's.
        /// </summary>
        [ProtoMember(4)]
        public List<GoodsData> RequestGoodsList;
        [ProtoMember(5)]
        public List<GoodsData> AgreeGoodsList;
        [ProtoMember(6)]
        public int RequestMoney;
        [ProtoMember(7)]
        public int AgreeMoney;
        /// <summary>
        /// 已确认交易(1)
        /// </summary>
        [ProtoMember(8)]
        public int RequestDone;
        /// <summary>
        /// The agreeing role's counterpart of RequestDone.
        /// </summary>
        [ProtoMember(9)]
        public int AgreeDone;
    }
}
