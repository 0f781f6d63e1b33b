using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RequestBuyGood
    {
        [ProtoMember(1)]
        public int nGoodID;

        [ProtoMember(2)]
        public long nDBID;

        [ProtoMember(3)]
        public int nNumBuy;

        [ProtoMember(4)]
        public int nCurNumBuy;
    }
}
