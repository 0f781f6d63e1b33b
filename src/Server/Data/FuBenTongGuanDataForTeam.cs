using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 个人BOSS下发副本奖励 (1938): 通关奖励的物品ID (副本的 RewardGoods, 每样一个)
    /// </summary>
    [ProtoContract]
    public class FuBenTongGuanDataForTeam
    {
        [ProtoMember(1)]
        public List<int> GoodsIDList;
    }
}
