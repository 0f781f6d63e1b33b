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
        public int ServerID;

        [ProtoMember(3)]
        public string WinBangHuiName;

        [ProtoMember(4)]
        public int Rank;

        [ProtoMember(5)]
        public int KillNum;

        [ProtoMember(6)]
        public int KilledNum;

        [ProtoMember(7)]
        public int AddBangGong;

        [ProtoMember(8)]
        public int AddBindZuan;

        [ProtoMember(9)]
        public int AddGoods;

        [ProtoMember(10)]
        public int LingDiId;
    }
}
