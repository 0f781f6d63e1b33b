/*
 * Carries a single 64-bit EndTime under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ChuanGongData
    {
        [ProtoMember(1)]
        public long EndTime;
    }
}
