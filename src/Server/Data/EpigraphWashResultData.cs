using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EpigraphWashResultData
    {
        [ProtoMember(1)]
        public int result;
    }
}
