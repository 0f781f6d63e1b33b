/*
 * Names a role and the index of one hole as two int tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_GradeUp
    {
        [ProtoMember(1)]
        public int nRoleID;

        [ProtoMember(2)]
        public int nHoleIndex;
    }
}
