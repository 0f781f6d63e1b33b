// 游戏服务器的替身(stand-in for the game's servers): 举报角色.
// 举报(15138) "RoleID:场合:对方ID:内容" -> "Success"(记下举报) 或 "Cooling:秒"(上次举报后 JuBaoCD 秒内, 还要等的秒数);
// 没有这个角色或举报自己时 "Fail"(客户端不显示).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class JuBaoReport
    {
        public int RoleID;
        public int WinType;
        public int TargetID;
        public string Content;
        public DateTime Time;
    }

    public partial class World
    {
        /// <summary>
        /// 两次举报至少隔的秒数
        /// </summary>
        public const int JuBaoCD = 60;

        /// <summary>
        /// 收到的举报
        /// </summary>
        public readonly List<JuBaoReport> JuBaoReports = new List<JuBaoReport>();

        private void RegisterJuBao()
        {
            On(15138, JuBao);
        }

        private void JuBao(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState target = GetRole(req.Int(2));
            if (null == target || target == role)
            {
                conn.SendFields(15138, "Fail");
                return;
            }
            for (int i = JuBaoReports.Count - 1; i >= 0; i--)
            {
                int passed = (int)(DateTime.Now - JuBaoReports[i].Time).TotalSeconds;
                if (JuBaoReports[i].RoleID == role.RoleID && passed < JuBaoCD)
                {
                    conn.SendFields(15138, "Cooling", JuBaoCD - passed);
                    return;
                }
            }
            JuBaoReport report = new JuBaoReport();
            report.RoleID = role.RoleID;
            report.WinType = req.Int(1);
            report.TargetID = target.RoleID;
            report.Content = req.Rest(3);
            report.Time = DateTime.Now;
            JuBaoReports.Add(report);
            conn.SendFields(15138, "Success");
        }
    }
}
