using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class JingJiDetailData
    {
        [ProtoMember(1)]
        public int AwardRank;

        [ProtoMember(2)]
        public int lastRewardTime;
    }
}
