/*
 * Protobuf message carrying one int, Operate, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class WarnInfo
    {
        [ProtoMember(1)]
        public int Operate;
    }
}
