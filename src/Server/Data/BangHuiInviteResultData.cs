/*
 * Identifies a role (ID, name, vip, occ, sex, zhuanZhiLv, openid, headIconURL) and a BH by ID and
 * name in one protobuf-net message. Field names here are lower camel case, unlike the similar
 * BangHuiApplyerData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiInviteResultData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public string roleName;

        [ProtoMember(3)]
        public int bhid;

        [ProtoMember(4)]
        public string bhName;

        [ProtoMember(5)]
        public int vip;

        [ProtoMember(6)]
        public int occ;

        [ProtoMember(7)]
        public int sex;

        [ProtoMember(8)]
        public int zhuanZhiLv;

        [ProtoMember(9)]
        public string openid;

        [ProtoMember(10)]
        public string headIconURL;
    }
}
