// 游戏服务器的替身(stand-in for the game's servers): 元素之心升级.
// 表 src/Res/Config/ElementsHeartProperty.xml (每行一种元素之心 GoodsID 的一级 Level: ZhanLi 战力, NeedPowder 升到下一级要的元素粉末).
// POWER_ELEMENTHRT(724) "RoleID:DbID": 元素之心(Forge_level 为等级, 0 算1级)有下一级且元素粉末(RoleData.ElementPowderMoney)够时,
// 扣粉末(推送2015 "RoleID:粉末"), 升一级(Props "战力|等级"), 重发背包, 回复 "0:RoleID:DbID:格子(0元素背包 1已装备):战力:等级";
// 没有这件 -1, 已是最高级 -2, 粉末不足 -3 (战力和等级为现在的).
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 元素之心: 物品ID * 1000 + 等级 -> (战力, 升级要的粉末)
        /// </summary>
        public Dictionary<int, int[]> ElementHearts = new Dictionary<int, int[]>();

        public void LoadElementHearts()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ElementsHeartProperty.xml")))
            {
                ElementHearts[Int(x, "GoodsID") * 1000 + Int(x, "Level")] = new int[] { Int(x, "ZhanLi"), Int(x, "NeedPowder") };
            }
        }
    }

    public partial class World
    {
        private void RegisterElementHeart()
        {
            Tables.LoadElementHearts();
            On(724, ElementHeartLevelUp);
        }

        private void ElementHeartLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            if (null == goods)
            {
                conn.SendFields(724, -1, role.RoleID, dbID, 0, 0, 0);
                return;
            }
            int level = goods.Forge_level > 0 ? goods.Forge_level : 1;
            int[] cur;
            int[] next;
            Tables.ElementHearts.TryGetValue(goods.GoodsID * 1000 + level, out cur);
            Tables.ElementHearts.TryGetValue(goods.GoodsID * 1000 + level + 1, out next);
            int result = 0;
            if (null == cur || null == next)
            {
                result = -2;
            }
            else if (role.Data.ElementPowderMoney < cur[1])
            {
                result = -3;
            }
            else
            {
                role.Data.ElementPowderMoney -= cur[1];
                conn.SendFields(2015, role.RoleID, role.Data.ElementPowderMoney);
                level++;
                goods.Forge_level = level;
                goods.Props = string.Format("{0}|{1}", next[0], level);
                SendBag(role);
                cur = next;
            }
            conn.SendFields(724, result, role.RoleID, dbID, 3001 == goods.Site ? 1 : 0, null != cur ? cur[0] : 0, level);
        }
    }
}
