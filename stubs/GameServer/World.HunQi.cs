// 游戏服务器的替身(stand-in for the game's servers): 魂器. 等级表 src/Res/Config/HunQi.xml (ID 等级, Exp 升到下一级
// 要的经验, 最后一行为最高级); 新角色的魂器1级. 查询(1530 "RoleID") 回复"类型:等级:经验"; 融炼(1531
// "RoleID:DbID,DbID,") 把背包里没穿的装备化掉, 每件 HunQiExpPerEquip 经验, 经验满了升级, 回复"结果:类型:等级:经验"
// (0 成功, -1 没有可融炼的装备, -2 已是最高级).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 魂器的等级和经验
        /// </summary>
        public int HunQiLevel = 1;
        public int HunQiExp;
    }

    public partial class Tables
    {
        /// <summary>
        /// 魂器等级 -> 升到下一级要的经验
        /// </summary>
        public Dictionary<int, int> HunQiExps = new Dictionary<int, int>();

        public void LoadHunQi()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "HunQi.xml")))
            {
                HunQiExps[Int(x, "ID")] = Int(x, "Exp");
            }
        }
    }

    public partial class World
    {
        public const int HunQiType = 1;
        public const int HunQiExpPerEquip = 10;

        private void RegisterHunQi()
        {
            Tables.LoadHunQi();
            On(TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA, HunQiData);
            On(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, HunQiLevelUp);
        }

        private void HunQiData(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA, HunQiType, role.HunQiLevel, role.HunQiExp);
            }
        }

        private void HunQiLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int need;
            if (!Tables.HunQiExps.TryGetValue(role.HunQiLevel, out need) || need <= 0)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, -2, HunQiType, role.HunQiLevel, role.HunQiExp);
                return;
            }
            List<GoodsData> equips = new List<GoodsData>();
            foreach (string id in req.Str(1).Split(','))
            {
                long dbID;
                GoodsData g = long.TryParse(id, out dbID) ? FindGoods(role.Data.GoodsDataList, dbID) : null;
                GoodsInfo info = null != g ? Tables.GetGoods(g.GoodsID) : null;
                if (null != info && g.Using <= 0 && info.Categoriy >= 0 && info.Categoriy < 33 && info.Categoriy != 9)
                {
                    equips.Add(g);
                }
            }
            if (equips.Count == 0)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, -1, HunQiType, role.HunQiLevel, role.HunQiExp);
                return;
            }
            foreach (GoodsData g in equips)
            {
                role.Data.GoodsDataList.Remove(g);
            }
            SendBag(role);
            role.HunQiExp += equips.Count * HunQiExpPerEquip;
            while (Tables.HunQiExps.TryGetValue(role.HunQiLevel, out need) && need > 0 && role.HunQiExp >= need)
            {
                role.HunQiExp -= need;
                role.HunQiLevel++;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, 0, HunQiType, role.HunQiLevel, role.HunQiExp);
        }
    }
}
