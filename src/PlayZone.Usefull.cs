/*
 * Handles the server's task-related replies for the play zone, along with NPC buy and sell results
 * and the clearing of a shared guild task. Each handler either deserializes a byte payload or
 * checks the field count of a text reply, then updates the role data held in Global.Data. After
 * that it refreshes whichever task panels are open, and it may start auto pathing, plot scenes,
 * chapter windows or guide prompts. New tasks flow from NEWTASKRespond through ShowNewChapter and
 * ProcessGetNewTaskData to ProcessNewTask. Progress and removal go through MODTASKRespond, and
 * turn-ins go through COMPTASKRespond. The On*Test hooks can end a handler early, skipping the UI
 * work that follows them.
 */
using Server.Data;
using Server.Tools;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using TMAudio;

partial class PlayZone
{
    #region 任务消息

    //征召任务
    private void NEWTASKRespond(MUSocketConnectEventArgs e)
    {
        // The whole byte payload is deserialized; a null result means nothing below runs, not even
        // the accept sound.
        TaskData taskData = DataHelperEx.BytesToObject<TaskData>(e.bytesData, 0, e.bytesData.Length);
        if (taskData != null)
        {
            // The accept sound plays before DbID is checked, so it is heard for rejected tasks as
            // well.
            TMAudioManager.Instance.PlaySound("HUD_Game_QuestAccept");


            int ticks = U3DUtils.GetTimer();

            // A negative DbID is a server rejection and the task is never stored. The value -1000
            // gets its own localized error text, while every other negative value gets a message
            // built from the title of DoingTaskID.
            if (taskData.DbID < 0)
            {
                if (taskData.DbID == -1000)
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN4768"), 1, -1, -1);
                }
                else
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_TIANJIAXINRENWUSHI4769"), new object[] { TaskVOLogic.GetTaskTitleByID(taskData.DoingTaskID) }));
                }
            }
            else
            {
                // The list is created on first use. The task is appended with no duplicate check,
                // so a repeated reply for the same task adds a second entry.
                if (Global.Data.roleData.TaskDataList == null)
                {
                    Global.Data.roleData.TaskDataList = new List<TaskData>();
                }
                Global.Data.roleData.TaskDataList.Add(taskData);
                // When the new-task test hook returns true, the panel refresh, help, auto pathing
                // and chapter handling below are all skipped.
                bool result = OnTestNewTask(taskData.DoingTaskID);

                if (result)
                    return;

                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(taskData.DoingTaskID, 0);
                }

                bool triged = SystemHelpMgr.ShowSystemHelp(SystemHelpModes.NewTask, taskData.DoingTaskID);
                // The task class read from config picks which of the following branches run. They
                // are independent ifs, so only the class value decides which one applies.
                int curTaskCls = TaskVOLogic.GetTaskClassByID(taskData.DoingTaskID);
                // Class 11 starts auto pathing only when auto fighting is on, the task ID exceeds
                // 1000, no chapter-finish window exists and the current map's scene class is
                // Normal. For example, task 1001 while auto fighting on a normal map paths, but
                // task 900 does not.
                if (curTaskCls == 11
                    && Global.IsAutoFighting() && taskData.DoingTaskID > 1000
                    && ChapterFinishUILogic.Instance == null
                    && Global.GetMapSceneUIClass(-1) == SceneUIClasses.Normal)
                {
                    Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID);
                }

                // Daily tasks refresh the task window only when it is open. They start auto
                // pathing only when CanDoPaoHuanTask succeeds and reports ret of at least 1.
                if (curTaskCls == (int)TaskClasses.DailyTask)
                {    
                    var taskUi = TaskUILogic.Instance;            
                    if(taskUi != null && taskUi.isOpen())
                    {
                        taskUi.RefreshDailyTask(taskData.DoingTaskID, true);
                    }
                    int ret, count;
                    if (TaskManager.CanDoPaoHuanTask((int)TaskClasses.DailyTask, out ret, out count) && ret >= 1)
                    {
                        Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID);
                    }
                }

                if (curTaskCls == 12)
                {
                    Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID);
                }

                if (curTaskCls == 7)
                {
                    Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID);
                }

                // Task 100 alone plays the guide voice clip.
                if (taskData.DoingTaskID == 100)
                {
                    Super.PlayYinDaoSound("xinshouyindao1.mp3", true);
                }

                // Class 0 shows the new-target marker and then either opens a chapter or defers to
                // the plot/new-task flow.
                if (curTaskCls == 0)
                {
                    if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                    {
                        GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.ShowNewTaskTarget(true);                        
                    }

                   // taskVo is fetched before the early return but is only read after it, for
                   // CDTime.
                   var taskVo = ConfigVO<TaskVO>.Instance.GetData(taskData.DoingTaskID);
                    // While the flying-image panel is active and visible, or a guide help is
                    // running, the handler returns here. The chapter window and
                    // ProcessGetNewTaskData are then never reached for this task.
                    if (((GFyingImageExUILogic.Instance != null && GFyingImageExUILogic.Instance.isOpen() && GFyingImageExUILogic.Instance.aTmUIPanel.gameObject.activeSelf) 
                        || UserHelpManager.Instance.IsInGuideHelp()))
                    {
                        return;                       
                    }                      
                    ShowNewChapter(taskData.DoingTaskID);
                    // A positive CDTime postpones the plot and new-task processing by that delay
                    // through UIHelper.DelayInvoke. Zero or less runs it at once.
                    if (taskVo.CDTime > 0)
                    {
                        UIHelper.DelayInvoke(taskVo.CDTime, (object ob, EventArgs t) =>
                        {
                            ProcessGetNewTaskData(taskData);
                        });
                    }
                    else
                    {
                        ProcessGetNewTaskData(taskData);
                    }                  
                }
            }

        }
    }

    /// <summary>
    /// Scans every chapter config entry and takes the first whose BeginTaskID equals taskID. When
    /// none matches, nothing happens, so a task that does not begin a chapter costs only the scan.
    /// </summary>
    private void ShowNewChapter(int taskID)
    {
        TaskZhangJieVO zjVO = null;
        var zjVODic = ConfigVO<TaskZhangJieVO>.Instance.GetData();
        foreach (var item in zjVODic)
        {

            if (item.Value.BeginTaskID == taskID)
            {
                zjVO = item.Value;
                break;

            }
        }
        if (zjVO != null)
        {
            // The chapter window is opened, and auto pathing is cancelled so the character does
            // not keep moving behind it.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ChapterFinish,true,false,true,true,null);
            Global.Data.GameScene.CancelAutoFindRoad(true);
            ChapterFinishUILogic chapterLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ChapterFinish) as ChapterFinishUILogic;
            // InitChapter is applied only when the window instance exists and reports open after
            // the open call.
            if (chapterLogic != null && chapterLogic.isOpen())
            {
                chapterLogic.InitChapter(zjVO);
            }
        }
    }

    /// <summary>
    /// TriggerTaskPlot reports whether a plot opened. If one did, ProcessNewTask is left to the
    /// plot's callback; otherwise it runs here. This keeps the new-task work from running both
    /// during and after the plot.
    /// </summary>
    private void ProcessGetNewTaskData(TaskData taskData)
    {
        bool open = false;
        open = TriggerTaskPlot(SystemHelpModes.NewTask, taskData.DoingTaskID, (sender, e) =>
        {
            ProcessNewTask(taskData);
        });

        if (!open)
        {
            ProcessNewTask(taskData);
        }
    }
    private void ProcessNewTask(TaskData taskData)
    {
        // A non-negative icon means the new task unlocks a function icon, which is animated. A
        // negative result goes straight to auto pathing instead.
        int newIcon = GongnengYugaoMgr.GetNewIconOnNewTask(taskData.DoingTaskID);
        if (newIcon >= 0)
        {
            ProcessImgAnimation(newIcon);
            // Treasure and arena icons rebuild the icon set and force a full task-panel refresh
            // with -1, -1.
            if (newIcon == (int)FaceIconStatus.TreasureIcon
                || newIcon == (int)FaceIconStatus.ArenaIcon)
            {
                GongnengYugaoMgr.UpdateIcons(false);
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
                }
            }
            else if (newIcon == (int)FaceIconStatus.EquipForgeIcon)
            {
                // The PlayerPrefs key is the RoleID followed by "autoaddpoint". The command to
                // switch off auto point assignment is therefore sent once per role on this device,
                // and the flag set to 1 blocks it afterwards.
                if (Global.Data.roleData.AutoAssignPropertyPoint != 0
                 && PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "autoaddpoint", 0) == 0)
                {
                    GameInstance.Game.SpriteSetAutoAssignPropertyPointCmd(0);
                    PlayerPrefs.SetInt(Global.Data.roleData.RoleID + "autoaddpoint", 1);
                }
            }
            if (newIcon == (int)FaceIconStatus.WarpIcon)
            {//尝试坐骑战力引导后直接返回，不再继续进行接取任务的现有处理流程，坐骑相关的任务引导有引导自行控制
                // Returning here also skips UserHelpManager.OnTaskChange at the end of the method.
                if (Global.Data.PlayGame == false)//非游戏战时才返回   否则直接使用现有的接取任务流程                  
                {
                    return;
                }
            }

        }
        else
        {
            Super.ProccessAutoTaskFindRoad(taskData.DoingTaskID);
        }
        // Every path that does not return early ends by telling the help manager about the new
        // task, including the auto-pathing path.
        UserHelpManager.Instance.OnTaskChange(taskData.DoingTaskID, UserHelpManager.TriggleTypes.NewTask);
    }

    /// <summary>
    /// Only replies with exactly three fields are handled, and only the first field is read and
    /// forwarded to OnBuyFromNpcCompleted.
    /// </summary>
    private void NPC_BUYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        long goodsZs = Global.SafeConvertToInt64(e.fields[0]);

        OnBuyFromNpcCompleted(goodsZs);
    }

    private void NPC_SALEOUTRespond(MUSocketConnectEventArgs e)
    {
        // The sell reply has exactly eight fields. Field 0 is the result code, and fields 2 to 6
        // hold up to five goods DbIDs.
        if (!AssertNetworkException(e.fields.Length == 8, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return; 
        }
        int Success = Convert.ToInt32(e.fields[0]);

        // A result of zero or more counts as success; a negative result only shows the failure
        // hint and leaves the inventory unchanged.
        if (Success >= 0)
        {
            List<long> list = new List<long>();

            long rObject = Convert.ToInt64(e.fields[2]);
            long nLifeObject = Convert.ToInt64(e.fields[3]);
            long nShootObject = Convert.ToInt64(e.fields[4]);
            long nMagicObject = Convert.ToInt64(e.fields[5]);
            long nMagicObject2 = Convert.ToInt64(e.fields[6]);
            long goodsZs = Convert.ToInt32(e.fields[7]);

            list.Add(rObject);
            list.Add(nLifeObject);
            list.Add(nShootObject);
            list.Add(nMagicObject);
            list.Add(nMagicObject2);

            // 根据GoodsDbID删除出售的物品       
            for (int i = 0; i < list.Count; i++)
            {
                // -1 marks an empty slot among the five IDs. An ID not found locally is skipped
                // without error.
                if (list[i] != -1)
                {
                    GoodsData goods = GoodsManager.GetGoodsDataByDbID(list[i]);

                    if (goods != null)
                    {
                        // 出售装备
                        goods.GCount = 0;                        
                        // The count is set to zero before removal, so any other holder of the same
                        // GoodsData object sees it as empty.
                        GoodsManager.RemoveGoodsData(goods);
                    }
                }
            }
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUSHOUWUPINSHIBAI4770"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    private void MODTASKRespond(MUSocketConnectEventArgs e)
    {
        // The reply has exactly six fields: a change flag, the task ID, two progress values, the
        // focus and the quality.
        if (!AssertNetworkException(e.fields.Length == 6, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        #region 协议解包

        int bChange = Convert.ToInt32(e.fields[0]);
        int doingTaskID = Convert.ToInt32(e.fields[1]);

        // The local task is found by task ID. If the client does not hold that task, the whole
        // update is ignored.
        Server.Data.TaskData taskData = Super.GetTaskDataByTaskID(doingTaskID);
        var taskVo = ConfigVO<TaskVO>.Instance.GetData(doingTaskID);

        #endregion

        bool isTaskChanged = false;

        if (taskData != null)
        {
            // A change flag of zero or more is a progress update; a negative flag removes the task
            // from the role's list.
            if (bChange >= 0)
            {
                // The comparison runs before DoingTaskVal1 is overwritten. Moving it after the
                // assignment would always yield false and change the hint mode chosen below.
                isTaskChanged = (taskData.DoingTaskVal1 != Convert.ToInt32(e.fields[2]));

                taskData.DoingTaskVal1 = Convert.ToInt32(e.fields[2]);                
                taskData.DoingTaskVal2 = Convert.ToInt32(e.fields[3]);
                taskData.DoingTaskFocus = Convert.ToInt32(e.fields[4]);
                taskData.Quality = Convert.ToInt32(e.fields[5]);

                // 特定任务数据处理
                if (taskVo != null && taskVo.TaskClass == (int)TaskClasses.DailyTask)
                {
                    // When the new DoingTaskVal1 meets the daily task's completion rule, the
                    // client sends the completion request itself, with the stored task ID and
                    // DbID.
                    if (Super.JugeTaskComplete(taskVo, taskData.DoingTaskVal1))
                    {
                        // 发送完成任务
                        GameInstance.Game.SpriteCompleteTask(2130706551, taskData.DoingTaskID, taskData.DbID);
                    }                    
                }                
            }
            else
            {
                //完成、取消任务时累计经验
                if (taskVo != null && taskVo.TaskClass == (int)TaskClasses.DailyTask && Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey((int)RoleIntParamType.DailyTaskExperience))
                {
                    // The award is added to the stored daily experience total only when that key
                    // already exists. Experienceaward is cast to int before the sum.
                    int nExp = Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleIntParamType.DailyTaskExperience];
                    nExp += (int)taskData.TaskAwards.Experienceaward;
                    Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleIntParamType.DailyTaskExperience] = nExp;
                }

                Global.Data.roleData.TaskDataList.Remove(taskData);
            }

            #region 更新任务列表

            // When the modify test hook returns true, the list refresh, the hints, the task-106
            // handling and the CG trigger are all skipped.
            bool result = OnTestModTask(doingTaskID);

            if (result)
                return;

            int taskCls = TaskVOLogic.GetTaskClassByID(doingTaskID);
            if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(doingTaskID, 1);
            }
            
            if (taskCls == (int)TaskClasses.DailyTask)
            {
                var taskUi = TaskUILogic.Instance;
                if (taskUi != null && taskUi.isOpen())
                {
                    taskUi.RefreshDailyTask(doingTaskID, false);
                }
            }


            // Task 106 with DoingTaskVal1 equal to 1 enables the fake equipment, sets its index to
            // 1, hides the hint text and opens the dialog for a fixed NPC. taskData is non-null
            // here because this block requires it.
            if (doingTaskID == 106 && taskData.DoingTaskVal1 == 1)
            {
                Global.CanGiveFakeEquips = true;
                Global.FakeEquipsIndex = 1;

                SystemHelpPart.ShowHintTextNoTarget(false, null, 3);

                Global.Data.GameScene.ExternalCallNpcDialog((int)SpriteConstVal.BOSS_ZHONGZI_SHENG_YI_OGRE, (int)SpriteConstVal.ZHONG_ZI_NPC_TYPE);
            }

            // The target hint appears only for progress updates of a non-class-7 task whose class
            // matches the task type currently being followed. Mode 1 is used when Val1 changed and
            // mode 2 otherwise.
            if (bChange >= 0 && taskVo != null && taskVo.TaskClass != 7 && taskVo.TaskClass == (int)TaskManager.CurrDoTask)
            {
                string OpString = Super.GetTaskTargetGuidDesc(doingTaskID, isTaskChanged ? 1 : 2);
                SystemHintWindow.AddTaskTargetHintText(OpString);
                ShowCompleteTaskWizard(doingTaskID, TaskVOLogic.GetTaskClassByID(doingTaskID) > 0);
            }
            #endregion
            //CG相关
            if (taskVo != null && taskVo.StartCG != 0)
            {
                // A non-zero StartCG triggers its cutscene on every modify reply for that task,
                // whether or not progress changed.
                Super.CgCtrl.TriggleCgEvent(taskVo.StartCG);
            }
        }
    }

    private void COMPTASKRespond(MUSocketConnectEventArgs e) //发自server，表示任务提交。
    {
        // If parsing throws, the exception is swallowed and sc1 stays null, so the reply is
        // ignored entirely.
        SCCompTask sc1 = null;
        try
        {
            SCCompTask sd1 = new SCCompTask();
            sd1.fromBytes(e.bytesData, 0, e.bytesData.Length);
            sc1 = sd1;
        }
        catch (Exception ex)
        {
        }

        if (sc1 != null)
        {
            TMAudioManager.Instance.PlaySound("HUD_Game_QuestComplete");

            int roleId = sc1.roleID;
            int npcID = sc1.npcID;
            int compTaskId = sc1.taskID;
            int Success = sc1.state;
            string title = TaskVOLogic.GetTaskTitleByID(compTaskId);
            var taskVO = ConfigVO<TaskVO>.Instance.GetData(compTaskId);

            // A negative state is a failed turn-in. -2, -300, -1002 and -1004 each pick their own
            // hint or guide window, and any other negative value shows a generic message with the
            // task title. The return leaves all local task state untouched.
            if (Success < 0)        //证明任务完成失败。
            {
                if (Success == -2)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING4771"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (Success == -300)
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_ZUOQIRENWUTIJIAO4772"), new object[] { title }), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (Success == -1002)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                }
                else if (Success == -1004)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                }
                else
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TIJIAORENWUSHISHI4773"), new object[] { title }), 0, MainHintLogic.HintIconType.Goods);
                }

                return;
            }

            
            // Completing task 106 clears IsFlashPlayer and resets both skill bars that exist, so
            // the bars are rebuilt from the new flag.
            if (compTaskId == 106)
            {
                Global.Data.roleData.IsFlashPlayer = 0;
                if (null != UICtrlBar.singleton)
                {
                    UICtrlBar.singleton.ResetSkillBar();
                }
                MainUILogic logic = GameUIFrameLogic.GetInstance().m_MainUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.ResetSkillBar();
                }
            }
            
            // The scene is told about the turn-in before any daily-task, icon or CG handling
            // below.
            scene.ServerCompeteTask(roleId, npcID, compTaskId, Success);


            //日常活动，奖励VIP次数
            if (taskVO!=null && taskVO.TaskClass == (int)TaskClasses.DailyTask)
            {
                int taskVip = -1;
                int isVip = -1;
                float timei = 0;
                // The VIP level is read by direct indexing, so the key must already be present. A
                // positive VIP level gives a 3.0 delay for the finish window, while any other
                // level gives 0.1.
                if (Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleIntParamType.RoleVipLevel] > 0)
                {
                    timei = 3.0f;
                }
                else
                {
                    timei = 0.1f;
                }
                if (TaskUILogic.Instance != null && TaskUILogic.Instance.isOpen())
                {
                    TaskUILogic.Instance.NotifySubmitResult(Success, npcID, compTaskId);
                }
                // taskVip and isVip start at -1 and are filled by CanTaskPaoHuanTask. If it
                // returns false but did set taskVip, the finish window is shown through the
                // else-if branch.
                if (TaskManager.CanTaskPaoHuanTask((int)TaskClasses.DailyTask, out taskVip, out isVip, false)) 
                {
                    // The finish window opens when taskVip minus one is a non-zero multiple of
                    // ten. For example, taskVip 11 gives 10 and opens it, taskVip 1 gives 0 and is
                    // excluded, and taskVip 5 gives 4 and goes on to the next NPC click.
                    if ((taskVip - 1) % 10 == 0 && taskVip - 1 != 0)
                    {
                        // uitimer is declared before DelayInvoke returns so that the lambda can
                        // capture the variable and dispose the timer later.
                        DispatcherTimer uitimer = null;
                        uitimer = UIHelper.DelayInvoke(timei, (object s, EventArgs h) =>
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DailyTaskFinish,true,false,true,true,null);
                            DailyTaskFinishUILogic daily = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DailyTaskFinish) as DailyTaskFinishUILogic;
                            if (daily != null)
                            {
                                // Closing the finish window clicks the task's NPC on
                                // TargetMapCode1 only when daily tasks are still the ones being
                                // followed. Only in that case is the timer disposed.
                                daily.CloseBack = delegate()
                                {

                                    if (TaskManager.CurrDoTask == TaskClasses.DailyTask)
                                    {
                                        GameInstance.Game.SpriteClickOnNPC(taskVO.TargetMapCode1, npcID, (int)EntityCategory.SpriteMissionNPC);
                                        if (uitimer != null)
                                        {
                                            uitimer.Dispose();
                                        }
                                    }
                                };
                            } 
                        });
                    }
                    else
                    {//接新任务
                        // Without the finish window, the NPC is clicked at once so the next daily
                        // task can be picked up.
                        if (TaskManager.CurrDoTask == TaskClasses.DailyTask)
                        {
                            GameInstance.Game.SpriteClickOnNPC(taskVO.TargetMapCode1, npcID, (int)EntityCategory.SpriteMissionNPC);
                        }                        
                    }                    
                }
                else if (taskVip != -1)
                {//增加控制,打印完成界面
                    DispatcherTimer uitimer = null;
                    uitimer = UIHelper.DelayInvoke(timei, (object s, EventArgs h) =>
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DailyTaskFinish, true, false, true, true, null);
                        if (TaskUILogic.Instance != null && TaskUILogic.Instance.isOpen())
                        {
                            TaskUILogic.Instance.ShowCompleteDailyTask(false);
                            if (uitimer != null)
                            {
                                uitimer.Dispose();
                            }
                        }
                    });                    
                }
            }

            // 采集任务
            if (taskVO!=null && taskVO.TaskClass == 12)
            {
                // Class 12 turn-ins send a separate request through QingQiuCanWuZiCaiJi.
                GameInstance.Game.QingQiuCanWuZiCaiJi();
            }

            // These two calls come before the completion test hook, so the completed-task record
            // and the activity tips are updated even when the hook ends the handler.
            TaskManager.UpdateCompleteTaskID(compTaskId);
            ActivityTipManager.OnCompleteTask();

            bool result = OnTestCompTask(compTaskId);

            if (result)
                return;

            if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(compTaskId, 2);
            }

            RemoveSystemWizardWindow(SystemWizardWindow.CompleteTaskID);        //移除完成任务的图标。

            // A negative icon result skips the whole unlock block below, including the plot
            // trigger, the completion hint and the next-loop wizard.
            int newIcon = GongnengYugaoMgr.GetNewIconOnCompleteTask(compTaskId);
            if (newIcon >= 0)
            {
                ProcessImgAnimation(newIcon);

                if (newIcon == (int)FaceIconStatus.TreasureShopIcon)//神盾商店处理 
                {
                    // Unless function 7900 is forbidden, the role gets holy shield 1. Both its HP
                    // and its Exp are set from that shield's ShieldHP, and the leader's shield
                    // display is refreshed.
                    bool forbidTreaShop = Global.IsForbidFun(7900, false);
                    if (!forbidTreaShop)
                    {
                        Global.Data.roleData.HolyShieldID = 1;
                        var VO = ConfigVO<HolyShieldVO>.Instance.GetData(Global.Data.roleData.HolyShieldID);
                        if (VO != null)
                        {
                            Global.Data.roleData.HolyShieldHP = (int)VO.ShieldHP;
                            Global.Data.roleData.HolyShieldExp = (int)VO.ShieldHP;
                            RoleInfoManager.Instance.UpdateRoleHolyShield(GetInstance().scene.Leader, false);
                        }
                    }
                }
                else if (newIcon == (int)FaceIconStatus.TreasureIcon || newIcon == (int)FaceIconStatus.ArenaIcon)
                {
                    GongnengYugaoMgr.UpdateIcons(false);
                    if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                    {
                        GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
                    }
                }
                else if (newIcon == (int)FaceIconStatus.EquipForgeIcon)
                {
                    if (Global.Data.roleData.AutoAssignPropertyPoint != 0
                     && PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "autoaddpoint", 0) == 0)
                    {
                        GameInstance.Game.SpriteSetAutoAssignPropertyPointCmd(0);
                        PlayerPrefs.SetInt(Global.Data.roleData.RoleID + "autoaddpoint", 1);
                    }
                }
                else if (newIcon == 2401)//坐骑
                {
                    MainUILogic main = GameUIFrameLogic.GetInstance().m_MainUILogic;
                    if (main != null)
                    {
                        main.UpdateMainMountState();
                    }
                }
                // The plot trigger passes no callback, so nothing waits for the plot to finish.
                TriggerTaskPlot(SystemHelpModes.CompTask, compTaskId, null);
                if (taskVO!=null && taskVO.TaskClass != 8)
                    SystemHintWindow.AddRoleInfoHintText(uint.MaxValue, StringUtil.substitute(TMLocalization.Get("STR_WANCHENGRENWU4774"), new object[] { taskVO.Title }));
                Super.AddMainMenuUISystemNaviBox(BottomMenu, compTaskId, 2);
                ShowNextPaoHuanTaskWizard(compTaskId);
                // This mirrors the return in ProcessNewTask. Outside active play, an unlocked warp
                // icon ends the handler before the function-preview UI, the CGs, the VIP offer and
                // the remaining icon handling below.
                if (newIcon == (int)FaceIconStatus.WarpIcon) { 
                    if(Global.Data.PlayGame == false)//非游戏战时才返回   否则直接使用现有的接取任务流程
                    {
                        return;
                    }
                }
            }

            // The function-preview UI is opened after every successful turn-in that reaches this
            // point.
            GongNengYuGaoUILogic.OpenUI();
            if (taskVO!=null && taskVO.FinishCG != 0)
            {
                Super.CgCtrl.TriggleCgEvent(taskVO.FinishCG);
            }
            // Task 1000 is the only completed task checked for a chapter here. ShowNewChapter
            // still acts only if some chapter begins with that ID.
            if(taskVO != null && taskVO.ID == 1000 )
                ShowNewChapter(taskVO.ID);
            // VIPTargetTask is filled from system-open config 331 while it is still negative, and
            // only when the trigger condition is 7 or 18. If the row is missing or the condition
            // differs, it stays negative and the lookup repeats on every completion.
            if(VIPTargetTask <0)
            {
                var systemOpenVO = ConfigVO<SystemOpenVO>.Instance.GetData(331);
                if (systemOpenVO != null)
                {
                    if (systemOpenVO.TriggerCondition == 7 || systemOpenVO.TriggerCondition == 18)
                    {
                        VIPTargetTask = systemOpenVO.TimeParameters;
                    }
                }
            }
            // Roles below VIP level 1 that complete the target task see the VIP trial window,
            // unless it is already open.
            if(Global.Data.roleData.VIPLevel < 1 && compTaskId ==VIPTargetTask)
            {
                var ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI) as VIPTryGetTipsUILogic;
                                        
                if(ui == null || !ui.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI, true, false, true, true, null);
                }
            }
            if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ShunHuiYaoJi, false, false))
            {
                MainUILogic main = GameUIFrameLogic.GetInstance().m_MainUILogic;
                if (main != null && main.isOpen())
                {
                    main.SetShunHuiYaoPing();
                }
            }
            // This check uses the same newIcon value, so when it is -1 none of the three icons
            // match and the main UI is left alone.
            if (newIcon == (int)FaceIconStatus.AddShopIcon
                || newIcon == (int)FaceIconStatus.DarenAddShopIcon
                || newIcon == (int)FaceIconStatus.TableGameIcon)
            {
                if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_MainUILogic.SetShowDoubleState();                 
                }
            }
        }
    }

    private void TASKTRANSPORTRespond(MUSocketConnectEventArgs e)
    {
        // The payload is not read; the reply only signals the scene that the task transport has
        // finished.
        scene.OnTransportRespond();
    }

    private void UPDATECHAPTERDATARespond(MUSocketConnectEventArgs e)
    {
        // The deserialized chapter record is appended to a list created on first use, with no
        // duplicate check.
        FinishChapterData data = DataHelperEx.BytesToObject<FinishChapterData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            if (Global.Data.roleData.FinishChapterDatas == null)
            {
                Global.Data.roleData.FinishChapterDatas = new List<FinishChapterData>();
            }
            Global.Data.roleData.FinishChapterDatas.Add(data);
        }
    }

    private void GETDAILYTASKREWARDRespond(MUSocketConnectEventArgs e)
    {
    }

    private void UPDATENPCSTATERespond(MUSocketConnectEventArgs e)//npc状态小人显示修正
    {
        // Exactly two fields are forwarded to the scene as integers, and the final true is passed
        // unchanged.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        scene.ServerUpdateNPCTaskState(Convert.ToInt32(e.fields[0]), Convert.ToInt32(e.fields[1]), true);
    }

    [Obsolete("废弃消息处理")]
    private void GETNEWTASKDATARespond(MUSocketConnectEventArgs e)
    {
    }

    /// <summary>
    /// 清除帮派任务然分享的回复
    /// </summary>
    /// <param name="e"></param>
    void ClearZhanMengTaskFenXiang(MUSocketConnectEventArgs e)
    {
        // A single result field is expected. Only 0 shows the success hint, closes the open share
        // window and removes the queued share hint; any other value is ignored without feedback.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int result = Convert.ToInt32(e.fields[0]);
        if (result == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGCHUCHENGGONG4775"), 0, MainHintLogic.HintIconType.Goods);
            ZhanMengFenXiangTaskUILogic selfLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FenXiangZMTask) as ZhanMengFenXiangTaskUILogic;
            if (selfLogic != null && selfLogic.isOpen())
            {
                selfLogic.Close();
            }
            HintQueueUILogic hintLogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (hintLogic != null)
            {
                hintLogic.RemoveHint(HintQueueUILogic.HintTypes.ZhanMengTaskFenXiang, false);
            }
        }
    }

    #endregion
}
