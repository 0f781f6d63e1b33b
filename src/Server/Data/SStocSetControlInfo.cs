/*
 * Carries one setting as a string, not a bool, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SStocSetControlInfo
    {
        [ProtoMember(1)]
        public string bBuglyEnable;
    }
}
