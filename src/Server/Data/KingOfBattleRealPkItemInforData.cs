using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// Protobuf row for one role in the red or blue list of KingOfBattleRealPkInforData:
    /// TotalJiFen, KillSize, DieSize, Rank, RoleId, Rolename and MaxKContinuKill.
    /// </summary>
    [ProtoContract]
    public class KingOfBattleRealPkItemInforData
    {
        [ProtoMember(1)]
        public int TotalJiFen;

        [ProtoMember(2)]
        public int KillSize;

        [ProtoMember(3)]
        public int DieSize;

        [ProtoMember(4)]
        public int Rank;

        [ProtoMember(5)]
        public int RoleId;

        [ProtoMember(6)]
        public string Rolename;

        [ProtoMember(7)]
        public int MaxKContinuKill;
    }
}
