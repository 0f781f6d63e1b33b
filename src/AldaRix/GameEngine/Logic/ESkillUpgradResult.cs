/*
 * Success is 0 and the six errors follow as 1 to 6, ending with ErrorNoGoods.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ESkillUpgradResult
    {
        Success,
        ErrorNoSkillData,
        ErrorNoSkillInfo,
        ErrorNoMainSkill,
        ErrorMaxLevel,
        ErrorNoMoney,
        ErrorNoGoods
    }
}
