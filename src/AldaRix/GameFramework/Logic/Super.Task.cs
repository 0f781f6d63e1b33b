/*
 * Turns task config rows (TaskVO) and the role's progress counters into completion checks, display
 * strings and pathfinding requests. Small getters pick the first or second target's fields by
 * index, and everything else builds on them. The completion checks feed the guide text and auto
 * pathing, the name and description builders produce the UI strings, and GetTaskTargetID works out
 * where a target is. ProccessAutoTaskFindRoad combines these to send the player either to the
 * hand-in NPC or to the first unfinished target. The lead target's map and position are kept in
 * shared static fields set through SetLeadTargetPos.
 */
using System;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 任务的辅助函数: 目标是否完成, 目标和NPC的描述, 自动寻路去做任务.
    ///
    /// 任务表(TaskVO)每个任务有两个目标(1, 2): TargetTypeN 目标类型, TargetNPCN 目标(NPC, 怪物或物品)ID,
    /// TargetNumN 需要的数量, TargetMapCodeN 目标所在地图, TargetPosN 目标坐标("x,y"), PropsNameN 任务物品名.
    /// 目标类型: 0 与NPC对话, 1 杀怪, 2 杀怪得到任务物品, 3 使用物品, 4 进入地图, 5 采集, 20 等级/战力达到;
    /// 0, 4, 20 没有计数.
    /// </summary>
    public static partial class Super
    {
        #region 目标

        /// <summary>
        /// These values must match the TargetType numbers stored in the task table, and they have
        /// to stay const because the switches below use them as case labels.
        /// </summary>
        public const int TaskTargetTalk = 0;
        public const int TaskTargetKillMonster = 1;
        public const int TaskTargetKillGetGoods = 2;
        public const int TaskTargetUseGoods = 3;
        public const int TaskTargetEnterMap = 4;
        public const int TaskTargetCaiJi = 5;
        public const int TaskTargetLevel = 20;

        /// <summary>
        /// Index 2 selects the second target and any other index the first. Only this getter guards
        /// against a null row; the getters below expect a non-null taskVO.
        /// </summary>
        private static int GetTaskTargetType(TaskVO taskVO, int targetIndex)
        {
            if (null == taskVO)
            {
                return -1;
            }
            return (2 == targetIndex) ? taskVO.TargetType2 : taskVO.TargetType1;
        }

        private static int GetTaskTargetNPC(TaskVO taskVO, int targetIndex)
        {
            return (2 == targetIndex) ? taskVO.TargetNPC2 : taskVO.TargetNPC1;
        }

        private static int GetTaskTargetCount(TaskVO taskVO, int targetIndex)
        {
            return (2 == targetIndex) ? taskVO.TargetNum2 : taskVO.TargetNum1;
        }

        private static int GetTaskTargetMapCode(TaskVO taskVO, int targetIndex)
        {
            return (2 == targetIndex) ? taskVO.TargetMapCode2 : taskVO.TargetMapCode1;
        }

        private static string GetTaskTargetPos(TaskVO taskVO, int targetIndex)
        {
            return (2 == targetIndex) ? taskVO.TargetPos2 : taskVO.TargetPos1;
        }

        private static string GetTaskPropsName(TaskVO taskVO, int targetIndex)
        {
            return (2 == targetIndex) ? taskVO.PropsName2 : taskVO.PropsName1;
        }

        /// <summary>
        /// 该目标是否有计数(需要杀怪, 收集等)
        /// </summary>
        private static bool IsCountTarget(int targetType)
        {
            // Counted types are 1, 2, 3 and 5. Talk (0), enter map (4), level (20) and negative
            // types show no progress counter.
            return targetType > 0 && targetType != TaskTargetEnterMap && targetType != TaskTargetLevel;
        }

        /// <summary>
        /// 一个目标是否完成: 没有该目标, 或计数达到需要的数量
        /// </summary>
        public static bool JugeTaskTargetComplete(TaskVO taskVO, int targetIndex, int doingTaskVal)
        {
            if (null == taskVO)
            {
                return false;
            }
            int targetType = GetTaskTargetType(taskVO, targetIndex);
            int num = GetTaskTargetCount(taskVO, targetIndex);
            // A negative type or a required count of zero or less counts as done, which lets a
            // task with a single target pass its empty second target. Otherwise, for example, 9 of
            // 10 is not done and 10 of 10 is.
            if (targetType < 0 || num <= 0)
            {
                return true;
            }
            return doingTaskVal >= num;
        }

        /// <summary>
        /// 任务的两个目标是否都已完成
        /// </summary>
        public static bool JugeTaskComplete(TaskVO taskVO, int doingTaskVal1, int doingTaskVal2 = 0)
        {
            if (null == taskVO)
            {
                return false;
            }
            // Both targets must pass. The second value defaults to 0, which is enough when the
            // second target has no required count.
            return JugeTaskTargetComplete(taskVO, 1, doingTaskVal1) && JugeTaskTargetComplete(taskVO, 2, doingTaskVal2);
        }

        /// <summary>
        /// 目标的进度"(9/10)", 完成时为绿色; 没有计数时为空
        /// </summary>
        public static string GetTaskTargetNum(TaskVO taskVO, int doingTaskVal, int targetIndex)
        {
            if (null == taskVO)
            {
                return string.Empty;
            }
            int targetType = GetTaskTargetType(taskVO, targetIndex);
            int num = GetTaskTargetCount(taskVO, targetIndex);
            if (!IsCountTarget(targetType) || num <= 0)
            {
                return string.Empty;
            }
            // The shown count is clamped into 0 to num, so 12 against 10 shows (10/10) and -3
            // shows (0/10). The first color string marks completion.
            int val = Math.Min(Math.Max(0, doingTaskVal), num);
            string color = (val >= num) ? "7ae47a" : "f94f4f";
            return Global.GetColorStringForNGUIText(color, string.Format("({0}/{1})", val, num));
        }

        /// <summary>
        /// 目标的名字: NPC, 怪物, 任务物品或地图的名字
        /// </summary>
        public static string GetTaskTargetName(TaskVO taskVO, int targetIndex)
        {
            if (null == taskVO)
            {
                return string.Empty;
            }
            int targetType = GetTaskTargetType(taskVO, targetIndex);
            int targetID = GetTaskTargetNPC(taskVO, targetIndex);
            // Each type reads its name from a different table, keyed by the same TargetNPC field.
            // Level and unknown types have no name.
            switch (targetType)
            {
                case TaskTargetTalk:
                    {
                        NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(targetID);
                        return (null != npc) ? EncodingTaskDescSName(npc.SName) : string.Empty;
                    }
                case TaskTargetKillMonster:
                case TaskTargetKillGetGoods:
                    {
                        MonsterVO monster = ConfigVO<MonsterVO>.Instance.GetData(targetID);
                        return (null != monster) ? EncodingTaskDescSName(monster.SName) : string.Empty;
                    }
                case TaskTargetUseGoods:
                    {
                        // A configured task prop name takes precedence over the goods title.
                        string propsName = GetTaskPropsName(taskVO, targetIndex);
                        if (!string.IsNullOrEmpty(propsName))
                        {
                            return propsName;
                        }
                        GoodVO goods = ConfigVO<GoodVO>.Instance.GetData(targetID);
                        return (null != goods) ? goods.Title : string.Empty;
                    }
                case TaskTargetCaiJi:
                    {
                        // Gather targets are looked up as NPCs first, then as monsters.
                        NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(targetID);
                        if (null != npc)
                        {
                            return EncodingTaskDescSName(npc.SName);
                        }
                        MonsterVO monster = ConfigVO<MonsterVO>.Instance.GetData(targetID);
                        return (null != monster) ? EncodingTaskDescSName(monster.SName) : string.Empty;
                    }
                case TaskTargetEnterMap:
                    // Enter-map targets use the map code field, not the target ID.
                    return EncodingTaskDescMapName(GetTaskTargetMapCode(taskVO, targetIndex));
            }
            return string.Empty;
        }

        /// <summary>
        /// 目标的描述: "击杀 地图的 怪物"等; withColor时目标名字带颜色
        /// </summary>
        public static string GetTaskTargetDesc(TaskVO taskVO, int targetIndex, bool withColor)
        {
            if (null == taskVO)
            {
                return string.Empty;
            }
            int targetType = GetTaskTargetType(taskVO, targetIndex);
            if (targetType < 0)
            {
                return string.Empty;
            }
            string name = GetTaskTargetName(taskVO, targetIndex);
            // The color is applied to the name before it goes into the localized template, so only
            // the name part is colored; empty names stay uncolored.
            if (withColor && !string.IsNullOrEmpty(name))
            {
                name = Global.GetColorStringForNGUIText("7ae47a", name);
            }
            switch (targetType)
            {
                case TaskTargetTalk:
                    return StringUtil.substitute(Global.GetLang("与{0}对话"), name);
                case TaskTargetKillMonster:
                    return StringUtil.substitute(Global.GetLang("击杀{0}"), name);
                case TaskTargetKillGetGoods:
                    // The name here is the monster's, and the prop name is inserted without color.
                    return StringUtil.substitute(Global.GetLang("击杀{0}获得{1}"), name, GetTaskPropsName(taskVO, targetIndex));
                case TaskTargetUseGoods:
                    return StringUtil.substitute(Global.GetLang("使用{0}"), name);
                case TaskTargetEnterMap:
                    return StringUtil.substitute(Global.GetLang("进入{0}"), name);
                case TaskTargetCaiJi:
                    return StringUtil.substitute(Global.GetLang("采集{0}"), name);
                case TaskTargetLevel:
                    // For level targets the required count is the level itself, formatted by
                    // Global.SetLevel.
                    return StringUtil.substitute(Global.GetLang("等级达到{0}"), Global.SetLevel(GetTaskTargetCount(taskVO, targetIndex), true));
            }
            // Types outside the switch fall back to the bare name.
            return name;
        }

        /// <summary>
        /// 目标的ID和位置.
        /// targetType为ActionTargetType(怪物或NPC), mapType为地图类型(MapTypes),
        /// posX, posY为表中的目标坐标(没有时为-1)
        /// </summary>
        public static void GetTaskTargetID(TaskVO taskVO, int targetIndex, out int taskTargetType, out int mapCode, out int targetType, out int targetID, out int mapType, bool useDestNPC, out int posX, out int posY)
        {
            // All outputs are reset first, so every early return leaves them at -1, or 0 for
            // mapType.
            taskTargetType = -1;
            mapCode = -1;
            targetType = -1;
            targetID = -1;
            mapType = 0;
            posX = -1;
            posY = -1;
            if (null == taskVO)
            {
                return;
            }
            taskTargetType = GetTaskTargetType(taskVO, targetIndex);
            // With useDestNPC, or when the target type is negative, the hand-in NPC is resolved
            // instead. If the task has no DestNPC, the outputs stay at -1.
            if (useDestNPC || taskTargetType < 0)
            {
                GetTaskDestNPCID(taskVO, ref mapCode, ref targetType, ref targetID);
            }
            else
            {
                targetID = GetTaskTargetNPC(taskVO, targetIndex);
                mapCode = GetTaskTargetMapCode(taskVO, targetIndex);
                // Use-goods, enter-map and level targets leave targetType at -1 and keep only the
                // ID and map code.
                switch (taskTargetType)
                {
                    case TaskTargetTalk:
                    case TaskTargetCaiJi:
                        targetType = (int)ActionTargetType.Npc;
                        // A table map code of zero or less falls back to the NPC's own map from
                        // config.
                        if (mapCode <= 0)
                        {
                            NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(targetID);
                            if (null != npc)
                            {
                                mapCode = npc.MapCode;
                            }
                        }
                        break;
                    case TaskTargetKillMonster:
                    case TaskTargetKillGetGoods:
                        targetType = (int)ActionTargetType.Monster;
                        // Monsters use the same fallback, taking the map from the monster config.
                        if (mapCode <= 0)
                        {
                            MonsterVO monster = ConfigVO<MonsterVO>.Instance.GetData(targetID);
                            if (null != monster)
                            {
                                mapCode = monster.MapCode;
                            }
                        }
                        break;
                }
                mapCode = Global.GetNPCOrMonsterMapCodeByID(mapCode);
            }
            // The map type is looked up only for positive map codes.
            if (mapCode > 0)
            {
                mapType = (int)ConfigMap.GetMapType(mapCode);
            }
            string pos = GetTaskTargetPos(taskVO, targetIndex);
            // Table coordinates are read only for the target itself, never for the hand-in NPC.
            // For example, 120,45 gives posX 120 and posY 45, while a value without a comma leaves
            // both at -1.
            if (!useDestNPC && !string.IsNullOrEmpty(pos))
            {
                string[] xy = pos.Split(',');
                if (xy.Length >= 2)
                {
                    posX = Global.SafeConvertToInt32(xy[0]);
                    posY = Global.SafeConvertToInt32(xy[1]);
                }
            }
        }

        #endregion 目标

        #region 交任务和接任务的NPC

        /// <summary>
        /// 交任务的NPC: 所在地图, 目标类型(NPC)和NPC的ID
        /// </summary>
        public static void GetTaskDestNPCID(TaskVO taskVO, ref int mapCode, ref int targetType, ref int npcID)
        {
            // Without a DestNPC the ref arguments are left untouched, so callers must initialise
            // them. mapCode is also left as it is when the NPC has no config row.
            if (null == taskVO || taskVO.DestNPC <= 0)
            {
                return;
            }
            npcID = taskVO.DestNPC;
            targetType = (int)ActionTargetType.Npc;
            NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
            if (null != npc)
            {
                mapCode = Global.GetNPCOrMonsterMapCodeByID(npc.MapCode);
            }
        }

        /// <summary>
        /// 接任务的NPC: 所在地图, 目标类型(NPC)和NPC的ID
        /// </summary>
        public static void GetTaskSourceNPCID(TaskVO taskVO, out int mapCode, out int targetType, out int npcID)
        {
            // Unlike the hand-in variant, these are out parameters reset to -1, so callers need
            // not initialise them.
            mapCode = -1;
            targetType = -1;
            npcID = -1;
            if (null == taskVO || taskVO.SourceNPC <= 0)
            {
                return;
            }
            npcID = taskVO.SourceNPC;
            targetType = (int)ActionTargetType.Npc;
            NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
            if (null != npc)
            {
                mapCode = Global.GetNPCOrMonsterMapCodeByID(npc.MapCode);
            }
        }

        private static string GetNPCName(int npcID)
        {
            NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
            return (null != npc) ? EncodingTaskDescSName(npc.SName) : string.Empty;
        }

        /// <summary>
        /// Both name helpers return an empty string unless the NPC ID is positive or the NPC has a
        /// config row.
        /// </summary>
        public static string GetTaskDestNPCName(TaskVO taskVO)
        {
            return (null != taskVO && taskVO.DestNPC > 0) ? GetNPCName(taskVO.DestNPC) : string.Empty;
        }

        public static string GetTaskSourceNPCName(TaskVO taskVO)
        {
            return (null != taskVO && taskVO.SourceNPC > 0) ? GetNPCName(taskVO.SourceNPC) : string.Empty;
        }

        private static string GetNPCDesc(int npcID)
        {
            NPCInfoVO npc = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
            if (null == npc)
            {
                return string.Empty;
            }
            // The localized template receives the map name first and the NPC name second.
            return StringUtil.substitute(TMLocalization.Get("STR_QUZHAOJIEQU4846"), EncodingTaskDescMapName(npc.MapCode), EncodingTaskDescSName(npc.SName));
        }

        /// <summary>
        /// "去 地图 找 NPC"(交任务)
        /// </summary>
        public static string GetTaskDestNPCDesc(TaskVO taskVO)
        {
            return (null != taskVO && taskVO.DestNPC > 0) ? GetNPCDesc(taskVO.DestNPC) : string.Empty;
        }

        /// <summary>
        /// "去 地图 找 NPC"(接任务)
        /// </summary>
        public static string GetTaskSourceNPCDesc(TaskVO taskVO)
        {
            return (null != taskVO && taskVO.SourceNPC > 0) ? GetNPCDesc(taskVO.SourceNPC) : string.Empty;
        }

        /// <summary>
        /// 任务描述中的地图名
        /// </summary>
        public static string EncodingTaskDescMapName(int mapCode)
        {
            // The code goes through Global.GetNPCOrMonsterMapCodeByID before the map lookup. An
            // unknown map or a null name gives an empty string.
            SettingMapVO map = ConfigVO<SettingMapVO>.Instance.GetData(Global.GetNPCOrMonsterMapCodeByID(mapCode));
            return (null != map && null != map.Name) ? map.Name : string.Empty;
        }

        /// <summary>
        /// 任务描述中的NPC或怪物名(表中的名字可为语言表的键)
        /// </summary>
        public static string EncodingTaskDescSName(string sName)
        {
            if (string.IsNullOrEmpty(sName))
            {
                return string.Empty;
            }
            return TMLocalization.Get(sName);
        }

        #endregion 交任务和接任务的NPC

        #region 任务类别

        /// <summary>
        /// 任务名前的类别: "[主线]"等
        /// </summary>
        public static string GetTypeStr(TaskVO taskVO)
        {
            if (null == taskVO)
            {
                return string.Empty;
            }
            string className = GetTaskClassName(taskVO.TaskClass);
            if (string.IsNullOrEmpty(className))
            {
                return string.Empty;
            }
            // Classes without a label give an empty string instead of empty brackets.
            return "[" + className + "]";
        }

        public static string GetTaskClassName(int taskClass)
        {
            // Several enum members share one label; for example, Main and MainTask both map to the
            // main-line label. Unlisted classes return an empty string.
            switch ((TaskClasses)taskClass)
            {
                case TaskClasses.Main:
                case TaskClasses.MainTask:
                    return Global.GetLang("主线");
                case TaskClasses.ZhiXian:
                    return Global.GetLang("支线");
                case TaskClasses.DailyTask:
                case TaskClasses.RePeat:
                    return Global.GetLang("日常");
                case TaskClasses.ZhanMengDaily:
                    return Global.GetLang("战盟");
                case TaskClasses.WuZiCaiJi:
                    return Global.GetLang("物资");
                case TaskClasses.ShenYuanShangJin:
                    return Global.GetLang("赏金");
                case TaskClasses.ActivityTask:
                    return Global.GetLang("活动");
                case TaskClasses.Zhuanshen:
                    return Global.GetLang("转生");
            }
            return string.Empty;
        }

        #endregion 任务类别

        #region 查找任务

        /// <summary>
        /// 角色正在做的任务(按任务ID)
        /// </summary>
        public static TaskData GetTaskDataByTaskID(int taskID)
        {
            if (null == Global.Data || null == Global.Data.roleData || null == Global.Data.roleData.TaskDataList)
            {
                return null;
            }
            List<TaskData> list = Global.Data.roleData.TaskDataList;
            // The first entry with a matching DoingTaskID wins, and list entries are read without
            // a null check.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].DoingTaskID == taskID)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 正在做的某类(TaskClass)任务中的第一个; 没有时返回false
        /// </summary>
        public static bool FindHavingMainTask(int taskClass, out TaskData taskData)
        {
            taskData = null;
            if (null == Global.Data || null == Global.Data.roleData || null == Global.Data.roleData.TaskDataList)
            {
                return false;
            }
            // The search returns the first in-progress task, in list order, whose config row has
            // the given class, whatever that class is. Tasks without a config row are skipped.
            List<TaskData> list = Global.Data.roleData.TaskDataList;
            for (int i = 0; i < list.Count; i++)
            {
                TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(list[i].DoingTaskID);
                if (null != vo && vo.TaskClass == taskClass)
                {
                    taskData = list[i];
                    return true;
                }
            }
            return false;
        }

        public static TaskVO FindNextTask(TaskClasses taskClass)
        {
            return FindNextTask((int)taskClass);
        }

        /// <summary>
        /// 某类任务中下一个可接的任务: 最后完成的任务的NextTask, 没有做过时为该类的第一个任务
        /// </summary>
        public static TaskVO FindNextTask(int taskClass)
        {
            TaskData doing;
            // Nothing is offered while a task of this class is in progress.
            if (FindHavingMainTask(taskClass, out doing))
            {
                return null;
            }
            // The completed ID is read from CompletedMainTaskID. Without role data it is 0, which
            // means nothing has been completed yet.
            int completedID = (null != Global.Data && null != Global.Data.roleData) ? Global.Data.roleData.CompletedMainTaskID : 0;
            AldaRix.Common.ListView<TaskVO> list = ConfigVO<TaskVO>.Instance.GetDataList();
            TaskVO first = null;
            // Config rows are scanned in table order, and the first row of the class is remembered
            // as the starting task.
            for (int i = 0; i < list.Count; i++)
            {
                TaskVO vo = list[i];
                if (vo.TaskClass != taskClass)
                {
                    continue;
                }
                if (null == first)
                {
                    first = vo;
                }
                // When the completed task is found in this class, its NextTask row is returned, or
                // null if NextTask is not positive. For example, with 101 completed and NextTask
                // 102, the row for 102 is returned.
                if (completedID > 0 && vo.ID == completedID)
                {
                    return (vo.NextTask > 0) ? ConfigVO<TaskVO>.Instance.GetData(vo.NextTask) : null;
                }
            }
            // Returns null when a completed ID is set but not found in this class; otherwise
            // returns the first task of the class.
            return (completedID > 0) ? null : first;
        }

        /// <summary>
        /// 任务的引导描述(开始做任务或任务目标变化时显示): type 1 任务变化, 2 继续
        /// </summary>
        public static string GetTaskTargetGuidDesc(int taskID, int type)
        {
            TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(taskID);
            TaskData taskData = GetTaskDataByTaskID(taskID);
            if (null == taskVO || null == taskData)
            {
                return string.Empty;
            }
            // A fully complete task points to the hand-in NPC instead of a target.
            if (JugeTaskComplete(taskVO, taskData.DoingTaskVal1, taskData.DoingTaskVal2))
            {
                return GetTaskDestNPCDesc(taskVO);
            }
            // The first unfinished target is described. For example, if target 1 needs 10 and its
            // value is 10, the text moves on to target 2 and uses its own counter.
            int targetIndex = JugeTaskTargetComplete(taskVO, 1, taskData.DoingTaskVal1) ? 2 : 1;
            int val = (1 == targetIndex) ? taskData.DoingTaskVal1 : taskData.DoingTaskVal2;
            // Type 1 colors the target name, and the progress counter is appended after the
            // description.
            string desc = GetTaskTargetDesc(taskVO, targetIndex, 1 == type);
            return desc + GetTaskTargetNum(taskVO, val, targetIndex);
        }

        #endregion 查找任务

        #region 自动寻路做任务

        /// <summary>
        /// 自动寻路去做任务: 完成的任务去找交任务的NPC, 否则去第一个没完成的目标(杀怪的到了后自动挂机)
        /// </summary>
        /// <param name="showHint">找不到路时是否提示</param>
        /// <param name="force">挂机中也取消挂机去做任务</param>
        public static void ProccessAutoTaskFindRoad(int taskID, bool showHint = true, bool force = false)
        {
            // Needs a game scene and role data, and the task must be one the role is currently
            // doing.
            if (null == Global.Data || null == Global.Data.GameScene || null == Global.Data.roleData)
            {
                return;
            }
            TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(taskID);
            TaskData taskData = GetTaskDataByTaskID(taskID);
            if (null == taskVO || null == taskData)
            {
                return;
            }
            // While auto-fighting nothing happens unless force is set; with force, auto fighting
            // is cancelled before pathing.
            if (Global.IsAutoFighting())
            {
                if (!force)
                {
                    return;
                }
                Global.Data.GameScene.CancelAutoFight(0, true);
            }

            int mapCode = -1;
            int targetType = -1;
            int targetID = -1;
            int posX = -1;
            int posY = -1;
            // Defaults to talk so that a completed task, which skips GetTaskTargetID, is treated
            // as an NPC dialog with the hand-in NPC.
            int taskTargetType = TaskTargetTalk;
            if (JugeTaskComplete(taskVO, taskData.DoingTaskVal1, taskData.DoingTaskVal2))
            {
                GetTaskDestNPCID(taskVO, ref mapCode, ref targetType, ref targetID);
            }
            else
            {
                // Uses the same first-unfinished-target choice as the guide text.
                int targetIndex = JugeTaskTargetComplete(taskVO, 1, taskData.DoingTaskVal1) ? 2 : 1;
                int mapType;
                GetTaskTargetID(taskVO, targetIndex, out taskTargetType, out mapCode, out targetType, out targetID, out mapType, false, out posX, out posY);
            }

            // A map code that does not resolve, such as for a completed task without DestNPC, ends
            // here, with a hint only if showHint is set.
            if (mapCode <= 0)
            {
                if (showHint)
                {
                    HintMainText(TMLocalization.Get("STR_Common_None"));
                }
                return;
            }

            Point pos = new Point(posX, posY);
            ExtActionTypes action = ExtActionTypes.EXTACTION_NONE;
            int distance = 0;
            // NPC targets use distance 2 and either a dialog action or, for gather targets, a
            // gather action. Config coordinates are used only when the table gave none.
            if (targetType == (int)ActionTargetType.Npc)
            {
                if (posX < 0 || posY < 0)
                {
                    pos = ConfigMap.GetNPCPointByID(mapCode, targetID);
                }
                action = (taskTargetType == TaskTargetCaiJi) ? ExtActionTypes.EXTACTION_CAIJI : ExtActionTypes.EXTACTION_NPCDLG;
                distance = 2;
            }
            else if (targetType == (int)ActionTargetType.Monster)
            {
                // Monster targets keep distance 0 and use the kill action, again taking config
                // coordinates only when the table gave none.
                if (posX < 0 || posY < 0)
                {
                    pos = ConfigMap.GetMonsterPointByID(mapCode, targetID);
                }
                action = ExtActionTypes.EXTACTION_KILLMONSTER;
            }
            else if (taskTargetType == TaskTargetUseGoods)
            {
                // Use-goods targets are neither NPC nor monster, so the position stays at the
                // table coordinates or at (-1, -1).
                action = ExtActionTypes.EXTACTION_USEGOOD;
            }

            // A false result from the scene means no route was found, which is reported only when
            // showHint is set.
            bool found = Global.Data.GameScene.AutoFindRoad(mapCode, pos, distance, action, targetID);
            if (!found && showHint)
            {
                HintMainText(TMLocalization.Get("STR_Common_None"));
            }
        }

        /// <summary>
        /// 自动寻路到某地图的某个NPC(或坐标), 到达后打开对话
        /// </summary>
        /// <param name="type">1 NPC, 2 怪物</param>
        public static void AutoFindRoad(int type, int mapCode, int targetID, int distance)
        {
            if (null == Global.Data || null == Global.Data.GameScene)
            {
                return;
            }
            Point pos;
            ExtActionTypes action;
            // Type 2 goes to the monster's configured point with a kill action; any other type is
            // treated as an NPC with a dialog action.
            if (2 == type)
            {
                pos = ConfigMap.GetMonsterPointByID(mapCode, targetID);
                action = ExtActionTypes.EXTACTION_KILLMONSTER;
            }
            else
            {
                pos = ConfigMap.GetNPCPointByID(mapCode, targetID);
                action = ExtActionTypes.EXTACTION_NPCDLG;
            }
            Global.Data.GameScene.AutoFindRoad(mapCode, pos, distance, action, targetID);
        }

        /// <summary>
        /// 任务引导的目标点(小地图和导航箭头)
        /// </summary>
        public static void SetLeadTargetPos(int mapCode, Vector3 pos)
        {
            // Both values are set together, so the map and the point always refer to the same
            // target.
            LeadTargetMapCode = mapCode;
            LeadTargetPos = pos;
        }

        /// <summary>
        /// -1 means no lead target map has been set.
        /// </summary>
        public static int LeadTargetMapCode = -1;

        /// <summary>
        /// Stays at the origin until SetLeadTargetPos is called.
        /// </summary>
        public static Vector3 LeadTargetPos = Vector3.zero;

        /// <summary>
        /// 能否传送到某地图: 地图允许传送(ShiJieChuanSong), 等级足够, 不在副本中
        /// </summary>
        /// <param name="hint">不能时是否提示</param>
        public static bool CanTransport(int mapCode, bool hint = true, bool checkCopy = false, bool checkLevel = true)
        {
            // No role data or no map config means no transport.
            if (null == Global.Data || null == Global.Data.roleData)
            {
                return false;
            }
            SettingMapVO map = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
            if (null == map)
            {
                return false;
            }
            // The level check runs first and is the only failure that can show a hint. For
            // example, level 40 against a map level of 50 fails and shows the message.
            if (checkLevel && Global.Data.roleData.Level < map.Level)
            {
                if (hint)
                {
                    HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOHOUJIE453"), Global.SetLevel(map.Level, true)));
                }
                return false;
            }
            // With checkCopy, being on any map whose type is not Normal blocks transport without a
            // hint.
            if (checkCopy && ConfigMap.GetMapType(Global.Data.roleData.MapCode) != MapTypes.Normal)
            {
                return false;
            }
            return true;
        }

        #endregion 自动寻路做任务
    }
}
