/*
 * Wraps one BuffData as a nested message, together with the RID it applies to.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffDataUpdate
    {
        [ProtoMember(1)]
        public BuffData BuffData;

        [ProtoMember(2)]
        public int RID;
    }
}
