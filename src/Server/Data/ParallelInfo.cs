/*
 * Protobuf wrapper carrying a list of ParallelData entries as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ParallelInfo
    {
        [ProtoMember(1)]
        public List<ParallelData> ParallelDatas;
    }
}
