// 游戏服务器的替身(stand-in for the game's servers): 战盟技能. 表 Config/ZhanMengJiNeng.xml (ID, 学第n级花 ZhanGong*n 战功).
// 升级(1372) "RoleID:技能ID" -> BangHuiSkillUpgradeRes(Ret 0成功, RetLev 新等级; -1没有战盟或没有这个技能,
// -2战功(BangGong)不够, -3已到战盟的等级); 成功时扣战功, 发317 "RoleID:战功", 学到的等级在 RoleData.LearnBangHuiSkill.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 战盟技能ID -> 每级的战功
        /// </summary>
        public Dictionary<int, int> GuildSkillCosts = new Dictionary<int, int>();

        public void LoadGuildSkills()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhanMengJiNeng.xml")))
            {
                GuildSkillCosts[Int(x, "ID")] = Int(x, "ZhanGong");
            }
        }
    }

    public partial class World
    {
        private void RegisterGuildSkill()
        {
            Tables.LoadGuildSkills();
            On(1372, GuildSkillUp);
        }

        private void GuildSkillUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            BangHuiSkillUpgradeRes res = new BangHuiSkillUpgradeRes();
            res.SkillID = req.Int(1);
            Guild g = GuildOf(role);
            int cost;
            if (null == role.Data.LearnBangHuiSkill)
            {
                role.Data.LearnBangHuiSkill = new Dictionary<int, int>();
            }
            role.Data.LearnBangHuiSkill.TryGetValue(res.SkillID, out res.RetLev);
            if (null == g || !Tables.GuildSkillCosts.TryGetValue(res.SkillID, out cost))
            {
                res.Ret = -1;
            }
            else if (res.RetLev >= g.Level)
            {
                res.Ret = -3;
            }
            else if (role.Data.BangGong < cost * (res.RetLev + 1))
            {
                res.Ret = -2;
            }
            else
            {
                role.Data.BangGong -= cost * (res.RetLev + 1);
                conn.SendFields(317, role.RoleID, role.Data.BangGong);
                res.RetLev++;
                role.Data.LearnBangHuiSkill[res.SkillID] = res.RetLev;
            }
            conn.SendProto(1372, res);
        }
    }
}
