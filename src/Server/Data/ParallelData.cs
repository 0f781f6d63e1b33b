/*
 * Protobuf pair of a map instance id and an integer Saturation value for that instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ParallelData
    {
        [ProtoMember(1)]
        public int MapInstID;

        [ProtoMember(2)]
        public int Saturation;
    }
}
