using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BinFenHuiKuiData
    {
        [ProtoMember(1)]
        public int Point;
    }
}
