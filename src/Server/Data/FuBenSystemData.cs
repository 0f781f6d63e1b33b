/*
 * Protobuf-net wrapper for a list of FuBenData records.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FuBenSystemData
    {
        [ProtoMember(1)]
        public List<FuBenData> FuBenDataList;
    }
}
