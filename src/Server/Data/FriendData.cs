/*
 * Protobuf-net entry for one relation between m_nRoleID and OtherRoleID: a FriendType, a DbID, and
 * the other role's name, online state, occupation, openid, head icon, level, VIP level, combat
 * force and ZhuanZhiLv.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FriendData
    {
        [ProtoMember(1)]
        public int FriendType;

        [ProtoMember(2)]
        public int OtherRoleID;

        [ProtoMember(3)]
        public int DbID;

        [ProtoMember(4)]
        public int m_nRoleID;

        [ProtoMember(5)]
        public string OtherRoleName;

        [ProtoMember(6)]
        public int OnlineState;

        [ProtoMember(7)]
        public int Occupation;

        [ProtoMember(8)]
        public string openid;

        [ProtoMember(9)]
        public string headIconURL;

        [ProtoMember(10)]
        public int OtherLevel;

        [ProtoMember(11)]
        public int VipLv;

        [ProtoMember(12)]
        public int FriendCombatForce;

        [ProtoMember(13)]
        public int ZhuanZhiLv;
    }
}
