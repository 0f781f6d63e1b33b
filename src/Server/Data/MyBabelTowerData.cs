/*
 * Protobuf message holding a single integer PassLayer value in field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MyBabelTowerData
    {
        [ProtoMember(1)]
        public int PassLayer;
    }
}
