/*
 * One member row with online state, role details, BHZhiwu, VIP experience, log-off time, and
 * contribution and YunShi values, nested in BangHuiDetailData.MgrItemList.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiMemberData
    {
        [ProtoMember(1)]
        public int OnlineState;

        [ProtoMember(2)]
        public string RoleName;

        [ProtoMember(3)]
        public int BangHuiMemberCombatForce;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int RoleID;

        [ProtoMember(6)]
        public int BHZhiwu;

        /// <summary>
        /// VIPExp is an int here but a long in BangHuiRoleLuckShareData; both use varint encoding,
        /// so widening this field keeps the wire format.
        /// </summary>
        [ProtoMember(7)]
        public int VIPExp;

        [ProtoMember(8)]
        public int LogOffTime;

        [ProtoMember(9)]
        public int Occupation;

        [ProtoMember(10)]
        public string openid;

        [ProtoMember(11)]
        public string headIconURL;

        [ProtoMember(12)]
        public int ZhuanZhiLv;

        [ProtoMember(13)]
        public int TotalBangGong;

        [ProtoMember(14)]
        public int YunShi;

        [ProtoMember(15)]
        public int BangGong;

        [ProtoMember(16)]
        public int Sex;
    }
}
