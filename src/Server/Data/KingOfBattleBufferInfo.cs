/*
 * Protobuf pair of the BufferAddValue and BufferTime integers for one buffer entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleBufferInfo
    {
        [ProtoMember(1)]
        public int BufferAddValue;

        [ProtoMember(2)]
        public int BufferTime;
    }
}
