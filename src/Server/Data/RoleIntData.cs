/*
 * Pairs a role id with one int value in a two-tag protobuf-net contract.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RoleIntData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int IntData;
    }
}
