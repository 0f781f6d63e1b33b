/*
 * A plain holder, not a protobuf contract, that pairs a ChallengeInviteData with a totalTime
 * value.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public class ChallengeInviteDataInfo
    {
        public ChallengeInviteData challengeInviteData;

        public int totalTime;

        public ChallengeInviteDataInfo(ChallengeInviteData data, int totalTime)
        {
            // Keeps the passed reference as given, without a null check.
            challengeInviteData = data;
            this.totalTime = totalTime;
        }
    }
}
