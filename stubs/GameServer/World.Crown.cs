// 游戏服务器的替身(stand-in for the game's servers): 声望王冠. 提升(1518 "RoleID") 从 n 级到 n+1 级花 (n+1)×CrownShengWang
// 声望(角色参数 ShengWang, 推送428), 到 CrownMaxLevel 为止; 回复"结果"(0 成功, 1 声望不足, 2 已最高级), 成功时再推送
// 1517 "角色名:王冠等级".
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int CrownShengWang = 100;
        public const int CrownMaxLevel = 10;

        private void RegisterCrown()
        {
            On(1518, CrownUpgrade);
        }

        private void CrownUpgrade(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int level = role.Data.ReputationCrownLevel;
            int cost = (level + 1) * CrownShengWang;
            int shengWang = RoleParam(role, (int)RoleCommonUseIntParamsIndexs.ShengWang);
            if (level >= CrownMaxLevel)
            {
                conn.SendFields(1518, 2);
                return;
            }
            if (shengWang < cost)
            {
                conn.SendFields(1518, 1);
                return;
            }
            SetRoleParam(role, (int)RoleCommonUseIntParamsIndexs.ShengWang, shengWang - cost);
            role.Data.ReputationCrownLevel++;
            conn.SendFields(1518, 0);
            conn.SendFields(1517, role.Data.RoleName, role.Data.ReputationCrownLevel);
        }
    }
}
