/*
 * Protobuf message holding one integer, ExtGridNum, as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class PortableBagData
    {
        [ProtoMember(1)]
        public int ExtGridNum;
    }
}
