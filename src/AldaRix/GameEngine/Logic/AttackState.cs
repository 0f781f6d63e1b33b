/*
 * Turns a skill id into an animation name and an effect code, both read from the MagicInfoVO
 * config row. The animation name uses the skill's MagicCode and falls back to the plain id. The
 * effect code passes MagicCode through Global.GetMagicCode and becomes -1 when no row exists.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 技能的攻击动作和特效: 动作名为 "武器状态_Attack_技能编码" (MagicInfoVO.MagicCode, 没有时用技能ID),
    /// 特效为技能编码对应的特效.
    /// </summary>
    public static class AttackState
    {
        public static string GetAttackAnim(int skillID, WeaponStates weaponState)
        {
            // The enum member's name, not its number, is concatenated. For example, weapon state S
            // and skill code "abc" give "S_Attack_abc".
            return weaponState + "_Attack_" + GetSkillCode(skillID);
        }

        public static int GetDecorationCode(int skillID, WeaponStates weaponState)
        {
            MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
            if (null == vo)
            {
                // -1 is returned when no config row exists for skillID.
                return -1;
            }
            return Global.GetMagicCode(vo.MagicCode, null);
        }

        private static string GetSkillCode(int skillID)
        {
            MagicInfoVO vo = ConfigVO<MagicInfoVO>.Instance.GetData(skillID);
            if (null != vo && !string.IsNullOrEmpty(vo.MagicCode))
            {
                return vo.MagicCode;
            }
            // For example, skill 1001 with no row, or with an empty MagicCode, yields "1001".
            return skillID.ToString();
        }
    }
}
