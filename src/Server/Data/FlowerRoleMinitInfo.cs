/*
 * Protobuf-net profile of one role, sent inside FlowerRoleRsp: occupation, roleName, the meili and
 * qinmi ints, toRoleId, and the openId and headUrl strings.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerRoleMinitInfo
    {
        [ProtoMember(1)]
        public int occupation;

        [ProtoMember(2)]
        public string roleName;

        [ProtoMember(3)]
        public int meili;

        [ProtoMember(4)]
        public int toRoleId;

        [ProtoMember(5)]
        public int qinmi;

        [ProtoMember(6)]
        public string openId;

        [ProtoMember(7)]
        public string headUrl;
    }
}
