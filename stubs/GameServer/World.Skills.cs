// 游戏服务器的替身(stand-in for the game's servers): 技能升级. 升级的花费和最高级读自
// src/Res/Config/SkillLevelUp.xml (一行一个技能: MaxLevel, NeedJinBi, MoneyMulti, MoneyRate).
// UPSKILLLEVEL(217): "RoleID:SkillID:OneKey", 回复SCSkillLevelUp(State为ESkillUpgradResult).
// 从level升到level+1花 NeedJinBi + MoneyMulti * (level-1)^MoneyRate 金币(与客户端SkillUILogic同算),
// 技能等级不能达到角色等级, 也不能超过MaxLevel; 一键升级时升到钱不够或到顶为止.
// 新角色有技能方案1(技能栏上的技能).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;
using AldaRix.GameEngine.Logic;

namespace GameServer
{
    public class SkillLevelUpRow
    {
        public int ID;
        public int MaxLevel;
        public int NeedJinBi;
        public int MoneyMulti;
        public double MoneyRate;

        /// <summary>
        /// 从level升到level+1的金币
        /// </summary>
        public long Cost(int level)
        {
            return (long)Math.Round(NeedJinBi + MoneyMulti * Math.Pow(level - 1, MoneyRate));
        }
    }

    public partial class Tables
    {
        public Dictionary<int, SkillLevelUpRow> SkillLevelUps = new Dictionary<int, SkillLevelUpRow>();

        public void LoadSkills()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "SkillLevelUp.xml")))
            {
                SkillLevelUpRow r = new SkillLevelUpRow();
                r.ID = Int(x, "ID");
                r.MaxLevel = Int(x, "MaxLevel");
                r.NeedJinBi = Int(x, "NeedJinBi");
                r.MoneyMulti = Int(x, "MoneyMulti");
                double rate;
                double.TryParse(Str(x, "MoneyRate"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rate);
                r.MoneyRate = rate;
                SkillLevelUps[r.ID] = r;
            }
        }
    }

    public partial class World
    {
        private void RegisterSkills()
        {
            Tables.LoadSkills();
            On(217, UpSkillLevel);
        }

        /// <summary>
        /// 新角色的技能方案1: 学会的手动技能(ManuLearn)依次放上技能栏(两组, 每组4个)
        /// </summary>
        private void NewSkillScheme(RoleData d)
        {
            ZhanHunSchemeData scheme = new ZhanHunSchemeData();
            scheme.SkillIDs = new int[2 * ZhanHunSchemeData.SkillNumPerGroup];
            int n = 0;
            foreach (SkillData skill in d.SkillDataList)
            {
                MagicInfo magic;
                if (Tables.Magics.TryGetValue(skill.SkillID, out magic) && magic.ManuLearn > 0 && n < scheme.SkillIDs.Length)
                {
                    scheme.SkillIDs[n++] = skill.SkillID;
                }
            }
            d.ZhanHunSchemeID = 1;
            d.ZhanHunSchemes = new Dictionary<int, ZhanHunSchemeData>();
            d.ZhanHunSchemes[1] = scheme;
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
            SkillLevelUpRow row;
            if (!Tables.SkillLevelUps.TryGetValue(skillID, out row))
            {
                ret.State = (int)ESkillUpgradResult.ErrorNoSkillInfo;
                conn.SendProto(217, ret);
                return;
            }
            if (skill.SkillLevel >= row.MaxLevel || skill.SkillLevel >= role.Data.Level)
            {
                ret.State = (int)ESkillUpgradResult.ErrorMaxLevel;
                conn.SendProto(217, ret);
                return;
            }
            int levels = 0;
            do
            {
                long cost = row.Cost(skill.SkillLevel);
                if (role.Data.Money1 < cost)
                {
                    break;
                }
                role.Data.Money1 -= cost;
                skill.SkillLevel++;
                levels++;
            }
            while (oneKey && skill.SkillLevel < row.MaxLevel && skill.SkillLevel < role.Data.Level);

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
