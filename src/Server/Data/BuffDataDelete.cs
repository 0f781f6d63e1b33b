/*
 * Identifies a buff entry by RID and ItemID; ItemID matches the field of the same name in
 * BuffData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffDataDelete
    {
        [ProtoMember(1)]
        public int RID;

        [ProtoMember(2)]
        public int ItemID;
    }
}
