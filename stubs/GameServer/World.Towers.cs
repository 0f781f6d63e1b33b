// 游戏服务器的替身(stand-in for the game's servers): 爬塔(诸神试炼 65, 圣天塔 60; Config/ClimbingTower.xml 的 Type 各层为副本
// FuBenIDMin..FuBenIDMax). 层经副本进入(254); 一层通关(控制台 end 角色名 win, 副本的结束)时记下通过的层数, 发 3240 ClimbingTowerData
// (通过的层数, 今天扫荡的次数, 塔的类型). 扫荡(3241) "RoleID:塔的类型": 扫过通过的各层, 每天 SweepTimes 次 -> "0:类型:今天扫荡的次数:
// 第一层的副本ID:通过的最高层的副本ID", 次数用完时 "2"(TowerErrorCodes.SweepTimes), 没有通过的层时 "3".
// 万魔塔: 各层是系统参数 PaTaIndexRange "第一层,最后一层" 的副本; 信息(619 "RoleID") -> "0:0:通过的层数:0:今天扫荡的次数:0:0:0";
// 扫荡(30027 "RoleID"): 每天 MaxShaoDangNum 次 -> 1951 "1:第一层的副本ID:通过的最高层的副本ID", 不能扫荡时 "0:0:0".
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public class TowerInfo
    {
        public int Type;
        public int FuBenIDMin;
        public int FuBenIDMax;
        public int SweepTimes;
    }

    public partial class Tables
    {
        public List<TowerInfo> Towers = new List<TowerInfo>();

        public void LoadTowers()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ClimbingTower.xml")))
            {
                TowerInfo t = new TowerInfo();
                t.Type = Int(x, "Type");
                t.FuBenIDMin = Int(x, "FuBenIDMin");
                t.FuBenIDMax = Int(x, "FuBenIDMax");
                t.SweepTimes = Int(x, "SweepTimes");
                Towers.Add(t);
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 塔的类型 -> 进度(通过的层数, 扫荡次数)
        /// </summary>
        public Dictionary<int, ClimbingTowerData> Towers = new Dictionary<int, ClimbingTowerData>();
        /// <summary>
        /// 万魔塔通过的层数
        /// </summary>
        public int WanMoTaLayer;
        public int WanMoTaSweeps;
    }

    public partial class World
    {
        private void RegisterTowers()
        {
            Tables.LoadTowers();
            On(3241, SweepTower);
            On(619, WanMoTaInfo);
            On(TCPGameServerCmds.CMD_SPR_PATA_SWEEP, SweepWanMoTa);
        }

        /// <summary>
        /// 万魔塔的第一层和最后一层(系统参数 PaTaIndexRange)
        /// </summary>
        private int[] WanMoTaRange()
        {
            string[] range = (Tables.SystemParams.ContainsKey("PaTaIndexRange") ? Tables.SystemParams["PaTaIndexRange"] : "0,-1").Split(',');
            return new int[] { int.Parse(range[0]), int.Parse(range[1]) };
        }

        private void SweepWanMoTa(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (role.WanMoTaLayer <= 0 || role.WanMoTaSweeps >= Tables.GetParamInt("MaxShaoDangNum", 0))
            {
                conn.SendFields(1951, 0, 0, 0);
                return;
            }
            role.WanMoTaSweeps++;
            int first = WanMoTaRange()[0];
            conn.SendFields(1951, 1, first, first + role.WanMoTaLayer - 1);
        }

        private void WanMoTaInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(619, 0, 0, role.WanMoTaLayer, 0, role.WanMoTaSweeps, 0, 0, 0);
            }
        }

        private void SweepTower(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ClimbingTowerData data;
            foreach (TowerInfo t in Tables.Towers)
            {
                if (t.Type != req.Int(1))
                {
                    continue;
                }
                if (!role.Towers.TryGetValue(t.Type, out data) || data.passLayerCount <= 0)
                {
                    conn.SendFields(3241, 3);
                }
                else if (data.sweepTimes >= t.SweepTimes)
                {
                    conn.SendFields(3241, 2);
                }
                else
                {
                    data.sweepTimes++;
                    conn.SendFields(3241, 0, t.Type, data.sweepTimes, t.FuBenIDMin, t.FuBenIDMin + data.passLayerCount - 1);
                }
                return;
            }
        }

        /// <summary>
        /// 副本 fb 通关: 是塔的一层时记下通过的层数(不比记录低时), 发新的进度; 万魔塔的层只记下; 巴别塔的层见 World.BaBieTa.cs
        /// </summary>
        private void PassTowerFloor(RoleState role, FuBenInfo fb)
        {
            PassBabelFloor(role, fb);
            int[] wanMoTa = WanMoTaRange();
            if (fb.ID >= wanMoTa[0] && fb.ID <= wanMoTa[1])
            {
                role.WanMoTaLayer = System.Math.Max(role.WanMoTaLayer, fb.ID - wanMoTa[0] + 1);
            }
            foreach (TowerInfo t in Tables.Towers)
            {
                if (fb.ID < t.FuBenIDMin || fb.ID > t.FuBenIDMax)
                {
                    continue;
                }
                ClimbingTowerData data;
                if (!role.Towers.TryGetValue(t.Type, out data))
                {
                    data = new ClimbingTowerData();
                    data.type = t.Type;
                    role.Towers[t.Type] = data;
                }
                data.passLayerCount = System.Math.Max(data.passLayerCount, fb.ID - t.FuBenIDMin + 1);
                role.Conn.SendProto(3240, data);
            }
        }
    }
}
