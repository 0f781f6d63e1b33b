/*
 * Protobuf pair giving the RoleCount for one BHName.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LuoLanChengZhanRoleCountData
    {
        [ProtoMember(1)]
        public string BHName;

        [ProtoMember(2)]
        public int RoleCount;
    }
}
