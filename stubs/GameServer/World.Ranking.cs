// 游戏服务器的替身(stand-in for the game's servers): 排行榜. 263 "RoleID:类型" -> PaiHangData: 没删除的
// 角色按数值从大到小(类型0等级, 1战力; 其他类型(竞技场等)替身不记, 榜上无人), 最多100名; Val1为数值, Val2为名次.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        #region 排行

        private void PaiHang(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            List<RoleState> roles = new List<RoleState>();
            foreach (RoleState r in _Roles.Values)
            {
                if (!r.Deleted && type >= 0 && type <= 1)
                {
                    roles.Add(r);
                }
            }
            roles.Sort((a, b) => RankValue(b, type).CompareTo(RankValue(a, type)));
            PaiHangData data = new PaiHangData();
            data.PaiHangType = type;
            data.PaiHangList = new List<PaiHangItemData>();
            for (int i = 0; i < roles.Count && i < 100; i++)
            {
                RoleState r = roles[i];
                PaiHangItemData item = new PaiHangItemData();
                item.RoleID = r.RoleID;
                item.RoleName = r.Data.RoleName;
                item.Occupation = r.Data.Occupation;
                item.Val1 = (int)Math.Min(int.MaxValue, RankValue(r, type));
                item.Val2 = i + 1;
                item.ServerID = ZoneID;
                item.FactionName = r.Data.BHName ?? string.Empty;
                data.PaiHangList.Add(item);
            }
            conn.SendProto(263, data);
        }

        private static long RankValue(RoleState r, int type)
        {
            switch (type)
            {
                case 1:
                    return r.Data.CombatForce;
                default:
                    return r.Data.Level;
            }
        }

        #endregion 排行
    }
}
