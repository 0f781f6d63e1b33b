// 游戏服务器的替身(stand-in for the game's servers): 罗兰城战(活动组 27; 城是活动表里这一组的 HuoDongMap). 进入(702
// "RoleID:1") -> "0" 进城(不在战盟里 -1000); 到了城里发 1309 WangChengMapInfoData(FightingState 1, 战斗中), 并给城里的每个人发
// 703 List<LuoLanChengZhanRoleCountData> 各战盟在城里的人数, 704 List<LuoLanChengZhanQiZhiBuffOwnerData> 占了旗帜的战盟
// (没有战斗, 没有人占), 705 LuoLanChengZhanLongTaOwnerData 占了龙塔的战盟(城里人最多的那个); 有人进城时都重发.
// 城主(706 "RoleID") -> LuoLanChengZhuInfo: 上次城战胜了的战盟和它的首领(没有时 BHID 0), 没有每日奖励的记录(isGetReward false).
// 控制台的 "end 角色名 win|lose" 结束城战: 胜时角色的战盟, 负时城里人数最多的别的战盟(没有时没有)成为城主; 城里的每个人收到
// 707 ActivityJieSuanData (IMyAwardParam1 胜了的战盟ID, 2 经验, 3 战盟资金, 4 战功, SMyAwardParam1 物品), 奖励给了角色和他的战盟;
// 结算的离开按钮回到进城前的地图(415, World.Activities.cs).
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int LuoLanChengZhan = 27;

        /// <summary>
        /// 城主的战盟(上次城战胜了的), 没有时 0
        /// </summary>
        private int _CastleLordBHID;

        private void RegisterCastleWar()
        {
            On(702, EnterCastleWar);
            On(706, CastleLordInfo);
            _Enders.Add(EndCastleWar);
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
            if (null == Self(conn, req))
            {
                return;
            }
            LuoLanChengZhuInfo info = new LuoLanChengZhuInfo();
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
            _CastleLordBHID = winner;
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
