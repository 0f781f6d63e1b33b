// 游戏服务器的替身(stand-in for the game's servers): 地图的线路(分线).
// 每张地图(不在副本里时)有 LineCount 条线, 角色的 RoleData.MapInstID 是所在的线(新角色和换了地图的在1线). 一条线满员是 LineRoles 个在这条线上的角色,
// 饱和度(ParallelData.Saturation)是人数占满员的百分比(最多100).
// 进入地图时发206 ParallelInfo(这张地图各线的饱和度). 换线(900) "RoleID:地图编号:线" -> 线不对或满了(饱和度>=90)只回900 ParallelInfo;
// 否则离开这条线, 回108 SCMapChange(同一张地图, NewMapInstID 是新线; 客户端加载后再发PLAY_GAME进入), 再回900 ParallelInfo.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 每张地图的线数
        /// </summary>
        public const int LineCount = 3;

        /// <summary>
        /// 一条线满员的人数
        /// </summary>
        public const int LineRoles = 2;

        private void RegisterLines()
        {
            On(900, ChangeLine);
        }

        /// <summary>
        /// 地图各线的饱和度; 副本里只有一条线
        /// </summary>
        private ParallelInfo Lines(RoleState role)
        {
            ParallelInfo info = new ParallelInfo();
            info.ParallelDatas = new List<ParallelData>();
            int count = null == role.CopyFuBen ? LineCount : 1;
            for (int line = 1; line <= count; line++)
            {
                int roles = 0;
                foreach (RoleState r in OnlineRoles())
                {
                    if (r.InMap && r.Data.MapCode == role.Data.MapCode && r.Data.MapInstID == line)
                    {
                        roles++;
                    }
                }
                ParallelData data = new ParallelData();
                data.MapInstID = line;
                data.Saturation = Math.Min(100, roles * 100 / LineRoles);
                info.ParallelDatas.Add(data);
            }
            return info;
        }

        /// <summary>
        /// 进入地图: 告诉他各线的饱和度(206)
        /// </summary>
        private void SendLines(RoleState role)
        {
            role.Conn.SendProto(206, Lines(role));
        }

        private void ChangeLine(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || req.Int(1) != role.Data.MapCode)
            {
                return;
            }
            int line = req.Int(2);
            ParallelInfo lines = Lines(role);
            if (line >= 1 && line <= lines.ParallelDatas.Count && line != role.Data.MapInstID && lines.ParallelDatas[line - 1].Saturation < 90)
            {
                LeaveMap(role);
                role.Data.MapInstID = line;
                SCMapChange mc = new SCMapChange();
                mc.RoleID = role.RoleID;
                mc.NewMapCode = role.Data.MapCode;
                mc.NewMapInstID = line;
                mc.ToNewMapX = role.Data.PosX;
                mc.ToNewMapY = role.Data.PosY;
                mc.ToNewDiection = role.Data.RoleDirection;
                conn.SendProto(108, mc);
                lines = Lines(role);
            }
            conn.SendProto(900, lines);
        }
    }
}
