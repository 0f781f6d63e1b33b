/*
 * Protobuf message for a whole battle result: success and result type, awards, goods as key/value
 * pairs, the points of two sides, and one IronBloodResult per player, which
 * GetBattleResultByRoleID searches.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Share.Protocol
{
    [ProtoContract]
    public class IronBloodResultData
    {
        [ProtoMember(1)]
        public int bSucceed;

        [ProtoMember(2)]
        public int BattleResultType;

        [ProtoMember(3)]
        public List<KeyValuePair<int, int>> dicGoods;

        [ProtoMember(4)]
        public int nBraveAward;

        [ProtoMember(5)]
        public int nExpAward;

        [ProtoMember(6)]
        public int nMoneyAward;

        [ProtoMember(7)]
        public int nFireSidePoint;

        [ProtoMember(8)]
        public int nIceSidePoint;

        [ProtoMember(9)]
        public List<IronBloodResult> pIronBloodResultList;

        /// <summary>
        /// Scans the list in order and returns the first non-null entry whose nRoleID equals
        /// roleID; it returns null when the list is null, empty or has no match, so callers must
        /// check the result.
        /// </summary>
        public IronBloodResult GetBattleResultByRoleID(int roleID)
        {
            if (null != pIronBloodResultList)
            {
                for (int i = 0; i < pIronBloodResultList.Count; i++)
                {
                    if (null != pIronBloodResultList[i] && pIronBloodResultList[i].nRoleID == roleID)
                    {
                        return pIronBloodResultList[i];
                    }
                }
            }

            return null;
        }
    }
}
