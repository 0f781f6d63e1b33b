// 游戏服务器的替身(stand-in for the game's servers): 技能升级.
// UPSKILLLEVEL(217): "RoleID:SkillID:OneKey", 回复SCSkillLevelUp(State为ESkillUpgradResult).
// 每级花 当前等级*1000 金币, 最高10级; 一键升级时升到钱不够或满级为止.
using System;
using Server.Data;
using AldaRix.GameEngine.Logic;

namespace GameServer
{
    public partial class World
    {
        public const int MaxSkillLevel = 10;

        private void RegisterSkills()
        {
            On(217, UpSkillLevel);
        }

        private void UpSkillLevel(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int skillID = req.Int(1);
            bool oneKey = req.Int(2) > 0;
            SCSkillLevelUp ret = new SCSkillLevelUp();
            ret.RoleID = role.RoleID;
            ret.SkillID = skillID;
            SkillData skill = null;
            foreach (SkillData s in role.Data.SkillDataList)
            {
                if (s.SkillID == skillID)
                {
                    skill = s;
                }
            }
            if (null == skill)
            {
                ret.State = (int)ESkillUpgradResult.ErrorNoSkillData;
                conn.SendProto(217, ret);
                return;
            }
            ret.SkillLevel = skill.SkillLevel;
            ret.SkillUsedNum = skill.UsedNum;
            if (skill.SkillLevel >= MaxSkillLevel)
            {
                ret.State = (int)ESkillUpgradResult.ErrorMaxLevel;
                conn.SendProto(217, ret);
                return;
            }
            int levels = 0;
            do
            {
                long cost = (long)skill.SkillLevel * 1000;
                if (role.Data.Money1 < cost)
                {
                    break;
                }
                role.Data.Money1 -= cost;
                skill.SkillLevel++;
                levels++;
            }
            while (oneKey && skill.SkillLevel < MaxSkillLevel);

            ret.SkillLevel = skill.SkillLevel;
            ret.State = levels > 0 ? (int)ESkillUpgradResult.Success : (int)ESkillUpgradResult.ErrorNoMoney;
            conn.SendProto(217, ret);
            if (levels > 0)
            {
                SendMoney(role);
            }
        }
    }
}
