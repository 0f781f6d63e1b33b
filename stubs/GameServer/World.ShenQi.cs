// 游戏服务器的替身(stand-in for the game's servers): 神器.
// 表 src/Res/Config/ShenQi/DaTianShiLevelUp.xml (每职业 Occupation 每级 Level 一行: GoodsOne/GoodsTwo 神器的物品,
// NeedGoodsID/NeedGoodsNum 升到下一级要的材料). 神器等级在角色的通用参数 ShenQiDengJI(33)里, 没有时为0.
// UPDATEARTIFACTDATA(1603) "RoleID": 有下一级且材料够时拿走材料(重发背包), 等级加1(推送 ROLEPARAMSCHANGE 428
// "RoleID:33:等级"), 回复 "0"; 已到最高级 "-2", 材料不足 "-4".
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 神器: 职业 * 1000 + 等级 -> (材料ID, 数量)
        /// </summary>
        public Dictionary<int, int[]> ShenQiLevels = new Dictionary<int, int[]>();

        public void LoadShenQi()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ShenQi", "DaTianShiLevelUp.xml")))
            {
                ShenQiLevels[Int(x, "Occupation") * 1000 + Int(x, "Level")] = new int[] { Int(x, "NeedGoodsID"), Int(x, "NeedGoodsNum") };
            }
        }
    }

    public partial class World
    {
        private void RegisterShenQi()
        {
            Tables.LoadShenQi();
            On(1603, ShenQiUpdate);
        }

        private void ShenQiUpdate(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            const int index = (int)RoleCommonUseIntParamsIndexs.ShenQiDengJI;
            if (null == role.Data.RoleCommonUseIntPamams)
            {
                role.Data.RoleCommonUseIntPamams = new Dictionary<int, int>();
            }
            int level;
            role.Data.RoleCommonUseIntPamams.TryGetValue(index, out level);
            int key = role.Data.Occupation * 1000 + level;
            int[] cost;
            if (!Tables.ShenQiLevels.TryGetValue(key, out cost) || !Tables.ShenQiLevels.ContainsKey(key + 1))
            {
                conn.SendFields(1603, -2);
                return;
            }
            if (BagCount(role, cost[0]) < cost[1])
            {
                conn.SendFields(1603, -4);
                return;
            }
            TakeGoods(role, cost[0], cost[1]);
            SendBag(role);
            role.Data.RoleCommonUseIntPamams[index] = level + 1;
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_ROLEPARAMSCHANGE, role.RoleID, index, level + 1);
            conn.SendFields(1603, 0);
        }
    }
}
