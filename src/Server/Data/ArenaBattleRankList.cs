/*
 * Sends ranking rows together with the caller's own score; RankList arrives null when it is sent
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ArenaBattleRankList
    {
        [ProtoMember(1)]
        public List<ArenaBattleRankData> RankList;

        [ProtoMember(2)]
        public int MyScore;
    }
}
