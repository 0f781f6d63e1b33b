/*
 * Holds the client copy of the player's BraveData and a per-layer reward table, and turns server
 * replies into UI updates. Each Request method sends a command with an empty payload, but only
 * while Global.Data.PlayGame is set. The matching Respond handler parses the reply fields, updates
 * the stored data where needed and refreshes whichever related windows are open. The singleton
 * Inst builds the reward table once, on first access. Every level figure is derived from
 * BraveData's round counters, with two rounds per layer.
 */
using System;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

public class YongZheShiLianManager
{
    /// <summary>
    /// RefreshUI compares CurLevel against this value to decide that the last layer has been
    /// cleared.
    /// </summary>
    public const int MAX_LEVEL = 15;
    public const int MAX_RESET_TIMES = 1;
    private static YongZheShiLianManager m_inst;

    /// <summary>
    /// Stays null until RespondServerInfo decodes a reply or a successful reset creates it, and
    /// every getter below falls back to 0 or false while it is null.
    /// </summary>
    private BraveData m_BraveData;
    /// <summary>
    /// Reward item ids keyed by layer number, starting at 1.
    /// </summary>
    private DictionaryView<int, int[]> m_RewardList;

    public static YongZheShiLianManager Inst
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new YongZheShiLianManager();

                //加载奖励配置
                if (m_inst.m_RewardList == null)
                {
                    try
                    {
                        m_inst.m_RewardList = new DictionaryView<int, int[]>();
                        string str = ConfigSystemParam.GetSystemParamByName("ShiLianJiangLi", true);
                        if (!string.IsNullOrEmpty(str))
                        {
                            // Entries are split on '|' and keyed from 1, so "a|b|c" gives layers
                            // 1, 2 and 3, and each entry's item ids come from String2IntArray.
                            string[] listsplit = str.Split('|');
                            if (listsplit != null && listsplit.Length > 0)
                            {
                                for (int i = 0; i < listsplit.Length; i++)
                                {
                                    m_inst.m_RewardList.Add(i + 1, listsplit[i].String2IntArray());
                                }
                            }
                        }
                    }
                    catch (Exception E)
                    {
                        // On a parse error the error is logged, any layers added before the bad
                        // entry stay in the table, and Inst still returns the instance.
                        MUDebug.LogError("SystemParam.xml ShiLianJiangLi字段配置错误" + E.ToString());
                    }
                }
            }
            return m_inst;
        }
    }

    public BraveData Data
    {
        get { return m_BraveData; }
    }

    /// <summary>
    /// 当前通关到的第几层
    /// </summary>
    public int CurLevel
    {
        get
        {
            if (m_BraveData == null)
                return 0;
            // Rounds map to layers by halving and rounding up: Round 5 gives 2 + 1 = 3, Round 4
            // gives 2 and Round 0 gives 0.
            return m_BraveData.Round / 2 + m_BraveData.Round % 2;
        }
    }

    /// <summary>
    /// 历史最高通关到的第几层
    /// </summary>
    public int MaxLevel
    {
        get
        {
            if (m_BraveData == null)
                return 0;
            // Applies the same round-to-layer mapping to the best round on record.
            return m_BraveData.MaxRound / 2 + m_BraveData.MaxRound % 2;
        }
    }

    public int ResetTimes
    {
        get
        {
            if (m_BraveData == null)
                return 0;
            // Counts resets already used, and callers subtract it from GetTotalResetTimesByVipLv
            // to get the remaining count.
            return m_BraveData.RefreshNum;
        }
    }

    public bool IsPass
    {
        get 
        {
            if (m_BraveData == null)
                return false;
            // Round 30 maps to layer 15 through CurLevel's formula, which equals MAX_LEVEL, so the
            // trial counts as cleared only when the last round is reached with IsDead still 0.
            return m_BraveData.IsDead == 0 && m_BraveData.Round == 30;
        }
    }

    public int[] GetRewardItemsByLayer(int layer)
    {
        // A layer with no entry returns null, and RefreshUI then adds no reward icons.
        if (m_inst.m_RewardList == null || !m_inst.m_RewardList.ContainsKey(layer))
        {
            return null;
        }
        return m_inst.m_RewardList[layer];
    }

    #region 协议
    /// <summary>
    /// 请求服务端信息
    /// </summary>
    public static void RequestServerInfo()
    {
        // Nothing is sent while not in game, so no reply arrives and the stored data stays as it
        // was.
        if (!Global.Data.PlayGame) return;

        GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_GETBRAVEDATA, string.Empty);
    }

    /// <summary>
    /// 解析服务器返回信息
    /// </summary>
    public static void RespondServerInfo(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The whole stored BraveData is replaced by the decoded object, not merged into the old
        // one.
        Inst.m_BraveData = DataHelperEx.BytesToObject<BraveData>(e.bytesData, 0, e.bytesData.Length);

        // 更新UI
        ActivityWarriorTestUILogic mUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_YongZheShiLian) as ActivityWarriorTestUILogic;
        // Windows that are not open are left untouched.
        if (mUI != null && mUI.isOpen())
        {
            mUI.RefreshUI();
        }

        //base UI
        ActityBaseUILogic mActityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (mActityUI != null && mActityUI.isOpen())
        {
            int nTotalTimes = GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
            mActityUI.UpdateTheItem(ActivityTeamType.YongZheShiLian);
        }
    }
    #endregion

    #region 表现代码
    /// <summary>
    /// 处理挑战之后的结算
    /// </summary>
    public static void RespondServerResult(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Replies with fewer than two fields go to AssertNetworkException and are dropped.
        if (!TMTools.AssertNetworkException(e.fields.Length >= 2,
                                            e.fields.Length,
                                            (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        // Field 0 equal to 1 means success, and any other value is treated as failure; field 1 is
        // the point count shown in the success hint.
        bool sucess = e.fields[0].SafeConvertToInt32() == 1;
        int pointNum = e.fields[1].SafeConvertToInt32();

        //弹出结算框
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Result, true, false, true, true, null);
        {
            ResultUILogic resultUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Result) as ResultUILogic;
            if (resultUI != null && resultUI.isOpen())
            {
                // When ShowUI invokes this callback after a failure, the player is revived at the
                // original point before the result window closes.
                resultUI.ShowUI(sucess, (o) =>
                {
                    if (!sucess)
                    {
                        Global.Data.GameScene.RelifeOnOriginalPoint();
                    }
                    resultUI.Close();                   
                });
            }
        }

        if (sucess)
        {
            SystemHelpPart.ShowHintTextNoTarget(true, string.Format(TMLocalization.Get("STR_CENGTIAOZHANCHENGGONGKAI5169"), pointNum), 3);
        }  
    }

    /// <summary>
    /// 重置挑战
    /// </summary>
    public static void RequestReset()
    {
        if (!Global.Data.PlayGame) return;

        GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_REFRESHBRAVEBATTLE, string.Empty);
    }

    /// <summary>
    /// 解析服务器重置挑战返回信息
    /// </summary>
    public static void RespondResetResult(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!TMTools.AssertNetworkException(e.fields.Length >= 1,
                                            e.fields.Length,
                                            (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;
        
        // Code 0 is the only one handled. Any other code changes no data, but the windows below
        // are still refreshed.
        int right = e.fields[0].SafeConvertToInt32();

        switch (right)
        {
            case 0:
                {
                    // 显示重置成功				
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHONGZHICHENGGONG5170"), 0);
                    // Updates the local copy without waiting for a server reply: one more reset is
                    // used and Round goes back to 0, so CurLevel becomes 0. An empty BraveData is
                    // created first if no reply has arrived yet.
                    if (m_inst.m_BraveData == null) m_inst.m_BraveData = new BraveData();
                    m_inst.m_BraveData.RefreshNum += 1;  // 重置次数
                    m_inst.m_BraveData.Round = 0;        // 当前层数
                }
                break;
        }

        // 更新UI
        ActivityWarriorTestUILogic mUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheShiLian) as ActivityWarriorTestUILogic;
        if (mUI != null && mUI.isOpen())
        {
            mUI.RefreshUI();
        }

        //base UI
        ActityBaseUILogic mActityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (mActityUI != null && mActityUI.isOpen())
        {
            int nTotalTimes = GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
            mActityUI.UpdateTheItem(ActivityTeamType.YongZheShiLian);
        }        
    }

    /// <summary>
    /// 解析服务器回合消息
    /// </summary>
    public static void RespondRoundData(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Field 0 is the phase and field 1 is a time in milliseconds that SetTimeInfo converts to
        // seconds.
        int type = e.fields[0].SafeConvertToInt32();
        int times = e.fields[1].SafeConvertToInt32();

        YongZheShiLianInfoLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo) as YongZheShiLianInfoLogic;
        if (!ui.isOpen())
        {
            // The info window is opened if needed before its labels are set.
            ui.Open();
        }

        switch (type)
        {
            //1=等待进入战斗2=等待开箱
            case 0:
            // Types 0 and 1 share the battle countdown. The panel is in time mode now, and the
            // callback handed to Countdown switches it to vs and calls SetHandleable.
            case 1:
                ui.SetTimeInfo(TMLocalization.Get("STR_ZHANDOUDAOJISHI199"), times);
                ui.SetShowType(YongZheShiLianInfoLogic.ShowType.time);
                SystemHelpPart.Countdown(3, (o, arg) =>
                {
                    ui.SetShowType(YongZheShiLianInfoLogic.ShowType.vs);
                    ui.SetHandleable();
                });
                break;
            // Types 2 and 3 show the box panel, 4 shows vs and 6 shows time, and 4 and 6 share the
            // same title. For any other type the window opens but is not changed.
            case 2:
                ui.SetHandleable();
                ui.SetTimeInfo(TMLocalization.Get("STR_KAIXIANGDAOJISHI5171"), times);
                ui.SetShowType(YongZheShiLianInfoLogic.ShowType.box);
                break;
            case 3:
                ui.SetHandleable();
                ui.SetTimeInfo(TMLocalization.Get("STR_SHIQUDAOJISHI5172"), times);
                ui.SetShowType(YongZheShiLianInfoLogic.ShowType.box);
                break;
            case 4:
                ui.SetHandleable();
                ui.SetTimeInfo(TMLocalization.Get("STR_QINGCHANGDAOJISHI5173"), times);
                ui.SetShowType(YongZheShiLianInfoLogic.ShowType.vs);
                break;
            case 6:
                ui.SetHandleable();
                ui.SetTimeInfo(TMLocalization.Get("STR_QINGCHANGDAOJISHI5173"), times);
                ui.SetShowType(YongZheShiLianInfoLogic.ShowType.time);
                break;
        }
    }

    /// <summary>
    /// 请求进入副本
    /// </summary>
    public static void RequestEnterFuBen()
    {
        if (!Global.Data.PlayGame) return;

        GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_STARTBRAVEBATTLE, string.Empty);
    }

    /// <summary>
    /// 解析进入副本返回消息
    /// </summary>
    public static void RespondEnterFuBen(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Only codes -1 to -4 show a hint, and any other value shows nothing here.
        int ret = Convert.ToInt32(e.fields[0]);

        switch (ret)
        {
            // -1 已经通关或已在副本里
            case -1:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_TIAOZHANJIESHUHUOZHE5174"), 0);
                break;
            // -2 同组队友已开始挑战赛，无法单独继续
            case -2:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_DANGQIANYOUZHENGZAIJIN5175"), 0);
                break;
            // -3 无法从组队转挑战赛或者挑战赛转组队
            case -3:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZUDUIZHUANGTAIWUFA5176"), 0);
                break;
            // -4 活动结束
            case -4:
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIDAOHUODONGSHIJIAN5177"), 0);
                break;
        }
    }
    #endregion

    #region 辅助代码
    public static int GetTotalResetTimesByVipLv(int vipLv)
    {
        // The total is the VIP bonus for the current role's VIP level plus ActivityTime of the
        // activity record fetched with 1008; for example, a bonus of 2 and an ActivityTime of 1
        // give 3.
        int nTotalTimes = VipManager.GetWarriorTestVipAddTimes(Global.Data.roleData.VIPLevel);
        ActivityAllVO activityVo = ActivityAllVO.GetDataByTeamType(1008);
        nTotalTimes += activityVo.ActivityTime;
        return nTotalTimes;
    }

    #endregion
}
