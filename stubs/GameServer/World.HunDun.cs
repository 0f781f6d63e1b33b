// 游戏服务器的替身(stand-in for the game's servers): 混沌魔王(跨服活动, 活动组 39). 首领在活动表这一行的 HuoDongMap 上(跨服地图),
// 角色到了那里就算参加(同野外首领, 见 World.Activities.cs): 跨服地图没有路走过去, 去这张地图(232 "RoleID:地图")时直接传送过去
// (108), 去别的地图时照旧回复寻路的目标点(见 World.Map.cs); 首领的状态 1967 "1" -> KuaFuMonsterStateList(每个首领一项,
// 活着 1, 被击败 0). 控制台 end 角色名 win 时首领被击败, 发新的状态.
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int HunDun = 39;

        private void RegisterHunDun()
        {
            On(TCPGameServerCmds.CMD_SPR_QUERY_KFSMONSTER_ITEM, (conn, req) => SendHunDunMonsters(conn));
            On(232, GoToMap);
        }

        private void GoToMap(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ActivityInfo a = Tables.ActivityOfTeam(HunDun);
            MapInfo map;
            if (null != role && null != a && req.Int(1) == a.Map && Tables.Maps.TryGetValue(a.Map, out map))
            {
                MoveToMapAndTell(role, map);
                AddZhiXianValue(role, ZhiXianShenYuanWeiMian);
                return;
            }
            RunToMap(conn, req);
        }

        private void SendHunDunMonsters(ClientConnection conn)
        {
            KuaFuMonsterStateList list = new KuaFuMonsterStateList();
            list.data = new List<KuaFuMonsterState>();
            foreach (ActivityInfo a in Tables.Activities.Values)
            {
                if (a.Team == HunDun)
                {
                    KuaFuMonsterState state = new KuaFuMonsterState();
                    state.MonsterState = _KilledBosses.ContainsKey(a.ID) ? 0 : 1;
                    list.data.Add(state);
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_QUERY_KFSMONSTER_ITEM, list);
        }
    }
}
