/*
 * Protobuf message with the used and available counts of free and VIP challenges, tagged 1 to 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class JingJiTimesData
    {
        [ProtoMember(1)]
        public int useFreeChallengeNum;

        [ProtoMember(2)]
        public int freeChallengeNum;

        [ProtoMember(3)]
        public int useVipChallengeNum;

        [ProtoMember(4)]
        public int vipChallengeNum;
    }
}
