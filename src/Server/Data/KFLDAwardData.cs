/*
 * Protobuf reply with a resultCode and awardDict, which maps int keys to GoodsData lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDAwardData
    {
        [ProtoMember(1)]
        public int resultCode;

        /// <summary>
        /// 领地ID → 该领地的专属奖励物品
        /// </summary>
        [ProtoMember(2)]
        public Dictionary<int, List<GoodsData>> awardDict;
    }
}
