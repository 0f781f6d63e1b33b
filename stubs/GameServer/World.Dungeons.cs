// 游戏服务器的替身(stand-in for the game's servers): 副本的一次进入到结束, 以及角色的支线任务.
// 支线任务(读自 Config/ZhiXian.xml, 每行一个任务: ChengJiuType 进度的种类, NeedValue 完成要的进度): 角色上线时发1654
// List<ZhiXianTaskData>, 表里还没领奖的每个任务(Status 0, Value 进度); 客户端任务栏点"挑战副本"类的任务(ZhiXianType 1)打开
// TaskLink 指的界面. 进度: 活动做了一次, 它的 ChengJiuType 的任务加一, 发1655 ZhiXianTaskData: 1 日常副本(金币, 经验)通关,
// 2 合服活动领了一次奖(World.HeFu.cs), 3 到了深渊位面的地图(World.HunDun.cs), 4 战盟竞技打完一场(World.Arena.cs), 5 参加了深渊活动
// (混沌魔王, 幻影寺院, 巴别塔, 深渊争霸: 进入它们的活动, World.Activities.cs), 6 个人首领胜利(World.GeRenBoss.cs), 7 交了悬赏任务
// (World.BountyTask.cs), 8 缤纷活动的商城买了一次(World.BinFen.cs), 9 众神宝藏抽了奖(World.GodTreasure.cs), 10 巨龙宝藏(类型2)
// 寻了宝(World.Dragon.cs). 领奖(1644
// "RoleID:任务ID") -> "结果:任务ID", 没有这个任务 -1, 进度未到 NeedValue -3, 已领过 -4; 领了的任务不再在列表里(接着发1654).
// 副本(254 进入, 见 World.Activity.cs): 进入时记下回来的地图和位置. 开始信息(267) "RoleID" -> "副本ID:剩余秒数"
// (FuBen.xml 的 MaxTime 减去已过的秒数). 离开(415 执行NPC脚本 "RoleID:1000000:10") -> 回到进来前的地图(108 SCMapChange).
// 没有战斗: 替身的控制台命令 "end 角色名 win|lose" 结束角色所在的副本或活动("merge" 见 World.HeFu.cs); 副本通关(win)发522 FuBenTongGuanData
// (用时, 这次在副本里杀怪得到的经验和金币(见 World.ActivityPanels.cs), 奖励物品是 FuBen.xml 的 RewardGoods, 每样一个放进背包(GeRenBossAward)), 失败(lose)直接送回进来前的地图.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 所在的副本(没有时为null), 进副本前的地图和位置
        /// </summary>
        public FuBenInfo CopyFuBen;
        public int CopyBackMap;
        public int CopyBackX;
        public int CopyBackY;
        public DateTime CopyStartTime;
        /// <summary>
        /// 支线任务的进度(按任务ID), 已领奖的任务
        /// </summary>
        public Dictionary<int, int> ZhiXianValues = new Dictionary<int, int>();
        public List<int> ZhiXianClaimed = new List<int>();
    }

    public partial class Tables
    {
        public List<int> ZhiXianTasks = new List<int>();
        /// <summary>
        /// 支线任务的进度种类(ChengJiuType)和完成要的进度(NeedValue), 按任务ID
        /// </summary>
        public Dictionary<int, int> ZhiXianTypes = new Dictionary<int, int>();
        public Dictionary<int, int> ZhiXianNeeds = new Dictionary<int, int>();

        public void LoadZhiXian()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhiXian.xml")))
            {
                ZhiXianTasks.Add(Int(x, "ID"));
                ZhiXianTypes[Int(x, "ID")] = Int(x, "ChengJiuType");
                ZhiXianNeeds[Int(x, "ID")] = Int(x, "NeedValue");
            }
        }
    }

    /// <summary>
    /// 控制台命令结束一种活动: 角色在这个活动里时处理并返回true
    /// </summary>
    public delegate bool ActivityEnder(RoleState role, bool win);

    public partial class World
    {
        /// <summary>
        /// 支线任务的进度种类(ZhiXian.xml 的 ChengJiuType): 日常副本(金币, 经验)通关, 合服活动, 深渊位面, 战盟竞技, 深渊活动,
        /// 个人首领, 悬赏任务, 缤纷活动, 众神宝藏, 巨龙宝藏
        /// </summary>
        public const int ZhiXianRiChangFuBen = 1;
        public const int ZhiXianHeFu = 2;
        public const int ZhiXianShenYuanWeiMian = 3;
        public const int ZhiXianZhanMengJingJi = 4;
        public const int ZhiXianShenYuanHuoDong = 5;
        public const int ZhiXianGeRenBoss = 6;
        public const int ZhiXianXuanShang = 7;
        public const int ZhiXianBinFen = 8;
        public const int ZhiXianZhongShenBaoZang = 9;
        public const int ZhiXianJuLongBaoZang = 10;

        /// <summary>
        /// 深渊活动(跨服活动界面的卡片)进入时的活动组: 巴别塔, 幻影寺院(按等级的那一组), 混沌魔王, 深渊争霸
        /// </summary>
        private static readonly int[] ShenYuanHuoDongTeams = { (int)ActivityTeamType.BaBieTa, HuanYingSiYuanTeam, HunDun, ShenYuanZhengBaTeam };

        private List<ActivityEnder> _Enders = new List<ActivityEnder>();

        private void RegisterDungeons()
        {
            Tables.LoadZhiXian();
            On(267, FuBenBeginInfo);
            On(1644, ZhiXianTaskAward);
            _Enders.Add(EndCopy);
        }

        /// <summary>
        /// 支线任务的奖励(1644 "RoleID:任务ID"): 没有这个任务 -1, 进度未到 NeedValue -3, 已领过 -4 ("结果:任务ID")
        /// </summary>
        private void ZhiXianTaskAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            int taskID = req.Int(1);
            if (null == role)
            {
                return;
            }
            if (!Tables.ZhiXianTasks.Contains(taskID))
            {
                conn.SendFields(1644, -1, taskID);
                return;
            }
            if (role.ZhiXianClaimed.Contains(taskID))
            {
                conn.SendFields(1644, -4, taskID);
                return;
            }
            int value;
            role.ZhiXianValues.TryGetValue(taskID, out value);
            if (value < Tables.ZhiXianNeeds[taskID])
            {
                conn.SendFields(1644, -3, taskID);
                return;
            }
            role.ZhiXianClaimed.Add(taskID);
            conn.SendFields(1644, 0, taskID);
            SendBranchTasks(role);
        }

        private void SendBranchTasks(RoleState role)
        {
            List<ZhiXianTaskData> list = new List<ZhiXianTaskData>();
            foreach (int id in Tables.ZhiXianTasks)
            {
                if (role.ZhiXianClaimed.Contains(id))
                {
                    continue;
                }
                ZhiXianTaskData data = new ZhiXianTaskData();
                data.TaskId = id;
                role.ZhiXianValues.TryGetValue(id, out data.Value);
                list.Add(data);
            }
            role.Conn.SendProto(1654, list);
        }

        /// <summary>
        /// 进度种类 chengJiuType 的支线任务(没领奖的)进度加一, 发它的新进度
        /// </summary>
        private void AddZhiXianValue(RoleState role, int chengJiuType)
        {
            foreach (int id in Tables.ZhiXianTasks)
            {
                if (Tables.ZhiXianTypes[id] != chengJiuType || role.ZhiXianClaimed.Contains(id))
                {
                    continue;
                }
                int value;
                role.ZhiXianValues.TryGetValue(id, out value);
                role.ZhiXianValues[id] = value + 1;
                role.Conn.SendProto(1655, new ZhiXianTaskData { TaskId = id, Value = value + 1 });
            }
        }

        /// <summary>
        /// 进副本或活动的地图前: 记下回来的地方(已在副本里时不变)
        /// </summary>
        private void RememberWayBack(RoleState role)
        {
            if (role.CopyBackMap <= 0)
            {
                role.CopyBackMap = role.Data.MapCode;
                role.CopyBackX = role.Data.PosX;
                role.CopyBackY = role.Data.PosY;
            }
        }

        private void BeginCopy(RoleState role, FuBenInfo fb)
        {
            RememberWayBack(role);
            role.CopyFuBen = fb;
            role.CopyStartTime = DateTime.Now;
        }

        /// <summary>
        /// 角色进了地图(PLAY_GAME之后): 活动的地图上发它的开始
        /// </summary>
        private void ArrivedInMap(RoleState role)
        {
            ArrivedInArena(role);
            ArrivedInCopy(role);
        }

        private void FuBenBeginInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role && null != role.CopyFuBen)
            {
                int used = (int)(DateTime.Now - role.CopyStartTime).TotalSeconds;
                conn.SendFields(267, role.CopyFuBen.ID, Math.Max(0, role.CopyFuBen.MaxTime - used));
            }
        }

        /// <summary>
        /// 离开副本(或活动的地图), 回到进来前的地图(tell 为 false 时不发108, 见 LeaveActivity); 组队副本的队伍随它结束(EndCopyTeam)
        /// </summary>
        private void LeaveCopy(RoleState role, bool tell = true)
        {
            MapInfo map;
            if (role.CopyBackMap <= 0 || !Tables.Maps.TryGetValue(role.CopyBackMap, out map))
            {
                return;
            }
            FuBenInfo fb = role.CopyFuBen;
            role.CopyFuBen = null;
            role.CopyBackMap = 0;
            if (!tell)
            {
                MoveToMap(role, map, role.CopyBackX, role.CopyBackY, role.Data.RoleDirection);
                return;
            }
            MoveToMapAndTell(role, map, role.CopyBackX, role.CopyBackY);
            EndCopyTeam(role, fb);
        }

        private bool EndCopy(RoleState role, bool win)
        {
            FuBenInfo fb = role.CopyFuBen;
            if (null == fb)
            {
                return false;
            }
            if (!win)
            {
                LeaveCopy(role);
                return true;
            }
            FuBenTongGuanData data = new FuBenTongGuanData();
            data.FuBenID = fb.ID;
            data.UsedSecs = (int)(DateTime.Now - role.CopyStartTime).TotalSeconds;
            data.AwardExp = (int)role.CopyExp;
            data.AwardJinBi = role.CopyMoney;
            data.GoodsIDList = GeRenBossAward(role).GoodsIDList;
            role.Conn.SendProto(522, data);
            PassTowerFloor(role, fb);
            if (JinBiFuBenTeam == role.ActivityTeam || JingYanFuBenTeam == role.ActivityTeam)
            {
                AddZhiXianValue(role, ZhiXianRiChangFuBen);
            }
            return true;
        }

        /// <summary>
        /// 替身的控制台命令: "end 角色名 win|lose" 结束角色所在的副本或活动; "merge" 本服今天合服(合服活动开始); "secretstore old|new" 换成旧的或新的神秘商店(World.SecretStore.cs); 回复一行结果
        /// </summary>
        public string Command(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0] == "merge")
            {
                lock (_Lock)
                {
                    Merge();
                }
                return "merged";
            }
            if (words.Length == 2 && words[0] == "secretstore")
            {
                lock (_Lock)
                {
                    return SecretStoreCommand(words[1]);
                }
            }
            if (words.Length > 0 && words[0] == "paimai")
            {
                return PaiMaiCommand(words);
            }
            if (words.Length < 2 || words.Length > 3 || words[0] != "end" || (words.Length == 3 && words[2] != "win" && words[2] != "lose"))
            {
                return "commands: end ROLENAME [win|lose], merge, secretstore old|new, paimai ROLENAME GOODSID COUNT STARTPRICE MAXPRICE, quit";
            }
            lock (_Lock)
            {
                RoleState role = FindRoleByName(words[1]);
                if (null == role || !role.Online)
                {
                    return "no role online named " + words[1];
                }
                foreach (ActivityEnder end in _Enders)
                {
                    if (end(role, words.Length < 3 || words[2] == "win"))
                    {
                        return "ended";
                    }
                }
                return words[1] + " is in no dungeon or activity";
            }
        }
    }
}
