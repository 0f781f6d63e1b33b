// 游戏服务器的替身(stand-in for the game's servers): 战盟.
// 列表(295) "RoleID:IsVerify:Start:End" -> BangHuiListData; 按名字搜索(1402) "RoleID:名字" -> 名字里有它的战盟(空的是全部);
// 创建(296) "RoleID:名字$平台:公告" -> "结果:战盟ID:战盟名"
// (花SystemParams的CreateBangHuiNeedTongQian绑钻(Gold); -1已在战盟中, -2名字已有, -12绑钻不够);
// 详情(298) "RoleID:BHID" -> BangHuiDetailData(ShareStatus 1 和 NormalFenHong 是基金分红开着, 新战盟开着);
// 分红开关(1330) "RoleID:状态"(FenHong_Status: Normal 开, Stop 暂停; 首领和副首领) -> "结果"(0成功, -1070没有权限),
// 客户端再查详情;
// 公告(299) "RoleID:BHID:公告" -> "结果"; 成员(300) "RoleID:BHID:类型" -> List<BangHuiMemberData>;
// 申请(302) "RoleID:BHID:名字"(BHID -1 一键申请: 向每个没满的战盟) -> BangHuiApplyRet_2_client(AppliedBHList 申请了的战盟):
// 自动审核(IsVerify 0)的战盟直接加入, 要审核(1)的记下申请, 在线的首领收到申请人的名单(30021 List<BangHuiApplyerData>, 不在线的首领上线时收到);
// 审核方式(297) "RoleID:BHID:0自动/1审核"(首领); 同意(303) "RoleID:BHID:对方ID:对方名"(首领) -> 对方加入; 拒绝(301)
// "RoleID:BHID:对方ID"(首领) -> 去掉申请. 列表(295)的AppliedBHList是自己申请了的战盟. 罗兰城主的角色信息(705) "RoleID"
// -> LuoLanChengZhanLongTaOwnerData(没有字段可填); 踢人(304) "RoleID:BHID:对方ID:对方名"
// -> "结果:对方ID:原职务:战盟ID"; 退出(305) "RoleID:BHID" -> "结果:RoleID:战盟ID"; 职务(309)
// "RoleID:BHID:对方ID:职务"(首领) -> "结果:RoleID:战盟ID:对方ID:职务"(-1021对方不在本战盟, -1070没有权限), 职务变了的在线的人
// 收到NOTIFYBHZHIWU(330) "RoleID:战盟ID:职务"(转让首领时原首领成了普通成员). 加入/离开时发CHGBANGHUIINFO(297)
// "RoleID:战盟ID:战盟名:职务"给同地图的人.
// 捐献(表 Config/ZhanMengJuanXian.xml: ID 1金币 2绑钻 3钻石, NeedBangJin/NeedBangZuan 花的, ZhanMengZiJin 战盟资金,
// ZhanGong 战功; 每人每天 SystemParams ZhanMengJuanXianTimes 次): 查询(1405) "RoleID" -> BangHuiQueryJuanXianData;
// 捐(1406) "RoleID:ID" -> "结果:ID"(0成功, -800次数已满, -10金币 -12绑钻 -11钻石不够, -1021不在战盟), 再发战功(317
// "RoleID:战功")和1405的数据;
// 当天的战盟资金到了 Config/ZhanMengZiJin.xml 一档的NeedZiJin, 领这档的物品(1407) "RoleID:档" -> "结果:档"
// (1成功, -801资金不到, -802已领过, -803背包满), 再发1405的数据.
// 升级(602) "RoleID:战盟ID:到的等级" -> "结果:新等级:花的资金"(首领才能升; 花 Config/ZhanMengJiBie.xml 当前等级的
// ShengJiZiJin; -1070没有权限, -700已到最高, -702资金不够).
// 运势(角色通用参数 12今日运势 0..4, 61今天改运的次数, 27改过运(0时下一次免费), 54今天分享出去的次数; 加入战盟时都为0,
// 变化时发ROLEPARAMSCHANGE(428) "RoleID:下标:值"): 改运(1418) "RoleID" -> "结果"(0成功运势升一档, 1没有战盟, 2次数已满
// (SystemParams YunShiCiShu), 3刷新券(ShuaXinJuanID, 第n次要YunShiCiShuShuaXinJuan的第n个数)不够且钻石(每张
// ShuaXinJuanZuanShi)不够); 成员的运势(1462) "RoleID" -> List<BangHuiRoleLuckShareData>; 请人分享(1463)
// "RoleID:区:对方ID" -> "结果"(0成功, 对方收到1465 BangHuiRoleLuckShareData, -1021对方不在本战盟或不在线);
// 分享给人(1464) "RoleID:区:对方ID:0" -> "结果"(0成功: 对方的运势至少是自己的, 对方当天被分享的次数和自己的54各加一;
// -800自己或对方的次数已满(SystemParams YunShiShareTimes), -1021对方不在本战盟).
// 拍卖记录(1472 战盟的, 1474 自己的) -> FightTeamAuctionRecordAllItemInforData, MyAuctionRecordAllItemInforData:
// 没有战斗就没有拍卖的东西, 记录总是空的.
// 事件(567) "RoleID:页" -> 战盟的事件(建立, 加入, 离开, 捐献, 升级), 新的在前: 回567 List<ZhanMengShiJianData>(战盟事件界面读它)
// 和314 BangHuiShiJianQueryList(战盟大厅读它).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class Guild
    {
        public int BHID;
        public string Name;
        public string Bulletin;
        public int LeaderRoleID;
        public int Level = 1;
        public int Money;
        public int IsVerify;
        /// <summary>
        /// 战盟基金分红开着(false 暂停)
        /// </summary>
        public bool FenHong = true;
        /// <summary>
        /// 成员ID -> 职务(1首领)
        /// </summary>
        public Dictionary<int, int> Members = new Dictionary<int, int>();
        /// <summary>
        /// 当天(JuanXianDay)捐献的战盟资金
        /// </summary>
        public int TodayJuanXian;
        public DateTime JuanXianDay = DateTime.Now.Date;
        public List<BangHuiShiJianData> Events = new List<BangHuiShiJianData>();
        /// <summary>
        /// 申请加入、首领还没有审核的角色
        /// </summary>
        public List<int> Applies = new List<int>();
    }

    public class JuanXianInfo
    {
        public int ID;
        public int NeedBangJin;
        public int NeedBangZuan;
        public int ZhanGong;
        public int ZiJin;
    }

    public class JuanXianAward
    {
        public int ID;
        public int NeedZiJin;
        public List<int[]> Goods = new List<int[]>();
    }

    public partial class Tables
    {
        public Dictionary<int, JuanXianInfo> JuanXians = new Dictionary<int, JuanXianInfo>();
        public Dictionary<int, JuanXianAward> JuanXianAwards = new Dictionary<int, JuanXianAward>();
        /// <summary>
        /// 战盟等级 -> 升到下一级的资金(0为最高级)
        /// </summary>
        public Dictionary<int, int> GuildLevelUpCosts = new Dictionary<int, int>();

        public void LoadGuild()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhanMengJuanXian.xml")))
            {
                JuanXianInfo j = new JuanXianInfo();
                j.ID = Int(x, "ID");
                j.NeedBangJin = Int(x, "NeedBangJin");
                j.NeedBangZuan = Int(x, "NeedBangZuan");
                j.ZhanGong = Int(x, "ZhanGong");
                j.ZiJin = Int(x, "ZhanMengZiJin");
                JuanXians[j.ID] = j;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhanMengZiJin.xml")))
            {
                JuanXianAward a = new JuanXianAward();
                a.ID = Int(x, "ID");
                a.NeedZiJin = Int(x, "NeedZiJin");
                foreach (string item in Str(x, "GoodsID").Split('|'))
                {
                    string[] fields = item.Split(',');
                    int goodsID, count;
                    if (fields.Length >= 2 && int.TryParse(fields[0], out goodsID) && int.TryParse(fields[1], out count))
                    {
                        a.Goods.Add(new int[] { goodsID, count });
                    }
                }
                JuanXianAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhanMengJiBie.xml")))
            {
                GuildLevelUpCosts[Int(x, "ID")] = Int(x, "ShengJiZiJin");
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 当天(JuanXianDay)各项捐献的次数和领过的捐献奖励
        /// </summary>
        public Dictionary<int, int> JuanXianToday = new Dictionary<int, int>();
        public List<int> JuanXianAwardsToday = new List<int>();
        public DateTime JuanXianDay = DateTime.Now.Date;
        /// <summary>
        /// 当天被战盟成员分享运势的次数
        /// </summary>
        public int ShareLuckTimes = 0;
    }

    public partial class World
    {
        public const int MaxGuildMembers = 50;
        private Dictionary<int, Guild> _Guilds = new Dictionary<int, Guild>();
        private int _NextGuildID = 1;

        /// <summary>
        /// 战盟 bhid, 没有时为null
        /// </summary>
        public Guild GetGuild(int bhid)
        {
            Guild g;
            _Guilds.TryGetValue(bhid, out g);
            return g;
        }

        private void RegisterGuild()
        {
            Tables.LoadGuild();
            On(295, GuildList);
            On(TCPGameServerCmds.CMD_SPR_SEARCH_BANGHUI_LIST, SearchGuilds);
            On(296, CreateGuild);
            On(298, GuildDetail);
            On(299, GuildBulletin);
            On(300, GuildMembers);
            On(297, SetGuildVerify);
            On(301, RefuseGuildApply);
            On(302, ApplyGuild);
            On(303, AgreeGuildApply);
            On(705, LuoLanChengZhuInfo);
            On(304, RemoveGuildMember);
            On(TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI, QuitGuild);
            On(309, ChangeGuildZhiWu);
            On(TCPGameServerCmds.CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUS, SetGuildFenHong);
            On(567, GuildEvents);
            On(602, GuildLevelUp);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_QUERY_JUAN_XIAN, JuanXianData);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_JUAN_XIAN_REQUEST, JuanXian);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARD, JuanXianAward);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_RefreshYunShi, RefreshYunShi);
            On(1462, YunShiList);
            On(1463, RequestShareYunShi);
            On(1464, ShareYunShi);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_RECORD, AuctionRecord);
            On(TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_MY_RECORD, MyAuctionRecord);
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
                AddGuildItem(data, _Guilds[ids[i]], role);
            }
            conn.SendProto(295, data);
        }

        /// <summary>
        /// 列表里加一个战盟(role申请了它时也在AppliedBHList里)
        /// </summary>
        private void AddGuildItem(BangHuiListData data, Guild g, RoleState role)
        {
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
            if (g.Applies.Contains(role.RoleID))
            {
                data.AppliedBHList.Add(g.BHID);
            }
        }

        private void SearchGuilds(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            BangHuiListData data = new BangHuiListData();
            data.BangHuiItemDataList = new List<BangHuiItemData>();
            data.AppliedBHList = new List<int>();
            List<int> ids = new List<int>(_Guilds.Keys);
            ids.Sort();
            foreach (int id in ids)
            {
                if (_Guilds[id].Name.Contains(req.Rest(1)))
                {
                    AddGuildItem(data, _Guilds[id], role);
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_SEARCH_BANGHUI_LIST, data);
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
            AddGuildEvent(g, BangHuiShiJianType.BangHui_Create, role, 0, 0);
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
                AddGuildEvent(old, BangHuiShiJianType.BangHui_Dismiss, role, 0, 0);
            }
            if (null != g)
            {
                if (!g.Members.ContainsKey(role.RoleID) && g.Members.Count > 0)
                {
                    AddGuildEvent(g, BangHuiShiJianType.BangHui_Join, role, 0, 0);
                }
                g.Members[role.RoleID] = zhiWu;
                foreach (int index in new int[] { YunShiIndex, YunShiTimesIndex, YunShiChangedIndex, YunShiSharedIndex })
                {
                    if (!role.Data.RoleCommonUseIntPamams.ContainsKey(index))
                    {
                        SetRoleParam(role, index, 0);
                    }
                }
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
            d.ShareStatus = g.FenHong ? 1 : 0;
            d.NormalFenHong = g.FenHong;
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
            ret.AppliedBHList = new List<int>();
            List<Guild> targets = new List<Guild>();
            Guild g;
            if (req.Int(1) == -1)
            {
                // 一键申请: 每个没满的战盟
                foreach (Guild one in _Guilds.Values)
                {
                    if (one.Members.Count < MaxGuildMembers)
                    {
                        targets.Add(one);
                    }
                }
            }
            else if (_Guilds.TryGetValue(req.Int(1), out g))
            {
                targets.Add(g);
            }
            if (null != GuildOf(role))
            {
                ret.RetCode = -603;
            }
            else if (targets.Count == 0)
            {
                ret.RetCode = req.Int(1) == -1 ? -1012 : -1050;
            }
            else if (targets[0].Members.Count >= MaxGuildMembers)
            {
                ret.RetCode = -1012;
            }
            Guild joined = null;
            if (ret.RetCode == 0)
            {
                foreach (Guild one in targets)
                {
                    if (one.IsVerify == 0)
                    {
                        // 战盟不审核: 直接成为普通成员
                        joined = one;
                        ret.AppliedBHList = new List<int>() { one.BHID };
                        break;
                    }
                    if (!one.Applies.Contains(role.RoleID))
                    {
                        one.Applies.Add(role.RoleID);
                    }
                }
                foreach (Guild one in _Guilds.Values)
                {
                    if (null == joined && one.Applies.Contains(role.RoleID))
                    {
                        ret.AppliedBHList.Add(one.BHID);
                    }
                }
            }
            conn.SendProto(302, ret);
            if (null != joined)
            {
                SetGuild(role, joined, 5);
                return;
            }
            foreach (Guild one in targets)
            {
                SendGuildApplies(one);
            }
        }

        /// <summary>
        /// 在线的首领收到战盟的申请人名单(30021)
        /// </summary>
        private void SendGuildApplies(Guild g)
        {
            RoleState leader = GetRole(g.LeaderRoleID);
            if (null == leader || !leader.Online)
            {
                return;
            }
            List<BangHuiApplyerData> list = new List<BangHuiApplyerData>();
            foreach (int id in g.Applies)
            {
                RoleState r = GetRole(id);
                if (null == r)
                {
                    continue;
                }
                BangHuiApplyerData d = new BangHuiApplyerData();
                d.RoleId = r.RoleID;
                d.Rolename = r.Data.RoleName;
                d.Occupation = r.Data.Occupation;
                d.Level = r.Data.Level;
                d.ChangeLifeCount = r.Data.ChangeLifeCount;
                d.ToBHId = g.BHID;
                d.ToBHName = g.Name;
                d.Combat = r.Data.CombatForce;
                d.Sex = r.Data.RoleSex;
                d.VipLv = r.Data.VIPLevel;
                d.IsOnline = r.Online;
                d.ZhuanZhiLv = r.Data.ZhuanZhiLv;
                list.Add(d);
            }
            leader.Conn.SendProto(30021, list);
        }

        /// <summary>
        /// 首领上线时收到她不在时来的申请(30021)
        /// </summary>
        private void SendGuildAppliesOnline(RoleState role)
        {
            Guild g = GuildOf(role);
            if (null != g && g.LeaderRoleID == role.RoleID && g.Applies.Count > 0)
            {
                SendGuildApplies(g);
            }
        }

        /// <summary>
        /// 首领的战盟(RoleID的战盟是BHID且是首领), 否则为null
        /// </summary>
        private Guild LeadersGuild(RoleState role, int bhid)
        {
            Guild g = null != role ? GuildOf(role) : null;
            return null != g && g.BHID == bhid && g.LeaderRoleID == role.RoleID ? g : null;
        }

        private void SetGuildVerify(ClientConnection conn, Request req)
        {
            Guild g = LeadersGuild(Self(conn, req), req.Int(1));
            if (null != g)
            {
                g.IsVerify = req.Int(2) == 0 ? 0 : 1;
            }
        }

        private void AgreeGuildApply(ClientConnection conn, Request req)
        {
            Guild g = LeadersGuild(Self(conn, req), req.Int(1));
            RoleState other = GetRole(req.Int(2));
            if (null == g || null == other || !g.Applies.Remove(other.RoleID))
            {
                return;
            }
            foreach (Guild one in _Guilds.Values)
            {
                one.Applies.Remove(other.RoleID);
            }
            if (null == GuildOf(other) && g.Members.Count < MaxGuildMembers)
            {
                SetGuild(other, g, 5);
            }
            SendGuildApplies(g);
        }

        private void RefuseGuildApply(ClientConnection conn, Request req)
        {
            Guild g = LeadersGuild(Self(conn, req), req.Int(1));
            if (null != g && g.Applies.Remove(req.Int(2)))
            {
                SendGuildApplies(g);
            }
        }

        private void LuoLanChengZhuInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(705, new LuoLanChengZhanLongTaOwnerData());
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
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI, -1020, null != role ? role.RoleID : 0, 0);
                return;
            }
            int bhid = g.BHID;
            SetGuild(role, null, 0);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_QUITFROMBANGHUI, 0, role.RoleID, bhid);
        }

        private void ChangeGuildZhiWu(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            RoleState other = GetRole(req.Int(2));
            int zhiWu = req.Int(3);
            int result = null == g || null == other || !g.Members.ContainsKey(other.RoleID) ? (int)BangHuiErrorCodes.BangHuiErrorEnum.NotInFaction
                : role.Data.BHZhiWu != 1 || zhiWu <= 0 ? (int)BangHuiErrorCodes.BangHuiErrorEnum.HadNoPower : 0;
            if (result < 0)
            {
                conn.SendFields(309, result, req.Int(0), req.Int(1), req.Int(2), zhiWu);
                return;
            }
            if (zhiWu == 1)
            {
                // 转让首领
                g.Members[role.RoleID] = 5;
                role.Data.BHZhiWu = 5;
                g.LeaderRoleID = other.RoleID;
                conn.SendFields(330, role.RoleID, g.BHID, 5);
            }
            g.Members[other.RoleID] = zhiWu;
            other.Data.BHZhiWu = zhiWu;
            conn.SendFields(309, 0, role.RoleID, g.BHID, other.RoleID, zhiWu);
            if (other.Online)
            {
                other.Conn.SendFields(330, other.RoleID, g.BHID, zhiWu);
            }
        }

        /// <summary>
        /// 首领或副首领开关战盟基金的分红
        /// </summary>
        private void SetGuildFenHong(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null == g || (role.Data.BHZhiWu != 1 && role.Data.BHZhiWu != 2))
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUS, (int)BangHuiErrorCodes.BangHuiErrorEnum.HadNoPower);
                return;
            }
            g.FenHong = req.Int(1) != (int)FenHong_Status.Stop;
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUS, 0);
        }

        #region 事件

        /// <summary>
        /// 记一件战盟的事: amount 数量(捐献的资金, 升到的等级), kind 捐献的种类(1金币 2钻石 3绑钻)
        /// </summary>
        private void AddGuildEvent(Guild g, BangHuiShiJianType type, RoleState role, int amount, int kind)
        {
            BangHuiShiJianData e = new BangHuiShiJianData();
            e.bhid = g.BHID;
            e.Type = (int)type;
            e.Time = DateTime.Now;
            e.IntVal1 = role.RoleID;
            e.StrVal1 = role.Data.RoleName;
            e.IntVal2 = amount;
            e.IntVal3 = kind;
            e.StrVal2 = string.Empty;
            g.Events.Insert(0, e);
        }

        private void GuildEvents(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null == g)
            {
                return;
            }
            List<ZhanMengShiJianData> list = new List<ZhanMengShiJianData>();
            foreach (BangHuiShiJianData e in g.Events)
            {
                ZhanMengShiJianData d = new ZhanMengShiJianData();
                d.ShiJianType = e.Type;
                d.RoleName = e.StrVal1;
                int zhiWu;
                g.Members.TryGetValue(e.IntVal1, out zhiWu);
                d.RoleZhiWu = zhiWu;
                d.SubValue1 = e.IntVal2;
                d.SubValue2 = e.IntVal3 == 1 ? 1 : 2;
                d.SubValue3 = -1;
                d.OtherRoleName = string.Empty;
                d.CreateTime = e.Time.ToString("yyyy-MM-dd HH:mm:ss");
                list.Add(d);
            }
            conn.SendProto(567, list);
            BangHuiShiJianQueryList query = new BangHuiShiJianQueryList();
            query.ShiJianList = new List<BangHuiShiJianData>(g.Events);
            conn.SendProto(314, query);
        }

        #endregion 事件

        #region 升级 捐献

        private void GuildLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            int cost;
            if (null == g || g.LeaderRoleID != role.RoleID)
            {
                conn.SendFields(602, (int)BangHuiErrorCodes.BangHuiErrorEnum.HadNoPower, 0, 0);
                return;
            }
            if (!Tables.GuildLevelUpCosts.TryGetValue(g.Level, out cost) || cost <= 0)
            {
                conn.SendFields(602, (int)BangHuiErrorCodes.BangHuiErrorEnum.BHLvlIsFull, 0, 0);
                return;
            }
            if (g.Money < cost)
            {
                conn.SendFields(602, (int)BangHuiErrorCodes.BangHuiErrorEnum.BHZiJinNotEnough, 0, 0);
                return;
            }
            g.Money -= cost;
            g.Level++;
            AddGuildEvent(g, BangHuiShiJianType.BangHui_LevelUp, role, g.Level, 0);
            conn.SendFields(602, 0, g.Level, cost);
        }

        /// <summary>
        /// 过了一天: 战盟和角色当天的捐献从头算
        /// </summary>
        private void NewJuanXianDay(Guild g, RoleState role)
        {
            if (g.JuanXianDay != DateTime.Now.Date)
            {
                g.JuanXianDay = DateTime.Now.Date;
                g.TodayJuanXian = 0;
            }
            if (role.JuanXianDay != DateTime.Now.Date)
            {
                role.JuanXianDay = DateTime.Now.Date;
                role.JuanXianToday.Clear();
                role.JuanXianAwardsToday.Clear();
            }
        }

        private void SendJuanXianData(RoleState role, Guild g)
        {
            NewJuanXianDay(g, role);
            BangHuiQueryJuanXianData d = new BangHuiQueryJuanXianData();
            d.BangHuiTodayTotalJuanXian = g.TodayJuanXian;
            d.BangHuiLvl = g.Level;
            d.BangHuiTotalMoney = g.Money;
            d.GetJuanXianAwardList = new List<int>(role.JuanXianAwardsToday);
            d.JuanXianDict = new Dictionary<int, int>(role.JuanXianToday);
            role.Conn.SendProto((int)TCPGameServerCmds.CMD_SPR_BANGHUI_QUERY_JUAN_XIAN, d);
        }

        private void JuanXianData(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null != g)
            {
                SendJuanXianData(role, g);
            }
        }

        private void JuanXian(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            JuanXianInfo j;
            int id = req.Int(1);
            if (null == g || !Tables.JuanXians.TryGetValue(id, out j))
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_BANGHUI_JUAN_XIAN_REQUEST, (int)BangHuiErrorCodes.BangHuiErrorEnum.NotInFaction, id);
                return;
            }
            NewJuanXianDay(g, role);
            int times = 0;
            foreach (int n in role.JuanXianToday.Values)
            {
                times += n;
            }
            int result = 0;
            if (times >= Tables.GetParamInt("ZhanMengJuanXianTimes", 0))
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.JuanXianTimesFull;
            }
            else if (id == 1 && role.Data.Money1 < j.NeedBangJin)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.JinBiNotEnough;
            }
            else if (id == 2 && role.Data.Gold < j.NeedBangZuan)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.BangZuanNotEnough;
            }
            else if (id == 3 && role.Data.UserMoney < j.NeedBangZuan)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.ZuanShiNotEnough;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_BANGHUI_JUAN_XIAN_REQUEST, result, id);
            if (result < 0)
            {
                return;
            }
            if (id == 1)
            {
                role.Data.Money1 -= j.NeedBangJin;
                SendMoney(role);
            }
            else if (id == 2)
            {
                role.Data.Gold -= j.NeedBangZuan;
                SendGold(role);
            }
            else
            {
                role.Data.UserMoney -= j.NeedBangZuan;
                SendUserMoney(role);
            }
            role.JuanXianToday[id] = (role.JuanXianToday.ContainsKey(id) ? role.JuanXianToday[id] : 0) + 1;
            role.Data.BangGong += j.ZhanGong;
            conn.SendFields(317, role.RoleID, role.Data.BangGong);
            g.Money += j.ZiJin;
            g.TodayJuanXian += j.ZiJin;
            AddGuildEvent(g, BangHuiShiJianType.BangHui_JuanXian, role, id == 1 ? j.NeedBangJin : j.NeedBangZuan, id == 1 ? 1 : (id == 3 ? 2 : 3));
            SendJuanXianData(role, g);
        }

        private void JuanXianAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            JuanXianAward a;
            int id = req.Int(1);
            if (null == g || !Tables.JuanXianAwards.TryGetValue(id, out a))
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARD, (int)BangHuiErrorCodes.BangHuiErrorEnum.NotInFaction, id);
                return;
            }
            NewJuanXianDay(g, role);
            int count = 0;
            foreach (int[] goods in a.Goods)
            {
                count += goods[1];
            }
            int result = 1;
            if (g.TodayJuanXian < a.NeedZiJin)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.JuanXianValueNotEnough;
            }
            else if (role.JuanXianAwardsToday.Contains(id))
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.AlreadyGetJuanXianAward;
            }
            else if (a.Goods.Count > 0 && !CanAddGoods(role, a.Goods[0][0], count))
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.BagNotEnough;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARD, result, id);
            if (result < 0)
            {
                return;
            }
            role.JuanXianAwardsToday.Add(id);
            foreach (int[] goods in a.Goods)
            {
                AddGoods(role, goods[0], goods[1], false);
            }
            SendBag(role);
            SendJuanXianData(role, g);
        }

        #endregion 升级 捐献

        private void AuctionRecord(ClientConnection conn, Request req)
        {
            FightTeamAuctionRecordAllItemInforData data = new FightTeamAuctionRecordAllItemInforData();
            data.listItemUIInfo = new List<FightTeamAuctionRecordItemInforData>();
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_RECORD, data);
        }

        private void MyAuctionRecord(ClientConnection conn, Request req)
        {
            MyAuctionRecordAllItemInforData data = new MyAuctionRecordAllItemInforData();
            data.listItemUIInfo = new List<MyAuctionRecordItemInforData>();
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_MY_RECORD, data);
        }

        #region 运势

        public const int YunShiIndex = 12;
        public const int YunShiTimesIndex = 61;
        public const int YunShiChangedIndex = 27;
        public const int YunShiSharedIndex = 54;

        private int RoleParam(RoleState role, int index)
        {
            int value;
            role.Data.RoleCommonUseIntPamams.TryGetValue(index, out value);
            return value;
        }

        private void SetRoleParam(RoleState role, int index, int value)
        {
            role.Data.RoleCommonUseIntPamams[index] = value;
            if (role.Online)
            {
                role.Conn.SendFields((int)TCPGameServerCmds.CMD_SPR_ROLEPARAMSCHANGE, role.RoleID, index, value);
            }
        }

        /// <summary>
        /// SystemParams里以','分开的数(没有时为空)
        /// </summary>
        private List<int> ParamInts(string name)
        {
            List<int> list = new List<int>();
            string value;
            if (Tables.SystemParams.TryGetValue(name, out value))
            {
                foreach (string item in value.Split(','))
                {
                    int n;
                    if (int.TryParse(item, out n))
                    {
                        list.Add(n);
                    }
                }
            }
            return list;
        }

        private void RefreshYunShi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int times = RoleParam(role, YunShiTimesIndex);
            List<int> costs = ParamInts("YunShiCiShuShuaXinJuan");
            int ticketID = Tables.GetParamInt("ShuaXinJuanID", 0);
            int tickets = 0;
            int diamonds = 0;
            if (RoleParam(role, YunShiChangedIndex) > 0 && costs.Count > 0)
            {
                int need = costs[Math.Min(times, costs.Count - 1)];
                tickets = Math.Min(need, BagCount(role, ticketID));
                diamonds = (need - tickets) * Tables.GetParamInt("ShuaXinJuanZuanShi", 0);
            }
            int result = 0;
            if (null == GuildOf(role))
            {
                result = 1;
            }
            else if (times >= Tables.GetParamInt("YunShiCiShu", 0))
            {
                result = 2;
            }
            else if (role.Data.UserMoney < diamonds)
            {
                result = 3;
            }
            if (result == 0)
            {
                if (tickets > 0)
                {
                    TakeGoods(role, ticketID, tickets);
                    SendBag(role);
                }
                if (diamonds > 0)
                {
                    role.Data.UserMoney -= diamonds;
                    SendUserMoney(role);
                }
                SetRoleParam(role, YunShiIndex, Math.Min(RoleParam(role, YunShiIndex) + 1, 4));
                SetRoleParam(role, YunShiTimesIndex, times + 1);
                SetRoleParam(role, YunShiChangedIndex, 1);
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_BANGHUI_RefreshYunShi, result);
        }

        private BangHuiRoleLuckShareData LuckShareData(RoleState r)
        {
            BangHuiRoleLuckShareData d = new BangHuiRoleLuckShareData();
            d.RoleID = r.RoleID;
            d.ZoneID = ZoneID;
            d.RoleName = r.Data.RoleName;
            d.Level = r.Data.Level;
            d.Occupation = r.Data.Occupation;
            d.ZhuanZhiLv = r.Data.ZhuanZhiLv;
            d.BangHuiMemberCombatForce = r.Data.CombatForce;
            d.YunShi = RoleParam(r, YunShiIndex);
            d.ShareLuckTimes = r.ShareLuckTimes;
            d.openid = r.UserID;
            d.headIconURL = string.Empty;
            return d;
        }

        private void YunShiList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            List<BangHuiRoleLuckShareData> list = new List<BangHuiRoleLuckShareData>();
            if (null != g)
            {
                foreach (int id in g.Members.Keys)
                {
                    RoleState r = GetRole(id);
                    if (null != r)
                    {
                        list.Add(LuckShareData(r));
                    }
                }
            }
            conn.SendProto(1462, list);
        }

        /// <summary>
        /// 同一个战盟的另一个成员(不在时为null)
        /// </summary>
        private RoleState GuildMate(RoleState role, int otherRoleID)
        {
            Guild g = null != role ? GuildOf(role) : null;
            RoleState other = GetRole(otherRoleID);
            if (null == g || null == other || other == role || !g.Members.ContainsKey(other.RoleID))
            {
                return null;
            }
            return other;
        }

        private void RequestShareYunShi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            RoleState other = GuildMate(role, req.Int(2));
            if (null == other || !other.Online)
            {
                conn.SendFields(1463, (int)BangHuiErrorCodes.BangHuiErrorEnum.NotInFaction);
                return;
            }
            conn.SendFields(1463, 0);
            other.Conn.SendProto(1465, LuckShareData(role));
        }

        private void ShareYunShi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            RoleState other = GuildMate(role, req.Int(2));
            int limit = Tables.GetParamInt("YunShiShareTimes", 0);
            if (null == other)
            {
                conn.SendFields(1464, (int)BangHuiErrorCodes.BangHuiErrorEnum.NotInFaction);
                return;
            }
            if (RoleParam(role, YunShiSharedIndex) >= limit || other.ShareLuckTimes >= limit)
            {
                conn.SendFields(1464, (int)BangHuiErrorCodes.BangHuiErrorEnum.JuanXianTimesFull);
                return;
            }
            other.ShareLuckTimes++;
            SetRoleParam(role, YunShiSharedIndex, RoleParam(role, YunShiSharedIndex) + 1);
            SetRoleParam(other, YunShiIndex, Math.Max(RoleParam(other, YunShiIndex), RoleParam(role, YunShiIndex)));
            conn.SendFields(1464, 0);
        }

        #endregion 运势
    }
}
