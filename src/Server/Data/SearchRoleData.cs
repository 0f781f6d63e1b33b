/*
 * Protobuf message for one role's summary: RoleID, Occupation, openid and headIconURL strings,
 * RoleName, Level, VipLv, CombatForce and ZhuanZhiLv, on tags 1 to 9 in declaration order.
 * Changing a tag number makes the two ends disagree on the wire layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SearchRoleData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int Occupation;

        [ProtoMember(3)]
        public string openid;

        [ProtoMember(4)]
        public string headIconURL;

        [ProtoMember(5)]
        public string RoleName;

        [ProtoMember(6)]
        public int Level;

        [ProtoMember(7)]
        public int VipLv;

        [ProtoMember(8)]
        public int CombatForce;

        [ProtoMember(9)]
        public int ZhuanZhiLv;
    }
}
