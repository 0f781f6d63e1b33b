/*
 * Carries a result code, role and mount ids, StarExp, FailedNum and an ActiveSkin int list; an
 * empty list is not sent and arrives as null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMountUp
    {
        [ProtoMember(1)]
        public int Result;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int MountID;

        [ProtoMember(4)]
        public int StarExp;

        [ProtoMember(5)]
        public int FailedNum;

        [ProtoMember(6)]
        public List<int> ActiveSkin;
    }
}
