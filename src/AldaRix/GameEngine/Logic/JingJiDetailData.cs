/*
 * Protobuf message holding the award rank, the last reward time and the players that can be
 * challenged; tags 1 to 3 must stay fixed for decoding.
 */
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

        /// <summary>
        /// 可以挑战的对手(名次在自己之前)
        /// </summary>
        [ProtoMember(3)]
        public List<AldaRix.GameEngine.PlayerJingJiMiniData> beChallengerData;
    }
}
