// 游戏服务器的替身(stand-in for the game's servers): 悬赏任务. 任务读自 Config/XuanShangTask.xml (ID, SelfTarget "首领ID,次数",
// Award 交任务的物品 "物品ID,数量,绑定"); 每个角色的每个任务一条 RewardTaskData (IsAccess 1 已接, DoingTaskVal1 击败的次数,
// TaskStatus 1 已交). 面板数据 1631 "RoleID" -> "免费次数:总次数:总时间:购买次数"(与数据更新1640的字段相同, 客户端用同一个处理读),
// 接着发任务列表 1635 List<RewardTaskData>; 新角色今天有3次免费.
// 接取 1636 "RoleID:任务ID" -> "0:任务ID" 并推送1640, 免费次数用完 "-1", 没有这个任务或已接 "-2".
// 没有战斗: 个人首领的副本以胜利结束(World.GeRenBoss.cs)时算击败了它的首领, 已接的任务计一次, 推送任务列表, 做完时推送 1633 "任务ID".
// 领奖 1634 "RoleID:任务ID" -> "0"(给 Award 的物品, 任务已交); 没有可领的 "-8".
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class XuanShangTaskInfo
    {
        public int ID;
        public int BossID;
        public int Num;
        public int AwardGoodsID;
        public int AwardCount;
    }

    public partial class Tables
    {
        public Dictionary<int, XuanShangTaskInfo> XuanShangTasks = new Dictionary<int, XuanShangTaskInfo>();

        public void LoadXuanShangTasks()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "XuanShangTask.xml")))
            {
                XuanShangTaskInfo t = new XuanShangTaskInfo();
                t.ID = Int(x, "ID");
                string[] target = Str(x, "SelfTarget").Split(',');
                t.BossID = int.Parse(target[0]);
                t.Num = int.Parse(target[1]);
                string[] award = Str(x, "Award").Split(',');
                t.AwardGoodsID = int.Parse(award[0]);
                t.AwardCount = int.Parse(award[1]);
                XuanShangTasks[t.ID] = t;
            }
        }
    }

    public partial class RoleState
    {
        public int XuanShangFreeCount = 3;
        public int XuanShangTotalCount = 0;
        public int XuanShangTotalTime = 0;
        public int XuanShangBuyCount = 0;
        /// <summary>
        /// 悬赏任务, 按任务ID(第一次要面板时建立)
        /// </summary>
        public SortedDictionary<int, RewardTaskData> XuanShangTasks = null;
    }

    public partial class World
    {
        private void RegisterBountyTask()
        {
            Tables.LoadXuanShangTasks();
            On(1631, XuanShangPanelInfo);
            On(1636, TakeXuanShangTask);
            On(1634, XuanShangTaskAward);
        }

        /// <summary>
        /// 角色的悬赏任务: 表里的每个任务一条, 没有时建立
        /// </summary>
        private SortedDictionary<int, RewardTaskData> XuanShangTasksOf(RoleState role)
        {
            if (null == role.XuanShangTasks)
            {
                role.XuanShangTasks = new SortedDictionary<int, RewardTaskData>();
                foreach (XuanShangTaskInfo info in Tables.XuanShangTasks.Values)
                {
                    role.XuanShangTasks[info.ID] = new RewardTaskData { RoleId = role.RoleID, TaskId = info.ID };
                }
            }
            return role.XuanShangTasks;
        }

        private void SendXuanShangCounts(RoleState role, int cmdID)
        {
            role.Conn.SendFields(cmdID, role.XuanShangFreeCount, role.XuanShangTotalCount, role.XuanShangTotalTime, role.XuanShangBuyCount);
        }

        private void SendXuanShangTasks(RoleState role)
        {
            role.Conn.SendProto(1635, new List<RewardTaskData>(XuanShangTasksOf(role).Values));
        }

        private void XuanShangPanelInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                SendXuanShangCounts(role, 1631);
                SendXuanShangTasks(role);
            }
        }

        private void TakeXuanShangTask(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RewardTaskData task;
            if (!XuanShangTasksOf(role).TryGetValue(req.Int(1), out task) || 0 != task.IsAccess)
            {
                conn.SendFields(1636, -2);
                return;
            }
            if (role.XuanShangFreeCount <= 0)
            {
                conn.SendFields(1636, -1);
                return;
            }
            role.XuanShangFreeCount--;
            role.XuanShangTotalCount++;
            task.IsAccess = 1;
            conn.SendFields(1636, 0, task.TaskId);
            SendXuanShangCounts(role, 1640);
        }

        /// <summary>
        /// 角色击败了首领 bossID: 已接没做完的击败它的任务计一次
        /// </summary>
        private void XuanShangBossKilled(RoleState role, int bossID)
        {
            bool changed = false;
            foreach (RewardTaskData task in XuanShangTasksOf(role).Values)
            {
                XuanShangTaskInfo info = Tables.XuanShangTasks[task.TaskId];
                if (1 == task.IsAccess && info.BossID == bossID && task.DoingTaskVal1 < info.Num)
                {
                    task.DoingTaskVal1++;
                    changed = true;
                    if (task.DoingTaskVal1 >= info.Num)
                    {
                        role.Conn.SendFields(1633, task.TaskId);
                    }
                }
            }
            if (changed)
            {
                SendXuanShangTasks(role);
            }
        }

        private void XuanShangTaskAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RewardTaskData task;
            if (!XuanShangTasksOf(role).TryGetValue(req.Int(1), out task) || 1 != task.IsAccess || 0 != task.TaskStatus
                || task.DoingTaskVal1 < Tables.XuanShangTasks[task.TaskId].Num)
            {
                conn.SendFields(1634, -8);
                return;
            }
            task.TaskStatus = 1;
            XuanShangTaskInfo info = Tables.XuanShangTasks[task.TaskId];
            AddGoods(role, info.AwardGoodsID, info.AwardCount, true);
            conn.SendFields(1634, 0);
            AddZhiXianValue(role, ZhiXianXuanShang);
        }
    }
}
