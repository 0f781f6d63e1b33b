/*
 * Protobuf-net ranking made of the caller's MyMaxMultiKill plus an ordered RankItems list. GetRank
 * turns a role's position in that list into a rank.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYRankData
    {
        [ProtoMember(1)]
        public int MyMaxMultiKill;

        [ProtoMember(2)]
        public List<HYSYRankItemData> RankItems;

        /// <summary>
        /// Scans RankItems in order and returns index + 1 of the first entry whose RoleID matches,
        /// skipping null entries; a match at index 2 gives rank 3. Returns 0 when RankItems is null
        /// or holds no match.
        /// </summary>
        public int GetRank(int roleID)
        {
            if (null != RankItems)
            {
                for (int i = 0; i < RankItems.Count; i++)
                {
                    if (null != RankItems[i] && RankItems[i].RoleID == roleID)
                    {
                        return i + 1;
                    }
                }
            }

            return 0;
        }
    }
}
