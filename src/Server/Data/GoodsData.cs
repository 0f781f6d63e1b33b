/*
 * Protobuf-net description of one item instance, the payload that many messages in this namespace
 * embed. It covers identity and placement (GoodsID, long Id, BagIndex, Site), counts, binding and
 * sale prices. It also holds forge, refining, epigraph, jewel, awake, FuMo and RongLian state,
 * plus several property maps. Clone gives callers a shallow copy.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GoodsData
    {
        [ProtoMember(1)]
        public int GoodsID;

        [ProtoMember(2)]
        public int GCount;

        [ProtoMember(3)]
        public int Quality;

        [ProtoMember(4)]
        public int NeedCount;

        [ProtoMember(5)]
        public int Using;

        [ProtoMember(6)]
        public long Id;

        [ProtoMember(7)]
        public int BagIndex;

        [ProtoMember(8)]
        public int nIdentified;

        [ProtoMember(9)]
        public int Forge_level;

        [ProtoMember(10)]
        public int Site;

        [ProtoMember(11)]
        public int InsureCount;

        /// <summary>
        /// ExcellenceDic and the two Epigraph maps above have no initializer, so they are null
        /// unless set locally or received.
        /// </summary>
        [ProtoMember(12)]
        public Dictionary<long, double> ExcellenceDic;

        [ProtoMember(13)]
        public Dictionary<long, double> Epigraph_BaseProps;

        [ProtoMember(14)]
        public Dictionary<long, double> Epigraph_RandomProps;

        [ProtoMember(15)]
        public int Binding;

        [ProtoMember(16)]
        public int SaleYuanBao;

        [ProtoMember(17)]
        public int AppendPropLev;

        [ProtoMember(18)]
        public int EquipAwakeLevel;

        /// <summary>
        /// Refining_Props, Epigraph_JinJieProps, propDir and Refining_NoSave_Props start as empty
        /// dictionaries on a new instance, unlike the other maps, so adding to them needs no null
        /// check there.
        /// </summary>
        [ProtoMember(19)]
        public Dictionary<long, double> Refining_Props = new Dictionary<long, double>();

        /// <summary>
        /// Jewellist and JewellistGoodsId are plain strings; any structure inside them lives in
        /// their text, which this class never parses.
        /// </summary>
        [ProtoMember(20)]
        public string Jewellist;

        [ProtoMember(21)]
        public Dictionary<long, double> Epigraph_JinJieProps = new Dictionary<long, double>();

        [ProtoMember(22)]
        public int Epigraph_SuitId;

        /// <summary>
        /// ZhuiJiaDic is keyed by int, while the other double-valued property maps use long keys.
        /// </summary>
        [ProtoMember(23)]
        public Dictionary<int, double> ZhuiJiaDic;

        [ProtoMember(24)]
        public int RongLianLevel;

        [ProtoMember(25)]
        public string JewellistGoodsId;

        [ProtoMember(26)]
        public int ChangeLifeLevForEquip;

        [ProtoMember(27)]
        public int FuMoType;

        [ProtoMember(28)]
        public int FuMoGoodsID;

        [ProtoMember(29)]
        public double FuMoTypeValue;

        [ProtoMember(30)]
        public int FuMoTypeID;

        [ProtoMember(31)]
        public int Lucky;

        [ProtoMember(32)]
        public int SaleMoney1;

        [ProtoMember(33)]
        public int Forge_Star;

        /// <summary>
        /// GainTime, Endtime and Starttime are strings, not DateTime, so comparing them as times
        /// needs parsing first.
        /// </summary>
        [ProtoMember(34)]
        public string GainTime;

        [ProtoMember(35)]
        public string Endtime;

        [ProtoMember(36)]
        public string Starttime;

        [ProtoMember(37)]
        public int flagType;

        [ProtoMember(38)]
        public List<RandomOutProp> SurfaceFuLing;

        [ProtoMember(39)]
        public string Props;

        [ProtoMember(40)]
        public int AddPropIndex;

        [ProtoMember(41)]
        public int BornIndex;

        [ProtoMember(42)]
        public int Strong;

        [ProtoMember(43)]
        public int ExcellenceInfo;

        [ProtoMember(44)]
        public int SaleYinPiao;

        [ProtoMember(45)]
        public List<long> WashProps;

        [ProtoMember(46)]
        public Dictionary<int, int> propDir = new Dictionary<int, int>();

        [ProtoMember(47)]
        public int nIsPick;

        [ProtoMember(48)]
        public Dictionary<long, double> Refining_NoSave_Props = new Dictionary<long, double>();

        [ProtoMember(49)]
        public int LuckyHit;

        [ProtoMember(50)]
        public int RongLianValue;

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares every Dictionary and List
        /// with the original. For example, adding a key to clone.propDir also changes this item's
        /// propDir. Assign new collections to the clone before changing them when the two copies
        /// must differ.
        /// </summary>
        public GoodsData Clone()
        {
            return (GoodsData)MemberwiseClone();
        }
    }
}
