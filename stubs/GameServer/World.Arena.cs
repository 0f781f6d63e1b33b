// 游戏服务器的替身(stand-in for the game's servers): 竞技场的挑战. 名次见 World.Screens.C.cs (JingJiRanks); 详情(579)带上
// 可以挑战的对手(名次在自己之前最近的三个), 接着推送今天的次数(792 JingJiTimesData, 每天免费 JingJiFreeNum 次).
// 挑战(580) "RoleID:对手RoleID:对手名次" -> int: 1 可以, -3 今天的免费次数用完, -10 对手不在榜上, -11 对手的名次变了;
// 可以时记一次, 推送次数, 角色进竞技场的地图(ArenaMapCode), 到了以后发对手(114 RoleDataMini)和开始(582).
// 没有战斗: 控制台命令 "end 角色名 win|lose" 结束, 赢了与名次在前的对手换名次, 发581 "胜负:勇者币:经验:原名次:新名次:
// 职业:对手的新名次:对手职业:对手名字:对手性别:声望"; 离开(415)回到进来前的地图.
// 名次奖励(584) "RoleID" -> long[]{结果, 0}: 名次在 Config/JingJi.xml 某一档(MinRank..MaxRank)里, 这天(22点换天)没领过时
// 给这档的物品(GoodsID "物品ID,数量,绑定"), 记下领的日子, 结果1; 否则-1.
// 战盟竞技(匹配): 报名(1990 "RoleID") -> "0", 替身马上配好对: 1992 Dictionary{1 自己一方, 0 对手一方(守擂者)}
// List<LeagueArenaMatchingRes>; 准备(1993 "1"/"0") -> 自己的 LeagueArenaMatchingRes(Ready), 准备好了进战盟竞技的地图
// (LeagueArenaMapCode); 取消报名(2004) -> "0". 控制台 "end" 结束, 发1997 LeaguePKResult(双方的排名, Result 1胜0负).
// 竞技场的战报(583 "RoleID") -> List<JingJiChallengeInfoData>: 挑战的双方每一战各记一条(对手, 胜负, 这一战以后的名次), 最近的在前.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        public int JingJiUsedNum = 0;
        public DateTime JingJiUsedDay = DateTime.MinValue;
        /// <summary>
        /// 正在挑战的对手(没有时为null)
        /// </summary>
        public RoleState JingJiEnemy;
        /// <summary>
        /// 战盟竞技: 已配对(等准备), 在战场里
        /// </summary>
        public bool LeagueMatched;
        public bool LeagueFighting;
        /// <summary>
        /// 竞技场战报, 最近的在前
        /// </summary>
        public List<JingJiChallengeInfoData> JingJiReports = new List<JingJiChallengeInfoData>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 竞技场名次奖励: {最小名次, 最大名次, 物品ID, 数量}
        /// </summary>
        public List<int[]> JingJiAwards = new List<int[]>();

        public void LoadJingJi()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "JingJi.xml")))
            {
                string[] goods = Str(x, "GoodsID").Split(',');
                JingJiAwards.Add(new int[] { Int(x, "MinRank"), Int(x, "MaxRank"), int.Parse(goods[0]), int.Parse(goods[1]) });
            }
        }
    }

    public partial class World
    {
        public const int ArenaMapCode = 5;
        public const int LeagueArenaMapCode = 6;
        public const string LeagueRivalName = "守擂者";
        public const int JingJiFreeNum = 5;

        private void RegisterArena()
        {
            Tables.LoadJingJi();
            On(580, JingJiChallenge);
            On(TCPGameServerCmds.CMD_SPR_JINGJI_RANKING_REWARD, JingJiRankingReward);
            On(583, JingJiReports);
            _Enders.Add(EndJingJi);
            On(1990, LeagueSignUp);
            On(2004, (conn, req) => conn.SendFields(2004, 0));
            On(TCPGameServerCmds.CMD_SPR_LEAGUEARENA_READY, LeagueReady);
            _Enders.Add(EndLeague);
        }

        /// <summary>
        /// 可以挑战的对手: 名次在自己之前最近的三个
        /// </summary>
        private List<PlayerJingJiMiniData> JingJiChallengers(RoleState role)
        {
            List<PlayerJingJiMiniData> list = new List<PlayerJingJiMiniData>();
            int index = JingJiRanks.IndexOf(role.RoleID);
            for (int i = Math.Max(0, index - 3); i < index; i++)
            {
                RoleData d = GetRole(JingJiRanks[i]).Data;
                list.Add(new PlayerJingJiMiniData { roleId = d.RoleID, roleName = d.RoleName, sex = d.RoleSex, occupationId = d.Occupation, ranking = i + 1 });
            }
            return list;
        }

        private void SendJingJiTimes(RoleState role)
        {
            if (role.JingJiUsedDay.Date != DateTime.Now.Date)
            {
                role.JingJiUsedDay = DateTime.Now;
                role.JingJiUsedNum = 0;
            }
            JingJiTimesData times = new JingJiTimesData();
            times.freeChallengeNum = JingJiFreeNum;
            times.useFreeChallengeNum = role.JingJiUsedNum;
            role.Conn.SendProto(792, times);
        }

        private void JingJiChallenge(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SendJingJiTimes(role);
            RoleState enemy = GetRole(req.Int(1));
            int enemyIndex = JingJiRanks.IndexOf(req.Int(1));
            if (role.JingJiUsedNum >= JingJiFreeNum)
            {
                conn.SendProto(580, -3);
                return;
            }
            if (null == enemy || enemyIndex < 0)
            {
                conn.SendProto(580, -10);
                return;
            }
            if (enemyIndex + 1 != req.Int(2))
            {
                conn.SendProto(580, -11);
                return;
            }
            role.JingJiUsedNum++;
            SendJingJiTimes(role);
            conn.SendProto(580, 1);
            role.JingJiEnemy = enemy;
            RememberWayBack(role);
            MoveToMapAndTell(role, Tables.Maps[ArenaMapCode]);
        }

        /// <summary>
        /// 到了竞技场的地图: 对手和开始
        /// </summary>
        private void ArrivedInArena(RoleState role)
        {
            if (null == role.JingJiEnemy || role.Data.MapCode != ArenaMapCode)
            {
                return;
            }
            RoleDataMini enemy = Mini(role.JingJiEnemy.Data);
            enemy.MapCode = ArenaMapCode;
            enemy.PosX = role.Data.PosX + 300;
            enemy.PosY = role.Data.PosY;
            role.Conn.SendProto(114, enemy);
            role.Conn.SendFields(582, role.RoleID);
        }

        private bool EndJingJi(RoleState role, bool win)
        {
            RoleState enemy = role.JingJiEnemy;
            if (null == enemy)
            {
                return false;
            }
            role.JingJiEnemy = null;
            int oldRank = JingJiRanks.IndexOf(role.RoleID) + 1;
            int enemyRank = JingJiRanks.IndexOf(enemy.RoleID) + 1;
            if (win && enemyRank > 0 && enemyRank < oldRank)
            {
                JingJiRanks[oldRank - 1] = enemy.RoleID;
                JingJiRanks[enemyRank - 1] = role.RoleID;
            }
            RoleData e = enemy.Data;
            role.JingJiReports.Insert(0, new JingJiChallengeInfoData { roleName = e.RoleName, isWin = win ? 1 : 0, ranking = JingJiRanks.IndexOf(role.RoleID) + 1 });
            enemy.JingJiReports.Insert(0, new JingJiChallengeInfoData { roleName = role.Data.RoleName, isWin = win ? 0 : 1, ranking = JingJiRanks.IndexOf(e.RoleID) + 1 });
            role.Conn.SendFields(581, win ? 1 : 0, 0, 0, oldRank, JingJiRanks.IndexOf(role.RoleID) + 1, role.Data.Occupation,
                JingJiRanks.IndexOf(e.RoleID) + 1, e.Occupation, e.RoleName, e.RoleSex, 0);
            return true;
        }

        private void JingJiReports(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(583, role.JingJiReports);
            }
        }

        private void JingJiRankingReward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // 天数从2011-11-11算起, 22点前算前一天(同客户端的竞技场奖励界面)
            DateTime now = DateTime.Now;
            int day = (int)(now - new DateTime(2011, 11, 11)).TotalDays - (now.Hour < 22 ? 1 : 0);
            int rank = JingJiRanks.IndexOf(role.RoleID) + 1;
            foreach (int[] award in Tables.JingJiAwards)
            {
                if (rank > 0 && rank >= award[0] && rank <= award[1] && role.JingJiLastRewardDay < day)
                {
                    role.JingJiLastRewardDay = day;
                    AddGoods(role, award[2], award[3], true);
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_JINGJI_RANKING_REWARD, new long[] { 1, 0 });
                    return;
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_JINGJI_RANKING_REWARD, new long[] { -1, 0 });
        }

        private LeagueArenaMatchingRes LeagueSide(RoleState role, int ready)
        {
            return new LeagueArenaMatchingRes { RoleID = role.RoleID, Occ = role.Data.Occupation, Sex = role.Data.RoleSex, Name = role.Data.RoleName, Ready = ready };
        }

        private void LeagueSignUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendFields(1990, 0);
            role.LeagueMatched = true;
            Dictionary<int, List<LeagueArenaMatchingRes>> sides = new Dictionary<int, List<LeagueArenaMatchingRes>>();
            sides[1] = new List<LeagueArenaMatchingRes> { LeagueSide(role, 0) };
            sides[0] = new List<LeagueArenaMatchingRes> { new LeagueArenaMatchingRes { RoleID = -role.RoleID, Name = LeagueRivalName, Ready = 1 } };
            conn.SendProto(1992, sides);
        }

        private void LeagueReady(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || !role.LeagueMatched)
            {
                return;
            }
            int ready = req.Int(req.Count - 1);
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_LEAGUEARENA_READY, LeagueSide(role, ready));
            role.LeagueMatched = false;
            if (1 == ready)
            {
                role.LeagueFighting = true;
                RememberWayBack(role);
                MoveToMapAndTell(role, Tables.Maps[LeagueArenaMapCode]);
            }
        }

        private bool EndLeague(RoleState role, bool win)
        {
            if (!role.LeagueFighting)
            {
                return false;
            }
            role.LeagueFighting = false;
            LeaguePKResult result = new LeaguePKResult();
            result.Result = win ? 1 : 0;
            result.rankList = new List<LeaguePKResultInfo>
            {
                new LeaguePKResultInfo { RoleID = role.RoleID, Name = role.Data.RoleName, Occ = role.Data.Occupation, Rank = win ? 1 : 2, TotalJiFen = win ? 1 : 0 },
                new LeaguePKResultInfo { RoleID = -role.RoleID, Name = LeagueRivalName, Rank = win ? 2 : 1, TotalJiFen = win ? 0 : 1 },
            };
            role.Conn.SendProto(1997, result);
            AddZhiXianValue(role, ZhiXianZhanMengJingJi);
            return true;
        }
    }
}
