/*
 * A role's ShareLuckTimes with zone, profile, level and YunShi values, as one protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiRoleLuckShareData
    {
        [ProtoMember(1)]
        public int ZoneID;

        [ProtoMember(2)]
        public int ShareLuckTimes;

        [ProtoMember(3)]
        public string RoleName;

        [ProtoMember(4)]
        public int BangHuiMemberCombatForce;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public long VIPExp;

        [ProtoMember(7)]
        public int Occupation;

        [ProtoMember(8)]
        public string openid;

        [ProtoMember(9)]
        public string headIconURL;

        [ProtoMember(10)]
        public int ZhuanZhiLv;

        [ProtoMember(11)]
        public int YunShi;

        /// <summary>
        /// These fields overlap BangHuiMemberData by name, but the tags differ (RoleID is tag 12
        /// here and tag 5 there), so one cannot be decoded as the other.
        /// </summary>
        [ProtoMember(12)]
        public int RoleID;
    }
}
