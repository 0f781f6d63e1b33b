// 游戏服务器的替身(stand-in for the game's servers): 罗兰城战(活动组 27; 城是活动表里这一组的 HuoDongMap). 进入(702
// "RoleID:1") -> "0" 进城(不在战盟里 -1000); 到了城里发 1309 WangChengMapInfoData(FightingState 1, 战斗中), 并给城里的每个人发
// 703 List<LuoLanChengZhanRoleCountData> 各战盟在城里的人数, 704 List<LuoLanChengZhanQiZhiBuffOwnerData> 占了旗帜的战盟
// (没有战斗, 没有人占), 705 LuoLanChengZhanLongTaOwnerData 占了龙塔的战盟(城里人最多的那个); 有人进城时都重发.
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int LuoLanChengZhan = 27;

        private void RegisterCastleWar()
        {
            On(702, EnterCastleWar);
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
    }
}
