// 游戏服务器的替身(stand-in for the game's servers): 巴别塔(战盟爬塔, 跨服). 各层是活动组 8300 的行的 HuoDongMap 第一个到最后一个
// 副本, 经副本进入(254); 一层通关(控制台 end 角色名 win)时记下角色的战盟通过的层数. 进度(30029 "RoleID") -> 3244 MyBabelTowerData
// (战盟通过的层数); 排行(30030) -> 3243 List<BabelTowerRankItemData>(通过了层的战盟, 层数高的在前); 奖励(30031 "RoleID:操作")
// -> 3246 "结果:层数:状态:名次:操作": 查看(0)和排名(2)只回复, 领取(1)时给 Config/BabietaReward.xml 里这个层数的通关奖励(Type 2,
// param1..param2 层, Reward 物品ID,数量), 每人一次. 没有战盟时结果 1, 没有可领的 2, 已领过 4 (BabelTowerError).
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 巴别塔的通关奖励: {最低层, 最高层, 物品ID, 数量}
        /// </summary>
        public List<int[]> BabelAwards = new List<int[]>();

        public void LoadBabelAwards()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "BabietaReward.xml")))
            {
                string[] goods = Str(x, "Reward").Split(',');
                if (Int(x, "Type") == 2)
                {
                    BabelAwards.Add(new int[] { Int(x, "param1"), Int(x, "param2"), int.Parse(goods[0]), int.Parse(goods[1]) });
                }
            }
        }
    }

    public partial class World
    {
        public const int BabelTowerFloors = 8300;

        /// <summary>
        /// 战盟ID -> 通过的层数
        /// </summary>
        private Dictionary<int, int> _BabelLayers = new Dictionary<int, int>();
        /// <summary>
        /// 领过通关奖励的角色
        /// </summary>
        private HashSet<int> _BabelAwarded = new HashSet<int>();

        private void RegisterBaBieTa()
        {
            Tables.LoadBabelAwards();
            On(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_DATA, BabelTowerData);
            On(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_RANK, BabelTowerRank);
            On(TCPGameServerCmds.CMD_SPR_GET_BABELTOWER_GET_AWARD, BabelTowerAward);
        }

        private int BabelLayer(RoleState role)
        {
            int layer;
            return role.Data.Faction > 0 && _BabelLayers.TryGetValue(role.Data.Faction, out layer) ? layer : 0;
        }

        /// <summary>
        /// 副本 fb 通关: 是巴别塔的一层时记下角色的战盟通过的层数(不比记录低时)
        /// </summary>
        private void PassBabelFloor(RoleState role, FuBenInfo fb)
        {
            int first = int.MaxValue;
            int last = 0;
            foreach (ActivityInfo a in Tables.Activities.Values)
            {
                if (a.Team == BabelTowerFloors)
                {
                    first = System.Math.Min(first, a.Map);
                    last = System.Math.Max(last, a.Map);
                }
            }
            if (role.Data.Faction > 0 && fb.ID >= first && fb.ID <= last)
            {
                _BabelLayers[role.Data.Faction] = System.Math.Max(BabelLayer(role), fb.ID - first + 1);
            }
        }

        private void BabelTowerData(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                MyBabelTowerData data = new MyBabelTowerData();
                data.PassLayer = BabelLayer(role);
                conn.SendProto(3244, data);
            }
        }

        private List<BabelTowerRankItemData> BabelRanks()
        {
            List<BabelTowerRankItemData> list = new List<BabelTowerRankItemData>();
            foreach (KeyValuePair<int, int> pair in _BabelLayers)
            {
                Guild g;
                BabelTowerRankItemData item = new BabelTowerRankItemData();
                item.BHID = pair.Key;
                item.BHName = _Guilds.TryGetValue(pair.Key, out g) ? g.Name : string.Empty;
                item.PassLayer = pair.Value;
                item.ServerID = ZoneID;
                int at = 0;
                while (at < list.Count && list[at].PassLayer >= item.PassLayer)
                {
                    at++;
                }
                list.Insert(at, item);
            }
            return list;
        }

        private void BabelTowerRank(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(3243, BabelRanks());
            }
        }

        private void BabelTowerAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int operate = req.Int(1);
            int layer = BabelLayer(role);
            int rank = 0;
            List<BabelTowerRankItemData> ranks = BabelRanks();
            for (int i = 0; i < ranks.Count; i++)
            {
                if (ranks[i].BHID == role.Data.Faction)
                {
                    rank = i + 1;
                }
            }
            // 状态: 0 不可领, 1 可领, 2 已领
            int state = layer <= 0 ? 0 : (_BabelAwarded.Contains(role.RoleID) ? 2 : 1);
            int error = role.Data.Faction <= 0 ? 1 : 0;
            if (0 == error && 1 == operate)
            {
                int[] award = null;
                foreach (int[] a in Tables.BabelAwards)
                {
                    if (layer >= a[0] && layer <= a[1])
                    {
                        award = a;
                    }
                }
                if (state == 2)
                {
                    error = 4;
                }
                else if (state == 0 || null == award)
                {
                    error = 2;
                }
                else
                {
                    AddGoods(role, award[2], award[3], true);
                    _BabelAwarded.Add(role.RoleID);
                    state = 2;
                }
            }
            conn.SendFields(3246, error, layer, state, rank, operate);
        }
    }
}
