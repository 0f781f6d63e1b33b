/*
 * Protobuf contract carrying two boolean flags, IsBangDing and IsAdult, as tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FangChenMiSeverData
    {
        [ProtoMember(1)]
        public bool IsBangDing;

        [ProtoMember(2)]
        public bool IsAdult;
    }
}
