/*
 * Protobuf-net description of one team: its CopyTeamMemberData list, the leader's role id, a long
 * TeamID, a target type, and a MinLevel to MaxLvl range.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopyTeamData
    {
        [ProtoMember(1)]
        public List<CopyTeamMemberData> TeamRoles;

        [ProtoMember(2)]
        public int LeaderRoleID;

        [ProtoMember(3)]
        public long TeamID;

        [ProtoMember(4)]
        public int TeamTargetType;

        [ProtoMember(5)]
        public int MinLevel;

        [ProtoMember(6)]
        public int MaxLvl;
    }
}
