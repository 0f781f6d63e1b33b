// 游戏服务器的替身(stand-in for the game's servers): 罗兰城战(活动组 27; 城是活动表里这一组的 HuoDongMap). 进入(702
// "RoleID:1") -> "0" 进城(不在战盟里 -1000); 到了城里发 1309 WangChengMapInfoData(FightingState 1, 战斗中), 并给城里的每个人发
// 703 List<LuoLanChengZhanRoleCountData> 各战盟在城里的人数, 704 List<LuoLanChengZhanQiZhiBuffOwnerData> 占了旗帜的战盟
// (没有战斗, 没有人占), 705 LuoLanChengZhanLongTaOwnerData 占了龙塔的战盟(城里人最多的那个); 有人进城时都重发.
// 城主(706 "RoleID") -> LuoLanChengZhuInfo: 上次城战胜了的战盟和它的首领(没有时 BHID 0), 角色今天领了每日奖励没有(isGetReward).
// 每日奖励(701 "RoleID") -> "结果": 城主战盟的成员一天一次得 Config/SiegeWarfareEveryDayAward.xml 里他的职务(Status)那行的
// 经验、战功和物品(0); 不是城主战盟的成员或今天领过了 HadNoPower, 没有他的职务的行 ConfigError.
// 控制台的 "end 角色名 win|lose" 结束城战: 胜时角色的战盟, 负时城里人数最多的别的战盟(没有时没有)成为城主; 城里的每个人收到
// 707 ActivityJieSuanData (IMyAwardParam1 胜了的战盟ID, 2 经验, 3 战盟资金, 4 战功, SMyAwardParam1 物品), 奖励给了角色和他的战盟;
// 结算的离开按钮回到进城前的地图(415, World.Activities.cs).
// 城主战盟的首领有城主的坐骑(系统参数 LuoLanAward 的第一项, DuiHuanMounts.xml 的皮肤): 换皮肤(1984, World.Mount.cs)换得上它;
// 城主换了时, 旧城主战盟的首领用着它(又没兑换这个皮肤)就卸下, 发给他 1984 (皮肤 0).
// 罗兰盛宴(表 Config/GleeFeastAward.xml: ID 档次, BeginTime-OverTime 当天的时间, ConductBindJinBi 举办花的金币, SumNum 人次,
// ZhanGongAward 参加得的战功; GleeFeastExpAward.xml: 档次(type)和等级(minlvl..maxlvl)的经验 exp), 一天一场:
// 举办(730 "RoleID:档次:0") -> "0:档次:战盟ID:0" 和 733(有宴会了), 城主战盟的首领在 OverTime 前花金币举办; 不然 "结果": 12 没有战盟, 4 不是城主战盟
// 的首领, 10 没有这个档次, 6 今天举办过了, 5 过了时间, 9 金币不够.
// 信息(731 "RoleID") -> "0:档次:人次:剩下的人次:举办花的金币:0:举办的战盟ID:角色得的战功:可参加", 没有宴会时档次等是 0;
// 可参加是 1 时今天有宴会, 角色还没参加, 也不是举办的战盟的首领(他的界面同举办后一样: 已举办和倒计时).
// 参加(732 "RoleID") -> "结果": 0 举办的战盟的成员在时间里参加, 得档次和等级的经验和档次的战功(317); 12 没有战盟, 10 今天没有
// 宴会, 4 不是举办的战盟的成员, 5 不在时间里, 6 参加过了, 8 人次满了.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public class CastleDailyAwardInfo
    {
        public int DayExp;
        public int DayZhanGong;
        public List<int[]> DayGoods;
    }

    public class GleeFeastInfo
    {
        public TimeSpan BeginTime;
        public TimeSpan OverTime;
        public int ConductBindJinBi;
        public int SumNum;
        public int ZhanGongAward;
        /// <summary>
        /// 参加者的经验: {minlvl, maxlvl, exp}
        /// </summary>
        public List<int[]> Exps = new List<int[]>();
    }

    /// <summary>
    /// 今天举办了的罗兰盛宴
    /// </summary>
    public class GleeFeast
    {
        public DateTime Day;
        public int Type;
        public int BHID;
        /// <summary>
        /// 参加了的角色 -> 得的战功
        /// </summary>
        public Dictionary<int, int> Joined = new Dictionary<int, int>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 罗兰盛宴: 档次 -> 那一行和它的经验
        /// </summary>
        public Dictionary<int, GleeFeastInfo> GleeFeasts = new Dictionary<int, GleeFeastInfo>();

        public void LoadGleeFeasts()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GleeFeastAward.xml")))
            {
                GleeFeasts[Int(x, "ID")] = new GleeFeastInfo { BeginTime = TimeSpan.Parse(Str(x, "BeginTime")), OverTime = TimeSpan.Parse(Str(x, "OverTime")), ConductBindJinBi = Int(x, "ConductBindJinBi"), SumNum = Int(x, "SumNum"), ZhanGongAward = Int(x, "ZhanGongAward") };
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GleeFeastExpAward.xml")))
            {
                GleeFeastInfo f;
                if (GleeFeasts.TryGetValue(Int(x, "type"), out f))
                {
                    f.Exps.Add(new int[] { Int(x, "minlvl"), Int(x, "maxlvl"), Int(x, "exp") });
                }
            }
        }

        /// <summary>
        /// 城主战盟的每日奖励: 战盟职务(Status) -> 那一行
        /// </summary>
        public Dictionary<int, CastleDailyAwardInfo> CastleDailyAwards = new Dictionary<int, CastleDailyAwardInfo>();

        public void LoadCastleDailyAwards()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "SiegeWarfareEveryDayAward.xml")))
            {
                CastleDailyAwards[Int(x, "Status")] = new CastleDailyAwardInfo { DayExp = Int(x, "DayExp"), DayZhanGong = Int(x, "DayZhanGong"), DayGoods = GoodsOf(Str(x, "DayGoods")) };
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 领城战每日奖励的日子
        /// </summary>
        public DateTime CastleDailyAwardDay;
    }

    public partial class World
    {
        public const int LuoLanChengZhan = 27;

        /// <summary>
        /// 城主的战盟(上次城战胜了的), 没有时 0
        /// </summary>
        private int _CastleLordBHID;

        /// <summary>
        /// 最近举办的罗兰盛宴(不是今天的就没有宴会)
        /// </summary>
        private GleeFeast _GleeFeast;

        private void RegisterCastleWar()
        {
            On(702, EnterCastleWar);
            On(706, CastleLordInfo);
            Tables.LoadCastleDailyAwards();
            On(701, CastleDailyAward);
            _Enders.Add(EndCastleWar);
            Tables.LoadGleeFeasts();
            On(730, HoldGleeFeast);
            On(731, GleeFeastOfToday);
            On(732, JoinGleeFeast);
        }

        private void EnterCastleWar(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || 1 != req.Int(1))
            {
                return;
            }
            if (role.Data.Faction <= 0)
            {
                conn.SendFields(702, -1000);
                return;
            }
            conn.SendFields(702, 0);
            EnterActivityMap(role, LuoLanChengZhan, false);
        }

        /// <summary>
        /// 到了城里: 战斗中, 城里的战况
        /// </summary>
        private void ArrivedInCastle(RoleState role)
        {
            role.Conn.SendProto(1309, new WangChengMapInfoData { FightingState = 1 });
            SendCastleWar(role.Data.MapCode);
        }

        /// <summary>
        /// 城里的战况发给城里的每个人: 各战盟的人数, 旗帜和龙塔的占领者
        /// </summary>
        private void SendCastleWar(int mapCode)
        {
            ActivityInfo castle = Tables.ActivityOfTeam(LuoLanChengZhan);
            if (null == castle || mapCode != castle.Map)
            {
                return;
            }
            List<RoleState> roles = RolesInMap(castle.Map, null);
            List<LuoLanChengZhanRoleCountData> counts = new List<LuoLanChengZhanRoleCountData>();
            foreach (RoleState r in roles)
            {
                LuoLanChengZhanRoleCountData guild = counts.Find(c => c.BHName == r.Data.BHName);
                if (null == guild)
                {
                    guild = new LuoLanChengZhanRoleCountData { BHName = r.Data.BHName };
                    counts.Add(guild);
                }
                guild.RoleCount++;
            }
            counts.Sort((a, b) => b.RoleCount - a.RoleCount);
            LuoLanChengZhanLongTaOwnerData longTa = new LuoLanChengZhanLongTaOwnerData { OwnerBHName = counts.Count > 0 ? counts[0].BHName : string.Empty };
            foreach (RoleState r in roles)
            {
                r.Conn.SendProto(703, counts);
                r.Conn.SendProto(704, new List<LuoLanChengZhanQiZhiBuffOwnerData>());
                r.Conn.SendProto(705, longTa);
            }
        }

        private void CastleLordInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            LuoLanChengZhuInfo info = new LuoLanChengZhuInfo();
            info.isGetReward = role.CastleDailyAwardDay == DateTime.Today;
            info.RoleInfoList = new List<RoleData4Selector>();
            Guild g;
            if (_Guilds.TryGetValue(_CastleLordBHID, out g))
            {
                info.BHID = g.BHID;
                info.BHName = g.Name;
                RoleState leader = GetRole(g.LeaderRoleID);
                if (null != leader)
                {
                    info.RoleInfoList.Add(new RoleData4Selector { RoleID = leader.RoleID, RoleName = leader.Data.RoleName, Occupation = leader.Data.Occupation, RoleSex = leader.Data.RoleSex });
                }
            }
            conn.SendProto(706, info);
        }

        /// <summary>
        /// 城主战盟的成员领每日奖励, 一天一次
        /// </summary>
        private void CastleDailyAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CastleDailyAwardInfo a;
            Tables.CastleDailyAwards.TryGetValue(role.Data.BHZhiWu, out a);
            int result = 0;
            if (role.Data.Faction <= 0 || role.Data.Faction != _CastleLordBHID || role.CastleDailyAwardDay == DateTime.Today)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.HadNoPower;
            }
            else if (null == a)
            {
                result = (int)BangHuiErrorCodes.BangHuiErrorEnum.ConfigError;
            }
            if (result < 0)
            {
                conn.SendFields(701, result);
                return;
            }
            role.CastleDailyAwardDay = DateTime.Today;
            AddExperience(role, a.DayExp);
            role.Data.BangGong += a.DayZhanGong;
            conn.SendFields(317, role.RoleID, role.Data.BangGong);
            foreach (int[] g in a.DayGoods)
            {
                AddGoods(role, g[0], g[1], false);
            }
            SendBag(role);
            conn.SendFields(701, result);
        }

        /// <summary>
        /// 今天的罗兰盛宴, 没有时 null
        /// </summary>
        private GleeFeast TodaysGleeFeast()
        {
            return null != _GleeFeast && _GleeFeast.Day == DateTime.Today ? _GleeFeast : null;
        }

        /// <summary>
        /// 城主战盟的首领举办罗兰盛宴
        /// </summary>
        private void HoldGleeFeast(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            Guild g = GuildOf(role);
            GleeFeastInfo f;
            Tables.GleeFeasts.TryGetValue(type, out f);
            int result = 0;
            if (null == g)
            {
                result = 12;
            }
            else if (g.BHID != _CastleLordBHID || g.LeaderRoleID != role.RoleID)
            {
                result = 4;
            }
            else if (null == f)
            {
                result = 10;
            }
            else if (null != TodaysGleeFeast())
            {
                result = 6;
            }
            else if (DateTime.Now.TimeOfDay >= f.OverTime)
            {
                result = 5;
            }
            else if (role.Data.Money1 < f.ConductBindJinBi)
            {
                result = 9;
            }
            if (0 != result)
            {
                conn.SendFields(730, result);
                return;
            }
            TakeMoney(role, (int)MoneyTypes.TongQian, f.ConductBindJinBi);
            _GleeFeast = new GleeFeast { Day = DateTime.Today, Type = type, BHID = g.BHID };
            conn.SendFields(730, 0, type, g.BHID, 0);
            // 活动界面开着时, 罗兰盛宴卡片的前往知道有宴会了
            QingGongYanOpen(conn, req);
        }

        private void GleeFeastOfToday(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GleeFeast feast = TodaysGleeFeast();
            GleeFeastInfo f;
            if (null == feast || !Tables.GleeFeasts.TryGetValue(feast.Type, out f))
            {
                conn.SendFields(731, 0, 0, 0, 0, 0, 0, 0, 0, 0);
                return;
            }
            int zhanGong;
            bool joined = feast.Joined.TryGetValue(role.RoleID, out zhanGong);
            // 举办的战盟的首领的界面不给参与(客户端), 同举办后一样显示已举办和倒计时
            bool holder = role.Data.Faction == feast.BHID && role.Data.BHZhiWu == 1;
            conn.SendFields(731, 0, feast.Type, f.SumNum, f.SumNum - feast.Joined.Count, f.ConductBindJinBi, 0, feast.BHID, zhanGong, joined || holder ? 0 : 1);
        }

        /// <summary>
        /// 举办的战盟的成员参加今天的罗兰盛宴: 档次和等级的经验, 档次的战功
        /// </summary>
        private void JoinGleeFeast(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GleeFeast feast = TodaysGleeFeast();
            GleeFeastInfo f = null;
            if (null != feast)
            {
                Tables.GleeFeasts.TryGetValue(feast.Type, out f);
            }
            TimeSpan now = DateTime.Now.TimeOfDay;
            int result = 0;
            if (role.Data.Faction <= 0)
            {
                result = 12;
            }
            else if (null == f)
            {
                result = 10;
            }
            else if (role.Data.Faction != feast.BHID)
            {
                result = 4;
            }
            else if (now < f.BeginTime || now >= f.OverTime)
            {
                result = 5;
            }
            else if (feast.Joined.ContainsKey(role.RoleID))
            {
                result = 6;
            }
            else if (feast.Joined.Count >= f.SumNum)
            {
                result = 8;
            }
            if (0 != result)
            {
                conn.SendFields(732, result);
                return;
            }
            feast.Joined[role.RoleID] = f.ZhanGongAward;
            foreach (int[] e in f.Exps)
            {
                if (role.Data.Level >= e[0] && role.Data.Level <= e[1])
                {
                    AddExperience(role, e[2]);
                    break;
                }
            }
            role.Data.BangGong += f.ZhanGongAward;
            conn.SendFields(317, role.RoleID, role.Data.BangGong);
            conn.SendFields(732, result);
        }

        /// <summary>
        /// 城主的坐骑(LuoLanAward 的第一项)是城主战盟的首领的
        /// </summary>
        private bool HasCastleMount(RoleState role, int skinID)
        {
            int[] award = Tables.GetParamInts("LuoLanAward");
            Guild g;
            return award.Length > 0 && skinID == award[0] && _Guilds.TryGetValue(_CastleLordBHID, out g) && g.LeaderRoleID == role.RoleID;
        }

        /// <summary>
        /// 城战结束(控制台的 end): 胜了的战盟成为城主, 城里的每个人收到结算和奖励; 角色不在城里时 false
        /// </summary>
        private bool EndCastleWar(RoleState role, bool win)
        {
            ActivityInfo castle = Tables.ActivityOfTeam(LuoLanChengZhan);
            if (LuoLanChengZhan != role.ActivityTeam || null == castle || role.Data.MapCode != castle.Map)
            {
                return false;
            }
            List<RoleState> roles = RolesInMap(castle.Map, null);
            Dictionary<int, int> counts = new Dictionary<int, int>();
            int winner = win ? role.Data.Faction : 0;
            foreach (RoleState r in roles)
            {
                counts[r.Data.Faction] = (counts.ContainsKey(r.Data.Faction) ? counts[r.Data.Faction] : 0) + 1;
                if (!win && r.Data.Faction > 0 && r.Data.Faction != role.Data.Faction && (0 == winner || counts[r.Data.Faction] > counts[winner]))
                {
                    winner = r.Data.Faction;
                }
            }
            Guild lord;
            RoleState oldLeader = _Guilds.TryGetValue(_CastleLordBHID, out lord) ? GetRole(lord.LeaderRoleID) : null;
            _CastleLordBHID = winner;
            // 旧城主战盟的首领用着城主的坐骑(又没兑换这个皮肤)时, 城主换了就卸下, 告诉他(1984)
            MountsDataV2 mount = null != oldLeader ? oldLeader.Data.mountsDataV2 : null;
            if (null != mount && mount.UsingSkinID > 0 && !HasCastleMount(oldLeader, mount.UsingSkinID) && (null == mount.SkinIDs || !mount.SkinIDs.Contains(mount.UsingSkinID)))
            {
                mount.UsingSkinID = 0;
                if (oldLeader.Online)
                {
                    oldLeader.Conn.SendProto(1984, MountSkinReply(oldLeader, MountsUpResult.MountsUpSuccess, 0));
                }
            }
            foreach (RoleState r in roles)
            {
                // 奖励是占位的数: 经验按等级, 胜了的战盟的人多得, 还得一瓶药水(1001)
                bool won = winner > 0 && r.Data.Faction == winner;
                ActivityJieSuanData result = new ActivityJieSuanData();
                result.IMyAwardParam1 = winner;
                result.IMyAwardParam2 = r.Data.Level * (won ? 1000 : 300);
                result.IMyAwardParam3 = won ? 500 : 100;
                result.IMyAwardParam4 = won ? 100 : 20;
                result.SMyAwardParam1 = won ? "1001,1,0" : string.Empty;
                AddExperience(r, result.IMyAwardParam2);
                Guild g = GuildOf(r);
                if (null != g)
                {
                    g.Money += result.IMyAwardParam3;
                }
                r.Data.BangGong += result.IMyAwardParam4;
                r.Conn.SendFields(317, r.RoleID, r.Data.BangGong);
                if (won)
                {
                    AddGoods(r, 1001, 1, true);
                }
                r.Conn.SendProto(707, result);
            }
            return true;
        }
    }
}
