/*
 * Handles server replies to the client for chat, mail, tasks, gathering, achievements, dungeons,
 * welfare activities, direct-buy, New Year, wedding-ring and talent commands. Each handler gets a
 * MUSocketConnectEventArgs and reads either the colon-split text in e.fields or a binary payload
 * in e.bytesData turned into an object by DataHelperEx.BytesToObject. Text handlers usually first
 * check the field count with AssertNetworkException and return when it fails. Parsed values go
 * into shared state such as Global.Data, TaskManager or fields of this class, and then an open
 * window is refreshed, found through GetOpenUI or the GameUIFrameLogic singleton. Many handlers
 * are one-liners that pass the whole event to a shared helper, such as ParseGoodsResult,
 * ProcessGetAwardResult or ProcessHuoDongQuery.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;

/// <summary>
/// 播放区域: 聊天, 邮件, 任务, 采集, 成就, 副本, 福利活动等的服务器指令
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 聊天 公告

    /// <summary>
    /// 聊天: 发送者ID:发送者名:接收者名:频道:类型:状态:附加类型:附加参数:内容(内容里可能有冒号)
    /// </summary>
    private void CHATRespond(MUSocketConnectEventArgs e)
    {
        // At least nine fields are needed because field 8 is the first piece of the content; with
        // fewer, the message is dropped and nothing reaches the chat UI.
        if (!AssertNetworkException(e.fields.Length >= 9, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        ChatMsg msg = new ChatMsg();
        msg.ID = Global.SafeConvertToInt32(e.fields[0]);
        msg.sSpeakerName = e.fields[1];
        msg.ToRoleName = e.fields[2];
        msg.eChatType = (ENUM_ChatChannel)Global.SafeConvertToInt32(e.fields[3]);
        msg.msgState = (ChatMsgState)Global.SafeConvertToInt32(e.fields[5]);
        // The content is rebuilt from field 8 to the end with ":" because the split on colons
        // broke apart any colons inside the text. For example, fields [..8 header fields.., "hi",
        // "there"] give "hi:there".
        msg.Content = string.Join(":", e.fields, 8, e.fields.Length - 8);
        // 语音消息: 内容为"文件ID@识别的文字", 附加参数为秒数(MUVoiceManager)
        msg.bIsVoice = (ChatType)Global.SafeConvertToInt32(e.fields[4]) == ChatType.Voice;
        // For voice messages the content is split at the first '@', so recognised text may itself
        // contain '@'. "abc@hello" gives file ID "abc" and content "hello". With no '@', the whole
        // content becomes the file ID and the shown text is empty.
        if (msg.bIsVoice)
        {
            int at = msg.Content.IndexOf('@');
            msg.strVoiceFileID = at >= 0 ? msg.Content.Substring(0, at) : msg.Content;
            msg.Content = at >= 0 ? msg.Content.Substring(at + 1) : string.Empty;
            // Field 7, the extra parameter, is read as a float only for voice messages and holds
            // the clip length.
            msg.fVoiceLength = Global.SafeConvertToFloat(e.fields[7]);
        }
        // The time is stamped on the client when the message arrives, not taken from the server,
        // and the value is divided by 1000 before it is stored.
        msg.sTime = Global.GetCorrectLocalTime() / 1000;
        ChatUILogic.AddChatMsg(msg);
    }

    /// <summary>
    /// 清空某个频道的聊天记录: 频道
    /// </summary>
    private void CLEARCHATTALKRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The list that ChatManager holds for the channel is cleared in place, so any code holding
        // a reference to that same list also sees it empty.
        ChatManager.GetInstance().GetList((ENUM_ChatChannel)Global.SafeConvertToInt32(e.fields[0])).Clear();
    }

    /// <summary>
    /// 特殊广播提示: 内容, 在屏幕中间滚动并记入系统频道
    /// </summary>
    private void BROADSPECIALHINTTEXTRespond(MUSocketConnectEventArgs e)
    {
        // A null or empty field array makes this return silently, without going through
        // AssertNetworkException.
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }
        // Only the last field is used as the text. With fields ["x", "hello"] the shown text is
        // "hello".
        string text = e.fields[e.fields.Length - 1];
        // The same text is shown twice: once as a hint in the middle of the screen and once as a
        // line in the System chat channel.
        SystemHelpPart.ShowHintTextNoTarget(true, text, 3);
        ChatUILogic.AddSystemChatMessage(text, ENUM_ChatChannel.System);
    }

    /// <summary>
    /// 服务器要求显示公告: 公告内容
    /// </summary>
    private void NOTIFYSHOWGONGGAORespond(MUSocketConnectEventArgs e)
    {
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }
        // All fields are joined back with ":" so that colons inside the notice survive the split.
        ShowGonggaoWindow(string.Join(":", e.fields), 0);
    }

    /// <summary>
    /// 离线时收到的私聊
    /// </summary>
    private void OffLineMsgRespond(MUSocketConnectEventArgs e)
    {
        // The whole byte payload is one serialized list. A null result means nothing is added.
        // Otherwise each message goes through the same AddChatMsg path as live chat, in list
        // order.
        List<ChatMsg> list = DataHelperEx.BytesToObject<List<ChatMsg>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            ChatUILogic.AddChatMsg(list[i]);
        }
    }

    /// <summary>
    /// 服务器通知打开窗口: roleID:窗口类型:参数
    /// </summary>
    private void NOTIFYOPENWINDOWRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The third field is optional and becomes an empty string when the server sends only two.
        ServerNotifyOpenWindow(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]), e.fields.Length >= 3 ? e.fields[2] : string.Empty);
    }

    /// <summary>
    /// 从数据库搜索角色的结果
    /// </summary>
    private void SEARCHROLESFROMDBRespond(MUSocketConnectEventArgs e)
    {
        List<SearchRoleData> list = DataHelperEx.BytesToObject<List<SearchRoleData>>(e.bytesData, 0, e.bytesData.Length);
        // Only a null or empty result is handled here, by showing a "not found" hint. A non-empty
        // list is not used in this handler.
        if (null == list || list.Count <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUSOUSUODAOGAI4535"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    #endregion

    #region 邮件

    /// <summary>
    /// 领取邮件附件: 结果:邮件ID
    /// </summary>
    private void FETCHMAILGOODSRespond(MUSocketConnectEventArgs e)
    {
        // ParseGoodsResult returns false on failure, so the success hint appears only for a
        // successful fetch.
        if (!ParseGoodsResult(e))
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
    }

    /// <summary>
    /// 一键领取邮件附件
    /// </summary>
    private void BATCHFETCHMAILGOODSRespond(MUSocketConnectEventArgs e)
    {
        // A batch fetch reply is treated exactly like a single fetch, including the same success
        // hint.
        FETCHMAILGOODSRespond(e);
    }

    /// <summary>
    /// 删除邮件: 结果
    /// </summary>
    private void DELETEUSERMAILRespond(MUSocketConnectEventArgs e)
    {
        // The mail window is looked up before the result is parsed. Because of the && order,
        // ParseGoodsResult always runs first, even when the window is closed, and OnMailDeleted
        // runs only on success with the window open.
        GameMailUILogic mailUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MailUI) as GameMailUILogic;
        if (ParseGoodsResult(e) && null != mailUI && mailUI.isOpen())
        {
            mailUI.OnMailDeleted();
        }
    }

    /// <summary>
    /// 发邮件的验证码: 验证码
    /// </summary>
    private void GETMAILSENDCODERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The code is only logged, after the field-count check.
        MUDebug.Log("mail send code received");
    }

    /// <summary>
    /// 发邮件: 结果
    /// </summary>
    private void SENDUSERMAILRespond(MUSocketConnectEventArgs e)
    {
        // The result is handed to ParseGoodsResult, and its return value is not needed here.
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 收到新邮件: 加入提示队列
    /// </summary>
    private void RECEIVELASTMAILRespond(MUSocketConnectEventArgs e)
    {
        // The hint queue can be null, for example before the frame has created it, so the new-mail
        // hint is then skipped.
        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (null != hintQueue)
        {
            hintQueue.AddNewHint(HintQueueUILogic.HintTypes.Email);
        }
    }

    #endregion

    #region 任务 采集

    /// <summary>
    /// 立即完成任务: 结果 (任务的完成另外推送)
    /// </summary>
    private void QUICKCOMPLETETASKRespond(MUSocketConnectEventArgs e)
    {
        // Only the result is processed here; the task state itself is updated by its own push from
        // the server.
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 一键完成日常环任务: 结果
    /// </summary>
    private void COMPLETEDAILYCIRCLETASKFORONCECLICKRespond(MUSocketConnectEventArgs e)
    {
        // The task box is refreshed only when the batch completion succeeded and the mini task box
        // exists. It uses the same (-1, -1) arguments as every other task refresh in this file.
        if (ParseGoodsResult(e) && null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 日常任务的数据
    /// </summary>
    private void GETROLEDAILYDATARespond(MUSocketConnectEventArgs e)
    {
        List<DailyTaskData> list = DataHelperEx.BytesToObject<List<DailyTaskData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        // The role's daily-task list is replaced as a whole by the new list, not merged into the
        // old one.
        Global.Data.roleData.MyDailyTaskDataList = list;
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 悬赏任务面板的数据: 免费次数:总次数:总时间:购买次数 (与数据更新同格式)
    /// </summary>
    private void XUANSHANGTASKPANELINFORespond(MUSocketConnectEventArgs e)
    {
        // The panel-info reply has the same format as the data-update push, so it reuses that
        // handler.
        XUANSHANGTASKDATAUPDATARespond(e);
    }

    /// <summary>
    /// 新的悬赏任务数据(刷新后): 重新取面板
    /// </summary>
    private void GETNEWXUANSHANGTASKDATARespond(MUSocketConnectEventArgs e)
    {
        // The payload is ignored, and the panel info is requested again so that the panel shows
        // the refreshed tasks.
        GameInstance.Game.XuanShangTaskPanelInfo();
    }

    /// <summary>
    /// 刷新悬赏任务: 结果
    /// </summary>
    private void REFRESHXUANSHANGTASKRespond(MUSocketConnectEventArgs e)
    {
        // After a successful refresh, the panel info is asked for again; on failure nothing is
        // re-requested.
        if (ParseGoodsResult(e))
        {
            GameInstance.Game.XuanShangTaskPanelInfo();
        }
    }

    /// <summary>
    /// 悬赏任务列表(任务栏也按它显示)
    /// </summary>
    private void XUANSHANGTASKGETTUIJIANLISTRespond(MUSocketConnectEventArgs e)
    {
        List<RewardTaskData> list = DataHelperEx.BytesToObject<List<RewardTaskData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        // The list is stored in TaskManager first so the task bar can use it even when the bounty
        // window is closed. The window is initialised only when GetOpenUI returns it.
        TaskManager.SetXuanShangTaskList(list);
        AldaRix.GameEngine.XuanShangTaskUILogic logic = GetOpenUI<AldaRix.GameEngine.XuanShangTaskUILogic>(E_UIWindows_Type.E_UIWindows_XuanShangTask);
        if (null != logic)
        {
            logic.InitUI(list);
        }
    }

    /// <summary>
    /// 支线任务的列表
    /// </summary>
    private void GetAllZhiXianTaskRespond(MUSocketConnectEventArgs e)
    {
        List<ZhiXianTaskData> list = DataHelperEx.BytesToObject<List<ZhiXianTaskData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        // The whole branch-task list is replaced, then the mini task box redraws from it.
        TaskManager.ZhiXianTaskDataList = list;
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 一个支线任务的数据变化
    /// </summary>
    private void OneZhiXianDataRespond(MUSocketConnectEventArgs e)
    {
        // This updates one entry or adds it, keyed by TaskId. If the list holds TaskIds 5 and 7,
        // data for 7 replaces index 1, while data for 9 is appended.
        ZhiXianTaskData data = DataHelperEx.BytesToObject<ZhiXianTaskData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // The list is created lazily, so a single update that arrives before the full list still
        // has somewhere to go.
        if (null == TaskManager.ZhiXianTaskDataList)
        {
            TaskManager.ZhiXianTaskDataList = new List<ZhiXianTaskData>();
        }
        bool found = false;
        for (int i = 0; i < TaskManager.ZhiXianTaskDataList.Count; i++)
        {
            if (TaskManager.ZhiXianTaskDataList[i].TaskId == data.TaskId)
            {
                TaskManager.ZhiXianTaskDataList[i] = data;
                found = true;
                break;
            }
        }
        if (!found)
        {
            TaskManager.ZhiXianTaskDataList.Add(data);
        }
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 领取一个支线任务的奖励: 结果:任务ID. 领了的任务从列表里去掉
    /// </summary>
    private void GetOneZhiXianTaskBackRespond(MUSocketConnectEventArgs e)
    {
        if (!ParseGoodsResult(e))
        {
            return;
        }
        // The task ID in field 1 is optional. Without it nothing is removed, but the task box is
        // still refreshed.
        if (e.fields.Length >= 2)
        {
            TaskManager.DeleteZhiXianTask(Global.SafeConvertToInt32(e.fields[1]));
        }
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 领取全部支线任务的奖励: 结果, 成功后重新取列表
    /// </summary>
    private void GetAllZhiXianTaskBackRespond(MUSocketConnectEventArgs e)
    {
        if (ParseGoodsResult(e))
        {
            // After a successful claim-all, the local list is reset to a new empty list, not null,
            // so later updates and refreshes can iterate it straight away.
            TaskManager.ZhiXianTaskDataList = new List<ZhiXianTaskData>();
            if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
            }
        }
    }

    /// <summary>
    /// 开始采集: 结果. 失败时停止本地的采集
    /// </summary>
    private void CAIJI_STARTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative result means the gather was refused. Local gathering is stopped before the
        // error is shown. Zero or positive results need no action here.
        if (result < 0)
        {
            GameUIFrameLogic.GetInstance().StopCaiJi(true);
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 采集完成: 结果
    /// </summary>
    private void CAIJI_FINISHRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Local gathering is stopped for every result, and only a negative result also shows an
        // error.
        GameUIFrameLogic.GetInstance().StopCaiJi(true);
        if (result < 0)
        {
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 今天还能采集的次数
    /// </summary>
    private void CAIJI_LASTNUMRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The remaining count is taken from the last field, whatever the total number of fields.
        Global.Data.curCaiJiNum = Global.SafeConvertToInt32(e.fields[e.fields.Length - 1]);
    }

    /// <summary>
    /// 物资采集任务今天是否可接(QingQiuCanWuZiCaiJi 的回复): 1 可接
    /// </summary>
    private void GetWuZiCaiJiCanJieQu(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Any value greater than 0 means the task can be taken; 0 or a negative value means it
        // cannot.
        Global.CanGetWuZiCaiJiTask = Global.SafeConvertToInt32(e.fields[0]) > 0;
        // 任务栏的物资采集行看这个状态
        if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 物资采集的状态变化: 重新查询
    /// </summary>
    private void RefreshWuZiCaiJiState(MUSocketConnectEventArgs e)
    {
        // The payload is ignored. The state is asked for again, and the reply arrives at
        // GetWuZiCaiJiCanJieQu.
        GameInstance.Game.QingQiuCanWuZiCaiJi();
    }

    #endregion

    #region 成就

    /// <summary>
    /// 成就数据: 已完成的成就
    /// </summary>
    private void CHENGJIUDATARespond(MUSocketConnectEventArgs e)
    {
        // The map is checked only for null before its count is logged.
        Dictionary<int, int> data = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            MUDebug.Log("chengjiu count: " + data.Count);
        }
    }

    /// <summary>
    /// 一个成就的状态变化: 成就ID:状态
    /// </summary>
    private void ChangeOneAchievement(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int achievementID = Global.SafeConvertToInt32(e.fields[0]);
        int state = Global.SafeConvertToInt32(e.fields[1]);
        // 完成(状态大于0)的成就可能让活动提示变化
        if (state > 0)
        {
            // Completing an achievement tells ActivityTipManager, which handles it the same way as
            // a completed task.
            ActivityTipManager.OnCompleteTask();
        }
    }

    /// <summary>
    /// 领取成就奖励: 结果
    /// </summary>
    private void FETCHCHENGJIUAWARDRespond(MUSocketConnectEventArgs e)
    {
        // The award result is processed by the shared award helper.
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 成就等级提升: 结果:新的成就等级(记在通用参数ChengJiu里)
    /// </summary>
    private void UPGRADE_CHENGJIURespond(MUSocketConnectEventArgs e)
    {
        // The new level is stored only when the result parses as a success.
        if (!ParseGoodsResult(e))
        {
            return;
        }
        if (e.fields.Length >= 2)
        {
            // The common-parameter dictionary is created if it is missing. Its indexer then either
            // overwrites or adds the ChengJiu entry. For example, fields [result, "12"] store 12
            // under that index.
            if (null == Global.Data.roleData.RoleCommonUseIntPamams)
            {
                Global.Data.roleData.RoleCommonUseIntPamams = new Dictionary<int, int>();
            }
            Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.ChengJiu] = Global.SafeConvertToInt32(e.fields[1]);
        }
    }

    #endregion

    #region 副本 线路

    /// <summary>
    /// 副本扫荡: 结果
    /// </summary>
    private void FUBENCLEANOUTRespond(MUSocketConnectEventArgs e)
    {
        // Dungeon sweeps and arena sweeps both send award results, so they share
        // ProcessGetAwardResult.
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 竞技场扫荡的结果
    /// </summary>
    private void CMD_S2C_JinJiChangSweep_Result(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 副本通关: 塔的信息面板显示过关, 其他副本打开结算(通关的经验, 金币和物品)
    /// </summary>
    private void FUBENPASSNOTIFYRespond(MUSocketConnectEventArgs e)
    {
        FuBenTongGuanData data = DataHelperEx.BytesToObject<FuBenTongGuanData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // The pass data is kept in the fuBenTongGuanData field before the branch, so it is stored
        // whether the tower panel or the pass window shows it.
        fuBenTongGuanData = data;
        // When the climbing-tower info panel is open, it ends the scene itself, and the early
        // return stops the normal pass window from opening as well.
        if (null != ClimbingTowerInfoBaseLogic.Instance && ClimbingTowerInfoBaseLogic.Instance.isOpen())
        {
            ClimbingTowerInfoBaseLogic.Instance.SceneEnd(data);
            return;
        }
        ShowFuBenPassWindow(data);
    }

    /// <summary>
    /// 副本的信息: 副本ID:今天进入次数:已用次数 (更新副本数据)
    /// </summary>
    private void QUERYFUBENINFORespond(MUSocketConnectEventArgs e)
    {
        FuBenData data = DataHelperEx.BytesToObject<FuBenData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            // Entry counts are updated only when the payload deserializes; a bad payload leaves
            // the old counts in place.
            FuBenBaseUILogic.UpdateFubenTimes(data);
        }
    }

    /// <summary>
    /// 进入副本时的开始信息: 剩余秒数
    /// </summary>
    private void GETFUBENBEGININFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The remaining seconds are read from the last field and passed to SetFightingScene
        // together with the fixed mode 3.
        SetFightingScene(3, Global.SafeConvertToInt32(e.fields[e.fields.Length - 1]));
    }

    /// <summary>
    /// 奇遇副本开启: 打开奇遇副本的任务界面
    /// </summary>
    private void QIYUFUBENOPENPANELRespond(MUSocketConnectEventArgs e)
    {
        // The payload is not read; this reply only opens the adventure dungeon task window.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_QiYuFuBenTaskUI, true, false, true, true, null);
    }

    /// <summary>
    /// 天使神殿的侧边栏信息(伤害排行)
    /// </summary>
    private void CMD_SPR_TANGELTEMPLE_SIDEBARINFORespond(MUSocketConnectEventArgs e)
    {
        // The Angel Temple sidebar reuses the fight-info handler, so both commands must carry the
        // same payload format.
        ANGELTEMPLEFIGHTINFOALLRespond(e);
    }

    /// <summary>
    /// 天使神殿结算
    /// </summary>
    private void CMD_SPR_TANGELTEMPLE_JIESUANINFORespond(MUSocketConnectEventArgs e)
    {
        // Angel Temple settlement reuses the MoNengYaoSaiJieSuanRespond settlement handling.
        MoNengYaoSaiJieSuanRespond(e);
    }

    /// <summary>
    /// 地图的线路信息
    /// </summary>
    private void GETLINEINFORespond(MUSocketConnectEventArgs e)
    {
        ParallelInfo info = DataHelperEx.BytesToObject<ParallelInfo>(e.bytesData, 0, e.bytesData.Length);
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        // The line info is shown only when it deserialized and the main UI exists and is open;
        // otherwise it is dropped.
        if (null != info && null != mainUI && mainUI.isOpen())
        {
            mainUI.ShowMapLineInfo(info);
        }
    }

    #endregion

    #region 福利 活动

    /// <summary>
    /// 活动的查询类回复: 查询后刷新活动数据(HuoDongData)
    /// </summary>
    private void ProcessHuoDongQuery(MUSocketConnectEventArgs e)
    {
        // Shared by the activity query replies below. A successful deserialization replaces
        // MyHuoDongData entirely, and a failed one keeps the previous value.
        HuodongData data = DataHelperEx.BytesToObject<HuodongData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            Global.Data.MyHuoDongData = data;
        }
    }

    /// <summary>
    /// Gift and award claims that need no extra UI update all go to ProcessGetAwardResult.
    /// </summary>
    private void GETBIGGIFTRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void GETSONGLIGIFTRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void GETFIRSTCHONGZHIDALIRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    /// <summary>
    /// 领取累计登录奖励: 结果:天数; 成功时再查累计登录的信息
    /// </summary>
    private void GETTOTALLOGINAWARDRespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
        // The total-login info is queried again only when the result in field 0 is non-negative,
        // so the login page can show the new claim state.
        if (Global.SafeConvertToInt32(e.fields[0]) >= 0)
        {
            GameInstance.Game.SpriteQueryTotalLoginInfoCmd();
        }
    }

    /// <summary>
    /// 领取等级礼包: 结果:礼包ID; 成功时等级礼包页标为已领
    /// </summary>
    private void GETUPLEVELGIFTAWARDRespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
        FuLiPartLevelLogic logic = GetOpenUI<FuLiPartLevelLogic>(E_UIWindows_Type.E_UIWindow_FuLiItemLevel);
        // The level-gift page marks a gift as claimed only when it is open, the reply has a gift
        // ID, and the result is non-negative. For example, ["0", "5"] marks gift 5.
        if (null != logic && e.fields.Length >= 2 && Global.SafeConvertToInt32(e.fields[0]) >= 0)
        {
            logic.UpdateAwardGainState(Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    /// <summary>
    /// These award claims use the same shared result handling as the gift claims above.
    /// </summary>
    private void GETNEWZONEACTIVEAWARDRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void FETCHACTIVITYAWARDRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void FETCHZUANHUANGAWARDRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void GETMEIRIHUOYUEAWARDRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void CMD_SPR_SIGN_RANDOM_AWARDRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    private void EXECWABAOBYYAOSHIRespond(MUSocketConnectEventArgs e) { ProcessGetAwardResult(e); }

    /// <summary>
    /// 签到: 结果:RoleID:本月签到的位, 交给每日签到页
    /// </summary>
    private void CMD_SPR_SIGN_UPRespond(MUSocketConnectEventArgs e)
    {
        // The whole event goes to the daily sign-in page, which reads the fields itself. If the
        // page is closed, the reply is dropped.
        FuLiPartEveryDayLogic logic = GetOpenUI<FuLiPartEveryDayLogic>(E_UIWindows_Type.E_UIWindow_FuLiMeiRi);
        if (null != logic)
        {
            logic.SignTodayResult(e);
        }
    }

    /// <summary>
    /// 补签: 结果
    /// </summary>
    private void BUQIANRespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// Activity queries that only refresh MyHuoDongData all go through ProcessHuoDongQuery.
    /// </summary>
    private void QUERYCHONGZHIMONEYRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    /// <summary>
    /// 累计登录的信息(HuodongData): 交给累计登录页
    /// </summary>
    private void QUERYTOTALLOGININFORespond(MUSocketConnectEventArgs e)
    {
        ProcessHuoDongQuery(e);
        // ProcessHuoDongQuery keeps the old data when deserialization fails, so the page may
        // receive MyHuoDongData from an earlier reply.
        if (null != Global.Data.MyHuoDongData)
        {
            FuLiTotalLoginLogic.OnTotalLoginInfo(Global.Data.MyHuoDongData);
        }
    }

    /// <summary>
    /// 等级礼包的领取信息: List&lt;int&gt; 已领的位, 交给等级礼包页
    /// </summary>
    private void QUERYUPLEVELGIFTINFORespond(MUSocketConnectEventArgs e)
    {
        List<int> flags = DataHelperEx.BytesToObject<List<int>>(e.bytesData, 0, e.bytesData.Length);
        FuLiPartLevelLogic logic = GetOpenUI<FuLiPartLevelLogic>(E_UIWindows_Type.E_UIWindow_FuLiItemLevel);
        // The flags list is applied only when both the list and the open level-gift page exist.
        if (null != flags && null != logic)
        {
            logic.UpdateAwardGainStates(flags);
        }
    }

    /// <summary>
    /// These queries also only refresh MyHuoDongData.
    /// </summary>
    private void QUERYUPLEVELMADMANRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void QUERYNEWZONEACTIVERespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void GETKAIFUONLINEINFORespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void QUERYAWARDHISTRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void QUERYXINFANLIRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void QUERY_ALLREPAYACTIVEINFORespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    /// <summary>
    /// 战力奖励已领的档: 档的ID, 逗号分隔
    /// </summary>
    private void QUERYZHANLIGIFTINFORespond(MUSocketConnectEventArgs e)
    {
        FuLiPartZhanLiLogic logic = GetOpenUI<FuLiPartZhanLiLogic>(E_UIWindows_Type.E_UIWindow_FuLiItemZhanLi);
        if (null != logic && e.fields.Length >= 1)
        {
            // The raw comma-separated string in field 0 is passed unchanged; the page splits it
            // itself.
            logic.RefreshGainStates(e.fields[0]);
        }
    }

    /// <summary>
    /// 领取战力奖励: 结果:档的ID; 成功时战力奖励页标为已领
    /// </summary>
    private void QUERYZHANLIGETGIFTINFORespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
        FuLiPartZhanLiLogic logic = GetOpenUI<FuLiPartZhanLiLogic>(E_UIWindows_Type.E_UIWindow_FuLiItemZhanLi);
        // The same guard as for level gifts applies: open page, at least two fields, and a
        // non-negative result before the tier is marked claimed.
        if (null != logic && e.fields.Length >= 2 && Global.SafeConvertToInt32(e.fields[0]) >= 0)
        {
            logic.UpdateAwardGainState(Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    private void QUERY_MEIRIchongzhiINFORespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    /// <summary>
    /// 投资的信息: 投资了(1)没有(0):投资的人数:已领的位, 交给投资礼包页
    /// </summary>
    private void QUERYINVESTINFORespond(MUSocketConnectEventArgs e)
    {
        FuLiGiftTouZiLogic logic = GetOpenUI<FuLiGiftTouZiLogic>(E_UIWindows_Type.E_UIWindow_FuLiGiftTouZi);
        if (null != logic && e.fields.Length >= 3)
        {
            // Field 0 greater than 0 becomes "has invested". Fields 1 and 2 are passed on as the
            // investor count and the claimed flags.
            logic.OnGetInvestInfo(Global.SafeConvertToInt32(e.fields[0]) > 0, Global.SafeConvertToInt32(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]));
        }
    }

    /// <summary>
    /// 投资: 结果
    /// </summary>
    private void QUERYBUYINVESTRespond(MUSocketConnectEventArgs e)
    {
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A non-negative result shows the purchase-success hint; a negative one goes to
        // ShowResultError.
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            ShowResultError(result);
        }
    }

    /// <summary>
    /// The daily-activity queries also refresh MyHuoDongData only.
    /// </summary>
    private void CHAXUNMEIRIHUOYUERespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void GetMeiRiHuoYueAwardRightRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    /// <summary>
    /// 每日签到的信息: 结果:RoleID:本月签到的位:已领的累计签到奖励, 交给每日签到页
    /// </summary>
    private void UPDATEEVERYDAYSERIESLOGININFORespond(MUSocketConnectEventArgs e)
    {
        FuLiPartEveryDayLogic logic = GetOpenUI<FuLiPartEveryDayLogic>(E_UIWindows_Type.E_UIWindow_FuLiMeiRi);
        if (null != logic)
        {
            // The whole event goes to the daily sign-in page, which reads the four fields itself.
            logic.GetDengluChouJiangNum(e);
        }
    }

    /// <summary>
    /// 活动(节日)的排行数据: 充值王, 等级王, 装备王, 坐骑王等
    /// </summary>
    private void ProcessKingPaiHang(MUSocketConnectEventArgs e)
    {
        List<InputKingPaiHangData> datas = DataHelperEx.BytesToObject<List<InputKingPaiHangData>>(e.bytesData, 0, e.bytesData.Length);
        // The network-waiting indicator is hidden before the null check, so it is cleared even
        // when the payload fails to deserialize.
        Super.HideNetWaiting();
        if (null == datas)
        {
            return;
        }
        MUDebug.Log("king paihang: " + datas.Count);
    }

    private void QUERYINPUTFANLIRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    private void QUERYINPUTJIASONGRespond(MUSocketConnectEventArgs e) { ProcessHuoDongQuery(e); }

    /// <summary>
    /// All four king rankings share ProcessKingPaiHang, so they must use the same
    /// List&lt;InputKingPaiHangData&gt; format.
    /// </summary>
    private void QUERYINPUTKINGRespond(MUSocketConnectEventArgs e) { ProcessKingPaiHang(e); }

    private void QUERYLEVELKINGRespond(MUSocketConnectEventArgs e) { ProcessKingPaiHang(e); }

    private void QUERYEQUIPKINGRespond(MUSocketConnectEventArgs e) { ProcessKingPaiHang(e); }

    private void QUERYHORSEKINGRespond(MUSocketConnectEventArgs e) { ProcessKingPaiHang(e); }

    /// <summary>
    /// 活动数据(全部活动)
    /// </summary>
    private void FACTIVITIESDATARespond(MUSocketConnectEventArgs e)
    {
        ActivitiesData data = DataHelperEx.BytesToObject<ActivitiesData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            // The full activity set goes to Global.UpdataActivitData only when it deserialized.
            Global.UpdataActivitData(data);
        }
    }

    /// <summary>
    /// 当前活动ID的变化: roleID:活动ID
    /// </summary>
    private void CHGHUODONGIDRespond(MUSocketConnectEventArgs e)
    {
        long value;
        // Only the bool result of ParseSelfValueChange matters here. When it is true, the activity
        // data is requested again.
        if (ParseSelfValueChange(e, out value))
        {
            GameInstance.Game.SpriteGetHuoDongData();
        }
    }

    /// <summary>
    /// 宠物冲穴(潜力)结束: 结果
    /// </summary>
    private void NOTIFYENDCHONGXUERespond(MUSocketConnectEventArgs e)
    {
        // The end of the pet acupoint session is handled as a plain result.
        ParseGoodsResult(e);
    }

    #endregion

    #region 直购 新年 婚戒 天赋

    /// <summary>
    /// 直购活动列表
    /// </summary>
    private void CMD_SPR_ZHIGOUHUODONGLIST_Respond(MUSocketConnectEventArgs e)
    {
        ZhiGouHuoDongList data = DataHelperEx.BytesToObject<ZhiGouHuoDongList>(e.bytesData, 0, e.bytesData.Length);
        AldaRix.GameEngine.ZhiGouStroeUILogic logic = GetOpenUI<AldaRix.GameEngine.ZhiGouStroeUILogic>(E_UIWindows_Type.E_UIWindow_ZhiGouStore);
        if (null != data && null != logic)
        {
            // The store panel is initialised only when the list deserialized and the direct-buy
            // store is open.
            logic.InitStorePanel(data);
        }
    }

    /// <summary>
    /// 是否可以购买直购: 结果
    /// </summary>
    private void CMD_SPR_CANBUYZHIGOU_Respond(MUSocketConnectEventArgs e)
    {
        // The purchase check reply is processed as a plain result.
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 直购活动的开放时间: 开始:结束
    /// </summary>
    private void CMD_SPR_ZHIGOUHUODONG_OPENTIME_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // 直购商城打开时刷新活动列表
        AldaRix.GameEngine.ZhiGouStroeUILogic logic = GetOpenUI<AldaRix.GameEngine.ZhiGouStroeUILogic>(E_UIWindows_Type.E_UIWindow_ZhiGouStore);
        // When field 0 parses to zero or less, an open direct-buy store is closed. Other values
        // leave the window as it is.
        if (null != logic && Global.SafeConvertToInt32(e.fields[0]) <= 0)
        {
            logic.Close();
        }
    }

    /// <summary>
    /// 新年活动的信息(累计消费等)
    /// </summary>
    private void CMD_SPR_NEWYEAR_INFOS_Respond(MUSocketConnectEventArgs e)
    {
        ResNYActivityTotalConsumData data = DataHelperEx.BytesToObject<ResNYActivityTotalConsumData>(e.bytesData, 0, e.bytesData.Length);
        AldaRix.GameEngine.XinChunXFGiftLogic logic = GetOpenUI<AldaRix.GameEngine.XinChunXFGiftLogic>(E_UIWindows_Type.E_UIWindow_XinChunXiaoFei);
        if (null != data && null != logic)
        {
            // The window is filled from the reply together with the consume-activity config looked
            // up by the fixed key 73.
            logic.SetUIByCommd(data, NewYearTotalConsumeActivityConfig.GetConfig(73));
        }
    }

    /// <summary>
    /// 领取新年活动奖励的结果
    /// </summary>
    private void CMD_SPR_NEWYEAR_AWARD_Respond(MUSocketConnectEventArgs e)
    {
        ResNYActivityAwardData data = DataHelperEx.BytesToObject<ResNYActivityAwardData>(e.bytesData, 0, e.bytesData.Length);
        AldaRix.GameEngine.XinChunXFGiftLogic logic = GetOpenUI<AldaRix.GameEngine.XinChunXFGiftLogic>(E_UIWindows_Type.E_UIWindow_XinChunXiaoFei);
        if (null != data && null != logic)
        {
            // The award reply goes to the window only while the New Year consume window is open.
            logic.GetAwardResponse(data);
        }
    }

    /// <summary>
    /// 新年各活动的开放时间: 活动类型到开放时间
    /// </summary>
    private void D_SPR_NEWYEAR_ACTIVITY_LIST_Respond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, NewYearOpenTime> times = DataHelperEx.BytesToObject<Dictionary<int, NewYearOpenTime>>(e.bytesData, 0, e.bytesData.Length);
        if (null == times)
        {
            return;
        }
        // The times are merged by key into Global.Data.NewYearOpenTimes. Keys in the reply are
        // overwritten, and keys missing from it keep their old times.
        foreach (KeyValuePair<int, NewYearOpenTime> item in times)
        {
            Global.Data.NewYearOpenTimes[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// 婚戒信息: 阶:心:配偶的阶:配偶的心:经验, 交给打开的婚戒界面
    /// </summary>
    private void CMD_SPR_MARRY_RING_GETRINGINFO_RESPOND(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int grade = Global.SafeConvertToInt32(e.fields[0]);
        HunJieBraranoChengUILogic logic = GetOpenUI<HunJieBraranoChengUILogic>(E_UIWindows_Type.E_UIWindows_HunJieUI);
        // A grade of zero or less does not open the ring view, even when the window is open.
        if (grade > 0 && null != logic)
        {
            logic.OpenHunJie(grade, Global.SafeConvertToInt32(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]), Global.SafeConvertToInt32(e.fields[3]), Global.SafeConvertToInt32(e.fields[4]));
        }
    }

    /// <summary>
    /// 婚戒升级: 结果:阶:心:经验:暴击; 失败时提示并停下自动升级
    /// </summary>
    private void CMD_SPR_MARRY_RING_UPLEVEL_RESPOND(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The window is fetched before the result check so that both the failure branch and the
        // success branch can use it.
        HunJieBraranoChengUILogic logic = GetOpenUI<HunJieBraranoChengUILogic>(E_UIWindows_Type.E_UIWindows_HunJieUI);
        // When MarrySystemUIManager.IsRequestOK rejects the result (called with true), the window
        // stops further upgrades and nothing is refreshed.
        if (!MarrySystemUIManager.IsRequestOK(Global.SafeConvertToInt32(e.fields[0]), true))
        {
            if (null != logic)
            {
                logic.FrobidenUpLevel();
            }
            return;
        }
        if (null != logic)
        {
            // On success the window gets the new grade, hearts and exp, with field 4 parsed as a
            // float for the crit value.
            logic.Refresh(Global.SafeConvertToInt32(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]), Global.SafeConvertToInt32(e.fields[3]), Global.SafeConvertToFloat(e.fields[4]), true);
        }
    }

    /// <summary>
    /// 天赋信息
    /// </summary>
    private void CMD_STOC_GURUTALENT_GETINFORET_Respond(MUSocketConnectEventArgs e)
    {
        GuruTalentData data = DataHelperEx.BytesToObject<GuruTalentData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            // The role's talent data is replaced whole. A failed deserialization keeps the old
            // data.
            Global.Data.roleData.guruTalentData = data;
        }
    }

    /// <summary>
    /// 天赋注入经验, 加点, 洗点: 都回新的天赋信息
    /// </summary>
    private void CMD_STOC_GURUTALENT_INPUTEXPRET_Respond(MUSocketConnectEventArgs e)
    {
        // Injecting exp returns full talent info in the same format, so it reuses the info
        // handler.
        CMD_STOC_GURUTALENT_GETINFORET_Respond(e);
    }

    /// <summary>
    /// Adding a talent point also returns full talent info, handled the same way.
    /// </summary>
    private void CMD_STOC_GURUTALENT_TALENTSKILLADDPOINTRET_Respond(MUSocketConnectEventArgs e)
    {
        CMD_STOC_GURUTALENT_GETINFORET_Respond(e);
    }

    /// <summary>
    /// Clearing all points also returns full talent info, which replaces the stored talent data.
    /// </summary>
    private void CMD_STOC_GURUTALENT_CLEARALLTALENTPOINTSRET_Respond(MUSocketConnectEventArgs e)
    {
        CMD_STOC_GURUTALENT_GETINFORET_Respond(e);
    }

    #endregion
}
