/*
 * Describes one item instance as a flat protobuf-net message, with scalars and strings spread over
 * tags 1 to 35 and collections at tags 20, 21, 28, 30 to 32, 34 and 35. No collection is
 * initialised, so each arrives null when the sender left it empty or unset, and readers must check
 * before enumerating. Tags run from 1 to 35 without gaps. A new field needs an unused number,
 * because reusing one breaks readers built against the old layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 服务器通知客户端新增一个物品（CMD_SPR_ADD_GOODS）
    /// </summary>
    [ProtoContract]
    public class AddGoodsData
    {
        [ProtoMember(1)]
        public int roleID;

        /// <summary>
        /// id is a 64-bit value separate from the 32-bit goodsID; both are sent, and neither is
        /// derived from the other here.
        /// </summary>
        [ProtoMember(2)]
        public long id;

        [ProtoMember(3)]
        public int goodsID;

        [ProtoMember(4)]
        public int forgeLevel;

        [ProtoMember(5)]
        public int quality;

        [ProtoMember(6)]
        public int goodsNum;

        [ProtoMember(7)]
        public int binding;

        [ProtoMember(8)]
        public int site;

        [ProtoMember(9)]
        public string jewellist;

        [ProtoMember(10)]
        public int newHint;

        [ProtoMember(11)]
        public string newEndTime;

        [ProtoMember(12)]
        public int addPropIndex;

        [ProtoMember(13)]
        public int bornIndex;

        [ProtoMember(14)]
        public int lucky;

        [ProtoMember(15)]
        public int strong;

        [ProtoMember(16)]
        public int ExcellenceProperty;

        [ProtoMember(17)]
        public int nAppendPropLev;

        [ProtoMember(18)]
        public int ChangeLifeLevForEquip;

        [ProtoMember(19)]
        public int bagIndex;

        [ProtoMember(20)]
        public List<long> washProps;

        [ProtoMember(21)]
        public Dictionary<long, double> ExcellenceDic;

        [ProtoMember(22)]
        public int InsureCount;

        [ProtoMember(23)]
        public int nIdentified;

        [ProtoMember(24)]
        public int nIsPick;

        [ProtoMember(25)]
        public string GainTime;

        [ProtoMember(26)]
        public int LuckyHit;

        [ProtoMember(27)]
        public int EquipAwakeLevel;

        [ProtoMember(28)]
        public Dictionary<int, double> ZhuiJiaDic;

        [ProtoMember(29)]
        public int Epigraph_SuitID;

        [ProtoMember(30)]
        public Dictionary<long, double> Epigraph_BaseProps;

        [ProtoMember(31)]
        public Dictionary<long, double> Epigraph_RandomProps;

        [ProtoMember(32)]
        public Dictionary<long, double> Refining_Props;

        [ProtoMember(33)]
        public int forge_star;

        /// <summary>
        /// Each RandomOutProp entry is a nested message, encoded by that type's own contract.
        /// </summary>
        [ProtoMember(34)]
        public List<RandomOutProp> fulingPorps;

        [ProtoMember(35)]
        public Dictionary<long, double> Epigraph_JinJieProps;
    }
}
