/*
 * Full detail view of one BH: name, bulletin, zone, BZ role, level, money, share and verify
 * settings, and its members as nested BangHuiMemberData messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiDetailData
    {
        [ProtoMember(1)]
        public string BHBulletin;

        [ProtoMember(2)]
        public string BHName;

        [ProtoMember(3)]
        public int ZoneID;

        [ProtoMember(4)]
        public string BZRoleName;

        /// <summary>
        /// ZoneSeqIDStr is a string here, while BangHuiItemData.ZoneSeqID is an int, so values
        /// cannot be copied between the two without conversion.
        /// </summary>
        [ProtoMember(5)]
        public string ZoneSeqIDStr;

        [ProtoMember(6)]
        public int QiLevel;

        [ProtoMember(7)]
        public int TotalNum;

        [ProtoMember(8)]
        public int TotalMoney;

        [ProtoMember(9)]
        public int BZRoleID;

        [ProtoMember(10)]
        public string PlateformGroup;

        [ProtoMember(11)]
        public int BHID;

        [ProtoMember(12)]
        public int DailyFuliState;

        [ProtoMember(13)]
        public int ShareStatus;

        [ProtoMember(14)]
        public int ShareMoneyNum;

        [ProtoMember(15)]
        public bool NormalFenHong;

        [ProtoMember(16)]
        public int TotalCombatForce;

        [ProtoMember(17)]
        public int IsVerify;

        /// <summary>
        /// MgrItemList is not initialised and arrives null when no members are sent.
        /// </summary>
        [ProtoMember(18)]
        public List<BangHuiMemberData> MgrItemList;
    }
}
