// 游戏服务器的替身(stand-in for the game's servers): 活动界面里的活动. 活动读自 Config/ActivityAll.xml (ID, ActivityTeam 活动组,
// HuoDongMap 副本或活动地图, ActivityTime 每天的次数, BossId). 没有战斗: 角色进入活动的地图时(PLAY_GAME)发场景开始的消息,
// 活动由控制台命令 "end 角色名 [lose]" (测试里 EndActivity) 结束并发出这个活动的结果; 离开(415 "RoleID:1000000:10")
// 回到进入活动前的地图. 次数记在 FuBen.xml 里与活动的 HuoDongMap 同号的行上(FuBenData, 253).
// 经副本(254, World.Activity.cs)进入的: 血色城堡(530 "RoleID" -> "积分:进入次数:最高分角色:最高分"; 场景 532 准备秒数;
// 结束 518 战斗秒数, 520 "离开秒数:积分", 534 "剩余波数:已杀:需杀", 533 积分), 恶魔广场(536 同530; 场景 537 "阶段:秒数";
// 结束 537 离场, 539 积分, 538 "剩余波数:已杀:需杀:积分"), 失落之塔(场景 1350 LostTowerFightingData; 结束 1351
// ActivityJieSuanData, 它所示的经验 IMyAwardParam2, 金币 3 和物品给到角色), 天使神殿(576 "RoleID" -> AngelTempleInfoData, 入场阶段; 场景 571 "状态:秒数:毫秒"; 结束 1362
// ActivityJieSuanData, IMyAwardParam1 1胜0负).
// 迷失之城: 3112 "RoleID" 进入(次数满时回复 ERROR_FULL); 场景和结束 3113 LostCityGameState.
// 赤色要塞: 569 "RoleID" -> "积分:最高分角色:剩余人数|总人数"; 415 "RoleID:-1:400" 进入; 结束 570 ActivityJieSuanData
// (它所示的声望 IMyAwardParam1, 经验 2, 金币 3 和物品给到角色).
// 报名即匹配的战场: 龙战(30033 "RoleID" -> 1971, 报名 30032 -> 1970; 场景 1974 开战秒数; 结束 1975 IronBloodResultData),
// 冰火战场(30101 -> 1910, 报名 30100 -> 1908; 场景 1913; 结束 1914); 信息为 "上次积分:最高积分:全服最高者:全服最高分:剩余次数:
// 是否报名:报名时间", 报名回复 "结果(BingHuo_Error):时间", 次数用完时 NoTimes.
// 野外首领(到了首领的地图就算参加, 传送见 World.Map.cs): 世界首领(262 "RoleID" -> Dictionary<活动表行ID, BossData>, 885
// "RoleID" -> Dictionary<首领ID, WorldBossData>), 猎魔(30026 "RoleID" -> 1813 HuntingRarityMonsterActivityInfoRet);
// 结束时首领被击败, 发新的 262 和 1813 (混沌魔王见 World.HunDun.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using Share.Protocol;

namespace GameServer
{
    public class ActivityInfo
    {
        public int ID;
        public int Team;
        public int Map;
        public int Times;
        public int BossId;
    }

    public partial class Tables
    {
        /// <summary>
        /// 活动表的行, 按ID
        /// </summary>
        public Dictionary<int, ActivityInfo> Activities = new Dictionary<int, ActivityInfo>();

        public void LoadActivities()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ActivityAll.xml")))
            {
                ActivityInfo a = new ActivityInfo();
                a.ID = Int(x, "ID");
                a.Team = Int(x, "ActivityTeam");
                a.Map = Int(x, "HuoDongMap");
                a.Times = Int(x, "ActivityTime");
                a.BossId = Int(x, "BossId");
                Activities[a.ID] = a;
            }
        }

        /// <summary>
        /// 活动组的第一行(同客户端的 ActivityAllVO.GetDataByTeamType), 没有时为 null
        /// </summary>
        public ActivityInfo ActivityOfTeam(int team)
        {
            foreach (ActivityInfo a in Activities.Values)
            {
                if (a.Team == team)
                {
                    return a;
                }
            }
            return null;
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 正在参加的活动(活动组), 没有时为 -1
        /// </summary>
        public int ActivityTeam = -1;
        /// <summary>
        /// 活动所在的地图, 以及进入活动前所在的地图(离开时回去)
        /// </summary>
        public int ActivityMap;
        public int ActivityFromMap;
        /// <summary>
        /// 最近一次活动结束时的积分
        /// </summary>
        public int ActivityScore;
    }

    public partial class World
    {
        public const int BloodCastle = 24;
        public const int DevilSquare = 25;
        public const int LostTower = 16;
        public const int AngelTemple = 30;
        public const int LostCity = 17;
        public const int ChiSeYaoSai = 14;
        public const int DragonBattle = 6002;
        public const int BingHuo = 11;
        public const int WorldBoss = 7;
        public const int LieMo = 26;

        /// <summary>
        /// 被击败的野外首领(活动表的行ID) 和击败者的名字
        /// </summary>
        private Dictionary<int, string> _KilledBosses = new Dictionary<int, string>();

        private void RegisterActivities()
        {
            Tables.LoadActivities();
            _Enders.Add(EndActivity);
            // 副本类的活动: 进入副本后记下活动
            On(254, EnterActivityFuBen);
            On(415, RunNpcScript);
            On(530, BloodCastleInfo);
            On(TCPGameServerCmds.CMD_SPR_QUERYDAIMONSQUAREINFO, DevilSquareInfo);
            On(576, AngelTempleInfo);
            On(TCPGameServerCmds.CMD_SPR_LOSTCITY_ENTER, EnterLostCity);
            On(569, ChiSeYaoSaiInfo);
            On(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_QUERY_POINT_INFO, DragonBattleInfo);
            On(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_SINGUP, DragonBattleSignUp);
            On(TCPGameServerCmds.CMD_SPR_QUERY_POINT_INFO, BingHuoInfo);
            On(TCPGameServerCmds.CMD_SPR_SINGUP, BingHuoSignUp);
            On(262, BossInfoDict);
            On(885, WorldBossKills);
            On(TCPGameServerCmds.CMD_HUNTER_RARITY_INFO, HunterRarityInfo);
        }

        /// <summary>
        /// 结果所示的经验(IMyAwardParam2), 金币(IMyAwardParam3)和胜时的物品给到角色
        /// </summary>
        private void GiveActivityAward(RoleState role, ActivityJieSuanData result, bool win)
        {
            AddExperience(role, result.IMyAwardParam2);
            role.Data.Money1 += result.IMyAwardParam3;
            SendMoney(role);
            if (win)
            {
                AddGoods(role, 1001, 1, true);
            }
        }

        /// <summary>
        /// 结束角色正在参加的活动(胜或负), 发这个活动的结果; 不在活动中时false
        /// </summary>
        public bool EndActivity(RoleState role, bool win)
        {
            lock (_Lock)
            {
                if (role.ActivityTeam < 0 || !role.Online || role.Data.MapCode != role.ActivityMap)
                {
                    return false;
                }
                ClientConnection conn = role.Conn;
                role.ActivityScore = win ? 100 : 10;
                ActivityJieSuanData result = new ActivityJieSuanData();
                result.IMyAwardParam1 = win ? 1 : 0;
                result.IMyAwardParam2 = win ? 1000 : 100;
                result.IMyAwardParam3 = win ? 500 : 50;
                result.SMyAwardParam1 = win ? "1001,1,0" : string.Empty;
                result.MyRankData = new ActivityJieSuanRoleData();
                result.MyRankData.RoleID = role.RoleID;
                result.MyRankData.Rank = 1;
                result.MyRankData.RoleName = role.Data.RoleName;
                result.MyRankData.BangHuiName = role.Data.BHName ?? string.Empty;
                result.RankList = new List<ActivityJieSuanRoleData>() { result.MyRankData };
                switch (role.ActivityTeam)
                {
                    case BloodCastle:
                        conn.SendFields(518, 60);
                        conn.SendFields(520, 30, role.ActivityScore);
                        conn.SendFields(534, 0, 10, 10);
                        conn.SendFields(533, role.ActivityScore);
                        break;
                    case DevilSquare:
                        conn.SendFields(537, 4, 30);
                        conn.SendFields(539, role.ActivityScore);
                        conn.SendFields(538, 0, 10, 10, role.ActivityScore);
                        break;
                    case LostTower:
                        GiveActivityAward(role, result, win);
                        conn.SendProto(1351, result);
                        break;
                    case AngelTemple:
                        conn.SendFields(571, 3, 30, 30000);
                        conn.SendProto(1362, result);
                        break;
                    case LostCity:
                        conn.SendProto(3113, LostCityState(LostCityActivityState.FightOver));
                        break;
                    case ChiSeYaoSai:
                        result.IMyAwardParam4 = win ? 1 : 0;
                        SetRoleParam(role, (int)RoleCommonUseIntParamsIndexs.ShengWang, RoleParam(role, (int)RoleCommonUseIntParamsIndexs.ShengWang) + result.IMyAwardParam1);
                        GiveActivityAward(role, result, win);
                        conn.SendProto(570, result);
                        break;
                    case DragonBattle:
                        conn.SendProto(1975, BattleResult(role, win));
                        break;
                    case BingHuo:
                        conn.SendProto(1914, BattleResult(role, win));
                        break;
                    case TieXueLuJingTeam:
                        conn.SendProto(1932, BattleResult(role, win));
                        break;
                    case HuanYingSiYuanTeam:
                        conn.SendProto(10218, HuanYingSiYuanResult(role, win));
                        break;
                    case YongZheShiLian:
                        EndBrave(role, win);
                        break;
                    case WorldBoss:
                    case LieMo:
                    case HunDun:
                        if (win)
                        {
                            _KilledBosses[Tables.ActivityOfTeam(role.ActivityTeam).ID] = role.Data.RoleName;
                        }
                        SendBossInfo(conn);
                        SendHunterInfo(conn);
                        SendHunDunMonsters(conn);
                        break;
                    default:
                        // 副本(经验, 金币)由副本的结束来结算
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 进入副本; 进入的是活动的副本时记下这个活动
        /// </summary>
        private void EnterActivityFuBen(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int fromMap = role.Data.MapCode;
            EnterFuBen(conn, req);
            FuBenInfo fb;
            if (role.Data.MapCode != fromMap && Tables.FuBens.TryGetValue(req.Int(1), out fb))
            {
                foreach (ActivityInfo a in Tables.Activities.Values)
                {
                    if (a.Map == fb.ID)
                    {
                        JoinActivity(role, a.Team, fromMap);
                        break;
                    }
                }
            }
        }

        private void JoinActivity(RoleState role, int team, int fromMap)
        {
            role.ActivityTeam = team;
            role.ActivityMap = role.Data.MapCode;
            role.ActivityFromMap = fromMap;
            role.ActivityJoinTime = DateTime.Now;
            if (Array.IndexOf(ShenYuanHuoDongTeams, team) >= 0)
            {
                AddZhiXianValue(role, ZhiXianShenYuanHuoDong);
            }
        }

        /// <summary>
        /// 角色进入地图(PLAY_GAME): 是活动的地图时发场景开始的消息, 离开了活动的地图时活动结束
        /// </summary>
        private void StartActivityScene(RoleState role)
        {
            if (role.ActivityTeam >= 0 && role.Data.MapCode != role.ActivityMap)
            {
                role.ActivityTeam = -1;
            }
            // 野外首领的活动: 到了首领所在的地图就算参加
            foreach (int field in new int[] { WorldBoss, LieMo, HunDun })
            {
                ActivityInfo a = Tables.ActivityOfTeam(field);
                if (role.ActivityTeam < 0 && null != a && a.Map == role.Data.MapCode)
                {
                    JoinActivity(role, field, role.Data.MapCode);
                }
            }
            if (role.ActivityTeam < 0)
            {
                return;
            }
            ClientConnection conn = role.Conn;
            switch (role.ActivityTeam)
            {
                case BloodCastle:
                    conn.SendFields(532, 10);
                    break;
                case DevilSquare:
                    conn.SendFields(537, 2, 10);
                    break;
                case LostTower:
                    LostTowerFightingData fight = new LostTowerFightingData();
                    fight.FightStatus = 1;
                    fight.FuBenId = Tables.ActivityOfTeam(LostTower).Map;
                    fight.LeftFightEndTime = 600;
                    conn.SendProto(1350, fight);
                    break;
                case AngelTemple:
                    conn.SendFields(571, 2, 600, 600000);
                    break;
                case LostCity:
                    conn.SendProto(3113, LostCityState(LostCityActivityState.FightEnter));
                    break;
                case DragonBattle:
                    conn.SendFields(1974, 10);
                    break;
                case BingHuo:
                    conn.SendFields(1913, 10);
                    break;
                case TieXueLuJingTeam:
                    conn.SendFields(1931, 10);
                    break;
                case YongZheShiLian:
                    conn.SendFields(1648, 1, 10000);
                    break;
            }
        }

        /// <summary>
        /// NPC的脚本: 1000000:10 离开副本或活动(回到进入前的地图)
        /// </summary>
        private void RunNpcScript(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int npcID = req.Int(1);
            int scriptID = req.Int(2);
            if (npcID == 1000000 && scriptID == 10)
            {
                LeaveActivity(role, true);
            }
            else if (npcID == -1 && scriptID == 400)
            {
                EnterActivityMap(role, ChiSeYaoSai, false);
            }
        }

        /// <summary>
        /// 离开副本或活动, 回到进来前的地方(副本和竞技场记下的地图和位置, 活动是进入前的地图); tell 为 false 时(进入游戏,
        /// 客户端在副本或活动里退出过, 活动对它已结束) 不发108, 接着发的 RoleData 带着这张地图
        /// </summary>
        private void LeaveActivity(RoleState role, bool tell)
        {
            MapInfo map;
            if (role.CopyBackMap > 0)
            {
                LeaveCopy(role, tell);
            }
            else if (role.ActivityTeam >= 0 && role.Data.MapCode == role.ActivityMap && Tables.Maps.TryGetValue(role.ActivityFromMap, out map))
            {
                if (tell)
                {
                    MoveToMapAndTell(role, map);
                }
                else
                {
                    MoveToMap(role, map, 0, 0, role.Data.RoleDirection);
                }
            }
        }

        /// <summary>
        /// 进入活动的地图(活动表里这个活动组的 HuoDongMap); countTimes 时按副本(FuBen.xml 里同号的行)记一次, 发新的次数(253),
        /// 次数已满时 false
        /// </summary>
        private bool EnterActivityMap(RoleState role, int team, bool countTimes)
        {
            ActivityInfo a = Tables.ActivityOfTeam(team);
            MapInfo map;
            if (null == a || !Tables.Maps.TryGetValue(a.Map, out map))
            {
                return false;
            }
            FuBenInfo fb;
            if (countTimes && Tables.FuBens.TryGetValue(a.Map, out fb))
            {
                FuBenData data = FuBenDataOf(role, fb);
                if (fb.EnterNumber >= 0 && data.EnterNum >= fb.EnterNumber)
                {
                    return false;
                }
                data.EnterNum++;
                role.Conn.SendProto(253, data);
            }
            int fromMap = role.Data.MapCode;
            MoveToMapAndTell(role, map);
            JoinActivity(role, team, fromMap);
            return true;
        }

        /// <summary>
        /// 迷失之城 3112 "RoleID": 进入(次数满时回复 ERROR_FULL)
        /// </summary>
        private void EnterLostCity(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role && !EnterActivityMap(role, LostCity, true))
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_LOSTCITY_ENTER, (int)LostCityErrorCode.ERROR_FULL);
            }
        }

        /// <summary>
        /// 迷失之城的状态: 第二层, 进入阶段或已结束
        /// </summary>
        private static LostCityGameState LostCityState(int activityState)
        {
            LostCityGameState state = new LostCityGameState();
            state.MapCopyFloorNum = LostCityMapCopyCfgID.Second;
            state._MapCopyFloorNum = LostCityMapCopyCfgID.Second;
            state.ActivityCurState = activityState;
            state.MapCopyCurState = LostCityMapCopyState.Opened;
            state.ActivityNextStateTimeInterval = 600;
            state.MapCopyNextStateTimeInterval = 60;
            return state;
        }

        /// <summary>
        /// 报名后匹配到的战场的结果: 只有自己, 在冰方
        /// </summary>
        private static IronBloodResultData BattleResult(RoleState role, bool win)
        {
            IronBloodResult me = new IronBloodResult();
            me.nRoleID = role.RoleID;
            me.strRoleName = role.Data.RoleName;
            me.Level = role.Data.Level;
            me.nPaiMing = 1;
            me.nPlayerSide = (int)BH_Battle_Side.Side_Ice;
            IronBloodResultData data = new IronBloodResultData();
            data.bSucceed = win ? 1 : 0;
            data.nExpAward = win ? 1000 : 100;
            data.nMoneyAward = win ? 500 : 50;
            data.dicGoods = new List<KeyValuePair<int, int>>();
            data.pIronBloodResultList = new List<IronBloodResult>() { me };
            return data;
        }

        /// <summary>
        /// 今天还能进入的次数(活动表的 ActivityTime, 按活动地图记的次数)
        /// </summary>
        private int ActivityLeftTimes(RoleState role, int team)
        {
            ActivityInfo a = Tables.ActivityOfTeam(team);
            return null == a ? 0 : Math.Max(0, a.Times - ActivityEnterNum(role, team));
        }

        /// <summary>
        /// 报名匹配的战场(龙战, 冰火战场)的信息: "上次积分:最高积分:全服最高者:全服最高分:剩余次数:是否报名:报名时间"
        /// </summary>
        private void SendBattleInfo(ClientConnection conn, Request req, int team, int replyCmd)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(replyCmd, role.ActivityScore, role.ActivityScore, string.Empty, 0, ActivityLeftTimes(role, team), 0, 0);
            }
        }

        /// <summary>
        /// 报名 "RoleID:报名(1)或取消(0):0" -> "结果(BingHuo_Error):时间"; 报名即匹配成功, 进入战场(次数用完时 NoTimes)
        /// </summary>
        private void BattleSignUp(ClientConnection conn, Request req, int team, int replyCmd)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (req.Int(1) != 1)
            {
                conn.SendFields(replyCmd, (int)BingHuo_Error.Error_SingUp_UnSingUpSucceed, 0);
                return;
            }
            if (ActivityLeftTimes(role, team) <= 0)
            {
                conn.SendFields(replyCmd, (int)BingHuo_Error.Error_SingUp_NoTimes, 0);
                return;
            }
            conn.SendFields(replyCmd, (int)BingHuo_Error.Error_SingUp_Succeed, DateTime.Now.Ticks / 10000);
            conn.SendFields(replyCmd, (int)BingHuo_Error.Error_SingUp_MatchSucceed, 0);
            EnterActivityMap(role, team, true);
        }

        private void DragonBattleInfo(ClientConnection conn, Request req)
        {
            SendBattleInfo(conn, req, DragonBattle, 1971);
        }

        private void DragonBattleSignUp(ClientConnection conn, Request req)
        {
            BattleSignUp(conn, req, DragonBattle, 1970);
        }

        private void BingHuoInfo(ClientConnection conn, Request req)
        {
            SendBattleInfo(conn, req, BingHuo, (int)TCPGameServerCmds.CMD_SPR_QUERY_POINT_INFO);
        }

        private void BingHuoSignUp(ClientConnection conn, Request req)
        {
            BattleSignUp(conn, req, BingHuo, 1908);
        }

        /// <summary>
        /// 世界首领 262 "RoleID" -> Dictionary&lt;活动表的行ID, BossData&gt;: 被击败的有击败者的名字和下次刷新的时间
        /// </summary>
        private void BossInfoDict(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                SendBossInfo(conn);
            }
        }

        private void SendBossInfo(ClientConnection conn)
        {
            Dictionary<int, BossData> dict = new Dictionary<int, BossData>();
            foreach (ActivityInfo a in Tables.Activities.Values)
            {
                if (a.Team == WorldBoss)
                {
                    string killer;
                    BossData boss = new BossData();
                    boss.KillMonsterName = _KilledBosses.TryGetValue(a.ID, out killer) ? killer : string.Empty;
                    boss.NextTime = boss.KillMonsterName.Length > 0 ? "20:00" : string.Empty;
                    dict[a.ID] = boss;
                }
            }
            conn.SendProto(262, dict);
        }

        /// <summary>
        /// 世界首领的归属次数 885 "RoleID" -> Dictionary&lt;首领ID, WorldBossData&gt;
        /// </summary>
        private void WorldBossKills(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ActivityInfo a = Tables.ActivityOfTeam(WorldBoss);
            if (null == role || null == a)
            {
                return;
            }
            Dictionary<int, WorldBossData> dict = new Dictionary<int, WorldBossData>();
            WorldBossData data = new WorldBossData();
            data.KillNum = _KilledBosses.ContainsKey(a.ID) ? 1 : 0;
            dict[a.BossId] = data;
            conn.SendProto(885, dict);
        }

        /// <summary>
        /// 猎魔 30026 "RoleID" -> 1813 HuntingRarityMonsterActivityInfoRet: 各地图的稀有魔物, 活着时复活时间为 -1
        /// </summary>
        private void HunterRarityInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                SendHunterInfo(conn);
            }
        }

        private void SendHunterInfo(ClientConnection conn)
        {
            HuntingRarityMonsterActivityInfoRet ret = new HuntingRarityMonsterActivityInfoRet();
            ret.rarityMonsterInfoList = new List<RarityMonsterInfo>();
            foreach (ActivityInfo a in Tables.Activities.Values)
            {
                if (a.Team == LieMo)
                {
                    RarityMonsterInfo info = new RarityMonsterInfo();
                    info.nMapID = a.Map;
                    info.nTimeSpaceToResurgence = _KilledBosses.ContainsKey(a.ID) ? int.MaxValue : -1;
                    ret.rarityMonsterInfoList.Add(info);
                }
            }
            conn.SendProto(1813, ret);
        }

        /// <summary>
        /// 赤色要塞 569 "RoleID" -> "积分:最高分角色:剩余人数|总人数"
        /// </summary>
        private void ChiSeYaoSaiInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(569, role.ActivityScore, string.Empty, "0|10");
            }
        }

        /// <summary>
        /// 活动副本今天的进入次数
        /// </summary>
        private int ActivityEnterNum(RoleState role, int team)
        {
            ActivityInfo a = Tables.ActivityOfTeam(team);
            FuBenInfo fb;
            if (null == a || !Tables.FuBens.TryGetValue(a.Map, out fb))
            {
                return 0;
            }
            return FuBenDataOf(role, fb).EnterNum;
        }

        private void SendSquareInfo(ClientConnection conn, Request req, int team)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(req.CmdID, role.ActivityScore, ActivityEnterNum(role, team), role.Data.RoleName, role.ActivityScore);
            }
        }

        private void BloodCastleInfo(ClientConnection conn, Request req)
        {
            SendSquareInfo(conn, req, BloodCastle);
        }

        private void DevilSquareInfo(ClientConnection conn, Request req)
        {
            SendSquareInfo(conn, req, DevilSquare);
        }

        /// <summary>
        /// 天使神殿: 入场阶段, 首领满血
        /// </summary>
        private void AngelTempleInfo(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            AngelTempleInfoData data = new AngelTempleInfoData();
            data.m_Stage = 2;
            data.m_MillSecTime = 600000;
            data.m_BossHp = 1000;
            data.m_CurBossHp = 1000;
            conn.SendProto(576, data);
        }
    }
}
