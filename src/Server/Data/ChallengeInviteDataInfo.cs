using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ChallengeInviteDataInfo
    {
        [ProtoMember(1)]
        public ChallengeInviteData challengeInviteData;

        [ProtoMember(2)]
        public int totalTime;

        public ChallengeInviteDataInfo(ChallengeInviteData data, int totalTime)
        {
            challengeInviteData = data;
            this.totalTime = totalTime;
        }
    }
}
