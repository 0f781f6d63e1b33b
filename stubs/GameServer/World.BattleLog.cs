// 游戏服务器的替身(stand-in for the game's servers): 副本战斗的安全日志. 进入副本(换到副本的地图)后发
// 1817 "战报订单号"(角色ID-次序), 客户端从此记这一场的日志; 客户端离开这张地图时发94 "RoleID:类型:日志"
// (0 过程, 1 统计), 收下记在角色上(BattleLogs, 按类型).
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public int BattleCount = 0;
        public Dictionary<int, string> BattleLogs = new Dictionary<int, string>();
    }

    public partial class World
    {
        private void RegisterBattleLog()
        {
            On(94, BattleEndLog);
        }

        private void SendCopyBattleID(RoleState role)
        {
            role.BattleCount++;
            role.Conn.Send(1817, string.Format("{0}-{1}", role.RoleID, role.BattleCount));
        }

        private void BattleEndLog(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                role.BattleLogs[req.Int(1)] = req.Rest(2);
            }
        }
    }
}
