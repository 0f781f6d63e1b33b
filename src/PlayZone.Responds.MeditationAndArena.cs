/*
 * Handles server replies for meditation and cultivation reward claims, arena challenges,
 * picture-guide submissions and wing equip toggles. Each handler reads either the string array
 * e.fields or the binary e.bytesData (decoded through DataHelperEx.BytesToObject), branches on a
 * result code, updates Global.Data, and refreshes windows fetched through
 * GameUIFrameLogic.GetInstance().GetUIInstanceByType. Windows are refreshed only when their
 * instance exists and reports open, so a window that is closed when a reply arrives does not
 * receive that reply's data. Failure codes are turned into localized text shown by
 * Super.HintMainText, and any code a handler does not list shows nothing. An arena match runs
 * across several replies in order: the challenge-request reply puts the info window in Enter
 * state, the start notice switches it to Task state after a countdown, the end reply puts it in
 * Clear state and later shows the settlement panel, and the leave reply closes both windows.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using System;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Common;
using System.Collections.Generic;
using AldaRix.GameEngine;


public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 冥想出关
    /// <summary>
    /// fields[0] holds the result code and 1 means success. On success fields[1] is read as a
    /// double and cast to long, and that cast truncates toward zero, so 1234.9 becomes 1234.
    /// </summary>
    void MingXiangAward(MUSocketConnectEventArgs e)
    {
        int result = e.fields[0].SafeConvertToInt32();

        if (result == 1)
        {
            long exp = (long)e.fields[1].SafeConvertToDouble();

            // Both meditation second counters are zeroed together, so no meditation time is still
            // pending after the claim.
            Global.Data.MeditateSecs1 = 0;
            Global.Data.MeditateSecs2 = 0;

            if (null != LiXianShouYiUILogic.Instance)
            {
                // The offline-reward window is refreshed with zeros only when its static Instance
                // exists.
                LiXianShouYiUILogic.Instance.UpdateMingXiangInfo(0, 0, 0);
            }

            if (null != MingXiangAwardBarUILogic.Instance)
            {
                // DalbeNo.UI is called for the reward bar window type only when that window's
                // static Instance is non-null.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar);
            }

            // 更新每日活动 冥想活动计数
            ActivityTipManager.OnChangeItemCountValue(5001, 0);
        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"));
        }
        else if (result == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"));
        }
        else if (result == -10)
        {
            // Codes -10 and -11 show the same localized text.
            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUZU4617"));
        }
        else if (result == -11)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUZU4617"));
        }
    }
    /// <summary>
    /// Adds or removes the meditation-award entry in the hint queue. The reply must carry exactly
    /// two fields, or an error is logged and nothing changes.
    /// </summary>
    void CMD_SPR_NOTIFYMEDITATEGOODS_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length != 2)
        {
            MUDebug.LogError(new string[] { "通知显示冥想失败" });
            return;
        }

        // int.Parse throws on non-numeric text. A value of 1 adds the hint and any other number
        // removes it.
        int showType = int.Parse(e.fields[1]);

        // If the hint queue window has not been created, the notice is dropped.
        var mainUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;

        if (null != mainUILogic)
        {
            if (1 == showType)
            {
                mainUILogic.AddNewHint(HintQueueUILogic.HintTypes.MingXiangAwards);
            }
            else
            {
                mainUILogic.RemoveHint(HintQueueUILogic.HintTypes.MingXiangAwards);
            }
        }
    }

    #endregion

    #region 修行协议

    /// <summary>
    /// Handles the cultivation reward claim. AssertNetworkException returning false, here meaning
    /// fewer than two fields, ends the handler before any field is read.
    /// </summary>
    void XiuXingAwardRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }


        int result = e.fields[0].SafeConvertToInt32();

        if (result == 1)
        {
            long exp = (long)e.fields[1].SafeConvertToDouble();

            Global.Data.XiuXingSecs = 0;

            // The window is looked up by type and cast with as, so a mismatched instance becomes
            // null and only skips the refresh.
            XiuXingLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MinXiangUI) as XiuXingLogic;

            if (null != logic && logic.isOpen())
            {
                logic.RefreshAwardState();
            }

            // This call runs whether or not the window was open or the cast succeeded.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MinXiangUI);

            // 更新每日活动 冥想活动计数
            ActivityTipManager.OnChangeItemCountValue(5001, 0);
        }
        else if (result == -1)//JinBi
        {
            // Codes -1 and -2 open guide windows instead of showing hint text.
            ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
        }
        else if (result == -2)//YuanBao
        {
            ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else if (result == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMAN4175"));
        }
        else if (result == -10)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUZU4617"));
        }
        else if (result == -11)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUIZUDENGJIBUZU4617"));
        }
    }
    #endregion

    #region 竞技场协议

    /// <summary>
    /// Ends an arena challenge. The reply must have exactly 11 fields. If the current map scene is
    /// no longer the arena, the handler returns before reading any field, so a late result is
    /// ignored.
    /// </summary>
    void JINGJI_CHALLENGE_ENDRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 11, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }


        JingJiChangInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.JingJiChang)
        {
            if (null != logic)
            {
                if (!logic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true);
                }

                // The open state is checked again after the open call, and InitState(Clear, 15)
                // runs only if the window really became open.
                if (logic.isOpen())
                {
                    logic.InitState(SceneStates.Clear, 15);
                }
            }
        }
        else
        {
            return;
        }

        // The eleven fields are, in order: isWin, addYongZheBiValue, addExpValue, rankingIndex,
        // paiming, occupationId, enemyPaiMing, enemyOcc, enemyName, enemySex and addShengWang.
        // Convert.ToInt32 throws on non-numeric text.
        int isWin = Convert.ToInt32(e.fields[0]);

        int addYongZheBiValue = Convert.ToInt32(e.fields[1]);

        int addExpValue = Convert.ToInt32(e.fields[2]);

        int rankingIndex = Convert.ToInt32(e.fields[3]);
               
        int paiming = Convert.ToInt32(e.fields[4]);

        int occupationId = Convert.ToInt32(e.fields[5]);
                
        int enemyPaiMing = Convert.ToInt32(e.fields[6]);

        int enemyOcc = Convert.ToInt32(e.fields[7]);

        string enemyName = e.fields[8];

        int enemySex = Convert.ToInt32(e.fields[9]);

        int addShengWang = Convert.ToInt32(e.fields[10]);

        // changeNum is rankingIndex minus paiming. For example, 20 and 15 give 5. Equal values
        // give 0.
        int changeNum = rankingIndex - paiming;

        // The settlement panel appears three seconds later. The lambda captures the parsed locals
        // and the info window reference from the moment the reply arrived.
        UIHelper.DelayInvoke(3f, delegate (object s, EventArgs e1)
        {
            // 剧情点触发
            int cgDramaIndex = 7007;
            // The config row with key 7007 is looked up, and its FinishCG event fires only if the
            // row exists and FinishCG is positive.
            FuBenVO vo2 = ConfigVO<FuBenVO>.Instance.GetData(cgDramaIndex);
            if (vo2 != null)
            {
                if (vo2.FinishCG > 0)
                {
                    Super.CgCtrl.TriggleCgEvent(vo2.FinishCG);
                }
            }
            CopyJieSuanUILogic logicJieSuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
            if (logicJieSuan != null)
            {
                if (!logicJieSuan.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, true);
                }

                // The same open-then-recheck pattern as the info window: the panel is filled only
                // if it is open after the open call.
                if (logicJieSuan.isOpen())
                {
                    JieSuanData data = new JieSuanData();
                    // Only an isWin value of exactly 1 counts as a win. Any other value shows a
                    // loss.
                    data.IsWin = isWin == 1 ? true : false;
                    data.JingYanRewardNum = addExpValue;
                    data.ShengWangRewardNum = addShengWang;
                    data.BraveRewardNum = addYongZheBiValue;
                    data.PlayerInfo.Add(TMLocalization.Get("STR_HUODEJIFEN3506"), paiming);
                    data.CenterBtnName = TMLocalization.Get("STR_LIKAIFUBEN93");
                    // The single button calls LeaveScene on the info window, and only if that
                    // window is still open when the button is clicked.
                    data.OneBtnCallBack = (ss) =>
                    {
                        if (null != logic && logic.isOpen())
                        {
                            logic.LeaveScene();
                        }
                    };
                    PlayerJingJiMiniData playerOneData = new PlayerJingJiMiniData();
                    playerOneData.roleName = Global.Data.RoleName;
                    // A name containing "StrConfig" is treated as a localization key and replaced
                    // by its localized text. The same rule is applied to the enemy name below.
                    if (playerOneData.roleName.Contains("StrConfig"))
                    {
                        playerOneData.roleName = TMLocalization.Get(playerOneData.roleName);
                    }
                    playerOneData.sex = Global.Data.RoleSex;
                    playerOneData.occupationId = Global.Data.roleData.Occupation;
                    playerOneData.ranking = paiming;
                    playerOneData.roleId = Global.Data.RoleID;


                    PlayerJingJiMiniData playerTwoData = new PlayerJingJiMiniData();
                    playerTwoData.roleName = enemyName;
                    if (playerTwoData.roleName.Contains("StrConfig"))
                    {
                        playerTwoData.roleName = TMLocalization.Get(playerTwoData.roleName);
                    }
                    playerTwoData.sex = enemySex;
                    playerTwoData.occupationId = enemyOcc;
                    playerTwoData.ranking = enemyPaiMing;

                    logicJieSuan.ShowJieSuanPanelType5(data, playerOneData, playerTwoData, changeNum);
                }
            }
        });
        // These static fields are set at once, before the delayed panel appears. ChangeHint is
        // true only for a positive changeNum, so 0 and negative changes both give false.
        JingJiChangLogic.RankingChange = changeNum;
        JingJiChangLogic.ChangeHint = changeNum > 0 ? true : false;
    }

    /// <summary>
    /// Distributes challenge counts. A null decode changes nothing. Each of the two windows is
    /// updated only if it is open.
    /// </summary>
    void JingJiChangNumRespond(MUSocketConnectEventArgs e)
    {
        JingJiTimesData data = DataHelperEx.BytesToObject<JingJiTimesData>(e.bytesData, 0, e.bytesData.Length);

        if (null != data)
        {
            //预告面板刷新
            ActityBaseUILogic basicLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
            if (basicLogic != null && basicLogic.isOpen())
            {
                // The activity entry receives the four counts joined with ":" by
                // TMTools.GetStringWithSplitStr, in the order: used free, free, used VIP, VIP.
                string param = TMTools.GetStringWithSplitStr(":", data.useFreeChallengeNum, data.freeChallengeNum, data.useVipChallengeNum, data.vipChallengeNum);
                basicLogic.UpdateTheItem(ActivityTeamType.JingJiChang, param);
            }

            //竞技场主界面刷新
            JingJiChangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang) as JingJiChangLogic;
            if (logic != null && logic.isOpen())
            {
                logic.RefreshData(data);
            }
        }
    }

    /// <summary>
    /// Passes one decoded detail record to up to three arena windows, each checked independently. A
    /// null decode returns before any window is touched.
    /// </summary>
    void JINGJI_DETAILRespond(MUSocketConnectEventArgs e)
    {
        JingJiDetailData data = DataHelperEx.BytesToObject<JingJiDetailData>(e.bytesData, 0, e.bytesData.Length);

        if (null == data)
        {
            return;
        }

        JingJiChangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang) as JingJiChangLogic;

        if (null != logic && logic.isOpen())
        {
            logic.ReceiveJingJiDetailData(data);
        }

        JingJiChangAwardLogic logicAward = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChangAward) as JingJiChangAwardLogic;

        if (null != logicAward && logicAward.isOpen())
        {
            logicAward.DisplayCDTime(data);
        }
       

        JingJiChangReportLogic jingjiReportLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChangReport) as JingJiChangReportLogic;
        if (jingjiReportLogic != null && jingjiReportLogic.isOpen())
        {
            jingjiReportLogic.DisplayMyInfo(data);
        }
    }
    /// <summary>
    /// The reply body is a single int result code. On 1, the main UI is shown if hidden, the info
    /// window is put in Enter state with 5, and the task box and top buttons are hidden.
    /// </summary>
    void JINGJI_REQUEST_CHALLENGERespond(MUSocketConnectEventArgs e)
    {
        int result = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);

        if (result == 1)
        {
            // SwitchMainUI(true) runs only when uiVisible is false.
            if (!uiVisible)
            {
                this.SwitchMainUI(true);
            }

            JingJiChangInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
            if (null != logic)
            {
                if (!logic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true);
                }
                if (logic.isOpen())
                {
                    logic.InitState(SceneStates.Enter, 5);
                }
            }
            
            // The task box and the top buttons are hidden here and are not restored by this
            // handler.
            if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.bSetVisible = false;
            }
            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                GameUIFrameLogic.GetInstance().m_MainUILogic.DisplayTopBtns(false);
            }
        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANDOUSHIWUFATIAO4618"));
        }
        else if (result == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHONGSHANGSHIWUFATIAO240"));
        }
        else if (result == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_MIANFEICISHUBUZU4620"));
        }
        else if (result == -4)
        {
            Super.HintMainText(TMLocalization.Get("STR_GUIZUTEQUANCISHU4621"));
        }
        else if (result == -6)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZUWUFA4622"));
        }
        else if (result == -9)
        {
            Super.HintMainText(TMLocalization.Get("STR_LENGQUESHIJIANWEIDAO4623"));
        }
        else if (result == -10)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEITIAOZHANZHEBUCUN4624"));
        }
        else if (result == -11)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEITIAOZHANZHEPAIMING4625"));
        }
        else if (result == -12)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEITIAOZHANZHEZHENGZAI4626"));
        }
        else if (result == -14)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUJUNXIANWUFA4627"));
        }
        else if (result == -16)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENGWANGZHIBUZUWU4628"));
        }
        else if (result == -17)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANWUFA4629"));
        }
        else if (result == -18)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINZHENGZAIBEITIAOZHAN4630"));
        }
        else if (result == -22)
        {
            Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE"));
        }
        else if (result == -1004)
        {
            TeamManager.ShowInCopyTeamMsgBox(true);
            return;
        }
    }
    /// <summary>
    /// Starts the arena fight after a three-second countdown. The callback is built once, stored in
    /// bhb, and reused by every later start notice.
    /// </summary>
    void JINGJI_NOTIFY_STARTRespond(MUSocketConnectEventArgs e)
    {
        int CountDownTime = 3;

        if (null == bhb)
        {
            bhb = (object s0, System.EventArgs e0) =>
            {
                // The scene is checked again when the countdown finishes, so leaving the arena
                // during the countdown skips everything below.
                if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.JingJiChang)
                {
                    JingJiChangInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
                    if (null != logic)
                    {
                        if (!logic.isOpen())
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true);
                        }

                        if (logic.isOpen())
                        {
                            // The time limit is given in seconds: a 5-minute map limit becomes
                            // 300.
                            logic.InitState(SceneStates.Task, Global.GetCurrentFuBenMapLimitTimeMinutes() * 60);
                        }
                    }

                    // Auto fight is started only if it is not already running.
                    if (!Global.IsAutoFighting())
                    {
                        Global.Data.GameScene.StartAutoFight(-1);
                    }

                    // SetHandleable is called whenever the window instance exists, even if it
                    // could not be opened.
                    if (null != logic)
                    {
                        logic.SetHandleable();
                    }
                }
            };
        }


        SystemHelpPart.Countdown(CountDownTime, bhb, true);
    }
    /// <summary>
    /// Sends the same decoded challenge list to the arena main window and the report window, each
    /// only if it is open.
    /// </summary>
    void JINGJI_CHALLENGEINFORespond(MUSocketConnectEventArgs e)
    {
        List<JingJiChallengeInfoData> data = DataHelperEx.BytesToObject<List<JingJiChallengeInfoData>>(e.bytesData, 0, e.bytesData.Length);

        JingJiChangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang) as JingJiChangLogic;

        if (null != logic && logic.isOpen())
        {
            logic.refreshFlag(data);
        }

        JingJiChangReportLogic jingjiReportLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChangReport) as JingJiChangReportLogic;

        if (jingjiReportLogic != null && jingjiReportLogic.isOpen())
        {
            jingjiReportLogic.DisplayMyReport(data);
        }
    }

    /// <summary>
    /// The body is a long array with the result in [0] and an amount in [1]. Fewer than two entries
    /// returns silently.
    /// </summary>
    void JINGJI_RANKING_REWARDRespond(MUSocketConnectEventArgs e)
    {
        long[] data = DataHelperEx.BytesToObject<long[]>(e.bytesData, 0, e.bytesData.Length);

        if (null == data || data.Length < 2)
        {
            return;
        }

        int result = (int)data[0];
        long money = data[1];

        // Any result other than 1 shows the failure hint and stops.
        if (result != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JIANGLILINGQUSHIBAI4631"));
            return;
        }

        JingJiChangAwardLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChangAward) as JingJiChangAwardLogic;

        if (null != logic && logic.isOpen())
        {
            // On success the open award window is passed 0 through SpriteJingJiDetailCmd.
            logic.SpriteJingJiDetailCmd(0);
        }
    }

    void JINGJICHANG_REMOVE_CDRespond(MUSocketConnectEventArgs e)
    {
        int result = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);
    }

    void JINGJICHANG_GET_BUFFRespond(MUSocketConnectEventArgs e)
    {
        int result = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// On success, the new level is read from the role's common parameters and GongnengYugaoMgr
    /// returns an icon index, where -1 means no icon animation. -16 has its own hint, and every
    /// other failure code shares one general error hint.
    /// </summary>
    void JINGJICHANG_JUNXIAN_LEVELUPRespond(MUSocketConnectEventArgs e)
    {
        int result = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);

        if (result == 1)//升级成功
        {
            int newLevel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWangLevel);
            int buildIndex = GongnengYugaoMgr.GetNewIconOnShengWangLevelUp(newLevel);
            if (buildIndex != -1)
            {
                ProcessImgAnimation(buildIndex);
            }
        }
        else if (result == -16)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHENGWANGZHIBUGOU4632"));
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_JUNXIANTISHENGCUOWU4633"));
        }
    }
    /// <summary>
    /// Handles leaving the arena. The settlement panel is closed first, then the info window leaves
    /// the scene, and each step runs only if that window is open.
    /// </summary>
    void JINGJICHANG_LEAVERespond(MUSocketConnectEventArgs e)
    {
        CopyJieSuanUILogic logicJieSuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;

        if (null != logicJieSuan && logicJieSuan.isOpen())
        {
            logicJieSuan.Close();
        }

        JingJiChangInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;

        if (null != logic && logic.isOpen())
        {
            logic.LeaveScene();
        }
    }

    #endregion

    #region 图鉴竞猜
    /// <summary>
    /// Stores the submitted picture-guide results and reports what changed. A null decode leaves
    /// the stored data untouched.
    /// </summary>
    void REFERPICTUREJUDGERespond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, int> data = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);

        if (null == data)
        {
            return;
        }

        // The comparison must run before the assignment below, because the assignment replaces the
        // only stored copy of the old dictionary.
        Dictionary<int, int> tujianChangedList = Global.GetComparedTujianDict(data, Global.Data.roleData.PictureJudgeReferInfo);
        Global.Data.roleData.PictureJudgeReferInfo = data;

        TuJianUILogic tujianUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TuJian) as TuJianUILogic;

        if (tujianUILogic != null && tujianUILogic.isOpen())
        {
            tujianUILogic.NotifySubmitResult(tujianChangedList);
        }
    }

    #endregion

    #region 全局
    /// <summary>
    /// Toggles the wing. The reply must have exactly two fields. A typeID of 0 is success, -3 shows
    /// a failure hint, and any other value does nothing.
    /// </summary>
    void WINGOFFONRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int typeID = Convert.ToInt32(e.fields[0]);

        int wingID = Convert.ToInt32(e.fields[1]);

        if (typeID == 0)
        {
            ChiBangUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiBangUI) as ChiBangUILogic;

            // The equip state changes only when the wing window instance exists. If it does not,
            // the success reply changes nothing.
            if (null != ui)
            {
                // Using flips from 0 to 1. Any nonzero value is treated as equipped and set back
                // to 0.
                if(Global.Data.roleData.MyWingData.Using == 0)
                {
                    Global.Data.roleData.MyWingData.Using = 1;
                }
                else
                {
                    if (Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(26) && Global.Data.roleData.RoleCommonUseIntPamams[26] > 0)//收羽毛控制,上传罗兰默认时装
                    {
                        int fashionID = 0;
                        int fashionTab = 0;
                        XmlNodeData fashion = XmlDataManager.GetXmlData("Config/Fashion.xml");
                        List<XmlNodeData> tempData = fashion.NodeList;
                        // The first Fashion.xml node with Type 1 supplies ID and Tab. If no node
                        // matches, both stay 0 and the upload still runs with those zeros.
                        for (int i = 0; i < tempData.Count; i++)
                        {
                            int temp = tempData[i].GetInt("Type");
                            if (temp == 1)
                            {
                                fashionID = tempData[i].GetInt("ID");
                                fashionTab = tempData[i].GetInt("Tab");
                                break;
                            }
                        }
                        GameInstance.Game.UploadLuoLanWing(fashionTab, fashionID, 2);
                    }
                    Global.Data.roleData.MyWingData.Using = 0;
                }
                // The equip button refresh uses bIsOpen and happens only while the window is open.
                if (ui.bIsOpen)
                {
                    ui.SetPeiDaiBtn(true);
                }
                // ServerChangeCode(null) runs after every toggle, whether or not the window is
                // open.
                scene.ServerChangeCode(null);
            }
        }
        else if (typeID == -3)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI4634"));
        }
    }
    #endregion
}
