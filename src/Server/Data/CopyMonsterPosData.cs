/*
 * Protobuf-net pair of ints: a MapCode and its MonstersInMap value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopyMonsterPosData
    {
        [ProtoMember(1)]
        public int MapCode;

        [ProtoMember(2)]
        public int MonstersInMap;
    }
}
