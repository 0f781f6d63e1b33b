/*
 * Returns a Result code, a 64-bit DBID and the Using value for one item.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMountV2EquipOp
    {
        [ProtoMember(1)]
        public int Result;

        [ProtoMember(2)]
        public long DBID;

        [ProtoMember(3)]
        public int Using;
    }
}
