/*
 * Tags 1 to 3 match BufferData exactly, so BufferData bytes decode here, with BufferSecs and
 * BufferType skipped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BufferDataMini
    {
        [ProtoMember(1)]
        public int BufferID;

        [ProtoMember(2)]
        public long StartTime;

        [ProtoMember(3)]
        public uint BufferVal;
    }
}
