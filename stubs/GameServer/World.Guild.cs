// 游戏服务器的替身(stand-in for the game's servers): 战盟.
// 列表(295) "RoleID:IsVerify:Start:End" -> BangHuiListData; 创建(296) "RoleID:名字$平台:公告" -> "结果:战盟ID:战盟名"
// (花SystemParams的CreateBangHuiNeedTongQian绑钻(Gold); -1已在战盟中, -2名字已有, -12绑钻不够);
// 详情(298) "RoleID:BHID" -> BangHuiDetailData;
// 公告(299) "RoleID:BHID:公告" -> "结果"; 成员(300) "RoleID:BHID:类型" -> List<BangHuiMemberData>;
// 申请(302) "RoleID:BHID:名字" -> BangHuiApplyRet_2_client, 直接加入; 踢人(304) "RoleID:BHID:对方ID:对方名"
// -> "结果:对方ID:原职务:战盟ID"; 退出(305) "RoleID:BHID" -> "结果:RoleID:战盟ID"; 职务(309)
// "RoleID:BHID:对方ID:职务" -> "结果:对方ID:原职务:新职务:战盟ID". 加入/离开时发CHGBANGHUIINFO(297)
// "RoleID:战盟ID:战盟名:职务"给同地图的人.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public class Guild
    {
        public int BHID;
        public string Name;
        public string Bulletin;
        public int LeaderRoleID;
        public int Level = 1;
        public int Money;
        public int IsVerify;
        /// <summary>
        /// 成员ID -> 职务(1首领)
        /// </summary>
        public Dictionary<int, int> Members = new Dictionary<int, int>();
    }

    public partial class World
    {
        public const int MaxGuildMembers = 50;
        private Dictionary<int, Guild> _Guilds = new Dictionary<int, Guild>();
        private int _NextGuildID = 1;

        private void RegisterGuild()
        {
            On(295, GuildList);
            On(296, CreateGuild);
            On(298, GuildDetail);
            On(299, GuildBulletin);
            On(300, GuildMembers);
            On(302, ApplyGuild);
            On(304, RemoveGuildMember);
            On(305, QuitGuild);
            On(309, ChangeGuildZhiWu);
        }

        private Guild GuildOf(RoleState role)
        {
            Guild g;
            if (role.Data.Faction > 0 && _Guilds.TryGetValue(role.Data.Faction, out g))
            {
                return g;
            }
            return null;
        }

        private List<RoleState> GuildMembersOnline(RoleState role)
        {
            List<RoleState> list = new List<RoleState>();
            Guild g = GuildOf(role);
            if (null != g)
            {
                foreach (int id in g.Members.Keys)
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

        private int GuildCombatForce(Guild g)
        {
            int sum = 0;
            foreach (int id in g.Members.Keys)
            {
                RoleState r = GetRole(id);
                if (null != r)
                {
                    sum += r.Data.CombatForce;
                }
            }
            return sum;
        }

        private void GuildList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int start = Math.Max(0, req.Int(2));
            int end = req.Int(3, int.MaxValue);
            BangHuiListData data = new BangHuiListData();
            data.BangHuiItemDataList = new List<BangHuiItemData>();
            data.AppliedBHList = new List<int>();
            List<int> ids = new List<int>(_Guilds.Keys);
            ids.Sort();
            for (int i = start; i < ids.Count && i <= end; i++)
            {
                Guild g = _Guilds[ids[i]];
                RoleState leader = GetRole(g.LeaderRoleID);
                BangHuiItemData item = new BangHuiItemData();
                item.BHID = g.BHID;
                item.BHName = g.Name;
                item.ZoneID = ZoneID;
                item.BZRoleID = g.LeaderRoleID;
                item.BZRoleName = null != leader ? leader.Data.RoleName : string.Empty;
                item.BZLevel = null != leader ? leader.Data.Level : 0;
                item.BZOccupation = null != leader ? leader.Data.Occupation : 0;
                item.QiLevel = g.Level;
                item.TotalNum = g.Members.Count;
                item.TotalCombatForce = GuildCombatForce(g);
                item.Bulletin = g.Bulletin;
                data.BangHuiItemDataList.Add(item);
            }
            conn.SendProto(295, data);
        }

        private void CreateGuild(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            string name = req.Str(1).Split('$')[0];
            int cost = Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
            if (null != GuildOf(role))
            {
                conn.SendFields(296, -1, 0, string.Empty);
                return;
            }
            foreach (Guild other in _Guilds.Values)
            {
                if (other.Name == name)
                {
                    conn.SendFields(296, -2, 0, string.Empty);
                    return;
                }
            }
            if (!ValidRoleName(name))
            {
                conn.SendFields(296, -2, 0, string.Empty);
                return;
            }
            if (role.Data.Gold < cost)
            {
                conn.SendFields(296, (int)BangHuiErrorCodes.BangHuiErrorEnum.BangZuanNotEnough, 0, string.Empty);
                return;
            }
            role.Data.Gold -= cost;
            Guild g = new Guild();
            g.BHID = _NextGuildID++;
            g.Name = name;
            g.Bulletin = req.Rest(2);
            g.LeaderRoleID = role.RoleID;
            _Guilds[g.BHID] = g;
            SetGuild(role, g, 1);
            conn.SendFields(296, 0, g.BHID, g.Name);
            SendGold(role);
        }

        /// <summary>
        /// 加入(zhiWu大于0)或离开(g为null)战盟, 通知同地图的人
        /// </summary>
        private void SetGuild(RoleState role, Guild g, int zhiWu)
        {
            Guild old = GuildOf(role);
            if (null != old)
            {
                old.Members.Remove(role.RoleID);
            }
            if (null != g)
            {
                g.Members[role.RoleID] = zhiWu;
                role.Data.Faction = g.BHID;
                role.Data.BHName = g.Name;
                role.Data.BHZhiWu = zhiWu;
            }
            else
            {
                role.Data.Faction = 0;
                role.Data.BHName = string.Empty;
                role.Data.BHZhiWu = 0;
            }
            foreach (RoleState r in RolesInMap(role.Data.MapCode, null))
            {
                r.Conn.SendFields(297, role.RoleID, role.Data.Faction, role.Data.BHName, role.Data.BHZhiWu);
            }
            if (null != old && old.Members.Count == 0)
            {
                _Guilds.Remove(old.BHID);
            }
            else if (null != old && old.LeaderRoleID == role.RoleID)
            {
                // 首领走了: 第一个成员接任
                foreach (int id in old.Members.Keys)
                {
                    old.LeaderRoleID = id;
                    old.Members[id] = 1;
                    RoleState next = GetRole(id);
                    if (null != next)
                    {
                        next.Data.BHZhiWu = 1;
                    }
                    break;
                }
            }
        }

        private List<BangHuiMemberData> MemberList(Guild g)
        {
            List<BangHuiMemberData> list = new List<BangHuiMemberData>();
            foreach (KeyValuePair<int, int> kv in g.Members)
            {
                RoleState r = GetRole(kv.Key);
                if (null == r)
                {
                    continue;
                }
                BangHuiMemberData m = new BangHuiMemberData();
                m.RoleID = r.RoleID;
                m.RoleName = r.Data.RoleName;
                m.Level = r.Data.Level;
                m.Occupation = r.Data.Occupation;
                m.BHZhiwu = kv.Value;
                m.OnlineState = r.Online ? 1 : 0;
                m.BangHuiMemberCombatForce = r.Data.CombatForce;
                m.BangGong = r.Data.BangGong;
                m.TotalBangGong = r.Data.BangGong;
                list.Add(m);
            }
            return list;
        }

        private void GuildDetail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g;
            if (null == role || !_Guilds.TryGetValue(req.Int(1), out g))
            {
                return;
            }
            RoleState leader = GetRole(g.LeaderRoleID);
            BangHuiDetailData d = new BangHuiDetailData();
            d.BHID = g.BHID;
            d.BHName = g.Name;
            d.BHBulletin = g.Bulletin;
            d.ZoneID = ZoneID;
            d.BZRoleID = g.LeaderRoleID;
            d.BZRoleName = null != leader ? leader.Data.RoleName : string.Empty;
            d.QiLevel = g.Level;
            d.TotalNum = g.Members.Count;
            d.TotalMoney = g.Money;
            d.TotalCombatForce = GuildCombatForce(g);
            d.IsVerify = g.IsVerify;
            d.ZoneSeqIDStr = ZoneID.ToString();
            d.PlateformGroup = string.Empty;
            d.MgrItemList = MemberList(g);
            conn.SendProto(298, d);
        }

        private void GuildBulletin(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null == g || g.BHID != req.Int(1) || role.Data.BHZhiWu != 1)
            {
                conn.SendFields(299, -1);
                return;
            }
            g.Bulletin = req.Rest(2);
            conn.SendFields(299, 0);
        }

        private void GuildMembers(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g;
            if (null == role || !_Guilds.TryGetValue(req.Int(1), out g))
            {
                return;
            }
            conn.SendProto(300, MemberList(g));
        }

        private void ApplyGuild(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            BangHuiApplyRet_2_client ret = new BangHuiApplyRet_2_client();
            Guild g;
            if (!_Guilds.TryGetValue(req.Int(1), out g))
            {
                ret.RetCode = -1050;
            }
            else if (null != GuildOf(role))
            {
                ret.RetCode = -603;
            }
            else if (g.Members.Count >= MaxGuildMembers)
            {
                ret.RetCode = -1012;
            }
            else
            {
                ret.RetCode = 0;
                ret.AppliedBHList = new List<int>() { g.BHID };
            }
            conn.SendProto(302, ret);
            if (ret.RetCode == 0)
            {
                // 战盟不审核: 直接成为普通成员
                SetGuild(role, g, 5);
            }
        }

        private void RemoveGuildMember(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            RoleState other = GetRole(req.Int(2));
            if (null == g || null == other || role.Data.BHZhiWu != 1 || other == role || !g.Members.ContainsKey(other.RoleID))
            {
                conn.SendFields(304, -1, req.Int(2), 0, req.Int(1));
                return;
            }
            int oldZhiWu = g.Members[other.RoleID];
            SetGuild(other, null, 0);
            conn.SendFields(304, 0, other.RoleID, oldZhiWu, g.BHID);
            if (other.Online)
            {
                other.Conn.SendFields(304, 0, other.RoleID, oldZhiWu, g.BHID);
            }
        }

        private void QuitGuild(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null == g)
            {
                conn.SendFields(305, -1020, null != role ? role.RoleID : 0, 0);
                return;
            }
            int bhid = g.BHID;
            SetGuild(role, null, 0);
            conn.SendFields(305, 0, role.RoleID, bhid);
        }

        private void ChangeGuildZhiWu(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            RoleState other = GetRole(req.Int(2));
            int zhiWu = req.Int(3);
            if (null == g || null == other || role.Data.BHZhiWu != 1 || !g.Members.ContainsKey(other.RoleID) || zhiWu <= 0)
            {
                conn.SendFields(309, -1, req.Int(2), 0, zhiWu, req.Int(1));
                return;
            }
            int oldZhiWu = g.Members[other.RoleID];
            if (zhiWu == 1)
            {
                // 转让首领
                g.Members[role.RoleID] = 5;
                role.Data.BHZhiWu = 5;
                g.LeaderRoleID = other.RoleID;
            }
            g.Members[other.RoleID] = zhiWu;
            other.Data.BHZhiWu = zhiWu;
            conn.SendFields(309, 0, other.RoleID, oldZhiWu, zhiWu, g.BHID);
            if (other.Online && other != role)
            {
                other.Conn.SendFields(309, 0, other.RoleID, oldZhiWu, zhiWu, g.BHID);
            }
        }
    }
}
