/*
 * Returns an ErrorCode and the current CurrZhuLingValue as two int tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCWingZhuLing
    {
        [ProtoMember(1)]
        public int ErrorCode;

        [ProtoMember(2)]
        public int CurrZhuLingValue;
    }
}
