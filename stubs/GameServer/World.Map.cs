// 游戏服务器的替身(stand-in for the game's servers): 地图上的角色和怪物, 移动和换地图.
// 进入地图时把同地图同一线的其他角色(114 RoleDataMini), NPC(407 NPCRole)和活着的怪物(107 MonsterData, 见 World.Fight.cs)发给自己, 把自己发给别人;
// 离开时通知同地图同一线的人(112 "RoleID:MapCode"). 进入时还发这张地图各线的饱和度(206, World.Lines.cs); 换了地图的角色在1线.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 怪物的RoleID从这里开始(地图序号*1000+怪物序号)
        /// </summary>
        public const int MonsterIDBase = 2000000;

        private void RegisterMap()
        {
            // ACTTION: protobuf SpriteActionData, 转给同地图的其他人
            On(120, Action);
            // MAPCHANGE: "RoleID:TeleportID:ToMapCode:ToX:ToY:ToDirection", 回复SCMapChange
            On(108, MapChange);
            // RUNTOMAP: "RoleID:MapCode", 回复"RoleID:MapCode:X:Y"(寻路的目标点)
            On(232, RunToMap);
            // TASKTRANSPORT: "RoleID:MapCode:X:Y:UseGoods" 或 "RoleID:-2:TaskID"
            On(354, TaskTransport);
        }

        /// <summary>
        /// 地图上的角色; 给了 except 时只要和他在同一线上的(别的线上的人看不见他)
        /// </summary>
        private List<RoleState> RolesInMap(int mapCode, RoleState except)
        {
            List<RoleState> list = new List<RoleState>();
            foreach (RoleState r in OnlineRoles())
            {
                if (r != except && r.Data.MapCode == mapCode && r.InMap && (null == except || r.Data.MapInstID == except.Data.MapInstID))
                {
                    list.Add(r);
                }
            }
            return list;
        }

        private static RoleDataMini Mini(RoleData d)
        {
            RoleDataMini m = new RoleDataMini();
            m.RoleID = d.RoleID;
            m.RoleName = d.RoleName;
            m.RoleSex = d.RoleSex;
            m.Occupation = d.Occupation;
            m.Level = d.Level;
            m.Faction = d.Faction;
            m.PKMode = d.PKMode;
            m.PKValue = d.PKValue;
            m.MapCode = d.MapCode;
            m.RoleDirection = d.RoleDirection;
            m.PosX = d.PosX;
            m.PosY = d.PosY;
            m.MaxLifeV = d.MaxLifeV;
            m.LifeV = d.LifeV;
            m.MaxMagicV = d.MaxMagicV;
            m.MagicV = d.MagicV;
            m.BodyCode = d.BodyCode;
            m.WeaponCode = d.WeaponCode;
            m.OtherName = d.OtherName;
            m.TeamID = d.TeamID;
            m.TeamLeaderRoleID = d.TeamLeaderRoleID;
            m.ZoneID = d.ZoneID;
            m.BHName = d.BHName;
            m.BHZhiWu = d.BHZhiWu;
            m.BattleNameStart = string.Empty;
            m.BattleNameIndex = string.Empty;
            m.RoleOtherCommonUseIntPamams = d.RoleCommonUseIntPamams;
            List<GoodsData> worn = new List<GoodsData>();
            foreach (GoodsData g in d.GoodsDataList)
            {
                if (g.Using > 0)
                {
                    worn.Add(g);
                }
            }
            m.GoodsDataList = worn;
            return m;
        }

        private void EnterMap(RoleState role)
        {
            role.InMap = true;
            ClientConnection conn = role.Conn;
            foreach (RoleState other in RolesInMap(role.Data.MapCode, role))
            {
                conn.SendProto(114, Mini(other.Data));
                other.Conn.SendProto(114, Mini(role.Data));
            }
            MapInfo map;
            if (Tables.Maps.TryGetValue(role.Data.MapCode, out map))
            {
                SendMapNpcs(conn, map);
                foreach (MonsterData md in MapMonsters(map, role))
                {
                    if (md.LifeV > 0)
                    {
                        conn.SendProto(107, md);
                    }
                }
            }
            StartActivityScene(role);
            ArrivedInMap(role);
            SendLines(role);
        }

        private void LeaveMap(RoleState role)
        {
            if (!role.InMap)
            {
                return;
            }
            role.InMap = false;
            foreach (RoleState other in RolesInMap(role.Data.MapCode, role))
            {
                other.Conn.SendFields(112, role.RoleID, role.Data.MapCode);
            }
        }

        private void Action(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SpriteActionData data = req.Proto<SpriteActionData>();
            if (null == role || null == data)
            {
                return;
            }
            data.roleID = role.RoleID;
            data.mapCode = role.Data.MapCode;
            role.Data.PosX = data.toX;
            role.Data.PosY = data.toY;
            role.Data.RoleDirection = data.direction;
            role.Moved = true;
            foreach (RoleState other in RolesInMap(role.Data.MapCode, role))
            {
                other.Conn.SendProto(120, data);
            }
        }

        private void MapChange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int toMap = req.Int(2);
            MapInfo map;
            SCMapChange ret = new SCMapChange();
            ret.RoleID = role.RoleID;
            ret.TeleportID = req.Int(1);
            if (!Tables.Maps.TryGetValue(toMap, out map) || role.Data.Level < map.Level)
            {
                ret.State = -1;
                ret.NewMapCode = role.Data.MapCode;
                conn.SendProto(108, ret);
                return;
            }
            MoveToMap(role, map, req.Int(3), req.Int(4), req.Int(5));
            ret.State = 0;
            ret.NewMapCode = map.ID;
            ret.NewMapInstID = role.Data.MapInstID;
            ret.ToNewMapX = role.Data.PosX;
            ret.ToNewMapY = role.Data.PosY;
            ret.ToNewDiection = role.Data.RoleDirection;
            conn.SendProto(108, ret);
        }

        /// <summary>
        /// 离开当前地图, 放到新地图的(x, y); 坐标不大于0时放在出生点. 客户端加载完地图后再发PLAY_GAME进入
        /// </summary>
        private void MoveToMap(RoleState role, MapInfo map, int x, int y, int direction)
        {
            LeaveMap(role);
            role.Data.MapCode = map.ID;
            role.Data.MapInstID = 1;
            role.Data.PosX = x > 0 ? x : map.BornX;
            role.Data.PosY = y > 0 ? y : map.BornY;
            role.Data.RoleDirection = direction;
        }

        /// <summary>
        /// 换到地图map的(x, y)(不大于0时出生点), 告诉客户端(108 SCMapChange)
        /// </summary>
        private void MoveToMapAndTell(RoleState role, MapInfo map, int x = 0, int y = 0)
        {
            MoveToMap(role, map, x, y, role.Data.RoleDirection);
            SCMapChange mc = new SCMapChange();
            mc.RoleID = role.RoleID;
            mc.NewMapCode = map.ID;
            mc.NewMapInstID = role.Data.MapInstID;
            mc.ToNewMapX = role.Data.PosX;
            mc.ToNewMapY = role.Data.PosY;
            mc.ToNewDiection = role.Data.RoleDirection;
            role.Conn.SendProto(108, mc);
        }

        private void RunToMap(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            MapInfo map;
            if (null == role || !Tables.Maps.TryGetValue(req.Int(1), out map))
            {
                return;
            }
            conn.SendFields(232, role.RoleID, map.ID, map.BornX, map.BornY);
        }

        private void TaskTransport(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int mapCode = req.Int(1);
            int x = req.Int(2);
            int y = req.Int(3);
            if (mapCode == -2)
            {
                // 传送到任务目标: 目标NPC所在处
                TaskInfo task = Tables.GetTask(req.Int(2));
                if (null == task)
                {
                    return;
                }
                mapCode = task.TargetMapCode > 0 ? task.TargetMapCode : role.Data.MapCode;
                x = 0;
                y = 0;
                MapInfo tm;
                if (Tables.Maps.TryGetValue(mapCode, out tm))
                {
                    foreach (int[] npc in tm.Npcs)
                    {
                        if (npc[0] == task.TargetNPC)
                        {
                            x = npc[1];
                            y = npc[2];
                        }
                    }
                }
            }
            MapInfo map;
            if (!Tables.Maps.TryGetValue(mapCode, out map))
            {
                return;
            }
            MoveToMapAndTell(role, map, x, y);
        }
    }
}
