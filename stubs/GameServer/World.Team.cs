// 游戏服务器的替身(stand-in for the game's servers): 队伍.
// TEAM(179): "RoleID:TeamCmd:OtherRoleID:TeamID:Param", COPYTEAM(623): "RoleID:TeamCmd:Ext1:Ext2:Ext3:Ext4"
// (Ext1为队伍ID/目标, 踢人和移交队长时Ext2为对方角色ID), TeamCmd见TeamCmds. 队伍变化后给每个队员发新组队的
// 队伍数据(1570 CopyTeamData, 不在队伍时LeaderRoleID为-1), 并给同地图的人发TEAMID(179) "RoleID:TeamID:LeaderRoleID".
// 邀请: 队伍的目标有副本时(TeamTargetList.xml的Data列出副本ID, 取第一个)对方收到组队邀请(1304) "队长ID:队长名:副本ID:队伍ID",
// 由对方申请入队(Apply 队伍ID)或AcceptInvite/RefuseInvite; 目标没有副本(野外)时不发邀请, 队长收到提示.
// 申请入队直接加入(队伍不满客户端的TeamUIManager.TEAM_MAX_PLAYER即4人时). 新组队建队时(COPYTEAM Create)Ext1为组队目标
// (TeamTargetList.xml的type), 等级范围为1到最高等级(PlayerMaxLevel); 组队界面查目标的队伍列表(1549) "RoleID:目标:子目标", 回复CopySearchTeamData.
// 修改队伍(1574) "RoleID:目标:最低等级:最高等级"(队长), 队员收到 "0:目标:最低等级:最高等级". 进入确认见 World.TeamReady.cs.
// 组队副本(卡利玛神庙, 狼魂要塞)的最后一个队员离开副本时队伍解散, 队员收到 COPYTEAMSTATE(624) "RoleID:-11:0".
// 自动匹配: 没有队伍的角色为目标匹配队伍(1551) "RoleID:目标:状态:子目标", 队长为队伍匹配队员(1573) "RoleID:目标:状态",
// 状态 0 不匹配(取消) 1 匹配中 2 完成; 回复同一命令 "结果:目标:状态", 结果为负时是 CopyTeamErrorCodes 的错误码.
// 匹配中的角色进入目标相同、正在匹配、没满的队伍, 收到 1551 "0:目标:2"; 队伍的匹配状态(满员时停止)以 1573 发给每个队员.
// 进了队伍(建队、申请、邀请)或下线的角色不再匹配队伍; 进了队伍时收到队伍的匹配状态(1573).
// 拒绝: 有队伍的角色的 1551 (ERR_ALLREADY_HAS_TEAM); 1573 没有队伍、不是队长、满员时开始 (ERR_NO_TEAM, ERR_NOT_TEAM_LEADER, ERR_TEAM_IS_FULL).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public class Team
    {
        public long TeamID;
        public int LeaderRoleID;
        public int TargetType;
        public List<int> Members = new List<int>();
        public HashSet<int> Invited = new HashSet<int>();
        public int MinLevel;
        public int MaxLevel;
        /// <summary>
        /// 队长开始了自动匹配队员
        /// </summary>
        public bool Matching;
        /// <summary>
        /// 队长开始的进入确认(没有时为null)
        /// </summary>
        public NewTeamMemberConfirmState Confirm;
    }

    public partial class Tables
    {
        /// <summary>
        /// 组队目标(type) -> 它的副本(TeamTargetList.xml 的 Data 列出的第一个副本ID); 野外等没有副本的目标不在其中
        /// </summary>
        public Dictionary<int, int> TeamTargetFuBens = new Dictionary<int, int>();

        public void LoadTeamTargets()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "TeamTargetList.xml")))
            {
                int fuBenID;
                string[] ids = Str(x, "Data").Split(',', '|');
                if (int.TryParse(ids[0], out fuBenID))
                {
                    TeamTargetFuBens[Int(x, "type")] = fuBenID;
                }
            }
        }
    }

    public partial class World
    {
        public const int MaxTeamMembers = 4;
        private Dictionary<long, Team> _Teams = new Dictionary<long, Team>();
        private long _NextTeamID = 1;
        /// <summary>
        /// 自动匹配队伍的角色 -> 目标
        /// </summary>
        private Dictionary<int, int> _TeamSeekers = new Dictionary<int, int>();

        private void RegisterTeam()
        {
            On(179, TeamCommand);
            On(623, CopyTeamCommand);
            // LISTCOPYTEAMS: "RoleID:场景:是否登记", 回复CopySearchTeamData(自己的队伍和所有没满的队伍)
            On(621, ListTeams);
            On(1549, ListTeams);
            // LISTROLES: "RoleID:SerchType", 回复ListRolesData(同地图不在队伍中的在线角色, 邀请组队用)
            On(234, ListNearRoles);
            On(1574, ModifyTeam);
            On(1551, MatchTeam);
            On(1573, MatchRoles);
            Tables.LoadTeamTargets();
        }

        private void ModifyTeam(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Team team = null == role ? null : TeamOf(role);
            if (null == team || team.LeaderRoleID != role.RoleID)
            {
                return;
            }
            team.TargetType = req.Int(1);
            team.MinLevel = req.Int(2);
            team.MaxLevel = req.Int(3);
            foreach (RoleState r in TeamMembersOnline(role))
            {
                r.Conn.SendFields(1574, 0, team.TargetType, team.MinLevel, team.MaxLevel);
            }
        }

        /// <summary>
        /// 没有队伍的角色为目标自动匹配队伍(或取消): 有目标相同、正在匹配、没满的队伍时直接加入
        /// </summary>
        private void MatchTeam(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int target = req.Int(1);
            // 有队伍时自己不匹配(也不取消), 队伍的匹配由队长开始和停止
            if (null != TeamOf(role))
            {
                conn.SendFields(1551, (int)CopyTeamErrorCodes.ERR_ALLREADY_HAS_TEAM, target, (int)TeamUIManager.NewTeamAutoMatchState.NotMatch);
                return;
            }
            if (req.Int(2) != (int)TeamUIManager.NewTeamAutoMatchState.Matching)
            {
                _TeamSeekers.Remove(role.RoleID);
                conn.SendFields(1551, 0, target, (int)TeamUIManager.NewTeamAutoMatchState.NotMatch);
                return;
            }
            _TeamSeekers[role.RoleID] = target;
            conn.SendFields(1551, 0, target, (int)TeamUIManager.NewTeamAutoMatchState.Matching);
            foreach (Team t in _Teams.Values)
            {
                if (t.Matching && t.TargetType == target && t.Members.Count < MaxTeamMembers)
                {
                    MatchInto(t, role);
                    break;
                }
            }
        }

        /// <summary>
        /// 队长为队伍自动匹配队员(或取消): 开始时把为队伍目标匹配中的角色加入队伍
        /// </summary>
        private void MatchRoles(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Team team = TeamOf(role);
            bool matching = req.Int(2) == (int)TeamUIManager.NewTeamAutoMatchState.Matching;
            int error = 0;
            if (null == team)
            {
                error = (int)CopyTeamErrorCodes.ERR_NO_TEAM;
            }
            else if (team.LeaderRoleID != role.RoleID)
            {
                error = (int)CopyTeamErrorCodes.ERR_NOT_TEAM_LEADER;
            }
            else if (matching && team.Members.Count >= MaxTeamMembers)
            {
                error = (int)CopyTeamErrorCodes.ERR_TEAM_IS_FULL;
            }
            if (error < 0)
            {
                conn.SendFields(1573, error, req.Int(1), (int)(null != team && team.Matching ? TeamUIManager.NewTeamAutoMatchState.Matching : TeamUIManager.NewTeamAutoMatchState.NotMatch));
                return;
            }
            team.Matching = matching;
            SendTeamMatch(team);
            foreach (KeyValuePair<int, int> seeker in new List<KeyValuePair<int, int>>(_TeamSeekers))
            {
                if (!team.Matching)
                {
                    break;
                }
                RoleState r = GetRole(seeker.Key);
                if (seeker.Value == team.TargetType && null != r && r.Online && null == TeamOf(r))
                {
                    MatchInto(team, r);
                }
            }
        }

        /// <summary>
        /// 匹配中的角色加入正在匹配的队伍; 队伍满员时停止匹配
        /// </summary>
        private void MatchInto(Team team, RoleState role)
        {
            _TeamSeekers.Remove(role.RoleID);
            JoinTeam(team, role);
            role.Conn.SendFields(1551, 0, team.TargetType, (int)TeamUIManager.NewTeamAutoMatchState.Finish);
            team.Matching = team.Members.Count < MaxTeamMembers;
            SendTeamMatch(team);
        }

        /// <summary>
        /// 队伍的匹配状态发给每个在线的队员(1573)
        /// </summary>
        private void SendTeamMatch(Team team)
        {
            foreach (int id in team.Members)
            {
                RoleState r = GetRole(id);
                if (null != r && r.Online)
                {
                    r.Conn.SendFields(1573, 0, team.TargetType, (int)(team.Matching ? TeamUIManager.NewTeamAutoMatchState.Matching : TeamUIManager.NewTeamAutoMatchState.NotMatch));
                }
            }
        }

        private void ListNearRoles(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ListRolesData data = new ListRolesData();
            data.SearchRoleDataList = new List<SearchRoleData>();
            foreach (RoleState r in RolesInMap(role.Data.MapCode, role))
            {
                if (null == TeamOf(r))
                {
                    SearchRoleData d = new SearchRoleData();
                    d.RoleID = r.RoleID;
                    d.RoleName = r.Data.RoleName;
                    d.Level = r.Data.Level;
                    d.Occupation = r.Data.Occupation;
                    d.VipLv = r.Data.VIPLevel;
                    d.CombatForce = r.Data.CombatForce;
                    d.ZhuanZhiLv = r.Data.ZhuanZhiLv;
                    data.SearchRoleDataList.Add(d);
                }
            }
            conn.SendProto(234, data);
        }

        /// <summary>
        /// 队伍列表: 没满、不是自己的队伍; 621 列出全部并带上自己的队伍, 1549 只列组队目标相同的
        /// </summary>
        private void ListTeams(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CopySearchTeamData data = new CopySearchTeamData();
            data.TargetType = req.Int(1);
            data.TeamDataList = new List<CopyTeamData>();
            Team mine = TeamOf(role);
            foreach (Team t in _Teams.Values)
            {
                if (t == mine)
                {
                    if (621 == req.CmdID)
                    {
                        data.MyTeamData = TeamData(t);
                    }
                }
                else if (t.Members.Count < MaxTeamMembers && (621 == req.CmdID || t.TargetType == data.TargetType))
                {
                    data.TeamDataList.Add(TeamData(t));
                }
            }
            conn.SendProto(req.CmdID, data);
        }

        private Team TeamOf(RoleState role)
        {
            Team team;
            if (role.Data.TeamID > 0 && _Teams.TryGetValue(role.Data.TeamID, out team))
            {
                return team;
            }
            return null;
        }

        private List<RoleState> TeamMembersOnline(RoleState role)
        {
            List<RoleState> list = new List<RoleState>();
            Team team = TeamOf(role);
            if (null != team)
            {
                foreach (int id in team.Members)
                {
                    RoleState r = GetRole(id);
                    if (null != r && r.Online)
                    {
                        list.Add(r);
                    }
                }
            }
            return list;
        }

        private void TeamCommand(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                DoTeamCommand(role, (TeamCmds)req.Int(1), req.Int(2), req.Long(3));
            }
        }

        private void CopyTeamCommand(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                long ext = req.Long(2);
                int other = req.Int(3);
                DoTeamCommand(role, (TeamCmds)req.Int(1), other > 0 ? other : (int)ext, ext);
            }
        }

        private void DoTeamCommand(RoleState role, TeamCmds cmd, int otherRoleID, long teamID)
        {
            Team team = TeamOf(role);
            RoleState other = GetRole(otherRoleID);
            switch (cmd)
            {
                case TeamCmds.Create:
                    if (null == team)
                    {
                        team = new Team();
                        team.TeamID = _NextTeamID++;
                        team.LeaderRoleID = role.RoleID;
                        // 新组队(COPYTEAM)建队时teamID为Ext1的组队目标
                        team.TargetType = (int)teamID;
                        team.MinLevel = 1;
                        team.MaxLevel = Tables.GetParamInt("PlayerMaxLevel", 1);
                        _Teams[team.TeamID] = team;
                        JoinTeam(team, role);
                    }
                    else
                    {
                        SendTeam(team);
                    }
                    break;
                case TeamCmds.Invite:
                case TeamCmds.FriendInvite:
                    if (null == other || !other.Online || other == role)
                    {
                        SendHint(role, "对方不在线");
                        break;
                    }
                    if (null != TeamOf(other))
                    {
                        SendHint(role, other.Data.RoleName + " 已在队伍中");
                        break;
                    }
                    if (null == team)
                    {
                        DoTeamCommand(role, TeamCmds.Create, 0, 0);
                        team = TeamOf(role);
                    }
                    int fuBenID;
                    if (!Tables.TeamTargetFuBens.TryGetValue(team.TargetType, out fuBenID))
                    {
                        SendHint(role, "队伍目标没有副本, 不能邀请");
                        break;
                    }
                    team.Invited.Add(other.RoleID);
                    other.Conn.SendFields(1304, role.RoleID, role.Data.RoleName, fuBenID, team.TeamID);
                    break;
                case TeamCmds.AcceptInvite:
                    {
                        Team invited;
                        if (!_Teams.TryGetValue(teamID, out invited) && null != other)
                        {
                            invited = TeamOf(other);
                        }
                        if (null == invited || !invited.Invited.Contains(role.RoleID) || null != team)
                        {
                            SendHint(role, "邀请已失效");
                            break;
                        }
                        invited.Invited.Remove(role.RoleID);
                        if (invited.Members.Count >= MaxTeamMembers)
                        {
                            SendHint(role, "队伍已满");
                            break;
                        }
                        JoinTeam(invited, role);
                    }
                    break;
                case TeamCmds.RefuseInvite:
                case TeamCmds.Refuse:
                    {
                        Team invited;
                        if (!_Teams.TryGetValue(teamID, out invited) && null != other)
                        {
                            invited = TeamOf(other);
                        }
                        if (null != invited && invited.Invited.Remove(role.RoleID))
                        {
                            RoleState leader = GetRole(invited.LeaderRoleID);
                            if (null != leader)
                            {
                                SendHint(leader, role.Data.RoleName + " 拒绝了邀请");
                            }
                        }
                    }
                    break;
                case TeamCmds.Apply:
                case TeamCmds.QuickJoinTeam:
                    {
                        Team target = null;
                        if (teamID > 0)
                        {
                            _Teams.TryGetValue(teamID, out target);
                        }
                        if (null == target && null != other)
                        {
                            target = TeamOf(other);
                        }
                        if (null == target && cmd == TeamCmds.QuickJoinTeam)
                        {
                            foreach (Team t in _Teams.Values)
                            {
                                if (t.Members.Count < MaxTeamMembers)
                                {
                                    target = t;
                                    break;
                                }
                            }
                        }
                        if (null != team || null == target || target.Members.Count >= MaxTeamMembers)
                        {
                            SendHint(role, "不能加入队伍");
                            break;
                        }
                        JoinTeam(target, role);
                    }
                    break;
                case TeamCmds.GetAway:
                    if (null != team && team.LeaderRoleID == role.RoleID && null != other && team.Members.Contains(other.RoleID) && other != role)
                    {
                        LeaveTeam(other);
                    }
                    break;
                case TeamCmds.LeaveTeam:
                case TeamCmds.Quit:
                    LeaveTeam(role);
                    break;
                case TeamCmds.AppointLeader:
                    if (null != team && team.LeaderRoleID == role.RoleID && null != other && team.Members.Contains(other.RoleID))
                    {
                        team.LeaderRoleID = other.RoleID;
                        SendTeam(team);
                    }
                    break;
                default:
                    if (null != team)
                    {
                        SendTeam(team);
                    }
                    break;
            }
        }

        private void JoinTeam(Team team, RoleState role)
        {
            bool seeking = _TeamSeekers.Remove(role.RoleID);
            team.Members.Add(role.RoleID);
            role.Data.TeamID = (int)team.TeamID;
            role.Data.TeamLeaderRoleID = team.LeaderRoleID;
            SendTeam(team);
            // 匹配着队伍的角色(建队、申请、邀请)进了队伍: 不再匹配, 他的匹配状态是队伍的
            if (seeking && role.Online)
            {
                role.Conn.SendFields(1573, 0, team.TargetType, (int)(team.Matching ? TeamUIManager.NewTeamAutoMatchState.Matching : TeamUIManager.NewTeamAutoMatchState.NotMatch));
            }
        }

        private void LeaveTeam(RoleState role)
        {
            Team team = TeamOf(role);
            role.Data.TeamID = 0;
            role.Data.TeamLeaderRoleID = 0;
            if (null == team)
            {
                return;
            }
            team.Members.Remove(role.RoleID);
            if (role.Online)
            {
                CopyTeamData none = new CopyTeamData();
                none.LeaderRoleID = -1;
                role.Conn.SendProto(1570, none);
                SendTeamID(role);
            }
            if (team.Members.Count == 0)
            {
                _Teams.Remove(team.TeamID);
                return;
            }
            if (team.LeaderRoleID == role.RoleID)
            {
                team.LeaderRoleID = team.Members[0];
            }
            SendTeam(team);
        }

        /// <summary>
        /// 组队副本(活动表里活动组 KaLiMa, LangHunYaoSai 的副本: 卡利玛神庙, 狼魂要塞)的队伍随副本结束: 离开副本的是最后一个还在
        /// 这个副本里的在线队员时, 队伍解散, 每个在线的队员收到 COPYTEAMSTATE(624) "RoleID:-11:0"(客户端清掉组队数据)
        /// </summary>
        private void EndCopyTeam(RoleState role, FuBenInfo fb)
        {
            Team team = TeamOf(role);
            bool teamFuBen = false;
            foreach (ActivityInfo a in Tables.Activities.Values)
            {
                teamFuBen |= null != fb && a.Map == fb.ID && (a.Team == (int)ActivityTeamType.KaLiMa || a.Team == (int)ActivityTeamType.LangHunYaoSai);
            }
            if (null == team || !teamFuBen)
            {
                return;
            }
            foreach (RoleState r in TeamMembersOnline(role))
            {
                if (r.CopyFuBen == fb)
                {
                    return;
                }
            }
            _Teams.Remove(team.TeamID);
            foreach (int id in team.Members)
            {
                RoleState r = GetRole(id);
                r.Data.TeamID = 0;
                r.Data.TeamLeaderRoleID = 0;
                if (r.Online)
                {
                    r.Conn.SendFields(624, r.RoleID, -11, 0);
                    SendTeamID(r);
                }
            }
        }

        private void SendTeamID(RoleState role)
        {
            foreach (RoleState r in RolesInMap(role.Data.MapCode, null))
            {
                r.Conn.SendFields(179, role.RoleID, role.Data.TeamID, role.Data.TeamLeaderRoleID);
            }
        }

        /// <summary>
        /// 把队伍发给每个在线的队员
        /// </summary>
        private void SendTeam(Team team)
        {
            CopyTeamData data = TeamData(team);
            foreach (int id in team.Members)
            {
                RoleState r = GetRole(id);
                if (null != r && r.Online)
                {
                    r.Conn.SendProto(1570, data);
                    SendTeamID(r);
                }
            }
        }

        private CopyTeamData TeamData(Team team)
        {
            CopyTeamData data = new CopyTeamData();
            data.TeamID = team.TeamID;
            data.LeaderRoleID = team.LeaderRoleID;
            data.TeamTargetType = team.TargetType;
            data.MinLevel = team.MinLevel;
            data.MaxLvl = team.MaxLevel;
            data.TeamRoles = new List<CopyTeamMemberData>();
            foreach (int id in team.Members)
            {
                RoleState r = GetRole(id);
                if (null == r)
                {
                    continue;
                }
                r.Data.TeamLeaderRoleID = team.LeaderRoleID;
                CopyTeamMemberData m = new CopyTeamMemberData();
                m.RoleID = r.RoleID;
                m.RoleName = r.Data.RoleName;
                m.Level = r.Data.Level;
                m.Occupation = r.Data.Occupation;
                m.MapCode = r.Data.MapCode;
                m.CurrentLifeV = r.Data.LifeV;
                m.MaxLifeV = r.Data.MaxLifeV;
                m.OnlineState = r.Online ? 1 : 0;
                m.ChangeLifeLev = r.Data.ChangeLifeCount;
                m.CombatForce = r.Data.CombatForce;
                m.VipLv = r.Data.VIPLevel;
                m.ServerId = ZoneID;
                data.TeamRoles.Add(m);
            }
            return data;
        }
    }
}
