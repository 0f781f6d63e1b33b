/*
 * One buffer entry: ID, 64-bit StartTime, unsigned BufferVal, BufferSecs and BufferType. Tags 1 to
 * 3 match BufferDataMini.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BufferData
    {
        [ProtoMember(1)]
        public int BufferID;

        [ProtoMember(2)]
        public long StartTime;

        [ProtoMember(3)]
        public uint BufferVal;

        [ProtoMember(4)]
        public int BufferSecs;

        [ProtoMember(5)]
        public int BufferType;
    }
}
