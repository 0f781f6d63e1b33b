// 游戏服务器的替身(stand-in for the game's servers): 梅兰竹菊书. 激活下一个符文(1600 "RoleID") 花 MeiLanCost 金币
// (不够回复"-3"); 幸运值到 MeiLanLuckyNeed 时成功: 符文(页*100+格, 一页36格)前进一格, 幸运值清零, 回复"0";
// 否则幸运值加一(客户端同样加), 回复"1".
using System;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int MeiLanCost = 1000;
        public const int MeiLanLuckyNeed = 2;

        private void RegisterMeiLan()
        {
            On(1600, UpdateMerlinBook);
        }

        private void UpdateMerlinBook(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleData d = role.Data;
            if (d.Money1 < MeiLanCost)
            {
                conn.SendFields(1600, -3);
                return;
            }
            d.Money1 -= MeiLanCost;
            SendMoney(role);
            if (d.MeiLanLuckyValue < MeiLanLuckyNeed)
            {
                d.MeiLanLuckyValue++;
                conn.SendFields(1600, 1);
                return;
            }
            if (0 == d.MeiLanFuWenId)
            {
                d.MeiLanFuWenId = 101;
            }
            else
            {
                d.MeiLanFuWenId = d.MeiLanFuWenId % 100 >= 36 ? (d.MeiLanFuWenId / 100 + 1) * 100 + 1 : d.MeiLanFuWenId + 1;
            }
            d.MeiLanLuckyValue = 0;
            conn.SendFields(1600, 0);
        }
    }
}
