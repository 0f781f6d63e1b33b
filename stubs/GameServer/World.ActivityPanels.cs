// 游戏服务器的替身(stand-in for the game's servers): 副本和活动进行中面板上的数字, 按角色在副本或活动里的状态算.
// 副本里(254 进入的, 见 World.Activity.cs)杀的怪物按种类记下(地图上的怪物见 World.Fight.cs); 到了副本的地图记数清零, 发:
//   金币副本(活动组 4 的副本): 947 NotifyMsgWithGoodsData{index JinBiFuBen, param1 "地图:本次得到的金币"}, 每杀一个得怪物的经验值
//     那么多金币(138 新的金币);
//   经验副本(活动组 5): 566 "已杀:地图上的怪物数:本次得到的经验";
//   幻影寺院: 10217/10220 (见 World.HuanYingSiYuan.cs); 罗兰城战: 1309 和城里的战况 (见 World.CastleWar.cs);
//   深渊争霸的领地: 10260/10261 (见 World.ShenYuanZhengBa.cs);
//   血色城堡(活动组 24): 1628 List<BloodRankData> 地图上的角色按积分(每杀一个怪 10 分)从高到低;
//   其他副本: 877 "副本ID:怪物ID:地图上这种怪的数量:已杀的数量"(最近杀的那种, 刚进来时地图上的第一种); 都还发 1906 FuBenTargetData.
// 报名匹配的战场(龙战 6002, 冰火战场 11, 铁血炼狱 1009): 离开战前的秒数(冰火 30098 -> 1913, 铁血 30094 -> 1931; 从进入算起
//   10 秒)和战场信息(冰火 30099 -> 1911, 铁血 30095 -> 1929; 龙战到了战场和每杀一个怪时推送 1972): "所在一方(冰):冰方城墙:火方城墙:
//   冰方首领血量:火方首领血量:冰方积分:火方积分:冰方人数:火方人数:我的积分:已开战(1):战斗剩余秒数:杀怪数:死亡数", 只有这个角色,
//   在冰方, 没有城墙(-1), 首领满血, 每杀一个怪 10 分; 战斗从开战算起 600 秒.
// 活动的剩余时间(827 "RoleID:1", 天使神殿的信息面板) -> "阶段(2 战斗中):剩余秒数", 从进入活动算起 600 秒.
// 副本里还要杀的怪物(882 "RoleID") -> Dictionary<怪物ID, 地图上这种怪的数量减去这次杀了的>.
// 首领祭坛(879 "RoleID:地图") -> "地图上活着的怪物数:地图".
// 复活(104 "RoleID:X:Y:方向", X 为 -1 时回到地图的出生点) -> 同地图的人 "RoleID:X:Y:方向", 角色满血.
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 这次在副本或活动的地图上杀的怪物: 怪物ID -> 数量; 最近杀的那种
        /// </summary>
        public Dictionary<int, int> CopyKills = new Dictionary<int, int>();
        public int CopyLastKill;
        /// <summary>
        /// 这次在金币副本得到的金币, 在经验副本得到的经验
        /// </summary>
        public int CopyMoney;
        public long CopyExp;
        /// <summary>
        /// 进入活动的时间
        /// </summary>
        public DateTime ActivityJoinTime;
    }

    public partial class World
    {
        public const int JinBiFuBenTeam = 4;
        public const int JingYanFuBenTeam = 5;
        /// <summary>
        /// 战场开战前和战斗的秒数
        /// </summary>
        public const int BattleWaitSecs = 10;
        public const int BattleFightSecs = 600;

        private void RegisterActivityPanels()
        {
            On(104, Realive);
            On(827, (conn, req) => SendTimeState(Self(conn, req)));
            On(TCPGameServerCmds.CMD_SPR_QUERY_WAIT_LOST_TIME, (conn, req) => SendBattleWait(Self(conn, req), 1913));
            On(TCPGameServerCmds.CMD_SPR_QUERY_BATTLE_INFO, (conn, req) => SendBattlePoints(Self(conn, req), 1911));
            On(TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_WAIT_LOST_TIME, (conn, req) => SendBattleWait(Self(conn, req), 1931));
            On(TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_BATTLE_INFO, (conn, req) => SendBattlePoints(Self(conn, req), 1929));
            On(879, CheckBoss);
            On(882, CopyMonstersLeft);
        }

        /// <summary>
        /// 副本的地图上每种怪物还要杀的数量(地图上的数量减去这次杀了的)
        /// </summary>
        private void CopyMonstersLeft(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            MapInfo map;
            if (null == role || !Tables.Maps.TryGetValue(role.Data.MapCode, out map))
            {
                return;
            }
            Dictionary<int, int> left = new Dictionary<int, int>();
            foreach (int[] m in map.Monsters)
            {
                left[m[0]] = Math.Max(0, MonstersOnMap(map.ID, m[0]) - CopyKillCount(role, m[0]));
            }
            conn.SendProto(882, left);
        }

        /// <summary>
        /// 首领祭坛的地图上活着的首领(怪物)数
        /// </summary>
        private void CheckBoss(ClientConnection conn, Request req)
        {
            MapInfo map;
            if (null == Self(conn, req) || !Tables.Maps.TryGetValue(req.Int(1), out map))
            {
                return;
            }
            int alive = 0;
            foreach (MonsterData md in MapMonsters(map, null))
            {
                alive += md.LifeV > 0 ? 1 : 0;
            }
            conn.SendFields(879, alive, map.ID);
        }

        /// <summary>
        /// 地图上怪物的数量(怪物ID为0时全部)
        /// </summary>
        private int MonstersOnMap(int mapCode, int monsterID)
        {
            MapInfo map;
            int count = 0;
            if (Tables.Maps.TryGetValue(mapCode, out map))
            {
                foreach (int[] m in map.Monsters)
                {
                    count += (0 == monsterID || m[0] == monsterID) ? 1 : 0;
                }
            }
            return count;
        }

        private int CopyKillCount(RoleState role, int monsterID)
        {
            int count = 0;
            foreach (KeyValuePair<int, int> kv in role.CopyKills)
            {
                count += (0 == monsterID || kv.Key == monsterID) ? kv.Value : 0;
            }
            return count;
        }

        /// <summary>
        /// 到了副本或活动的地图: 记数从零算起, 发副本面板的数字
        /// </summary>
        private void ArrivedInCopy(RoleState role)
        {
            if (null == role.CopyFuBen && role.ActivityTeam < 0)
            {
                return;
            }
            role.CopyKills.Clear();
            role.CopyLastKill = 0;
            role.CopyMoney = 0;
            role.CopyExp = 0;
            if (null != role.CopyFuBen)
            {
                role.Conn.SendProto(1906, new FuBenTargetData());
            }
            SendCopyPanel(role);
        }

        private void SendCopyPanel(RoleState role)
        {
            ClientConnection conn = role.Conn;
            int mapCode = role.Data.MapCode;
            if (JinBiFuBenTeam == role.ActivityTeam)
            {
                NotifyMsgWithGoodsData msg = new NotifyMsgWithGoodsData();
                msg.index = (int)MsgWithGoodsType.JinBiFuBen;
                msg.param1 = mapCode + ":" + role.CopyMoney;
                conn.SendProto(947, msg);
            }
            else if (JingYanFuBenTeam == role.ActivityTeam)
            {
                conn.SendFields(566, CopyKillCount(role, 0), MonstersOnMap(mapCode, 0), role.CopyExp);
            }
            else if (DragonBattle == role.ActivityTeam)
            {
                SendBattlePoints(role, 1972);
            }
            else if (BloodCastle == role.ActivityTeam)
            {
                SendBloodRanks(mapCode);
            }
            else if (HuanYingSiYuanTeam == role.ActivityTeam)
            {
                SendHuanYingSiYuanBattle(role);
            }
            else if (LuoLanChengZhan == role.ActivityTeam)
            {
                ArrivedInCastle(role);
            }
            else if (ShenYuanZhengBaTeam == role.ActivityTeam)
            {
                SendLingDiScene(role);
            }
            else if (null != role.CopyFuBen)
            {
                MapInfo map;
                int monsterID = role.CopyLastKill;
                if (0 == monsterID && Tables.Maps.TryGetValue(mapCode, out map) && map.Monsters.Count > 0)
                {
                    monsterID = map.Monsters[0][0];
                }
                conn.SendFields(877, role.CopyFuBen.ID, monsterID, MonstersOnMap(mapCode, monsterID), CopyKillCount(role, monsterID));
            }
        }

        /// <summary>
        /// 血色城堡的排行: 地图上的角色按积分(每杀一个怪 10 分)从高到低, 发给他们每个人
        /// </summary>
        private void SendBloodRanks(int mapCode)
        {
            List<RoleState> roles = RolesInMap(mapCode, null);
            roles.Sort((a, b) => CopyKillCount(b, 0) - CopyKillCount(a, 0));
            List<BloodRankData> ranks = new List<BloodRankData>();
            foreach (RoleState r in roles)
            {
                ranks.Add(new BloodRankData { RoleName = r.Data.RoleName, Score = CopyKillCount(r, 0) * 10 });
            }
            foreach (RoleState r in roles)
            {
                r.Conn.SendProto(1628, ranks);
            }
        }

        /// <summary>
        /// 角色在副本或活动的地图上杀了怪物: 记下, 金币副本给金币, 发面板的新数字
        /// </summary>
        private void KilledInCopy(RoleState role, MonsterInfo info)
        {
            if ((null == role.CopyFuBen && role.ActivityTeam < 0) || (role.ActivityTeam >= 0 && role.Data.MapCode != role.ActivityMap))
            {
                return;
            }
            int count;
            role.CopyKills.TryGetValue(info.ID, out count);
            role.CopyKills[info.ID] = count + 1;
            role.CopyLastKill = info.ID;
            role.CopyExp += info.Experience;
            if (JinBiFuBenTeam == role.ActivityTeam)
            {
                role.CopyMoney += info.Experience;
                role.Data.Money1 += info.Experience;
                SendMoney(role);
            }
            SendCopyPanel(role);
        }

        /// <summary>
        /// 从进入活动算起过了的秒数
        /// </summary>
        private int ActivitySecs(RoleState role)
        {
            return (int)(DateTime.Now - role.ActivityJoinTime).TotalSeconds;
        }

        private void SendTimeState(RoleState role)
        {
            if (null != role && role.ActivityTeam >= 0)
            {
                role.Conn.SendFields(827, 2, Math.Max(0, BattleFightSecs - ActivitySecs(role)));
            }
        }

        private void SendBattleWait(RoleState role, int replyCmd)
        {
            if (null != role && role.ActivityTeam >= 0)
            {
                role.Conn.SendFields(replyCmd, Math.Max(0, BattleWaitSecs - ActivitySecs(role)));
            }
        }

        /// <summary>
        /// 战场信息: 只有这个角色, 在冰方
        /// </summary>
        private void SendBattlePoints(RoleState role, int replyCmd)
        {
            if (null == role || role.ActivityTeam < 0)
            {
                return;
            }
            int kills = CopyKillCount(role, 0);
            int fightSecs = ActivitySecs(role) - BattleWaitSecs;
            bool fighting = fightSecs >= 0;
            role.Conn.SendFields(replyCmd, (int)BH_Battle_Side.Side_Ice, -1, -1, 1, 1, kills * 10, 0, 1, 0, kills * 10,
                fighting ? 1 : 0, fighting ? Math.Max(0, BattleFightSecs - fightSecs) : 0, kills, 0);
        }

        /// <summary>
        /// 复活: X 为 -1 时在地图的出生点
        /// </summary>
        private void Realive(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            MapInfo map;
            if (null == role || !Tables.Maps.TryGetValue(role.Data.MapCode, out map))
            {
                return;
            }
            if (req.Int(1) < 0)
            {
                role.Data.PosX = map.BornX;
                role.Data.PosY = map.BornY;
            }
            else
            {
                role.Data.PosX = req.Int(1);
                role.Data.PosY = req.Int(2);
                role.Data.RoleDirection = req.Int(3);
            }
            role.Data.LifeV = role.Data.MaxLifeV;
            conn.SendFields(104, role.RoleID, role.Data.PosX, role.Data.PosY, role.Data.RoleDirection);
            foreach (RoleState r in RolesInMap(map.ID, role))
            {
                r.Conn.SendFields(104, role.RoleID, role.Data.PosX, role.Data.PosY, role.Data.RoleDirection);
            }
        }
    }
}
