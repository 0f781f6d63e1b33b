/*
 * Protobuf message holding a list of SurfaceData entries under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SurfaceChestList
    {
        [ProtoMember(1)]
        public List<SurfaceData> list;
    }
}
