/*
 * Values rise from 0 to 5, so a larger number always means a less friendly relation.
 */
using System;

namespace GameServer.Logic
{
    /// <summary>
    /// 两个角色之间的关系(由友好到敌对)
    /// </summary>
    public enum CreditLevelID
    {
        Self = 0,
        Team = 1,
        Faction = 2,
        Camp = 3,
        Neutral = 4,
        Enemy = 5,
    }
}
