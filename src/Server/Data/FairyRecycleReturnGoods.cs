/*
 * Protobuf reply with an error code, a list of FairyCostGoods entries and a totalReturnLingJing
 * total.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FairyRecycleReturnGoods
    {
        [ProtoMember(1)]
        public int ErrCode;

        [ProtoMember(2)]
        public List<FairyCostGoods> RetList;

        [ProtoMember(3)]
        public int totalReturnLingJing;
    }
}
