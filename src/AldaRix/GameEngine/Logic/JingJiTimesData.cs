using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class JingJiTimesData
    {
        [ProtoMember(1)]
        public object useFreeChallengeNum;

        [ProtoMember(2)]
        public object freeChallengeNum;

        [ProtoMember(3)]
        public object useVipChallengeNum;

        [ProtoMember(4)]
        public object vipChallengeNum;
    }
}
