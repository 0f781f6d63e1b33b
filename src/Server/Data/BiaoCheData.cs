/*
 * Holds a single CurrentLifeV value under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BiaoCheData
    {
        [ProtoMember(1)]
        public int CurrentLifeV;
    }
}
