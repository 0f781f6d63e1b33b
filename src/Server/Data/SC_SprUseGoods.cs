/*
 * Returns an Error code, the 64-bit DbId of the goods and a Cnt value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SC_SprUseGoods
    {
        [ProtoMember(1)]
        public int Error;

        [ProtoMember(2)]
        public long DbId;

        [ProtoMember(3)]
        public int Cnt;
    }
}
