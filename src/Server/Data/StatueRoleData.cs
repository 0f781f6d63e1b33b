/*
 * Protobuf message wrapping one RoleDataMini as a nested message on tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class StatueRoleData
    {
        [ProtoMember(1)]
        public RoleDataMini MyRoleDataMini;
    }
}
