/*
 * Protobuf record pairing a map id with an integer time span, nTimeSpaceToResurgence.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RarityMonsterInfo
    {
        [ProtoMember(1)]
        public int nTimeSpaceToResurgence;

        [ProtoMember(2)]
        public int nMapID;
    }
}
