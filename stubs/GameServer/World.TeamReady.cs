// 游戏服务器的替身(stand-in for the game's servers): 组队进入副本前的确认.
// 1572 "RoleID:是否同意"(1同意 0拒绝): 队长同意时开始确认(限时ConfirmSeconds秒), 队员各自同意或拒绝; 每次都给在线的队员发
// 1572 NewTeamMemberConfirmState(开始结束时间为毫秒, ConfirmRoles同意的人, DeniedRoles拒绝的人). 有人拒绝时确认结束;
// 全队同意时确认结束, 队伍目标有副本(TeamTargetList.xml的Data)时每个队员进入这个副本(同 副本进入 254).
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine.Network.Tools;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int ConfirmSeconds = 30;

        private void RegisterTeamReady()
        {
            On(1572, ConfirmEnter);
        }

        private void ConfirmEnter(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Team team = null == role ? null : TeamOf(role);
            if (null == team)
            {
                return;
            }
            bool yes = req.Int(1) == 1;
            long now = (MyDateTime.Now().Ticks - MyDateTime.Before1970Ticks) / 10000;
            if (null == team.Confirm || now > team.Confirm.ConfirmEndTime)
            {
                // 只有队长能开始确认
                if (!yes || team.LeaderRoleID != role.RoleID)
                {
                    return;
                }
                team.Confirm = new NewTeamMemberConfirmState();
                team.Confirm.ConfirmStartTime = now;
                team.Confirm.ConfirmEndTime = now + ConfirmSeconds * 1000;
                team.Confirm.ConfirmRoles = new Dictionary<int, int>();
                team.Confirm.DeniedRoles = new Dictionary<int, int>();
            }
            NewTeamMemberConfirmState state = team.Confirm;
            if (yes)
            {
                state.ConfirmRoles[role.RoleID] = 1;
            }
            else
            {
                state.DeniedRoles[role.RoleID] = 1;
            }
            foreach (RoleState r in TeamMembersOnline(role))
            {
                r.Conn.SendProto(1572, state);
            }
            if (state.DeniedRoles.Count > 0)
            {
                team.Confirm = null;
                return;
            }
            if (state.ConfirmRoles.Count < team.Members.Count)
            {
                return;
            }
            team.Confirm = null;
            int fuBenID;
            if (Tables.TeamTargetFuBens.TryGetValue(team.TargetType, out fuBenID))
            {
                foreach (RoleState r in TeamMembersOnline(role))
                {
                    EnterFuBen(r.Conn, new Request(254, Encoding.UTF8.GetBytes(r.RoleID + ":" + fuBenID + ":1")));
                }
            }
        }
    }
}
