// 游戏服务器的替身(stand-in for the game's servers): 任务. 任务表(Task.xml)给出任务链(NextTask)和目标
// (TargetType1: 0 与NPC对话, 其他为计数目标, 要 TargetNum1 次). 新角色有第一个主线任务; 地图上的NPC
// 在进入地图时发给自己(NEWNPC 407 NPCRole). 客户端的NPC编号是 0x7F000000 + NPC配置ID.
// NEWTASK(110): "RoleID:NpcID:TaskID", 回复TaskData(DbID小于0为拒绝: -1 没有这个任务, -2 已接或已做过(战盟日常:
//     不在战盟或今天已做满, 见 World.GuildTasks.cs), -3 等级不够; -1000 在客户端是背包满).
// CLICKON(106): "RoleID:MapCode:NpcID:ExtensionID", 回复NPCData; 对话类任务的目标NPC被点到时
//     任务完成一步, 发MODTASK(139) "1:TaskID:Val1:Val2:Focus:Quality".
// COMPTASK(140): "RoleID:NpcID:TaskID:DbID", 回复SCCompTask(state小于0为失败: -1 没有这个任务, -3 目标未完成);
//     成功时先发MODTASK "-1:TaskID:..."(从任务列表去掉), 再奖励经验(141)和金币(138), 有下一个任务时接着发NEWTASK(110);
//     交了战盟日常时今天做的次数(角色通用参数44)加一(428).
// 经验: 升一级要的读自 Experience.xml (转生后乘 ChangeLifeExp.xml 的倍数), 升了级时同地图的人收到新的等级(114).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 客户端里NPC的编号(精灵ID) = NPCRoleIDBase + NPC配置ID
        /// </summary>
        public const int NPCRoleIDBase = 0x7F000000;

        /// <summary>
        /// 交一个任务的金币
        /// </summary>
        public const int TaskMoneyAward = 500;

        private int _NextTaskDbID = 1;

        private void RegisterTasks()
        {
            Tables.LoadExperience();
            On(110, NewTask);
            On(106, ClickOnNpc);
            On(140, CompleteTask);
        }

        private static int NpcConfigID(int npcID)
        {
            return npcID >= NPCRoleIDBase ? npcID - NPCRoleIDBase : npcID;
        }

        /// <summary>
        /// 交任务得的经验: 200 * 任务等级
        /// </summary>
        private static long TaskExperience(TaskInfo info)
        {
            return 200L * Math.Max(1, info.LimitLevel);
        }

        private void SendMapNpcs(ClientConnection conn, MapInfo map)
        {
            foreach (int[] npc in map.Npcs)
            {
                NPCRole r = new NPCRole();
                r.MapCode = map.ID;
                r.NpcID = npc[0];
                r.PosX = npc[1];
                r.PosY = npc[2];
                r.Dir = 4;
                conn.SendProto(407, r);
            }
        }

        private TaskData AddTask(RoleState role, int taskID)
        {
            TaskData t = new TaskData();
            t.DbID = _NextTaskDbID++;
            t.DoingTaskID = taskID;
            t.AddDateTime = DateTime.Now.Ticks;
            TaskInfo info = Tables.GetTask(taskID);
            if (null != info)
            {
                t.TaskAwards = new TaskAwardsData();
                t.TaskAwards.Experienceaward = TaskExperience(info);
            }
            role.Data.TaskDataList.Add(t);
            return t;
        }

        private TaskData FindTask(RoleState role, int taskID)
        {
            foreach (TaskData t in role.Data.TaskDataList)
            {
                if (t.DoingTaskID == taskID)
                {
                    return t;
                }
            }
            return null;
        }

        private void NewTask(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int taskID = req.Int(2);
            TaskInfo info = Tables.GetTask(taskID);
            TaskData refused = new TaskData();
            refused.DoingTaskID = taskID;
            if (null == info)
            {
                refused.DbID = -1;
                conn.SendProto(110, refused);
                return;
            }
            if (null != FindTask(role, taskID) || (info.TaskClass == 0 && taskID <= role.Data.CompletedMainTaskID))
            {
                refused.DbID = -2;
                conn.SendProto(110, refused);
                return;
            }
            if (role.Data.Level < info.LimitLevel)
            {
                refused.DbID = -3;
                conn.SendProto(110, refused);
                return;
            }
            if ((info.TaskClass == ZhanMengDailyTaskClass && !CanTakeGuildDailyTask(role)) || (info.TaskClass == TaskClassWuZiCaiJi && role.WuZiCaiJiDay == DateTime.Today))
            {
                refused.DbID = -2;
                conn.SendProto(110, refused);
                return;
            }
            TaskData t = AddTask(role, taskID);
            if (info.TaskClass == ZhanMengDailyTaskClass)
            {
                t.Quality = GuildDailyTaskQuality;
            }
            conn.SendProto(110, t);
            if (info.TaskClass == TaskClassWuZiCaiJi)
            {
                // 物资采集的状态变了(今天的已接): 客户端再问是否可接(1948)
                role.WuZiCaiJiDay = DateTime.Today;
                conn.SendFields(1947, role.RoleID);
            }
        }

        private void ClickOnNpc(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int npcID = req.Int(2);
            foreach (TaskData t in role.Data.TaskDataList)
            {
                TaskInfo info = Tables.GetTask(t.DoingTaskID);
                if (null != info && info.TargetType == 0 && info.TargetNPC == NpcConfigID(npcID) && t.DoingTaskVal1 < 1)
                {
                    t.DoingTaskVal1 = 1;
                    conn.SendFields(139, 1, t.DoingTaskID, t.DoingTaskVal1, t.DoingTaskVal2, t.DoingTaskFocus, t.Quality);
                }
            }
            NPCData data = new NPCData();
            data.NPCID = npcID;
            data.MapCode = req.Int(1);
            data.ExtensionID = req.Int(3);
            conn.SendProto(106, data);
        }

        private bool TaskDone(TaskData t, TaskInfo info, int npcID)
        {
            if (info.TargetType == 0)
            {
                // 对话任务: 点过目标NPC, 或者就在目标NPC处交
                return t.DoingTaskVal1 >= 1 || info.TargetNPC == NpcConfigID(npcID);
            }
            return t.DoingTaskVal1 >= Math.Max(1, info.TargetNum);
        }

        private void CompleteTask(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int npcID = req.Int(1);
            int taskID = req.Int(2);
            SCCompTask ret = new SCCompTask();
            ret.roleID = role.RoleID;
            ret.npcID = npcID;
            ret.taskID = taskID;
            TaskData t = FindTask(role, taskID);
            TaskInfo info = Tables.GetTask(taskID);
            if (null == t || null == info)
            {
                ret.state = -1;
                conn.SendProto(140, ret);
                return;
            }
            if (!TaskDone(t, info, npcID))
            {
                ret.state = -3;
                conn.SendProto(140, ret);
                return;
            }
            role.Data.TaskDataList.Remove(t);
            conn.SendFields(139, -1, t.DoingTaskID, t.DoingTaskVal1, t.DoingTaskVal2, t.DoingTaskFocus, t.Quality);
            if (info.TaskClass == 0)
            {
                role.Data.CompletedMainTaskID = Math.Max(role.Data.CompletedMainTaskID, taskID);
                role.Data.MainTaskNum++;
            }
            else if (info.TaskClass == ZhanMengDailyTaskClass)
            {
                SetRoleParam(role, ZhanMengRiChangTimesIndex, RoleParam(role, ZhanMengRiChangTimesIndex) + 1);
            }

            AddExperience(role, TaskExperience(info));
            role.Data.Money1 += TaskMoneyAward;
            SendMoney(role);
            ret.state = 0;
            conn.SendProto(140, ret);

            if (info.NextTask > 0 && null != Tables.GetTask(info.NextTask) && null == FindTask(role, info.NextTask))
            {
                conn.SendProto(110, AddTask(role, info.NextTask));
            }
        }

        /// <summary>
        /// 升一级要的经验是这一级在 Experience.xml 里的一行, 转生过的乘 ChangeLifeExp.xml 里的倍数(与客户端的经验条相同);
        /// 表里没有的等级不再升, 经验照加
        /// </summary>
        private void AddExperience(RoleState role, long exp)
        {
            int level = role.Data.Level;
            double total = role.Data.Experience + exp;
            double need;
            while ((need = Tables.LevelUpExperience(role.Data.Level, role.Data.ChangeLifeCount)) > 0 && total >= need)
            {
                total -= need;
                role.Data.Level++;
            }
            role.Data.Experience = total;
            SendLevel(role, level != role.Data.Level);
        }

        /// <summary>
        /// 等级和经验发给自己(EXPCHANGE 141 "RoleID:等级:经验"), 等级变了时再发属性(GETATTRIB2 111: 升级给的点数);
        /// 等级变了时新的等级也发给同地图上看得见他的人
        /// (OTHER_ROLE 114 RoleDataMini: 客户端更新已知角色的数据, 如求婚时查的对方等级)
        /// </summary>
        private void SendLevel(RoleState role, bool levelChanged)
        {
            if (!role.Online)
            {
                return;
            }
            role.Conn.SendFields(141, role.RoleID, role.Data.Level, (long)role.Data.Experience);
            if (levelChanged)
            {
                OpenGrowths(role, true);
                SendAttribs(role);
            }
            if (levelChanged && role.InMap)
            {
                foreach (RoleState other in RolesInMap(role.Data.MapCode, role))
                {
                    other.Conn.SendProto(114, Mini(role.Data));
                }
            }
        }
    }

    public partial class Tables
    {
        /// <summary>
        /// 等级 -> 从这一级升到下一级的经验(Experience.xml); 转生次数 -> 经验的倍数(ChangeLifeExp.xml)
        /// </summary>
        public Dictionary<int, long> LevelUpExperiences = new Dictionary<int, long>();
        public Dictionary<int, double> LevelUpExpProportions = new Dictionary<int, double>();

        public void LoadExperience()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Experience.xml")))
            {
                LevelUpExperiences[Int(x, "Level")] = Int(x, "Experience");
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ChangeLifeExp.xml")))
            {
                LevelUpExpProportions[Int(x, "ChangeLifeID")] = double.Parse(Str(x, "ExpProportion"), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 这一级升到下一级要的经验, 表里没有这一级时为0
        /// </summary>
        public double LevelUpExperience(int level, int changeLifeCount)
        {
            long exp;
            double proportion;
            if (!LevelUpExperiences.TryGetValue(level, out exp))
            {
                return 0;
            }
            return LevelUpExpProportions.TryGetValue(changeLifeCount, out proportion) ? exp * proportion : exp;
        }
    }
}
