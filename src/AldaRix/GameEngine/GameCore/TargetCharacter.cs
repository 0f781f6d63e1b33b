/*
 * Holds one sprite's combat identity and decides how it relates to another: GetRelation2Target
 * applies the checks in a fixed priority, and TargetIsFriend and TargetCanBeDamage build on its
 * result. The fields are plain values copied in by the owner, for example by RoleSpriteBase's
 * CurRoleData setter.
 */
using System;
using AldaRix.GameEngine.Logic;
using GameServer.Logic;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 精灵在战斗中的身份: 阵营, 临时阵营, 队伍, 战盟, PK模式. 用来判断两个精灵的关系和能否伤害
    /// </summary>
    public class TargetCharacter
    {
        public int RoleID;
        public GSpriteTypes SpriteType;
        public int Camp;
        public int TempCamp;
        public int TeamID;
        public int FactionID;
        public int ZoneID;
        public int PKMode;

        public CreditLevelID GetRelation2Target(TargetCharacter target)
        {
            if (null == target)
            {
                return CreditLevelID.Neutral;
            }
            // The same object, or the same RoleID with the same sprite type, counts as Self.
            if (target == this || (target.RoleID == RoleID && target.SpriteType == SpriteType))
            {
                return CreditLevelID.Self;
            }
            // A temporary camp on either side overrides team, faction and permanent camp: TempCamp
            // 1 against 0 gives Enemy, and 2 against 2 gives Camp.
            if (TempCamp > 0 || target.TempCamp > 0)
            {
                return (TempCamp == target.TempCamp) ? CreditLevelID.Camp : CreditLevelID.Enemy;
            }
            // A TeamID of 0 means no team, so two sprites without a team are never matched here.
            if (TeamID > 0 && TeamID == target.TeamID)
            {
                return CreditLevelID.Team;
            }
            if (FactionID > 0 && FactionID == target.FactionID)
            {
                return CreditLevelID.Faction;
            }
            // The permanent camp is compared only when both sides have one.
            if (Camp > 0 && target.Camp > 0)
            {
                return (Camp == target.Camp) ? CreditLevelID.Camp : CreditLevelID.Enemy;
            }
            // With no other link, any pair that includes a Monster or BOSS is Enemy, and two
            // players with nothing in common are Neutral.
            if (target.SpriteType == GSpriteTypes.Monster || target.SpriteType == GSpriteTypes.BOSS || SpriteType == GSpriteTypes.Monster || SpriteType == GSpriteTypes.BOSS)
            {
                return CreditLevelID.Enemy;
            }
            return CreditLevelID.Neutral;
        }

        /// <summary>
        /// 是否是自己人(自己, 队友, 战盟, 同一阵营)
        /// </summary>
        public bool TargetIsFriend(TargetCharacter target)
        {
            // Friendly means a relation value lower than Neutral, so this result depends on how
            // CreditLevelID orders its members.
            return GetRelation2Target(target) < CreditLevelID.Neutral;
        }

        /// <summary>
        /// 能否伤害目标: 敌对的可以; 中立的在组队和战盟模式下不可以
        /// </summary>
        public bool TargetCanBeDamage(TargetCharacter target)
        {
            // Only Enemy and Neutral targets can be hit; for a Neutral target this side's PKMode
            // decides, where Team or Faction mode refuses and other modes allow, and Self, Team,
            // Faction and Camp always give false.
            CreditLevelID relation = GetRelation2Target(target);
            if (relation == CreditLevelID.Enemy)
            {
                return true;
            }
            if (relation == CreditLevelID.Neutral)
            {
                return PKMode != GPKModes.Team && PKMode != GPKModes.Faction;
            }
            return false;
        }
    }
}
