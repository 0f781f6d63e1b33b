/*
 * Protobuf-net pair of int scores for two sides, nBlueScore and nRedScore.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYCopyBattleInfo
    {
        [ProtoMember(1)]
        public int nBlueScore;

        [ProtoMember(2)]
        public int nRedScore;
    }
}
