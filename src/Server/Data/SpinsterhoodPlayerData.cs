/*
 * Protobuf message with one player's display data: role name and ID, level, occupation,
 * m_nChangeLifeLev, openid, head icon URL, VipLv and combat force. The m_n prefixes are only part
 * of the names; tags 1 to 9 decide the encoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpinsterhoodPlayerData
    {
        [ProtoMember(1)]
        public string m_nRoleName;

        [ProtoMember(2)]
        public int m_nLevel;

        [ProtoMember(3)]
        public int m_nOccupation;

        [ProtoMember(4)]
        public int m_nChangeLifeLev;

        [ProtoMember(5)]
        public int m_nRoleID;

        [ProtoMember(6)]
        public string openid;

        [ProtoMember(7)]
        public string headIconURL;

        [ProtoMember(8)]
        public int VipLv;

        [ProtoMember(9)]
        public int m_nCombatForce;
    }
}
