/*
 * Protobuf message with ShiJianType, three SubValue ints, OtherRoleName and RoleName, RoleZhiWu,
 * and CreateTime as a string. Tag 2 holds SubValue2 and tag 4 holds SubValue1, so the tags do not
 * follow the digits in the names.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ZhanMengShiJianData
    {
        [ProtoMember(1)]
        public int ShiJianType;

        [ProtoMember(2)]
        public int SubValue2;

        [ProtoMember(3)]
        public int SubValue3;

        [ProtoMember(4)]
        public int SubValue1;

        [ProtoMember(5)]
        public string OtherRoleName;

        [ProtoMember(6)]
        public string CreateTime;

        [ProtoMember(7)]
        public int RoleZhiWu;

        [ProtoMember(8)]
        public string RoleName;
    }
}
