/*
 * Carries a money type and a number of times as two int tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class STTOO_DIG
    {
        [ProtoMember(1)]
        public int nDigMoneyType;

        [ProtoMember(2)]
        public int nDigTimes;
    }
}
