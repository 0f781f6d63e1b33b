/*
 * Protobuf-net result summary for one FuBenID: the awards AwardExp, AwardBangGong and AwardJinBi,
 * the elapsed UsedSecs, a TotalScore, and kill, time and die scores, each with a matching maximum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FuBenTongGuanData
    {
        [ProtoMember(1)]
        public int FuBenID;

        [ProtoMember(2)]
        public int AwardExp;

        [ProtoMember(3)]
        public int AwardBangGong;

        [ProtoMember(4)]
        public int UsedSecs;

        /// <summary>
        /// Nothing here computes TotalScore from the part scores; it carries whatever value the
        /// sender set.
        /// </summary>
        [ProtoMember(5)]
        public int TotalScore;

        [ProtoMember(6)]
        public int KillNum;

        [ProtoMember(7)]
        public int KillScore;

        [ProtoMember(8)]
        public int MaxKillScore;

        [ProtoMember(9)]
        public int TimeScore;

        [ProtoMember(10)]
        public int MaxTimeScore;

        [ProtoMember(11)]
        public int DieCount;

        [ProtoMember(12)]
        public int DieScore;

        [ProtoMember(13)]
        public int MaxDieScore;

        [ProtoMember(14)]
        public int AwardJinBi;

        /// <summary>
        /// GoodsIDList holds bare item ids, with no counts and no GoodsData.
        /// </summary>
        [ProtoMember(15)]
        public List<int> GoodsIDList;
    }
}
