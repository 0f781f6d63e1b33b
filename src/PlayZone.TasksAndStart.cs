/*
 * Handles server replies for ZhanMeng shared tasks, task abandoning, NPC task states, daily tasks,
 * task star refreshes, NPC creation and removal, and SYSJ tasks, and it also starts the play zone.
 * Handlers either check the field count with AssertNetworkException or deserialize e.bytesData.
 * They then update shared state in TaskManager or Global.Data.roleData, show a localized hint, and
 * refresh a task window only while that window is open. The SYSJ handlers send every non-zero
 * result code to SYSJTaskResult. Startup runs Awake, then UserControl_Loaded, then EnterGame,
 * which builds the interface and the scene before the network and loads the map only after
 * InitNetwork succeeds.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Scene;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;


    /// <summary>
    /// 播放游戏区域类
    /// 所有的玩家的操作，以及游戏过程中显示的动画，都在这个区域中执行。
    /// 游戏过程中，所有的区域上面的动画或者对象都会以平级的方式依次显示。
    /// </summary>
    public partial class PlayZone
    {
        //【战盟任务，自动分享】领取分享奖励任务
        private void ZhanMengTaskLingQuFenXiang(MUSocketConnectEventArgs e)
        {
            // The reply must have exactly two fields, a result code and the share ID of the
            // claimed task. With any other count the reply is dropped before any state changes.
            if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
                return;

            int returnCode = Convert.ToInt32(e.fields[0]);
            long fenXiangID = Convert.ToInt64(e.fields[1]);

            // Code 0 is a successful claim. The claimed entry is removed from the shared list by
            // ShareID, the share hint is withdrawn if the list is now empty or missing, and an
            // open share window is closed.
            if (returnCode == 0)
            {
                Global.HintMainText(TMLocalization.Get("STR_RENWUJIEQUCHENGGONG4776"));

                if (null != TaskManager.ZhanMengTaskList)
                {
                    // Only the first entry with a matching ShareID is removed. The break also ends
                    // the loop right after Remove shifts the later entries down one place.
                    for (int i = 0; i < TaskManager.ZhanMengTaskList.Count; i++)
                    {
                        if (TaskManager.ZhanMengTaskList[i].ShareID == fenXiangID)
                        {
                            TaskManager.ZhanMengTaskList.Remove(TaskManager.ZhanMengTaskList[i]);
                            break;
                        }
                    }

                    // Example: a list holding one entry with ShareID 42 and a reply for 42 leaves
                    // Count at 0, so the hint goes. A reply for 43 leaves both the entry and the
                    // hint in place.
                    if (TaskManager.ZhanMengTaskList.Count <= 0)
                    {
                        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                        if (hintQueueUILogic != null)
                        {
                            hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang);
                        }
                    }
                }
                else
                {
                    // With no list at all there is nothing left to share, so the hint is removed
                    // directly.
                    HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                    if (hintQueueUILogic != null)
                    {
                        hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang);
                    }
                }

                // On success the share window is closed, not redrawn.
                ZhanMengFenXiangTaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FenXiangZMTask) as ZhanMengFenXiangTaskUILogic;
                if (curLogic != null && curLogic.isOpen())
                    curLogic.Close();
            }
            else if (returnCode == 8)
            {
                // Code 8 shows its own text and removes the share hint without touching the list.
                Global.HintMainText(TMLocalization.Get("STR_JINRIWANCHENGCISHU4777"));

                HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                if (hintQueueUILogic != null)
                {
                    hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang);
                }
            }
            else if (returnCode == 3)
            {
                // Code 3 removes the entry the same way as success. An open share window is then
                // rebuilt with InitPanelData instead of closed, so the remaining entries stay on
                // screen. The window is only touched when the list exists.
                Global.HintMainText(TMLocalization.Get("STR_RENWUBUCUNZAI4778"));

                if (null != TaskManager.ZhanMengTaskList)
                {
                    for (int i = 0; i < TaskManager.ZhanMengTaskList.Count; i++)
                    {
                        if (TaskManager.ZhanMengTaskList[i].ShareID == fenXiangID)
                        {
                            TaskManager.ZhanMengTaskList.Remove(TaskManager.ZhanMengTaskList[i]);
                            break;
                        }
                    }

                    if (TaskManager.ZhanMengTaskList.Count <= 0)
                    {
                        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                        if (hintQueueUILogic != null)
                        {
                            hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang);
                        }
                    }

                    ZhanMengFenXiangTaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FenXiangZMTask) as ZhanMengFenXiangTaskUILogic;
                    if (curLogic != null && curLogic.isOpen())
                        curLogic.InitPanelData();
                }
            }
            else if (returnCode == 4)
                Global.HintMainText(TMLocalization.Get("STR_YIYOUZHANMENGRENWU4779"));
        }

        //【战盟任务，自动分享】分享任务结果返回
        private void ZhanMengTaskFenXiangRespond(MUSocketConnectEventArgs e)
        {
            // The reply must have exactly two fields, a result code and the database ID of the
            // task that was shared.
            if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
                return;

            int returnCode = Convert.ToInt32(e.fields[0]);
            int taskDbID = Convert.ToInt32(e.fields[1]);

            if (returnCode == 0)
            {
                // On success the mini task box and the task window are each told only if they are
                // open. The matching task in the role's list then gets ShareTimes set to 1, so
                // later views see it as shared.
                Global.HintMainText(TMLocalization.Get("STR_RENWUFENXIANGCHENGGONG4780"));

                TaskBoxMiniUILogic taskWndUILogic = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;

                if (null != taskWndUILogic && taskWndUILogic.isOpen())
                    taskWndUILogic.ZhanMengTaskFenXiangBack();

                TaskUILogic taskUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
                if (taskUI != null && taskUI.isOpen())
                    taskUI.ZhanMengTaskFenXiangBack();

                if (null != Global.Data.roleData.TaskDataList)
                {
                    // The loop stops at the first task whose DbID matches. With no match, or with
                    // a null list, nothing is marked.
                    for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
                    {
                        if (Global.Data.roleData.TaskDataList[i].DbID == taskDbID)
                        {
                            Global.Data.roleData.TaskDataList[i].ShareTimes = 1;
                            break;
                        }
                    }
                }
            }
            else if (returnCode == 1)
                Global.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4388"));
            else if (returnCode == 3)
                Global.HintMainText(TMLocalization.Get("STR_RENWUBUCUNZAI4778"));
            else if (returnCode == 7)
                Global.HintMainText(TMLocalization.Get("STR_RENWUYIJINGBEIFEN4781"));
        }

        //【战盟任务，自动分享】当前分享的战盟任务
        private void ZhanMengRiChangTaskFenXiangList(MUSocketConnectEventArgs e)
        {
            // The whole payload is one serialized list. A null result leaves the stored list
            // untouched.
            List<BangHuiDailyTaskShareData> shareTasks = DataHelperEx.BytesToObject<List<BangHuiDailyTaskShareData>>(e.bytesData, 0, e.bytesData.Length);
            if (null != shareTasks)
            {
                // The list is stored before the checks below, so TaskManager.ZhanMengTaskList is
                // replaced even when no hint is shown.
                TaskManager.ZhanMengTaskList = shareTasks;

                if (TaskManager.ZhanMengTaskList.Count > 0)
                {
                    string strInfo;
                    // The condition comes down to this: return unless the ZhanMengRiChang feature
                    // is open, the role's ZhanMengRiChangTimes count is below the configured
                    // limit, and Faction is above 0. Example with a limit of 5: count 3, feature
                    // open and Faction 12 adds the hint. Count 5, Faction 0 or a closed feature
                    // all return. The limit is read with int.Parse, so the parameter must be
                    // numeric.
                    if (Global.GetRoleCommonUseParamsValue((int)AldaRix.GameEngine.Logic.CommonDefine.ERoleUseCommonData.ERUD_ZhanMengRiChangTimes) >= int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes", true)) &&
                        UIHelper.IsGongNengOpenedOrHint(GongNengIDs.ZhanMengRiChang, false, out strInfo) ||
                        (!UIHelper.IsGongNengOpenedOrHint(GongNengIDs.ZhanMengRiChang, false, out strInfo) || Global.Data.roleData.Faction <= 0))
                        return;

                    // An empty list adds no hint, and it removes none either.
                    HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                    if (hintQueueUILogic != null)
                    {
                        hintQueueUILogic.AddNewHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang);
                    }
                }

            }
        }

        /// <summary>
        /// 放弃任务的返回
        /// </summary>
        /// <param name="e"></param>
        private void ABANDONTASKRespond(MUSocketConnectEventArgs e)
        {
            // The reply must have four fields. The role ID, the task ID and the result are read
            // from the last three.
            if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }

            int roleID = Convert.ToInt32(e.fields[1]);
            int taskID = Convert.ToInt32(e.fields[2]);
            int result = Convert.ToInt32(e.fields[3]);

            // Any result of 0 or above counts as success. A negative result shows a failure hint
            // plus an error message box that names the task by its title.
            if (result >= 0)
            {
                Global.HintMainText(TMLocalization.Get("STR_FANGQIRENWUCHENGGONG4782"));//放弃任务已完成

                TaskData taskData = Global.GetTaskDataByDbID(roleID);
                // When a task record is found, it is removed from the role's task list and both
                // task views redraw. When none is found, only the hint appears.
                if (null != taskData)
                {
                    Global.Data.roleData.TaskDataList.Remove(taskData);

                    TaskBoxMiniUILogic taskWndUILogic = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;
                    if (taskWndUILogic != null && taskWndUILogic.isOpen())
                        taskWndUILogic.RefreshTasks();
                    TaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;

                    if (curLogic != null && curLogic.isOpen())
                    {
                        curLogic.InitZhanMengRiChangTaskUI();
                    }
                }
            }
            else
            {
                Global.HintMainText(TMLocalization.Get("STR_FANGQIRENWUSHIBAI4783"));//放弃任务失败
                // The task title is looked up from the task ID and put into the localized failure
                // template.
                string taskName = TaskVOLogic.GetTaskTitleByID(taskID);
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_FANGQIRENWUSHIBAI4784"), taskName));
            }
        }


        /// <summary>
        /// NPC状态表响应
        /// </summary>
        /// <param name="e"></param>
        private void NPCSTATELISTRespond(MUSocketConnectEventArgs e)
        {
            // The server sends the full state table. It replaces the stored one even when
            // deserialization gives null.
            List<NPCTaskState> npcList = DataHelperEx.BytesToObject<List<NPCTaskState>>(e.bytesData, 0, e.bytesData.Length);

            Global.Data.roleData.NPCTaskStateList = npcList;

            if (npcList != null)
            {
                for (int i = 0; i < npcList.Count; i++)
                {
                    // Each NPCID is offset by 0x7F000000 before it goes to the scene, so NPCID 5
                    // becomes 0x7F000005. The same false flag is passed for every entry.
                    scene.ServerUpdateNPCTaskState(0x7F000000 + npcList[i].NPCID, npcList[i].TaskState, false);
                }
            }
        }

        /// <summary>
        /// 每日任务数据的响应
        /// </summary>
        /// <param name="e"></param>
        private void DAILYTASKDATARespond(MUSocketConnectEventArgs e)
        {
            // Only a non-null list replaces MyDailyTaskDataList. After that, the task window
            // counts, the mini task box and the activity window's RiChangRenWu item are refreshed.
            List<DailyTaskData> taskDataList = DataHelperEx.BytesToObject<List<DailyTaskData>>(e.bytesData, 0, e.bytesData.Length);

            if (taskDataList != null)
            {
                Global.Data.roleData.MyDailyTaskDataList = taskDataList;

                if (TaskUILogic.Instance.isOpen())
                {
                    TaskUILogic.Instance.UpdateTaskCountInfo();
                }
                // The mini task box is refreshed whenever it exists, without the isOpen check the
                // other handlers use.
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks();

                ActityBaseUILogic baseUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
                if (baseUI!= null && baseUI.isOpen())
                {
                    baseUI.UpdateTheItem(AldaRix.GameEngine.Logic.ActivityTeamType.RiChangRenWu, "");
                }
            }
        }

        /// <summary>
        /// 刷新任务星星的返回
        /// </summary>
        /// <param name="e"></param>
        private void REFURBISHTASKSTARLEVELRespond(MUSocketConnectEventArgs e)
        {
            // The reply must have four fields. The last three go to the task window as role ID,
            // task ID and result.
            if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }

            int rolelID = Convert.ToInt32(e.fields[0]);
            int roleID = Convert.ToInt32(e.fields[1]);
            int taskID = Convert.ToInt32(e.fields[2]);
            int result = Convert.ToInt32(e.fields[3]);

            // The result is delivered only while the task window is open. Nothing is kept for
            // later.
            TMUIBase task = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI);
            if (task.isOpen())
            {
                (task as TaskUILogic).NotifyShuaXingResult(roleID, taskID, result);
            }
        }

        /// <summary>
        /// 创建NPC返回
        /// </summary>
        /// <param name="e"></param>
        private void NEWNPCRespond(MUSocketConnectEventArgs e)
        {
            // A non-null NPC record is handed to the scene, which creates the NPC.
            NPCRole roleData = DataHelperEx.BytesToObject<NPCRole>(e.bytesData, 0, e.bytesData.Length);

            if (roleData != null)
            {
                scene.ServerNewNPC(roleData);
            }
        }

        /// <summary>
        /// 删除NPC返回
        /// </summary>
        /// <param name="e"></param>
        [Obsolete("Abandoned Interface, use OBJECTSLEAVERespond instead")]
        private void DELNPCRespond(MUSocketConnectEventArgs e)
        {
            // The reply must have two fields, the object ID and a result. The scene deletes the
            // NPC whenever the scene exists, whatever the result field holds.
            if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }

            int roleID = Convert.ToInt32(e.fields[0]);
            int result = Convert.ToInt32(e.fields[1]);
            if (scene != null)
            {
                scene.ServerDelNPC(roleID);
            }
        }

        /// <summary>
        /// This handler deserializes the award payload but keeps nothing from it.
        /// </summary>
        [Obsolete("该消息处理暂时废弃")]
        private void GETTASKAWARDSRespond(MUSocketConnectEventArgs e)
        {
            TaskAwardsData taskAwards = DataHelperEx.BytesToObject<TaskAwardsData>(e.bytesData, 0, e.bytesData.Length);
        }

        /// <summary>
        /// 题王或者坚持到15手响应
        /// </summary>
        /// <param name="e"></param>
        private void ADRATIONPKKINGRespond(MUSocketConnectEventArgs e)
        {
            // This handler only checks that a single field arrived. No state or view changes.
            if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }
        }

        /// <summary>
        /// Receives the full SYSJ task state. ErrorCode 0 stores it in TaskManager.SYSJTaskData and
        /// redraws the open task window and mini task box. Any other code goes to SYSJTaskResult,
        /// and the previously stored data stays as it was.
        /// </summary>
        private void InitShenYuanShangJinTask(MUSocketConnectEventArgs e)
        {
            KF_Info taskData = DataHelperEx.BytesToObject<KF_Info>(e.bytesData, 0, e.bytesData.Length);

            if (null != taskData)
            {
                if (taskData.ErrorCode == 0)
                {
                    TaskManager.SYSJTaskData = taskData;

                    TaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
                    if (curLogic != null && curLogic.isOpen())
                    {
                        curLogic.ShowShenYuanShangJinTaskInfo();                
                    }

                    TaskBoxMiniUILogic taskWndUILogic = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;
                    if (taskWndUILogic != null && taskWndUILogic.isOpen())
                        taskWndUILogic.RefreshTasks();
                }
                else
                {
                    SYSJTaskResult(taskData.ErrorCode);
                }
            }            
        }

        /// <summary>
        /// Handles the refresh reply, which has one result field. Result 0 shows a success hint and
        /// redraws the same two views as the initial load. Any other result goes to SYSJTaskResult.
        /// </summary>
        private void RefreshSYSJTask(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }
            int result = Convert.ToInt32(e.fields[0]);

            if (result == 0)
            {
                Global.HintMainText(TMLocalization.Get("STR_SHUAXINRENWUCHENGGONG201"));
                TaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
                if (curLogic != null && curLogic.isOpen())
                {
                    curLogic.ShowShenYuanShangJinTaskInfo();
                }
                TaskBoxMiniUILogic taskWndUILogic = GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic;
                if (taskWndUILogic != null && taskWndUILogic.isOpen())
                    taskWndUILogic.RefreshTasks();
            }
            else
            {
                SYSJTaskResult(result);
            }
        }

        /// <summary>
        /// Handles the accept reply, with the role ID and the result. The task window is closed
        /// here, only after the server confirms. Pathfinding then starts toward the current
        /// TASK_TYPE_KFHUODONG task if there is one, and TaskManager.GetTaskData is called with the
        /// role ID.
        /// </summary>
        private void GetSYSJTaskData(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }
            long roleId = Convert.ToInt64(e.fields[0]);
            int result = Convert.ToInt32(e.fields[1]);
            if (result == 0)
            {
                Global.HintMainText(TMLocalization.Get("STR_JIEQURENWUCHENGGONG202"));
                TaskUILogic curLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
                if (curLogic != null && curLogic.isOpen())
                {
                    /// 最后一个任务放到这里关闭,必须是服务器确认领取任务后才关闭窗口            
                    curLogic.Close();
                }

                // If no task of that type exists, pathfinding is skipped, but GetTaskData is still
                // called.
                TaskData task = TaskManager.GetTaskDataByTaskType((int)GTaskType.TASK_TYPE_KFHUODONG);
                if ( task != null)
                {
                    Global.ProccessAutoTaskFindRoad(task.DoingTaskID, false);
                }

                TaskManager.GetTaskData(roleId);
            }
            else
            {
                SYSJTaskResult(result);
            }
        }

        /// <summary>
        /// Maps negative SYSJ result codes to user hints. Any code outside -1 to -19 shows nothing.
        /// </summary>
        private void SYSJTaskResult(int result)
        {
            switch (result)
            {
                case -1:
                    Global.HintMainText(TMLocalization.Get("STR_XIEYICANSHUCUOWU4704"));
                    break;
                case -2:
                    Global.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"));
                    break;
                case -3:
                    Global.HintMainText(TMLocalization.Get("STR_DAOJUBUZU4483"));
                    break;
                case -4:
                    Global.HintMainText(TMLocalization.Get("STR_HUOBIBUZU4708"));
                    break;
                case -5:
                    // Code -5 opens a message box with only a Yes button instead of a floating
                    // hint, and passes null for both callbacks.
                    MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_ERROR_TOKEN_LOSE"), null, null, style, string.Empty, string.Empty, true);
                    break;
                case -6:
                    Global.HintMainText(TMLocalization.Get("STR_SHUAXINXINDERENWU203"));
                    break;
                case -7:
                    Global.HintMainText(TMLocalization.Get("STR_WEIZHAODAOXIANGGUANDE204"));
                    break;
                case -8:
                    Global.HintMainText(TMLocalization.Get("STR_TONGYISHIJIANZHINENG205"));
                    break;
                case -9:
                    Global.HintMainText(TMLocalization.Get("STR_ZHINENGFANGQIJIEQU206"));
                    break;
                case -10:
                    Global.HintMainText(TMLocalization.Get("STR_WANCHENGRENWUHOUCAI207"));
                    break;
                case -11:
                    // Code -11 inserts the DayMaxNum value from the task config into its template,
                    // so a config value of 3 appears as 3 in the shown text.
                    Global.HintMainText(string.Format(TMLocalization.Get("STR_MEITIANZUIDUOWANCHENG208"),KFTaskConfigsVO.GetParamsByName("DayMaxNum")));
                    break;
                case -12:
                    Global.HintMainText(TMLocalization.Get("STR_WANJIAMEIYOUJIEQU209"));
                    break;
                case -13:
                    Global.HintMainText(TMLocalization.Get("STR_FANGQIRENWUYICHANG210"));
                    break;
                case -14:
                    Global.HintMainText(TMLocalization.Get("STR_BEIBAOBUZUWUFA211"));
                    break;
                case -15:
                    Global.HintMainText(TMLocalization.Get("STR_JIEQURENWUYICHANG212"));
                    break;
                case -16:
                    Global.HintMainText(TMLocalization.Get("STR_TIJIAOYIJINGWANCHENG213"));
                    break;
                case -17:
                    Global.HintMainText(TMLocalization.Get("STR_YIJINGDADAOJINRI214"));
                    break;
                case -18:
                    Global.HintMainText(TMLocalization.Get("STR_CHAOGUOJINRIZUIDA215"));
                    break;
                case -19:
                    Global.HintMainText(TMLocalization.Get("STR_WUFAJINRUKUAFU216"));
                    break;
            }
        }

        /// <summary>
        /// Handles the abandon reply. Result 0 clears the role's SYSJ task through
        /// TaskManager.GiveUpTaskDate and shows the same text used for ordinary task abandoning.
        /// </summary>
        private void GiveUpSYSJTask(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }
            long roleID = Convert.ToInt64(e.fields[0]);
            int result = Convert.ToInt32(e.fields[1]);

            if (result == 0)
            {
                TaskManager.GiveUpTaskDate(roleID);
                Global.HintMainText(TMLocalization.Get("STR_FANGQIRENWUCHENGGONG4782"));
            }
            else
            {
                SYSJTaskResult(result);
            }
        }

        /// <summary>
        /// The reply must have three fields, in the order role ID, result, NPC ID, so the result is
        /// fields[1]. Success deletes the task tied to that role and NPC.
        /// </summary>
        private void GetSYSJTaskAward(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                return;
            }
            int result = Convert.ToInt32(e.fields[1]);
            long roleID = Convert.ToInt64(e.fields[0]);
            int npcID = Convert.ToInt32(e.fields[2]);

            if (result == 0)
            {
                TaskManager.DeleteSYSJTask(roleID,npcID);
            }
            else
            {
                SYSJTaskResult(result);
            }
        }

        /// <summary>
        /// Passes a single updated task record to TaskManager. A null payload is ignored.
        /// </summary>
        private void UpdateSYSJTaskInfo(MUSocketConnectEventArgs e)
        {
            KF_TaskData taskData = DataHelperEx.BytesToObject<KF_TaskData>(e.bytesData, 0, e.bytesData.Length);

            if (null != taskData)
            {
                TaskManager.UpdateSYSJTaskDate(taskData);
            }
        }

        /// <summary>
        /// 获取播放区域实例
        /// </summary>
        public static PlayZone GetInstance()
        {
            // The instance is set by Awake and cleared by Destroy, so callers outside that span
            // get whatever m_instance holds, which is null after Destroy.
            return m_instance;
        }

        /// <summary>
        /// The instance is published first, so anything reached from the later calls can find this
        /// zone through GetInstance. Next the notification center is cached, the command callbacks
        /// are registered and the help system is given this zone. Then Init runs, and
        /// UserControl_Loaded enters the game.
        /// </summary>
        public void Awake()
        {
            m_instance = this;
            center = MELLALIA.Framework.NotificationCenter.Instance;
            InitNetCommandCallbacks();
            SystemHelpMgr.RegisterPart(m_instance);
            Init();
            UserControl_Loaded(this);
        }

        public void Destroy()
        {
            // Only the static reference is cleared here. The scene and callbacks set up during
            // Awake stay as they are.
            m_instance = null;
        }

        /// <summary>
        /// 播放区域加载完成
        /// </summary>
        protected void UserControl_Loaded(PlayZone sender)
        {
            // Registers this zone in both global slots and enables the joystick. It then loads
            // saved settings, initializes game arguments and enters the game, in that order.
            Super.GData.GlobalPlayZone = this;
            Super.GData.PlayZoneRoot = this;
            JoystickLogic.SetJoyStickState(true);
            InitCookies();
            InitializeGameArguments();
            EnterGame();
        }

        /// <summary>
        /// 加载本地设置
        /// </summary>
        private void InitCookies()
        {
            // System settings and auto-fight settings are loaded from local storage before the
            // game starts.
            Global.LoadSystemSettings();
            Global.LoadAutoFightSettings();
        }

        public void StartPlayGame()
        {
            // Forwards to the game instance, and this zone keeps no state for the call.
            GameInstance.Game.StartPlayGame();
        }

        /// <summary>
        /// 初始化游戏场景
        /// </summary>
        protected void InitializeGameScene()
        {
            // A new scene is created on each call, and every scene event is wired to a handler on
            // this zone. Only then is the scene published as Global.Data.GameScene, so other code
            // sees it with its callbacks already set.
            scene = new GScene();
            scene.MapConversion = new MapConversionEventHandler(MapConversion);
            scene.LeftButtonClickOnSprite = new SpriteNotifyEventHandler(LeftButtonClickOnSprite);
            scene.SpriteDeadNotify = new SpriteNotifyEventHandler(SpriteDeadNotify);
            scene.KillSpriteNotify = new SpriteNotifyEventHandler(KillSpriteNotify);
            scene.GoodsPackNotify = new GoodsPackNotifyEventHandler(GoodsPackNotify);
            scene.SpriteStallNotify = new SpriteNotifyEventHandler(SpriteStallNotify);
            scene.EndAutoFightNotifiy = new EventHandler(EndAutoFightNotifiy);
            scene.AutoFightingNoDrugNotfiy = new EventHandler(AutoFightingNoDrugNotfiy);
            scene.SafeRegionNotfiy = new SafeRegionNotfiyEventHandler(SafeRegionNotfiy);
            scene.AutoFindRoadDecoNotify = new StateNotifyEventHandler(AutoFindRoadDecoNotify);
            scene.AutoFightDecoNotify = new StateNotifyEventHandler(AutoFightDecoNotify);
            scene.AutoFollowDecoNotify = new StateNotifyEventHandler(AutoFollowDecoNotify);
            scene.m_DisableInputEvent = new DisableInputEvent(DisableInputEventProc);
            Global.Data.GameScene = scene;
        }

        /// <summary>
        /// 进入游戏
        /// </summary>
        protected void EnterGame()
        {
            // The interface and the scene are built before the network. If InitNetwork fails, the
            // method returns with both in place but no map loaded.
            InitializeGameInterface();
            InitializeGameScene();
            InitGongnengYugaoMgr();

            bool networkReady = InitNetwork();
            if (!networkReady)
            {
                return;
            }

            // The map opens at the role's saved map code, position and direction, and the
            // first-entry setup and map help follow it.
            LoadScene(Global.Data.roleData.MapCode, Global.Data.roleData.PosX, Global.Data.roleData.PosY, Global.Data.roleData.RoleDirection, true);
            InitFirstEnterGame();
            SystemHelpMgr.ShowSystemHelp(SystemHelpModes.ToMap, Global.Data.roleData.MapCode);

            // Roles at or above the PLGongGaoLevel parameter get the PLGongGao window. Lower roles
            // get the first guide instead, and the PaiLian UI is allowed to show. Example with a
            // parameter of 30: level 30 opens the window, while level 29 runs the guide.
            if (ConfigSystemParam.GetSystemParamIntByName("PLGongGaoLevel") <= Global.Data.roleData.Level)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_PLGongGao, true, false, true, true, null);
            }
            else
            {
                ShowFirstGuide();
                GamePandora.Instance.PaiLianUIIsCanVisible = true;
            }

            // This flag is set after either branch above, so Pandora messages are forwarded in
            // both cases.
            GamePandora.Instance.IsCanForwardPandoraMessage = true;

            // The NetStatus coroutine starts only when a MainGame instance exists. Otherwise entry
            // finishes without it.
            if (MainGame._current != null)
            {
                MainGame._current.StartCoroutine(NetStatus());
            }
        }
    }
