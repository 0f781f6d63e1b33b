/*
 * Protobuf-net snapshot of one team member. It holds identity (RoleID, RoleName, openid,
 * headIconURL, ServerId), progression (Level, ChangeLifeLev, ZhuanZhiLv, VipLv, Occupation),
 * CombatForce, OnlineState, MapCode and life values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopyTeamMemberData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int ChangeLifeLev;

        [ProtoMember(3)]
        public int CombatForce;

        [ProtoMember(4)]
        public string RoleName;

        [ProtoMember(5)]
        public int OnlineState;

        [ProtoMember(6)]
        public int MapCode;

        [ProtoMember(7)]
        public int CurrentLifeV;

        [ProtoMember(8)]
        public int Occupation;

        [ProtoMember(9)]
        public string openid;

        [ProtoMember(10)]
        public string headIconURL;

        [ProtoMember(11)]
        public int Level;

        /// <summary>
        /// MaxLifeV is a float while CurrentLifeV is an int, so a life ratio comes out as a float
        /// division: for example, 500 / 2000f gives 0.25.
        /// </summary>
        [ProtoMember(12)]
        public float MaxLifeV;

        [ProtoMember(13)]
        public int ZhuanZhiLv;

        [ProtoMember(14)]
        public int VipLv;

        [ProtoMember(15)]
        public int ServerId;
    }
}
