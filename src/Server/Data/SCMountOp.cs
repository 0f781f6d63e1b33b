/*
 * Carries a Result code, a role id and a mount id, with IsUse and IsRiding sent as int values
 * under tags 4 and 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMountOp
    {
        [ProtoMember(1)]
        public int Result;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int MountID;

        [ProtoMember(4)]
        public int IsUse;

        [ProtoMember(5)]
        public int IsRiding;
    }
}
