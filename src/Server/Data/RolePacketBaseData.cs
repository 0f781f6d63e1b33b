/*
 * Carries a role's basic identity and display values (name, id, occupation, user id, head URL, VIP
 * and level) as a protobuf-net contract; null strings are simply not written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RolePacketBaseData
    {
        [ProtoMember(1)]
        public string RoleName;

        [ProtoMember(2)]
        public int RoleId;

        [ProtoMember(3)]
        public int Occupation;

        [ProtoMember(4)]
        public string UserID;

        [ProtoMember(5)]
        public string HeadURL;

        [ProtoMember(6)]
        public int RoleVIP;

        [ProtoMember(7)]
        public int RoleLevel;
    }
}
