/*
 * Protobuf settlement message for one LingDiId: the Win value, the ranked KFLDJieSuanRankItem
 * list, the winning BangHuiName and ServerID, then Rank, KillNum, KilledNum and the AddBangGong,
 * AddBindZuan and AddGoods values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDJieSuanData
    {
        [ProtoMember(1)]
        public int Win;

        [ProtoMember(2)]
        public List<KFLDJieSuanRankItem> JieSuanRank;

        [ProtoMember(3)]
        public int ServerID;

        [ProtoMember(4)]
        public string WinBangHuiName;

        [ProtoMember(5)]
        public int Rank;

        [ProtoMember(6)]
        public int KillNum;

        [ProtoMember(7)]
        public int KilledNum;

        [ProtoMember(8)]
        public int AddBangGong;

        [ProtoMember(9)]
        public int AddBindZuan;

        [ProtoMember(10)]
        public List<GoodsData> AddGoods;

        /// <summary>
        /// LingDiId sits at tag 11, last on the wire, even though it identifies the record.
        /// </summary>
        [ProtoMember(11)]
        public int LingDiId;
    }
}
