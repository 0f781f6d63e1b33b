/*
 * Protobuf-net wrapper holding a list of ForbidFunInfo entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ForbidFunInfoList
    {
        [ProtoMember(1)]
        public List<ForbidFunInfo> funList;
    }
}
