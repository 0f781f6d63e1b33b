/*
 * Protobuf record for one role's entry in the HYSYResultData lists: identity fields, battle counts
 * and awards, with tags 1 to 15 fixing the wire slots.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYResultInfo
    {
        [ProtoMember(1)]
        public int nRoleID;

        [ProtoMember(2)]
        public int nResult;

        [ProtoMember(3)]
        public int nFirstWin;

        /// <summary>
        /// Awards are stored as a list of pairs rather than a Dictionary, so the same key may
        /// appear more than once; an empty list is not written and reads back as null.
        /// </summary>
        [ProtoMember(4)]
        public List<KeyValuePair<int, int>> nAwardGoods;

        [ProtoMember(5)]
        public int nAwardShengWang;

        [ProtoMember(6)]
        public int nAwardExp;

        [ProtoMember(7)]
        public string nHeadIconURL;

        [ProtoMember(8)]
        public int nZhuanZhiLv;

        [ProtoMember(9)]
        public int nDeadCount;

        [ProtoMember(10)]
        public int nKillCount;

        [ProtoMember(11)]
        public int nSelfPoint;

        [ProtoMember(12)]
        public int nOccupation;

        [ProtoMember(13)]
        public string nOpenID;

        [ProtoMember(14)]
        public int nServerId;

        [ProtoMember(15)]
        public string nStrRoleName;
    }
}
