// 游戏服务器的替身(stand-in for the game's servers): 采集. 采集类任务(Task.xml 的 TargetType1 5)的目标是采集NPC
// (NPCInfo.xml 的 IsGatherNPC); 客户端采集条走完时发 CAIJI_FINISH(682) "RoleID:ID"(NPC配置ID或精灵ID),
// 目标是它的采集任务计数加一, 发MODTASK(139) "1:TaskID:Val1:Val2:Focus:Quality".
// 物资采集(每天一次的采集任务, Task.xml 的 TaskClass 12): 是否可接(1948) "RoleID", 回复 "1"(可接) 或 "0"(身上已有或今天接过);
// 接了它(NEWTASK 110, 今天接过的拒绝 -2)时发状态变化(1947 "RoleID"), 客户端再问 1948; 在战盟管理员处交(COMPTASK 140).
using System;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 接物资采集的日子(每天一次)
        /// </summary>
        public DateTime WuZiCaiJiDay;
    }

    public partial class World
    {
        /// <summary>
        /// 任务目标类型: 采集
        /// </summary>
        public const int TaskTargetCaiJi = 5;

        private void RegisterGather()
        {
            On(682, FinishCaiJi);
            On(1948, CanTakeWuZiCaiJi);
        }

        /// <summary>
        /// 任务类型: 物资采集
        /// </summary>
        public const int TaskClassWuZiCaiJi = 12;

        private void CanTakeWuZiCaiJi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int canTake = role.WuZiCaiJiDay == DateTime.Today ? 0 : 1;
            foreach (TaskData t in role.Data.TaskDataList)
            {
                TaskInfo info = Tables.GetTask(t.DoingTaskID);
                if (null != info && info.TaskClass == TaskClassWuZiCaiJi)
                {
                    canTake = 0;
                }
            }
            conn.SendFields(1948, canTake);
        }

        private void FinishCaiJi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int npcID = NpcConfigID(req.Int(1));
            foreach (TaskData t in role.Data.TaskDataList)
            {
                TaskInfo info = Tables.GetTask(t.DoingTaskID);
                if (null != info && info.TargetType == TaskTargetCaiJi && info.TargetNPC == npcID && t.DoingTaskVal1 < Math.Max(1, info.TargetNum))
                {
                    t.DoingTaskVal1++;
                    conn.SendFields(139, 1, t.DoingTaskID, t.DoingTaskVal1, t.DoingTaskVal2, t.DoingTaskFocus, t.Quality);
                }
            }
        }
    }
}
