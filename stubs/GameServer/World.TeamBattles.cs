// 游戏服务器的替身(stand-in for the game's servers): 报名匹配的组队战(铁血路径; 王者峡谷即冰火战场, 见 World.Activities.cs).
// 活动信息: 铁血路径(1928) "RoleID" -> "上次积分:最高积分:本服最高者:本服最高分:今天剩余次数:是否已报名:报名时间";
// 每天的次数是活动表 Config/ActivityAll.xml 里这个活动(ActivityTeam 1009)的 ActivityTime, 没有这行为0.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 活动表: 活动组(ActivityTeam) -> 每天的次数(ActivityTime)
        /// </summary>
        public Dictionary<int, int> ActivityTimes = new Dictionary<int, int>();

        public void LoadActivityTimes()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ActivityAll.xml")))
            {
                ActivityTimes[Int(x, "ActivityTeam")] = Int(x, "ActivityTime");
            }
        }
    }

    public partial class World
    {
        public const int TieXueLuJingTeam = 1009;

        private void RegisterTeamBattles()
        {
            Tables.LoadActivityTimes();
            On(1928, (conn, req) => SendTeamBattleInfo(conn, req, TieXueLuJingTeam));
        }

        private void SendTeamBattleInfo(ClientConnection conn, Request req, int team)
        {
            int times;
            Tables.ActivityTimes.TryGetValue(team, out times);
            conn.SendFields(req.CmdID, 0, 0, string.Empty, 0, times, 0, 0);
        }
    }
}
