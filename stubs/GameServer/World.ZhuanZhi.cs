// 游戏服务器的替身(stand-in for the game's servers): 转职. 表 Config/ZhuanZhi.xml: Occupation 职业, ZhuanZhiLv 第几转
// (从1起), MaxLevel 做这一转要的等级. 1508 提交转职 "RoleID": 有下一转且等级够时转职等级加1, 先发1950 "RoleID:转职等级"
// (给地图上的人, 连自己), 再回复1508 "0:转职等级"; 没有下一转 "-1", 等级不够 "-2".
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 转职要的等级: 职业 * 100 + 第几转 -> 等级
        /// </summary>
        public Dictionary<int, int> ZhuanZhiLevels = new Dictionary<int, int>();

        public void LoadZhuanZhi()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhuanZhi.xml")))
            {
                ZhuanZhiLevels[Int(x, "Occupation") * 100 + Int(x, "ZhuanZhiLv")] = Int(x, "MaxLevel");
            }
        }
    }

    public partial class World
    {
        private void RegisterZhuanZhi()
        {
            Tables.LoadZhuanZhi();
            On(1508, SubmitZhuanZhi);
        }

        private void SubmitZhuanZhi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int needLevel;
            if (!Tables.ZhuanZhiLevels.TryGetValue(role.Data.Occupation * 100 + role.Data.ZhuanZhiLv + 1, out needLevel))
            {
                conn.SendFields(1508, -1);
                return;
            }
            if (role.Data.Level < needLevel)
            {
                conn.SendFields(1508, -2);
                return;
            }
            role.Data.ZhuanZhiLv++;
            conn.SendFields(1950, role.RoleID, role.Data.ZhuanZhiLv);
            foreach (RoleState other in RolesInMap(role.Data.MapCode, role))
            {
                other.Conn.SendFields(1950, role.RoleID, role.Data.ZhuanZhiLv);
            }
            conn.SendFields(1508, 0, role.Data.ZhuanZhiLv);
        }
    }
}
