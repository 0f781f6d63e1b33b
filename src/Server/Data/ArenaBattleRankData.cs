/*
 * One ranking row (role ID, name, occupation, ZhuanZhiLv, rank and score) as a protobuf-net
 * message; ArenaBattleRankList sends a list of these.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ArenaBattleRankData
    {
        [ProtoMember(1)]
        public int ZhuanZhiLv;

        [ProtoMember(2)]
        public string RoleName;

        [ProtoMember(3)]
        public int Rank;

        [ProtoMember(4)]
        public int Score;

        [ProtoMember(5)]
        public int Occupation;

        [ProtoMember(6)]
        public int RoleId;
    }
}
