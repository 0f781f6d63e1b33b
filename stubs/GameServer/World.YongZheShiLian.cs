// 游戏服务器的替身(stand-in for the game's servers): 勇者试炼(活动组 3; 地图是它这一行的 HuoDongMap). 进度(30107) -> 1651 BraveData
// (是否已败, 当前回合, 最高回合, 今天重置的次数; 一关两个回合, 共 30 回合). 开始(30109): 已败或已通关时 1650 "-1", 否则 1650 "0" 进入
// 试炼的地图, 到了发回合的倒计时(1648 "1:毫秒"). 结束(控制台 end): 胜时过一关(1649 "1:这一关", 回合加 2), 负时已败(1649 "0:0"),
// 都发新的进度. 重置(30108): 每天的次数是活动组 1008 的 ActivityTime, 回到第一关 -> 1652 "0" 和新的进度, 次数用完时 "-1".
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

namespace GameServer
{
    public partial class RoleState
    {
        public BraveData Brave = new BraveData();
    }

    public partial class World
    {
        public const int YongZheShiLian = 3;
        public const int YongZheShiLianTimes = 1008;

        private void RegisterYongZheShiLian()
        {
            On(TCPGameServerCmds.CMD_SPR_GETBRAVEDATA, (conn, req) => SendBrave(Self(conn, req)));
            On(TCPGameServerCmds.CMD_SPR_STARTBRAVEBATTLE, StartBrave);
            On(TCPGameServerCmds.CMD_SPR_REFRESHBRAVEBATTLE, ResetBrave);
        }

        private void SendBrave(RoleState role)
        {
            if (null != role)
            {
                role.Conn.SendProto(1651, role.Brave);
            }
        }

        private void StartBrave(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (role.Brave.IsDead == 1 || role.Brave.Round >= 30 || !EnterActivityMap(role, YongZheShiLian, false))
            {
                conn.SendFields(1650, -1);
                return;
            }
            conn.SendFields(1650, 0);
        }

        private void EndBrave(RoleState role, bool win)
        {
            if (win)
            {
                role.Brave.Round += 2;
                role.Brave.MaxRound = System.Math.Max(role.Brave.MaxRound, role.Brave.Round);
                role.Conn.SendFields(1649, 1, role.Brave.Round / 2);
            }
            else
            {
                role.Brave.IsDead = 1;
                role.Conn.SendFields(1649, 0, 0);
            }
            SendBrave(role);
        }

        private void ResetBrave(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ActivityInfo times = Tables.ActivityOfTeam(YongZheShiLianTimes);
            if (null == role)
            {
                return;
            }
            if (null == times || role.Brave.RefreshNum >= times.Times)
            {
                conn.SendFields(1652, -1);
                return;
            }
            role.Brave.RefreshNum++;
            role.Brave.Round = 0;
            role.Brave.IsDead = 0;
            conn.SendFields(1652, 0);
            SendBrave(role);
        }
    }
}
