/*
 * Handles server replies for duel challenges, the lost tower, the lost city, fairies and
 * inscriptions by turning each network event into hint text, window updates or changes to shared
 * client data. Replies arrive either as a string array in e.fields, usually checked for count and
 * parsed as integer codes, or as e.bytesData deserialized into a data object. The usual window
 * pattern is to look up the instance by window type, open it through DalbeNo.UI if it is missing
 * or closed, look it up again, and only then push the new state into it. Challenge invites are
 * collected in Global.Data.qieCuoQueue, keyed by inviter role id, before the challenge window
 * opens. The challenge start and finish handlers run delayed callbacks that check the current map
 * scene class again before acting.
 */
using System;
using AldaRix.Common;
using System.Text;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 切磋邀请
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_INVITE_Reapond(MUSocketConnectEventArgs e)
    {
        // AssertNetworkException gets the condition, the actual count and the command id; a false
        // return aborts before fields[0] is indexed, so a reply with zero or two fields never
        // reaches the parse.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        // Convert.ToInt32 throws on non-numeric text; a code that IsSuccess rejects produces no
        // message here.
        int rv = System.Convert.ToInt32(e.fields[0]);
        if (IsSuccess(rv))
        {
            //成功
            Super.HintMainText(TMLocalization.Get("STR_QINGQIUFASONGCHENGGONG4680"), 0);
        }
    }
    /// <summary>
    /// 通知对方  切磋邀请
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_INVITE_NOTIFY_Reapond(MUSocketConnectEventArgs e)
    {

        // The whole byte payload is deserialized; a null result or a missing Global.Data skips
        // both the queue update and the window opening.
        ChallengeInviteData data = DataHelperEx.BytesToObject<ChallengeInviteData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data && null != Global.Data)
        {

            // Ten is only a fallback for when roleData is null; otherwise the level-based cooldown
            // plus one is used, so a level whose GetCDTime returns 30 gives a total of 31.
            int totaltime = 10;
            if (null != Global.Data.roleData)
            {
                totaltime = QieCuoVO.GetCDTime(Global.Data.roleData.Level) + 1; // 客户端比服务器快1s
            }
            ChallengeInviteDataInfo reslt = new ChallengeInviteDataInfo(data, totaltime);
            if (null != reslt)
            {
                // The queue is created lazily here, so the first invite after login is what
                // allocates the shared dictionary other code reads.
                if (null == Global.Data.qieCuoQueue)
                {
                    Global.Data.qieCuoQueue = new DictionaryView<int, ChallengeInviteDataInfo>();
                }
                if (null != reslt.challengeInviteData)
                {
                    // The lock is taken on the dictionary instance itself, so any other code that
                    // locks the same object is serialized with this update.
                    lock (Global.Data.qieCuoQueue)
                    {
                        // Entries are keyed by the inviter's roleId, so a repeated invite from the
                        // same role overwrites the earlier entry with a fresh countdown instead of
                        // adding a second one.
                        if (Global.Data.qieCuoQueue.ContainsKey(reslt.challengeInviteData.roleId))
                        {
                            Global.Data.qieCuoQueue[reslt.challengeInviteData.roleId] = reslt;
                        }
                        else
                        {
                            Global.Data.qieCuoQueue.Add(reslt.challengeInviteData.roleId, reslt);
                        }
                    }
                }
            }
            // The challenge window is opened even when challengeInviteData was null and nothing
            // was queued.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_QieCuoUI, true, false, true, true);
        }
    }
    /// <summary>
    /// 回应邀请 开始战斗
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_RESPONSE_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        int rv = System.Convert.ToInt32(e.fields[0]);
        // A non-success code leaves the trade window as it is.
        if (IsSuccess(rv))
        {
            //成功
            P2PTradeUILogic p2pui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
            // The trade window is closed only when an instance exists and reports itself open; a
            // missing instance is ignored.
            if (null != p2pui)
            {
                if (p2pui.isOpen())
                {
                    p2pui.Close();
                }
            }
        }
    }
    /// <summary>
    /// 对方拒绝切磋
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_REFUSE_Reapond(MUSocketConnectEventArgs e)
    {
        // This reply must carry exactly two fields, a result code and the responder's choice.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, e.CmdID)) return;

        int rv = System.Convert.ToInt32(e.fields[0]);
        // An act of 0 selects the refuse text and any other value selects the agree text, so an
        // unexpected act value is reported as agreement.
        int act = System.Convert.ToInt32(e.fields[1]);
        if (IsSuccess(rv))
        {
            //成功
            string str = TMTools.GetString(new string[] { TMLocalization.Get("STR_DUIFANG4229"), act == 0 ? TMLocalization.Get("STR_JUJUE802") : TMLocalization.Get("STR_TONGYI803"), TMLocalization.Get("STR_QIECUOQINGQIU4681") });
            Super.HintMainText(str, 0);
            // Both the trade window and the challenge window are closed after the message,
            // whatever the choice was.
            P2PTradeUILogic.CloseP2PTrade();
            QieCuoLogic qieCuoUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_QieCuoUI) as QieCuoLogic;
            if (null != qieCuoUI)
            {
                if (qieCuoUI.isOpen())
                {
                    qieCuoUI.Close();
                }
            }
        }
    }
    /// <summary>
    /// 进入切磋
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_STARTCD_Reapond(MUSocketConnectEventArgs e)
    {
        // Unlike the other challenge handlers, this one reads no fields and has no length check;
        // it only drives the UI.
        P2PTradeUILogic p2pui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
        if (null != p2pui)
        {
            if (p2pui.isOpen())
            {
                p2pui.Close();
            }
        }

        JingJiChangInfoLogic jjtui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
        if (null != jjtui)
        {
            // When the arena info window is not open it is opened and the instance is looked up
            // again, so that the open check below sees the window's new state.
            if (!jjtui.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true, false, true, true);

                jjtui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
            }
            if (jjtui.isOpen())
            {
                // Task state is set with the maximum duel time for the player's current level.
                jjtui.InitState(SceneStates.Task, QieCuoVO.GetMaxTime(Global.Data.roleData.Level));
                // After a countdown of 3 the callback checks the scene class again, because the
                // player may have left the challenge map while waiting; the window is made
                // handleable only in Challenge or Challenge_KF.
                SystemHelpPart.Countdown(3, delegate (object s0, EventArgs e0)
                {
                    if (Global.GetMapSceneUIClass() == SceneUIClasses.Challenge || Global.GetMapSceneUIClass() == SceneUIClasses.Challenge_KF)
                    {
                        if (jjtui != null)
                        {
                            jjtui.SetHandleable();
                        }
                    }
                }, true);
            }
        }


    }
    /// <summary>
    /// 结束切磋
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_FINISH_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        // Only a value of 1 later counts as a win through data.IsWin; every other value is shown
        // as a loss.
        int winOrLose = System.Convert.ToInt32(e.fields[0]);

        JingJiChangInfoLogic jjtui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;

        // Outside the two challenge scene classes the finish reply is ignored and no window is
        // touched.
        if (Global.GetMapSceneUIClass() == SceneUIClasses.Challenge || Global.GetMapSceneUIClass() == SceneUIClasses.Challenge_KF)
        {
            if (null != jjtui)
            {
                if (!jjtui.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true, false, true, true);
                }
                if (jjtui.isOpen())
                {
                    // Clear state is set with a time of 0 before the settlement appears.
                    jjtui.InitState(SceneStates.Clear, 0);

                    // The settlement is delayed by 3 seconds, and the scene class is checked again
                    // inside the callback so that nothing is shown if the player has already left.
                    UIHelper.DelayInvoke(3f, delegate (object s, EventArgs e1)
                    {

                        if (Global.GetMapSceneUIClass() == SceneUIClasses.Challenge || Global.GetMapSceneUIClass() == SceneUIClasses.Challenge_KF)
                        {
                            //活动结算提示
                            CopyJieSuanUILogic gain = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
                            if (null != gain)
                            {
                                // Setup runs only when the settlement window is not yet open, so a
                                // second finish reply does not rebuild an open panel or trigger
                                // the ending animation again.
                                if (!gain.isOpen())
                                {
                                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, true, true, true);

                                    // Copy id 16500 is looked up in the FuBenVO config, and its
                                    // FinishCG is played only when the entry exists and the value
                                    // is positive.
                                    int copyId = 16500;
                                    FuBenVO copyVo = ConfigVO<FuBenVO>.Instance.GetData(copyId);
                                    if (copyVo != null)
                                    {
                                        if (copyVo.FinishCG > 0)
                                        {
                                            Super.CgCtrl.TriggleCgEvent(copyVo.FinishCG);
                                        }
                                    }

                                    JieSuanData data = new JieSuanData();
                                    // IsWin is true only for winOrLose == 1.
                                    data.IsWin = (winOrLose == 1);

                                    data.CenterBtnName = TMLocalization.Get("STR_LIKAIFUBEN93");//"离开副本"
                                    // The centre button callback uses the captured arena window
                                    // instance and asks it to leave the scene only if that window
                                    // is still open when the button is pressed.
                                    data.OneBtnCallBack = delegate (int ss)
                                    {
                                        //切磋-> 热血竞技场
                                        if (jjtui != null && jjtui.isOpen())
                                        {
                                            jjtui.LeaveScene();
                                        }
                                    };

                                    PlayerJingJiMiniData playerData = new PlayerJingJiMiniData();
                                    playerData.roleName = Global.Data.RoleName;
                                    playerData.sex = Global.Data.RoleSex;
                                    playerData.occupationId = Global.Data.roleData.Occupation;
                                    playerData.roleId = Global.Data.RoleID;

                                    // The settlement is shown from data, which holds the win flag,
                                    // the button label and the leave callback.
                                    gain.ShowJieSuanPanelType14(data);
                                }
                            }
                        }
                    });
                }
            }
        }
        else
        {
            return;
        }
    }

    void CMD_SPR_CHALLENGE_LEAVE_Reapond(MUSocketConnectEventArgs e)
    {
        // Two fields, a role type and a role id, are passed to the scene so it can remove that
        // role.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, e.CmdID)) return;

        int roleType = System.Convert.ToInt32(e.fields[0]);
        int roleID = System.Convert.ToInt32(e.fields[1]);
        scene.ServerRoleLeave(roleType, roleID);
    }

    /// <summary>
    /// 进入场景返回
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_CHALLENGE_ENTER_Reapond(MUSocketConnectEventArgs e)
    {

        // The main UI is switched on first, so the challenge arena opens with it visible.
        if (!uiVisible)
        {
            SwitchMainUI(true);
        }

        JingJiChangInfoLogic jjtui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;

        // A missing or closed arena window is opened and then looked up again; the later null
        // check covers the case where opening still gives no instance.
        if (null == jjtui || !jjtui.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingJiChangInfo, true, false, true, true);

            jjtui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) as JingJiChangInfoLogic;
        }
        if (null != jjtui && jjtui.isOpen())
        {
            // Enter state is set with a time of 5.
            jjtui.InitState(SceneStates.Enter, 5);
        }

        // The task box is hidden and the top buttons are turned off while in the challenge, and
        // each step is skipped if its UI logic is null.
        if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.bSetVisible = false;
        }

        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.DisplayTopBtns(false);
        }
    }

    /// <summary>
    /// 同步失落之塔战斗信息
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_LOST_TOWER_SYN_BATTLEINFO_Reapond(MUSocketConnectEventArgs e)
    {
        // A failed deserialization is logged and stops the handler, so the tower window never gets
        // null data.
        LostTowerFightingData FightingInfo = DataHelperEx.BytesToObject<LostTowerFightingData>(e.bytesData, 0, e.bytesData.Length);
        if (null == FightingInfo)
        {
            MUDebug.LogError("CMD_SPR_LOST_TOWER_SYN_BATTLEINFO_Reapond  is error");
            return;
        }


        LostTowerInfoUILogic lostTowerInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) as LostTowerInfoUILogic;

        if (null != lostTowerInfoUILogic)
        {
            // When the tower info window is closed it is opened and looked up again before
            // InitLostTowerData runs; an instance that was missing at the first lookup means
            // nothing is updated.
            if (!lostTowerInfoUILogic.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LostTowerInfo, true, false, true, true);
                lostTowerInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) as LostTowerInfoUILogic;
            }
            if (null != lostTowerInfoUILogic)
            {
                lostTowerInfoUILogic.InitLostTowerData(FightingInfo);
            }
        }
    }
    void CMD_SPR_LOST_TOWER_FIGHTING_END_Reapond(MUSocketConnectEventArgs e)
    {
        // The end-of-fight payload is settlement data, and a null result is logged and stops the
        // handler.
        ActivityJieSuanData data = DataHelperEx.BytesToObject<ActivityJieSuanData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            MUDebug.LogError("CMD_SPR_LOST_TOWER_FIGHTING_END_Reapond  is error");
            return;
        }

        LostTowerResultUILogic lostTowerInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerJieSuan) as LostTowerResultUILogic;

        if (null != lostTowerInfoUILogic)
        {
            // The same open-then-look-up-again pattern is used here, with SetData receiving the
            // deserialized settlement.
            if (!lostTowerInfoUILogic.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LostTowerJieSuan, true, false, true, true);
                lostTowerInfoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerJieSuan) as LostTowerResultUILogic;
            }
            if (null != lostTowerInfoUILogic)
            {
                lostTowerInfoUILogic.SetData(data);
            }
        }
    }



    /// <summary>
    /// 返回精灵操作信息的错误代码
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_FAIRY_OPERATOR_ERROR_CODE_Reapond(MUSocketConnectEventArgs e)
    {
        // Unlike the other handlers there is no exact-count assertion: extra fields are ignored,
        // an empty array does nothing, and int.Parse throws on non-numeric text.
        if (e.fields.Length > 0)
        {
            int code = int.Parse(e.fields[0]);
            // Each listed FairyErrorCode member shows its own localized hint, and a code that
            // matches no case shows nothing.
            switch (code)
            {

                case (int)FairyErrorCode.DataError: Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWU4172"), 0); break; //数据错误
                case (int)FairyErrorCode.LvError: Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU4682"), 0); break; //等级不足	
                case (int)FairyErrorCode.GoldNoEnough: Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 0); break; //铜钱不足
                case (int)FairyErrorCode.NoHaveFairy: Super.HintMainText(TMLocalization.Get("STR_JINGLINGBUCUNZAI4683"), 0); break; //精灵不存在
                case (int)FairyErrorCode.NoHaveItem: Super.HintMainText(TMLocalization.Get("STR_DAOJUBUZU4483"), 0); break; //道具不足
                case (int)FairyErrorCode.LvMAX: Super.HintMainText(TMLocalization.Get("STR_YIDADAOZUIDADENG2496"), 0); break; //已达到最大等级
                case (int)FairyErrorCode.OperatorError: Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU4133"), 0); break; //参数错误
                case (int)FairyErrorCode.FeingdOutError: Super.HintMainText(TMLocalization.Get("STR_YIJINGCHAOCHULIAOSHANG4190"), 0); break; //已经超出了上阵精灵的最大数量
                case (int)FairyErrorCode.StatusError: Super.HintMainText(TMLocalization.Get("STR_YIJINGBEIZHANYONG4684"), 0); break; //已经被占用
                case (int)FairyErrorCode.FeingdinCountError: Super.HintMainText(TMLocalization.Get("STR_BUNENGTONGSHISHANGZHEN4191"), 0); break; //已经存在不能同时上阵
                case (int)FairyErrorCode.LingJingCountError: Super.HintMainText(TMLocalization.Get("STR_LINGJINGBUZU4685"), 0); break; //灵晶不足
                case (int)FairyErrorCode.KongXianBeiZhanyongError: Super.HintMainText(TMLocalization.Get("STR_KONGXIANDEJINGLINGBEI248"), 0); break; //放入背包的道具是空闲的精灵被展用卡
                case (int)FairyErrorCode.NoBaoKongJiangError: Super.HintMainText(TMLocalization.Get("STR_MORENBEIBAOKONGJIAN4687"), 0); break; //默认背包空间不够

                case (int)FairyErrorCode.NoOpen: Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0); break;//功能未开启
            }
        }
    }
    /// <summary>
    /// 返回精灵属性，被动技能信息
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_FAIRY_GET_PORPS_Reapond(MUSocketConnectEventArgs e)
    {
        // A null deserialization returns silently, and the attribute refresh reaches the fairy
        // window only while that window is open.
        FairyTotalAddProps total = DataHelperEx.BytesToObject<FairyTotalAddProps>(e.bytesData, 0, e.bytesData.Length);
        if (null == total)
        {
            return;
        }
        PetFightUILogic control = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLin_Main) as PetFightUILogic;
        if (null != control)
        {
            if (control.isOpen())
            {
                control.RefreshRightAttbute(total);
            }
        }
    }
    /// <summary>
    /// 失落之塔进入下一层返回
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_LOST_TOWER_ENTER_NEXT_FLOOR_END_Reapond(MUSocketConnectEventArgs e)
    {
        // At least two fields are required, but only the second is read as the code and the first
        // is ignored.
        if (e.fields.Length <= 1)
        {
            MUDebug.LogError("CMD_SPR_LOST_TOWER_ENTER_NEXT_FLOOR_END_Reapond  is error");
            return;
        }
        int loopCode = int.Parse(e.fields[1]);

        string temptString = string.Empty;
        // Only codes -1 to -7 map to messages; any other value, including 0 or a positive value,
        // leaves the string empty and no hint is shown.
        switch (loopCode)
        {
            case -1: temptString = TMLocalization.Get("STR_WANJIADANGQIANFUBEN4688"); break;
            case -2: temptString = TMLocalization.Get("STR_SHILUOZHITAYIDA4689"); break;
            case -3: temptString = TMLocalization.Get("STR_XIAYICENGBUSHISHI4690"); break;
            case -4: temptString = TMLocalization.Get("STR_XIAYICENGSHILUOZHI4691"); break;
            case -5: temptString = TMLocalization.Get("STR_CHUANGJIANFUBENSHIBAI4692"); break;
            case -6: temptString = TMLocalization.Get("STR_NINDANGQIANMEIYOUHUO4693"); break;
            case -7: temptString = TMLocalization.Get("STR_DANGQIANFUBENYIDA4694"); break;
        }

        if (!string.IsNullOrEmpty(temptString))
        {
            Super.HintMainText(temptString, 0);
        }
    }
    /// <summary>
    /// 返回失落皇城状态信息
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_LOSTCITY_STATE_Reapond(MUSocketConnectEventArgs e)
    {
        // The error log text names the enter command even though this handler processes the state
        // reply.
        LostCityGameState state = DataHelperEx.BytesToObject<LostCityGameState>(e.bytesData, 0, e.bytesData.Length);

        if (null == state)
        {
            MUDebug.LogError("CMD_SPR_LOSTCITY_ENTER_Reapond");
            return;
        }

        LostCityInfoUILogic lostCity = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_LostCityInfo) as LostCityInfoUILogic;

        // A missing or closed lost city window is opened and looked up again before
        // InitLostCityData receives the state.
        if (null == lostCity || !lostCity.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_LostCityInfo, true, false, true, true);

            lostCity = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_LostCityInfo) as LostCityInfoUILogic;
        }
        lostCity.InitLostCityData(state);
    }
    /// <summary>
    /// 进入失落皇城返回
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_LOSTCITY_ENTER_Reapond(MUSocketConnectEventArgs e)
    {
        // An empty field list is logged with MUDebug.Log rather than as an error, and the handler
        // returns.
        if (e.fields.Length <= 0)
        {
            MUDebug.Log("CMD_SPR_LOSTCITY_ENTER_Reapond error");
            return;
        }

        int code = int.Parse(e.fields[0]);

        // The code goes through GetLostCityErrorStr, and an empty result means no hint is shown.
        string desc = GetLostCityErrorStr(code);

        if (!string.IsNullOrEmpty(desc))
        {
            Super.HintMainText(desc, 0);
        }
    }

    /// <summary>
    /// Maps a lost city result code to localized text; casting any int to the enum does not throw,
    /// and a value that matches none of the listed members returns string.Empty.
    /// </summary>
    string GetLostCityErrorStr(int code)
    {
        LostCityErrorCode lostcitycode = (LostCityErrorCode)code;
        string desc = string.Empty;
        switch (lostcitycode)
        {
            case LostCityErrorCode.ERROR_FAIL: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_FAIL"); break;
            case LostCityErrorCode.ERROR_INVALID: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_INVALID"); break;
            case LostCityErrorCode.ERROR_NO_OPEN: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_NOOPEN"); break;
            case LostCityErrorCode.ERROR_LVL_NOENOUGH: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_LEVELNOENOUGH"); break;
            case LostCityErrorCode.ERROR_NO_ACTIVITY: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_ACTIVITYLOST"); break;
            case LostCityErrorCode.ERROR_NO_START: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_NOSTART"); break;
            case LostCityErrorCode.ERROR_TEAM_NOT_ENOUGH: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_NOFIGHTTEAM"); break;
            case LostCityErrorCode.ERROR_FULL: desc = DalbeNo.GetStringByLocalization("STR_ERROR_LOSTCITY_SELFFULL"); break;


        }
        return desc;
    }
    void CMD_SPR_FAIRY_GETQUALITY_TUJIAN_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;
        // A null or empty string leaves the stored value unchanged, and a non-empty one is stored
        // on roleData before PetDataController.SetTuJian and Global.SetTujian run.
        string quality = e.fields[0];
        if (!string.IsNullOrEmpty(quality))
        {
            Global.Data.roleData.FairyQualityTuJian = quality;
            PetDataController.SetTuJian();
            Global.SetTujian();
        }
    }

    #region 铭文
    /// <summary>
    /// 服务器返回 装备铭文 成功
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_ZhuangPeiMingWen_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        // A result of 0 means success; case 1 and the default both call IsDefeated, so every
        // non-zero code takes the same failure path.
        int result = Convert.ToInt32(e.fields[0]);

        switch (result)
        {
            case 0:
                // The success refresh reaches the inscription window only while it is open, so a
                // success that arrives after the window closed changes nothing on screen.
                MingWenLogic mwlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (null != mwlgic && mwlgic.isOpen())
                {
                    //装配成功
                    mwlgic.ServerMsgZhuangPei();
                }
                break;
            case 1:
                IsDefeated(result);
                break;
            default:
                IsDefeated(result);
                break;
        }

    }

    /// <summary>
    /// 服务器返回 协铭文成功
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_XieZaiMingWen_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;
        // As in the other inscription replies, 0 refreshes the open window and every other value
        // goes to IsDefeated.
        int result = Convert.ToInt32(e.fields[0]);

        //协下成功
        switch (result)
        {
            case 0:
                MingWenLogic mwlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (null != mwlgic && mwlgic.isOpen())
                {
                    mwlgic.XieXiaMinwWen();
                }
                break;
            case 1:
                IsDefeated(result);
                break;
            default:
                IsDefeated(result);
                break;
        }

    }

    /// <summary>
    /// 服务器返回 洗练 成功
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_XiLianMingWen_Reapond(MUSocketConnectEventArgs e)
    {
        // This reply is a deserialized object rather than fields, and its result member picks the
        // branch; a null object returns silently.
        EpigraphWashResultData xiLianResult = DataHelperEx.BytesToObject<EpigraphWashResultData>(e.bytesData, 0, e.bytesData.Length);
        if (null == xiLianResult)
        {
            return;
        }

        switch (xiLianResult.result)
        {
            case 0:
                MingWenLogic mwlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (null != mwlgic && mwlgic.isOpen())
                {
                    // On success the whole result object, not just the code, is handed to the
                    // inscription window.
                    mwlgic.XiLianServerData(xiLianResult);
                }
                break;
            case 1:
                IsDefeated(xiLianResult.result);
                break;
            default:
                IsDefeated(xiLianResult.result);
                break;
        }


    }

    /// <summary>
    /// 服务器返回 洗练状态 成功
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_XiLianCaoZuoMingWen_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        // A result of 0 calls BaoCunServerData on the open inscription window, and any other value
        // calls IsDefeated.
        int result = Convert.ToInt32(e.fields[0]);

        switch (result)
        {
            case 0:
                MingWenLogic mwlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (null != mwlgic && mwlgic.isOpen())
                {
                    mwlgic.BaoCunServerData();
                }
                break;
            case 1:
                IsDefeated(result);
                break;
            default:
                IsDefeated(result);
                break;
        }

    }

    /// <summary>
    /// 服务器返回 回收 成功
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_HuiShouMingWen_Reapond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;

        // A result of 0 calls HuiShouServerData on the open inscription window, and any other
        // value calls IsDefeated.
        int result = Convert.ToInt32(e.fields[0]);

        switch (result)
        {
            case 0:
                MingWenLogic mwlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (null != mwlgic && mwlgic.isOpen())
                {
                    mwlgic.HuiShouServerData();
                }
                break;
            case 1:
                IsDefeated(result);
                break;
            default:
                IsDefeated(result);
                break;
        }
    }
    /// <summary>
    /// 服务器返回 铭文 套装属性
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_MingWenTaoZhuangProperty_Reapond(MUSocketConnectEventArgs e)
    {
        // The deserialized list replaces the stored list reference as a whole, with no merging; a
        // null result returns early and keeps the previous list in Global.Data.
        List<EpigraphSuitData> taozhuangPropertyTempList = DataHelperEx.BytesToObject<List<EpigraphSuitData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == taozhuangPropertyTempList)
        {
            return;
        }
        //把返回的套装数据弄到全局数据里保存
        Global.Data.listEpigraphSuitData = taozhuangPropertyTempList;

    }

    #endregion

}
