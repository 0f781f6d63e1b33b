/*
 * One BH row for a list: IDs, zone, BZ role details, level, member count, combat force, name and
 * bulletin; BangHuiListData sends many of these.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiItemData
    {
        [ProtoMember(1)]
        public int BHID;

        [ProtoMember(2)]
        public int ZoneID;

        [ProtoMember(3)]
        public int BZRoleID;

        [ProtoMember(4)]
        public string BZRoleName;

        [ProtoMember(5)]
        public int BZLevel;

        [ProtoMember(6)]
        public int BZOccupation;

        [ProtoMember(7)]
        public string openid;

        [ProtoMember(8)]
        public string headIconURL;

        [ProtoMember(9)]
        public int QiLevel;

        [ProtoMember(10)]
        public int TotalNum;

        [ProtoMember(11)]
        public int TotalCombatForce;

        [ProtoMember(12)]
        public string BHName;

        /// <summary>
        /// The layout is fixed by tag numbers, not by declaration order; new fields must use 15 or
        /// higher.
        /// </summary>
        [ProtoMember(13)]
        public int ZoneSeqID;

        [ProtoMember(14)]
        public string Bulletin;
    }
}
