/*
 * Static task state for the local role. Lookups read the role's task list and daily counters live
 * from Global.Data. The branch, bounty and cross-server task collections are static fields that
 * callers fill as server data arrives. Task lookups resolve each held task's DoingTaskID through
 * the TaskVO config to compare TaskClass. The loop-task checks combine the daily record count with
 * the DailyTasksMaxNum system parameter. Methods that change the shown cross-server or bounty task
 * lists end with RefreshTaskBox, which redraws the mini task box only when that UI exists.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 任务数据: 身上的任务 (roleData.TaskDataList) 按类型和编号查找, 日常 (跑环) 任务的次数,
    /// 支线、悬赏、深渊赏金、战盟分享任务的列表, 以及当前在做的任务类型
    /// </summary>
    public class TaskManager
    {
        /// <summary>
        /// 跑环任务的用途
        /// </summary>
        public enum PaoHuanYongQuan
        {
            /// <summary>
            /// The only member, and the only case FindPaoHuanTask handles.
            /// </summary>
            RiChangRenWu,
        }

        /// <summary>
        /// 悬赏任务: 列表和次数
        /// </summary>
        public class XuanShangData
        {
            /// <summary>
            /// Starts as an empty list, but SetXuanShangTaskList replaces it with whatever
            /// reference the caller passes.
            /// </summary>
            public List<RewardTaskData> RewardTaskDataList = new List<RewardTaskData>();
            public int FreeCount;
            public int TotalCount;
            public int TotalTime;
            public int BuyCount;
        }

        /// <summary>
        /// 日常任务 (跑环) 的任务类型
        /// </summary>
        private const int DAILY_TASK_CLASS = 8;

        /// <summary>
        /// 主线任务的任务类型 (TaskVO.TaskClass)
        /// </summary>
        private const int MAIN_TASK_CLASS = 0;

        // 深渊赏金任务数据 (SYSJ): 查询 15081
        private const int CMD_GET_SYSJ_TASK_DATA = 15081;

        /// <summary>
        /// 任务栏当前在做的任务类型
        /// </summary>
        public static TaskClasses CurrDoTask = TaskClasses.Main;

        /// <summary>
        /// 战盟日常任务的分享列表
        /// </summary>
        public static List<BangHuiDailyTaskShareData> ZhanMengTaskList = null;

        /// <summary>
        /// 深渊赏金任务 (跨服) 的数据
        /// </summary>
        public static KF_Info SYSJTaskData = null;

        /// <summary>
        /// 身上的深渊赏金任务
        /// </summary>
        public static List<KF_TaskData> SYSJTaskList = new List<KF_TaskData>();

        /// <summary>
        /// 支线任务
        /// </summary>
        public static List<ZhiXianTaskData> ZhiXianTaskDataList = null;

        /// <summary>
        /// 悬赏任务
        /// </summary>
        public static XuanShangData XuanShangTaskData = null;

        /// <summary>
        /// 身上类型为 taskClass (TaskVO.TaskClass) 的任务, 没有时为 null
        /// </summary>
        public static TaskData GetTaskDataByTaskType(int taskClass)
        {
            // Read again through TaskList on every call, so lookups reflect the role's current
            // TaskDataList and give null when no role is loaded.
            List<TaskData> list = TaskList;
            if (list == null)
            {
                return null;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Tasks whose DoingTaskID has no TaskVO row are skipped, and the first match in
                // list order wins even if several held tasks share the class.
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(list[i].DoingTaskID);
                if (vo != null && vo.TaskClass == taskClass)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 身上的任务 taskID, 没有时为 null
        /// </summary>
        public static TaskData GetTaskDataByID(int taskID)
        {
            List<TaskData> list = TaskList;
            if (list == null)
            {
                return null;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Matches on DoingTaskID only, and returns the first of any duplicates.
                if (list[i].DoingTaskID == taskID)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Null-guarded view of roleData.TaskDataList shared by both lookups. It returns the list
        /// reference itself, not a copy.
        /// </summary>
        private static List<TaskData> TaskList
        {
            get { return (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.TaskDataList : null; }
        }

        /// <summary>
        /// 类型 taskClass 的日常任务次数, 没有时为 null
        /// </summary>
        public static DailyTaskData FindDailyTaskDataByTaskClass(int taskClass)
        {
            // A missing Global.Data, roleData or list gives null, the same result as having no
            // record for the class.
            if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.MyDailyTaskDataList == null)
            {
                return null;
            }
            List<DailyTaskData> list = Global.Data.roleData.MyDailyTaskDataList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].TaskClass == taskClass)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 日常任务每天的最大次数 (系统参数 DailyTasksMaxNum)
        /// </summary>
        public static int GetMaxDailyTaskNum(int taskClass = DAILY_TASK_CLASS, DailyTaskData data = null)
        {
            // The value comes only from the DailyTasksMaxNum system parameter, so it is the same
            // for every taskClass and data argument.
            return Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("DailyTasksMaxNum", true));
        }

        /// <summary>
        /// 类型 taskClass 的跑环还能做: curStep 为当前第几环 (已做次数 + 1), total 为每天的环数
        /// </summary>
        public static bool CanDoPaoHuanTask(int taskClass, out int curStep, out int total)
        {
            DailyTaskData data = FindDailyTaskDataByTaskClass(taskClass);
            total = GetMaxDailyTaskNum(taskClass, data);
            // Example: RecNum 9 with total 10 gives curStep 10 and returns true; RecNum 10 gives
            // 11, which exceeds 10, so false. With no record curStep is 1, so the check passes
            // whenever total is at least 1.
            curStep = (data != null ? data.RecNum : 0) + 1;
            return curStep <= total;
        }

        /// <summary>
        /// 跑环任务 taskClass 身上有任务且还有次数: taskStep 为当前第几环, isVip 为 VIP 等级
        /// </summary>
        public static bool CanTaskPaoHuanTask(int taskClass, out int taskStep, out int isVip, bool checkHasTask)
        {
            int total;
            // Both out values are filled before the held-task check, so callers get the step and
            // VIP level even when false is returned.
            bool canDo = CanDoPaoHuanTask(taskClass, out taskStep, out total);
            // isVip receives the numeric VIP level, or 0 when no role is loaded.
            isVip = (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.VIPLevel : 0;
            // With checkHasTask, a role that is under the daily cap but holds no task of this
            // class gets false.
            if (checkHasTask && GetTaskDataByTaskType(taskClass) == null)
            {
                return false;
            }
            return canDo;
        }

        /// <summary>
        /// 身上有用途为 use 的跑环任务
        /// </summary>
        public static bool FindPaoHuanTask(PaoHuanYongQuan use)
        {
            switch (use)
            {
                case PaoHuanYongQuan.RiChangRenWu:
                    // Only the daily loop use is handled; any other value falls through to false.
                    return GetTaskDataByTaskType(DAILY_TASK_CLASS) != null;
            }
            return false;
        }

        /// <summary>
        /// 第一个主线任务 (表中主线任务的最小编号)
        /// </summary>
        public static int GetFirstMainTaskID()
        {
            // -1 means no main task has been found yet, and it is also the result when the table
            // has none.
            int first = -1;
            ListView<TaskVO> list = ConfigVO<TaskVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                // Keeps the smallest main-task ID. For example, main tasks 1003, 1001 and 1002 in
                // table order yield 1001.
                if (list[i].TaskClass == MAIN_TASK_CLASS && (first < 0 || list[i].ID < first))
                {
                    first = list[i].ID;
                }
            }
            return first;
        }

        /// <summary>
        /// 完成了主线任务 taskID
        /// </summary>
        public static void UpdateCompleteTaskID(int taskID)
        {
            if (Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }
            TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(taskID);
            // The value only moves forward. With CompletedMainTaskID 105, reporting 103, a
            // non-main task or an unknown ID leaves it at 105, while 107 raises it to 107.
            if (vo != null && vo.TaskClass == MAIN_TASK_CLASS && taskID > Global.Data.roleData.CompletedMainTaskID)
            {
                Global.Data.roleData.CompletedMainTaskID = taskID;
            }
        }

        /// <summary>
        /// 支线任务的进度: 成就类型 chengJiuType 的支线任务的进度值 (最大的一个)
        /// </summary>
        public static int GetTaskOverValue(int chengJiuType)
        {
            // Starts at 0, so the result is never negative, and it is 0 when the list is null or
            // no task matches.
            int value = 0;
            if (ZhiXianTaskDataList == null)
            {
                return value;
            }
            for (int i = 0; i < ZhiXianTaskDataList.Count; i++)
            {
                // Entries with no ZhiXianVO row are ignored.
                ZhiXianVO vo = ZhiXianVO.GetData(ZhiXianTaskDataList[i].TaskId);
                if (vo != null && vo.ChengJiuType == chengJiuType && ZhiXianTaskDataList[i].Value > value)
                {
                    value = ZhiXianTaskDataList[i].Value;
                }
            }
            return value;
        }

        /// <summary>
        /// 删除完成的支线任务
        /// </summary>
        public static void DeleteZhiXianTask(int taskID)
        {
            if (ZhiXianTaskDataList == null)
            {
                return;
            }
            // Walks backwards so RemoveAt does not shift entries that have not been visited yet;
            // every entry with the ID is removed, not just the first.
            for (int i = ZhiXianTaskDataList.Count - 1; i >= 0; i--)
            {
                if (ZhiXianTaskDataList[i].TaskId == taskID)
                {
                    ZhiXianTaskDataList.RemoveAt(i);
                }
            }
        }

        #region 深渊赏金

        /// <summary>
        /// 向服务器取深渊赏金任务
        /// </summary>
        public static void GetTaskData(long roleID)
        {
            // The request body is only the role ID, written as decimal text.
            GameInstance.Game.SendData(string.Format("{0}", roleID), CMD_GET_SYSJ_TASK_DATA);
        }

        /// <summary>
        /// 放弃了深渊赏金任务
        /// </summary>
        public static void GiveUpTaskDate(long roleID)
        {
            // Clears the whole list without touching FinishTimes, unlike DeleteSYSJTask.
            SYSJTaskList.Clear();
            RefreshTaskBox();
        }

        /// <summary>
        /// 领了奖: 任务完成, 今日次数加一
        /// </summary>
        public static void DeleteSYSJTask(long roleID, int npcID)
        {
            SYSJTaskList.Clear();
            if (SYSJTaskData != null)
            {
                // FinishTimes is counted only when SYSJTaskData is loaded; otherwise only the list
                // is cleared.
                SYSJTaskData.FinishTimes++;
            }
            RefreshTaskBox();
        }

        /// <summary>
        /// 深渊赏金任务的进度变化: 同一任务替换, 新任务加入
        /// </summary>
        public static void UpdateSYSJTaskDate(KF_TaskData data)
        {
            // A null update is ignored, and the task box is not refreshed.
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < SYSJTaskList.Count; i++)
            {
                if (SYSJTaskList[i].TaskID == data.TaskID)
                {
                    // Replacing in place keeps the task's position in the list.
                    SYSJTaskList[i] = data;
                    RefreshTaskBox();
                    return;
                }
            }
            // A TaskID not yet in the list is appended at the end.
            SYSJTaskList.Add(data);
            RefreshTaskBox();
        }

        private static void RefreshTaskBox()
        {
            // Skipped when the mini task box has not been created, so these updates can run before
            // that UI exists.
            if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
            }
        }

        #endregion

        #region 悬赏

        /// <summary>
        /// 悬赏任务的次数
        /// </summary>
        public static void UpdateXuanShangTaskData(int freeCount, int totalCount, int totalTime, int buyCount)
        {
            // Created on first use. All four counts are overwritten together, and the task box is
            // not refreshed.
            if (XuanShangTaskData == null)
            {
                XuanShangTaskData = new XuanShangData();
            }
            XuanShangTaskData.FreeCount = freeCount;
            XuanShangTaskData.TotalCount = totalCount;
            XuanShangTaskData.TotalTime = totalTime;
            XuanShangTaskData.BuyCount = buyCount;
        }

        /// <summary>
        /// 悬赏任务的列表(服务器给的全部; 任务栏显示接了没做完的)
        /// </summary>
        public static void SetXuanShangTaskList(List<RewardTaskData> list)
        {
            if (XuanShangTaskData == null)
            {
                XuanShangTaskData = new XuanShangData();
            }
            // Stores the caller's list reference itself, so later changes the caller makes to that
            // list show up here as well.
            XuanShangTaskData.RewardTaskDataList = list;
            RefreshTaskBox();
        }

        /// <summary>
        /// 接取了悬赏任务 taskID
        /// </summary>
        public static void SetXuanShangTaskState(int taskID)
        {
            if (XuanShangTaskData == null)
            {
                XuanShangTaskData = new XuanShangData();
            }
            // The first entry with a matching TaskId is marked IsAccess = 1.
            for (int i = 0; i < XuanShangTaskData.RewardTaskDataList.Count; i++)
            {
                if (XuanShangTaskData.RewardTaskDataList[i].TaskId == taskID)
                {
                    XuanShangTaskData.RewardTaskDataList[i].IsAccess = 1;
                    RefreshTaskBox();
                    return;
                }
            }
            // When the list has no such task, a minimal entry is added with only TaskId, RoleId
            // and IsAccess set, so the accepted task is still tracked.
            RewardTaskData data = new RewardTaskData();
            data.TaskId = taskID;
            data.RoleId = Global.Data.RoleID;
            data.IsAccess = 1;
            XuanShangTaskData.RewardTaskDataList.Add(data);
            RefreshTaskBox();
        }

        #endregion
    }
}
