/*
 * Protobuf contract for one HYSY result: HYSYResultInfo lists for the blue and red sides, and both
 * total scores, with red tagged before blue.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYResultData
    {
        [ProtoMember(1)]
        public List<HYSYResultInfo> nBlueResultList;

        [ProtoMember(2)]
        public List<HYSYResultInfo> nRedResultList;

        [ProtoMember(3)]
        public int nRedTotalScore;

        [ProtoMember(4)]
        public int nBlueTotalScore;
    }
}
