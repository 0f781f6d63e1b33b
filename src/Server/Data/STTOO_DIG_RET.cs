/*
 * Returns the award item DB ids, a bIsDouble flag and an error code; false and zero are omitted on
 * the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class STTOO_DIG_RET
    {
        [ProtoMember(1)]
        public List<int> ltDigAwardItemDBID;

        [ProtoMember(2)]
        public bool bIsDouble;

        [ProtoMember(3)]
        public int nErrCode;
    }
}
