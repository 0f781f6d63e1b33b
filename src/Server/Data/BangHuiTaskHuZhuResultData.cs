/*
 * Carries only a Result code; zero is the default and is not written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiTaskHuZhuResultData
    {
        [ProtoMember(1)]
        public int Result;
    }
}
