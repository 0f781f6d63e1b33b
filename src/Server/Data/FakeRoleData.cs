/*
 * Protobuf contract pairing a RoleDataMini with a FakeRoleID and a FakeRoleType, as tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FakeRoleData
    {
        [ProtoMember(1)]
        public RoleDataMini MyRoleDataMini;

        [ProtoMember(2)]
        public int FakeRoleID;

        [ProtoMember(3)]
        public int FakeRoleType;
    }
}
