/*
 * Protobuf message holding one player's line of a battle result: attack and MVP flags, counts,
 * side, role ID, points and identity strings.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Share.Protocol
{
    /// <summary>
    /// protobuf-net matches members by these tag numbers, not by field names, so renaming a field
    /// keeps the wire format while changing or reusing a number breaks it with the other side.
    /// </summary>
    [ProtoContract]
    public class IronBloodResult
    {
        [ProtoMember(1)]
        public bool bIsFirstAttacker;

        [ProtoMember(2)]
        public bool bIsLastAttacker;

        [ProtoMember(3)]
        public bool bIsMVP;

        [ProtoMember(4)]
        public string headIconURL;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int nDeadCount;

        [ProtoMember(7)]
        public int nKilledMonsterCount;

        [ProtoMember(8)]
        public int nPaiMing;

        [ProtoMember(9)]
        public int nPlayerSide;

        [ProtoMember(10)]
        public int nRoleID;

        [ProtoMember(11)]
        public int nSelfPoint;

        [ProtoMember(12)]
        public int Occupation;

        [ProtoMember(13)]
        public string openid;

        [ProtoMember(14)]
        public string strGuildName;

        [ProtoMember(15)]
        public string strRoleName;
    }
}
