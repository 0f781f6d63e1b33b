/*
 * Protobuf entry for one PaiHang row, carrying two integer values, the role's id, name,
 * occupation, server, faction, openid and head icon URL, and several integer status fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class PaiHangItemData
    {
        /// <summary>
        /// Val2 carries tag 1 and Val1 carries tag 2, and peers match fields by tag, not by name or
        /// declaration order.
        /// </summary>
        [ProtoMember(1)]
        public int Val2;

        [ProtoMember(2)]
        public int Val1;

        [ProtoMember(3)]
        public string ShieldData;

        [ProtoMember(4)]
        public int RoleID;

        [ProtoMember(5)]
        public int StartUpCenter;

        [ProtoMember(6)]
        public int QQVip;

        [ProtoMember(7)]
        public int TencentVedioVip;

        [ProtoMember(8)]
        public int Occupation;

        [ProtoMember(9)]
        public int ZhuanZhiLevel;

        [ProtoMember(10)]
        public string RoleName;

        [ProtoMember(11)]
        public int ServerID;

        [ProtoMember(12)]
        public string openid;

        [ProtoMember(13)]
        public string headIconURL;

        [ProtoMember(14)]
        public string FactionName;
    }
}
