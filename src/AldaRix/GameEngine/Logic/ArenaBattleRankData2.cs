/*
 * A protobuf-net message holding one ranking row. The ProtoMember tags 1 to 4, not the field
 * order, decide the wire layout, so the tags must stay as they are.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class ArenaBattleRankData2
    {
        [ProtoMember(1)]
        public string RoleName;

        [ProtoMember(2)]
        public int Rank;

        [ProtoMember(3)]
        public int Damage;

        [ProtoMember(4)]
        public int Occupation;
    }
}
