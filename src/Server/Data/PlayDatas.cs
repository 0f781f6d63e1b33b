/*
 * Protobuf profile of one player, holding the occupation and ZhuanZhiLv, the player and ZhanMeng
 * names, RoleDuanWei, the role id, openid and head icon URL; PlayerZhanLi is sent as a string, not
 * a number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class PlayDatas
    {
        [ProtoMember(1)]
        public int Occupation;

        [ProtoMember(2)]
        public int ZhuanZhiLv;

        [ProtoMember(3)]
        public string PlayerName;

        [ProtoMember(4)]
        public string ZhanMengName;

        [ProtoMember(5)]
        public string PlayerZhanLi;

        [ProtoMember(6)]
        public int RoleDuanWei;

        [ProtoMember(7)]
        public int RoleID;

        [ProtoMember(8)]
        public string openid;

        [ProtoMember(9)]
        public string headIconURL;
    }
}
