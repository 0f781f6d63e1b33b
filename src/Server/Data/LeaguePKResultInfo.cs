/*
 * Protobuf row in LeaguePKResult.rankList for one role: TotalJiFen, KillNum, KilledNum, RoleID,
 * Rank, Name, FactionName, Occ, ZhuanShen and MaxKillNum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LeaguePKResultInfo
    {
        [ProtoMember(1)]
        public int TotalJiFen;

        [ProtoMember(2)]
        public int KillNum;

        [ProtoMember(3)]
        public int KilledNum;

        [ProtoMember(4)]
        public int RoleID;

        /// <summary>
        /// Rank travels inside each row, so it does not depend on where the row sits in the list.
        /// </summary>
        [ProtoMember(5)]
        public int Rank;

        [ProtoMember(6)]
        public string Name;

        [ProtoMember(7)]
        public string FactionName;

        [ProtoMember(8)]
        public int Occ;

        [ProtoMember(9)]
        public int ZhuanShen;

        [ProtoMember(10)]
        public int MaxKillNum;
    }
}
