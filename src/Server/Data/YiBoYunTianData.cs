/*
 * Protobuf message with two ints, BurstType and BangGongLeft, on tags 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class YiBoYunTianData
    {
        [ProtoMember(1)]
        public int BurstType;

        [ProtoMember(2)]
        public int BangGongLeft;
    }
}
