/*
 * Success is set to 0 and each failure follows implicitly, so NotEnoughGoods is 10. Any non-zero
 * value is one of the failure members.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 学习/激活技能的结果 (服务器返回)
    /// </summary>
    public enum ELearnSkill
    {
        Success = 0,
        AlreadyLearn,
        NotValidType,
        NotValidOccupation,
        NotEnoughRoleLevel,
        NotEnoughMainTask,
        NotEnoughMainSkillData,
        NotEnoughMainSkillLevel,
        NotEnoughGold,
        NotEnoughMoney,
        NotEnoughGoods,
    }
}
