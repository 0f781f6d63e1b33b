/*
 * Client-side handling of the HuanYingSiYuan activity: requests are colon-separated strings sent
 * through GameUIFrameLogic with the CMD_SPR_HYSY commands, and replies are parsed into static
 * state and open windows. Request methods send the role ID plus flags. Respond methods receive
 * MUSocketConnectEventArgs and read either string fields or byte data deserialized by
 * DataHelperEx, updating sign-up status, counts, cached battle info and the latest result. Most
 * window updates first fetch the window by type and act only when it exists and is open, so a
 * reply that arrives while the window is closed changes only the static state. Message-box click
 * handlers are created once and kept in static fields, and the battle result is reshaped into
 * IronBloodResultData before a delayed result window is shown.
 */
using Server.Data;
using Share.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

/// <summary>
/// All members are static, so one set of sign-up and battle state is shared by every caller and
/// lasts until a server reply overwrites it; ClearCache resets only part of it.
/// </summary>
public class HuanYingSiYuanManager
{
    public const int SideTypeSideRed = 1;
    public const int SideTypeSideBlue = 2;
    /// <summary>
    /// Holds the last message box opened by RespondError or RespondTeamChange; each new box
    /// replaces the reference, so only the most recent one is kept.
    /// </summary>
    public static MsgBoxUILogic msgBoxUI;
    private static bool mIsSignUp;
    private static int mJoinTime;
    public static int mWinTimes;

    private static IronBloodResultData mRecentResultData;
    private static long mSignUpTime;

    /// <summary>
    /// Each click handler is created on first use and then reused, so repeated prompts attach the
    /// same delegate instance instead of a new closure.
    /// </summary>
    private static UIEventListener.VoidDelegate noTimesConfirmHandler;
    private static UIEventListener.VoidDelegate noTimesCancelHandler;
    private static UIEventListener.VoidDelegate otherNoTimesConfirmHandler;
    private static UIEventListener.VoidDelegate otherNoTimesCancelHandler;
    private static UIEventListener.VoidDelegate continueEnterHandler;
    private static UIEventListener.VoidDelegate giveUpEnterHandler;
    private static UIEventListener.VoidDelegate teamChangeSignUpHandler;
    private static System.EventHandler showResultHandler;
    public static bool IsSignUp
    {
        get
        {
            return mIsSignUp;
        }
        // Every assignment through the property, including one that sets the same value again, is
        // forwarded to JoiningDataManager.CheckJoinHYSY; ClearCache writes mIsSignUp directly and
        // skips that call.
        private set
        {
            mIsSignUp = value;
            JoiningDataManager.CheckJoinHYSY(value);
        }
    }

    /// <summary>
    /// Set from field 0 of the server-info reply and reset to 0 by ClearCache; nothing here
    /// increments it locally.
    /// </summary>
    public static int JoinTime
    {
        get
        {
            return mJoinTime;
        }
    }

    /// <summary>
    /// Reads mWinTimes, which RespondServerInfo assigns directly from field 1 of the server-info
    /// reply.
    /// </summary>
    public static int WinTimes
    {
        get
        {
            return mWinTimes;
        }
        private set
        {
            mWinTimes = value;
        }
    }

    /// <summary>
    /// Result of the latest battle in the HuanYingSiYuan scene, as converted by
    /// ConvertFromHYSYResultData. It is null until a result arrives, after ClearCache, and when the
    /// payload deserialized to null.
    /// </summary>
    public static IronBloodResultData RecentResultData
    {
        get
        {
            return mRecentResultData;
        }
    }

    /// <summary>
    /// Sign-up timestamp exactly as sent by the server, taken from field 1 on sign-up success and
    /// from field 3 of server info; it is not interpreted here.
    /// </summary>
    public static long SignUpTime
    {
        get
        {
            return mSignUpTime;
        }
    }

    /// <summary>
    /// Latest deserialized battle info; every reply replaces it, even with null, and ClearCache
    /// does not reset it.
    /// </summary>
    public static HYSYCopyBattleInfo CacheBattleInfo
    {
        get;
        private set;
    }

    public static HYSYSelfBattleInfo CacheSelfBattleInfo
    {
        get;
        private set;
    }

    /// <summary>
    /// Resets the sign-up flag, the join count, the sign-up time and the last result; the win count
    /// and both battle-info caches keep their values.
    /// </summary>
    public static void ClearCache()
    {
        mSignUpTime = 0;
        mJoinTime = 0;
        mRecentResultData = null;
        mIsSignUp = false;
    }

    /// <summary>
    /// Reshapes the server's per-side result into IronBloodResultData. The local role's own entry
    /// supplies the outcome and rewards, both side totals are copied, and every player of both
    /// sides becomes an IronBloodResult row.
    /// </summary>
    private static IronBloodResultData ConvertFromHYSYResultData(HYSYResultData data)
    {
        if (data == null)
        {
            return null;
        }
        IronBloodResultData result = new IronBloodResultData();
        HYSYResultInfo myResultData = null;

        // Looks for Global.Data.RoleID in the blue list first; the red search runs only inside
        // this block, after the blue search finds nothing.
        if (data.nBlueResultList != null)
        {
            bool isFound = false;
            for (int i = 0; i < data.nBlueResultList.Count; ++i)
            {
                if (data.nBlueResultList[i].nRoleID == Global.Data.RoleID)
                {
                    isFound = true;
                    myResultData = data.nBlueResultList[i];
                    break;
                }
            }

            if (!isFound && data.nRedResultList != null)
            {
                for (int i = 0; i < data.nRedResultList.Count; ++i)
                {
                    if (data.nRedResultList[i].nRoleID == Global.Data.RoleID)
                    {
                        isFound = true;
                        myResultData = data.nRedResultList[i];
                        break;
                    }
                }
            }
        }

        // If the role is found in neither list, only an error is logged and the reward fields keep
        // their IronBloodResultData defaults; the scores and the player list below are still
        // filled.
        if(myResultData == null)
        {
            MUDebug.LogError("幻影寺院结算信息中没有自己的信息");
        }
        else
        {
            result.bSucceed = myResultData.nResult;
            result.BattleResultType = myResultData.nFirstWin;
            result.dicGoods = myResultData.nAwardGoods;
            result.nBraveAward = myResultData.nAwardShengWang;
            result.nExpAward = myResultData.nAwardExp;
            result.nMoneyAward = 0;// 这个赛场本身没有金钱奖励
        }

        // Red maps to the fire side and blue to the ice side, which matches the side passed for
        // each list below.
        result.nFireSidePoint = data.nRedTotalScore;
        result.nIceSidePoint = data.nBlueTotalScore;
        result.pIronBloodResultList = new List<IronBloodResult>();

        // Blue players are added before red ones, and each rank is the index within its own side
        // plus one, so both sides start at 1: with 3 blue and 2 red players the list holds ranks
        // 1,2,3 and then 1,2. A null entry produces a null row, which is still added.
        if (data.nBlueResultList != null)
        {
            for (int i = 0; i < data.nBlueResultList.Count; ++i)
            {
                IronBloodResult resultItem = ConvertFrom(data.nBlueResultList[i], i + 1, BH_Battle_Side.Side_Ice);
                result.pIronBloodResultList.Add(resultItem);
            }
        }

        if (data.nRedResultList != null)
        {
            for (int i = 0; i < data.nRedResultList.Count; ++i)
            {
                IronBloodResult resultItem = ConvertFrom(data.nRedResultList[i], i + 1, BH_Battle_Side.Side_Fire);
                result.pIronBloodResultList.Add(resultItem);
            }
        }

        return result;
    }

    /// <summary>
    /// Builds one scoreboard row; the first-attacker, last-attacker and MVP flags are always false,
    /// and a null input gives null.
    /// </summary>
    private static IronBloodResult ConvertFrom(HYSYResultInfo data, int rank, BH_Battle_Side side)
    {
        if(data == null)
        {
            return null;
        }

        IronBloodResult resultItem = new IronBloodResult
        {
            bIsFirstAttacker = false,
            bIsLastAttacker = false,
            bIsMVP = false,
            headIconURL = data.nHeadIconURL,
            Level = data.nZhuanZhiLv,
            nDeadCount = data.nDeadCount,
            nKilledMonsterCount = data.nKillCount,
            nPaiMing = rank,
            nPlayerSide = (int)side,
            nRoleID = data.nRoleID,
            nSelfPoint = data.nSelfPoint,
            Occupation = data.nOccupation,
            openid = data.nOpenID
        };

        // The guild-name field holds the name of the player's server, looked up by nServerId; it
        // stays unset when the server data or that server's entry is missing.
        if (Global.Data.ServerData != null)
        {
            BuffServerInfo serverData = Global.Data.ServerData.GetServerInfo(data.nServerId);
            if(serverData != null)
            {
                resultItem.strGuildName = serverData.strServerName;
            }
        }
        resultItem.strRoleName = data.nStrRoleName;

        return resultItem;
    }

    /// <summary>
    /// Handles the sign-up status reply: field 0 is a BingHuo_Error code, and some codes also read
    /// field 1. Each code updates IsSignUp, shows a hint or a message box, or adjusts the activity
    /// window if it is open; codes not listed are ignored.
    /// </summary>
    public static void RespondError(MUSocketConnectEventArgs e)
    {
        int num = int.Parse(e.fields[0]);
        BingHuo_Error err = (BingHuo_Error)num;
        switch (err)
        {
            // Field 1 carries the sign-up time. The activity window is closed and the
            // KuaFuActivity window is opened.
            case BingHuo_Error.Error_SingUp_Succeed:
                mSignUpTime = long.Parse(e.fields[1]);
                IsSignUp = true;
                {
                    ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.Close();
                    }
                }
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KuaFuActivity, false, false, true, true);
                break;
            case BingHuo_Error.Error_SingUp_UnSingUpSucceed:
                IsSignUp = false;
                {
                    ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.SetUIJoinType(false);
                    }
                }
                break;
            // A successful match clears the signed-up state in the same way as a cancellation or a
            // failure.
            case BingHuo_Error.Error_SingUp_MatchSucceed:
                IsSignUp = false;
                Super.HintMainText(TMLocalization.Get("STR_PIPEICHENGGONGZHENGZAI5044"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case BingHuo_Error.Error_SingUp_Condition:
                IsSignUp = false;
                Super.HintMainText(TMLocalization.Get("STR_BAOMINGSHIBAI5045"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            // The server still holds the sign-up, so the window is switched to the joined state
            // while IsSignUp is left unchanged.
            case BingHuo_Error.Error_SingUp_AlreadySingUp:
                Super.HintMainText(TMLocalization.Get("STR_YIJINGBAOMINGQINGNAI5046"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                {
                    ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.SetUIJoinType(true);
                    }
                }
                break;
            case BingHuo_Error.Error_SingUp_MustBeTeamLeader:
                
                Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5047"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case BingHuo_Error.Error_SingUp_UnSingUp_TeamLeader:
               
                Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5048"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            // A team member sees only a plain notice, while a solo player gets a confirm/cancel
            // box. Confirm resends the sign-up as RoleID:1:1; cancel sends RoleID:0:0, but only if
            // IsSignUp is still true at the moment of the click.
            case BingHuo_Error.Error_SingUp_NoTimes:
                if (TeamManager.IsInTeam(Global.Data.roleData.RoleID))
                {
                    msgBoxUI = DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_JINRIYIDAZUIDA5049"));
                }
                else
                {
                    string content = TMLocalization.Get("STR_JINRIYIDAZUIDA5049");
                    if (noTimesConfirmHandler == null)
                    {
                        noTimesConfirmHandler = delegate(GameObject g)
                        {
                            string param = TMTools.GetStringWithSplitStr(":", new object[]
			                {
				                Global.Data.roleData.RoleID,
				                1,
				                1
			                });
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, param);
                        };
                    }
                    UIEventListener.VoidDelegate voidDelegate = noTimesConfirmHandler;
                    if (noTimesCancelHandler == null)
                    {
                        noTimesCancelHandler = delegate(GameObject g)
                        {
                            if (HuanYingSiYuanManager.IsSignUp)
                            {
                                string param = TMTools.GetStringWithSplitStr(":", new object[]
				                {
					                Global.Data.roleData.RoleID,
					                0,
					                0
				                });
                                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, param);
                            }
                        };
                    }
                    HuanYingSiYuanManager.msgBoxUI = DalbeNo.MessageBox(content, voidDelegate, noTimesCancelHandler, string.Empty, string.Empty, true, -1, null, null, true);
                    HuanYingSiYuanManager.msgBoxUI.SetParam(new int[]
			        {
				        -1,
				        0
			        });
                }
                break;
            // Same flow as the no-times case, except that the text is formatted with field 1 of
            // the reply and this case uses its own pair of cached handlers.
            case BingHuo_Error.Error_SingUp_OtherPlayer_NoTimes:
                if (TeamManager.IsInTeam(Global.Data.roleData.RoleID))
                {
                    msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]));
                }
                else
                {
                    string content = string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]);
                    if (otherNoTimesConfirmHandler == null)
                    {
                        otherNoTimesConfirmHandler = delegate(GameObject g)
                        {
                            string param = TMTools.GetStringWithSplitStr(":", new object[]
			                {
				                Global.Data.roleData.RoleID,
				                1,
				                1
			                });
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, param);
                        };
                    }
                    UIEventListener.VoidDelegate voidDelegate = otherNoTimesConfirmHandler;
                    if (otherNoTimesCancelHandler == null)
                    {
                        otherNoTimesCancelHandler = delegate(GameObject g)
                        {
                            if (HuanYingSiYuanManager.IsSignUp)
                            {
                                string param = TMTools.GetStringWithSplitStr(":", new object[]
				                {
					                Global.Data.roleData.RoleID,
					                0,
					                0
				                });
                                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, param);
                            }
                        };
                    }
                    HuanYingSiYuanManager.msgBoxUI = DalbeNo.MessageBox(content, voidDelegate, otherNoTimesCancelHandler, string.Empty, string.Empty, true, -1, null, null, true);
                    HuanYingSiYuanManager.msgBoxUI.SetParam(new int[]
			        {
				        -1,
				        0
			        });
                }
                break;
            // Field 1 of the reply is inserted into the level-limit message.
            case BingHuo_Error.Error_SingUp_TeamMemberLevelLimite:
                msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_WANJIADENGJIBUFU5051"), new object[]
			    {
				    e.fields[1]
			    }));
                break;
            // The window is reset to the not-joined state, but IsSignUp is left as it is.
            case BingHuo_Error.Error_SingUp_NoReachTime:
                {
                    ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.SetUIJoinType(false);
                    }
                    Super.HintMainText(TMLocalization.Get("STR_HUODONGSHANGWEIKAIQI5052"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            case BingHuo_Error.Error_SingUp_MatchNotSucceed:
                IsSignUp = false;
                
                Super.HintMainText(TMLocalization.Get("STR_PIPEISHIBAIQINGZHONG5053"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case BingHuo_Error.Error_SingUp_ActiveOver:
                IsSignUp = false;
                Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJINGJIESHU1787"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            // Clears the flag without showing any hint.
            case BingHuo_Error.Error_SingUp_OtherActivity:
                IsSignUp = false;
                break;
            // After the request-failure hint, the rank panel of the activity window is hidden if
            // that window is open.
            case BingHuo_Error.Error_HYSY_SendCmdToKuaFuGateFailed:
                Super.HintMainText(TMLocalization.Get("STR_QINGQIUSHUJUCHUCUO303"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                {
                    ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.SetRankUIVisible(false);
                    }
                }
                break;
            case BingHuo_Error.InHYSYBattleScene:
                Super.HintMainText(TMLocalization.Get("STR_YIJINGCHUYUHUODONG304"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ignores the reply's contents and always asks whether to continue. Confirm sends 1 and cancel
    /// sends 0 through RequestContinueEnterGame; this box is not stored in msgBoxUI.
    /// </summary>
    public static void RespondActivityStatus(MUSocketConnectEventArgs e)
    {
        string content = TMLocalization.Get("STR_NINCANJIADEHUANYING305");
        if (continueEnterHandler == null)
        {
            continueEnterHandler = delegate(GameObject a)
            {
                RequestContinueEnterGame(true);
            };
        }
        UIEventListener.VoidDelegate voidDelegate = continueEnterHandler;
        if (giveUpEnterHandler == null)
        {
            giveUpEnterHandler = delegate(GameObject b)
            {
                RequestContinueEnterGame(false);
            };
        }
        DalbeNo.MessageBox(content, voidDelegate, giveUpEnterHandler, string.Empty, string.Empty, true, -1, null, null, false);
    }

    /// <summary>
    /// Sends RoleID:1 or RoleID:0 with CMD_SPR_HYSY_ACTIVITY_STATUS; unlike the sign-up request it
    /// has no third field.
    /// </summary>
    public static void RequestContinueEnterGame(bool isJoin)
    {
        string param = TMTools.GetStringWithSplitStr(":", new object[]
		{
			Global.Data.RoleID,
			isJoin ? 1 : 0
		});
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_ACTIVITY_STATUS, param);
    }

    /// <summary>
    /// Offers a fresh sign-up after a team change. The message is followed by the name of the
    /// activity entry matching the player's level, wrapped in 【】, or by nothing when GetXmlDataByLv
    /// finds none.
    /// </summary>
    public static void RespondTeamChange(MUSocketConnectEventArgs e)
    {
        string subTitle = string.Empty;

        ActivityAllVO entry = HuanYingSiYuanManager.GetXmlDataByLv(Global.Data.roleData.Level);
        if (entry != null)
        {
            subTitle = string.Format("【{0}】", entry.HuoDongName);
        }

        string content = TMLocalization.Get("STR_DUIWUGAIBIANQINGZHONG306") + subTitle;
        if (teamChangeSignUpHandler == null)
        {
            teamChangeSignUpHandler = delegate(GameObject g)
            {
                // When the team target is 50, entry goes through TeamUIManager.TeamEnterHandler;
                // otherwise a plain sign-up is sent.
                if (TeamUIManager.CurTeamTarget == 50)
                {
                    TeamUIManager.TeamEnterHandler(50);
                }
                else
                {
                    RequestJoin(true);
                }
            };
        }
        // Only a confirm handler is passed, so the cancel button has no handler attached.
        HuanYingSiYuanManager.msgBoxUI = DalbeNo.MessageBox(content, teamChangeSignUpHandler, null, TMLocalization.Get("STR_BAOMING5055"), TMLocalization.Get("STR_Common_Cancel"), true, -1, null, null, true);
        HuanYingSiYuanManager.msgBoxUI.SetParam(new int[]
		{
			-1,
			0
		});
    }

    /// <summary>
    /// Sends RoleID:1:0 to sign up or RoleID:0:0 to cancel; the no-times prompts in RespondError
    /// send a third field of 1 instead.
    /// </summary>
    public static void RequestJoin(bool isJoin)
    {
        string param = TMTools.GetStringWithSplitStr(":", new object[]
		{
			Global.Data.roleData.RoleID,
			isJoin ? 1 : 0,
			0
		});
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, param);
    }

    /// <summary>
    /// Does nothing unless Global.Data.PlayGame is set; the reply is handled by RespondServerInfo.
    /// </summary>
    public static void RequestServerInfo()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string param = TMTools.GetStringWithSplitStr(":", new object[]
		{
			Global.Data.roleData.RoleID
		});
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_QUERY_UI_INFO, param);
    }

    /// <summary>
    /// Field layout: 0 is the join count, 1 the win count, 2 the signed-up flag, 3 the sign-up
    /// time, and 4 and 5 the level range. Only the exact string "1" counts as signed up, so "0" or
    /// any other text clears the flag. The level range is passed to the window but is not stored.
    /// </summary>
    public static void RespondServerInfo(MUSocketConnectEventArgs e)
    {
        mJoinTime = int.Parse(e.fields[0]);
        mWinTimes = int.Parse(e.fields[1]);
        IsSignUp = string.Equals(e.fields[2], "1");
        mSignUpTime = long.Parse(e.fields[3]);
        int minLevel = int.Parse(e.fields[4]);
        int maxLevel = int.Parse(e.fields[5]);
        ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.SetUIDataInfo(mJoinTime, mWinTimes, IsSignUp, minLevel, maxLevel);
        }

        // The KuaFuActivity list entry for this activity is refreshed as well, so both windows
        // show the new state.
        KuaFuActivityUILogic kaUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KuaFuActivity) as KuaFuActivityUILogic;
        if (kaUi != null && kaUi.isOpen())
        {
            kaUi.UpdateTheItem(ActivityTeamType.HuanYingSiYuan, string.Empty);
        }
    }

    /// <summary>
    /// Skipped unless PlayGame is set; the reply is handled by RespondBattleInfo.
    /// </summary>
    public static void RequestBattleInfo()
    {
        if(!Global.Data.PlayGame)
        {
            return;
        }
        string param = TMTools.GetStringWithSplitStr(":", new object[]
		{
            Global.Data.roleData.RoleID
		});
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_QUERY_BATTLE_INFO, param);
    }

    public static void RespondBattleInfo(MUSocketConnectEventArgs e)
    {
        // The cache is assigned before the null check, so a null deserialization result clears
        // CacheBattleInfo.
        HYSYCopyBattleInfo data = DataHelperEx.BytesToObject<HYSYCopyBattleInfo>(e.bytesData, 0, e.bytesData.Length);
        HuanYingSiYuanManager.CacheBattleInfo = data;
        if(data == null)
        {
            MUDebug.LogError("BattleInfo 为 NULL");
            return;
        }

        HuanYingSiYuanInfoLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) as HuanYingSiYuanInfoLogic;
        // Data is pushed only while the info window is open and the current map is the
        // HuanYingSiYuan scene; otherwise only the cached copy changes.
        if(ui != null && ui.isOpen() && Global.GetMapSceneUIClass() == AldaRix.GameFramework.Logic.SceneUIClasses.HuanYingSiYuan)
        {
            ui.SetData(data);
        }
    }

    /// <summary>
    /// Follows the same pattern as RespondBattleInfo for the player's own stats, which are stored
    /// in CacheSelfBattleInfo, including a null result.
    /// </summary>
    public static void RespondSelfBattleInfo(MUSocketConnectEventArgs e)
    {
        HYSYSelfBattleInfo info = DataHelperEx.BytesToObject<HYSYSelfBattleInfo>(e.bytesData, 0, e.bytesData.Length);
        HuanYingSiYuanManager.CacheSelfBattleInfo = info;
        if (info == null)
        {
            MUDebug.LogError("selfBattleInfo 为 NULL");
            return;
        }

        HuanYingSiYuanInfoLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) as HuanYingSiYuanInfoLogic;
        if (ui != null && ui.isOpen() && Global.GetMapSceneUIClass() == AldaRix.GameFramework.Logic.SceneUIClasses.HuanYingSiYuan)
        {
            ui.SetSelfData(info);
        }
    }

    /// <summary>
    /// Routes battle broadcasts: kill-count updates go to the main UI counter, and all other types
    /// go to the GodLike window, which is opened first if needed.
    /// </summary>
    public static void RespondBraodCast(MUSocketConnectEventArgs e)
    {
        WarBroadcastData result = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);
        if(result == null)
        {
            return;
        }

        Battle_BroadCast_Type broadcastType = (Battle_BroadCast_Type)result.type;
        int killCount = 0;
        MainUILogic mainUI;

        switch (broadcastType)
        {
            case Battle_BroadCast_Type.Type_KillCount:
                killCount = result.killNum;
                mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
                if (mainUI != null && mainUI.isOpen())
                {
                    mainUI.SetContinueKillCount(killCount);
                }
                // Returns here so the GodLike window is never opened for a plain kill-count
                // update.
                return;
            default:
                // For any other type the window is opened before the inner switch, so it opens
                // even for types that then queue nothing, such as Type_BossBeHert or
                // Type_ZLMonster.
                GodLikeUILogic godUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
                if (godUi == null || !godUi.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GodLike, true, false, true, true);
                    godUi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
                    if (godUi == null)
                    {
                        return;
                    }
                }

                // Four types copy the broadcast into a new GodLikeData, queue it and call
                // TweenFinish; all remaining types are dropped.
                switch (broadcastType)
                {
                    case Battle_BroadCast_Type.Type_ContinueKill:
                        {
                            GodLikeData godData = new GodLikeData();
                            godData.Copy(result);
                            godUi.dataQueue.Enqueue(godData);
                            godUi.TweenFinish();
                        }
                        break;
                    case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                        {
                            GodLikeData godData = new GodLikeData();
                            godData.Copy(result);
                            godUi.dataQueue.Enqueue(godData);
                            godUi.TweenFinish();
                        }
                        break;
                    case Battle_BroadCast_Type.Type_BossBeHert:
                        break;
                    case Battle_BroadCast_Type.Type_GuangMu:
                        {
                            GodLikeData godData = new GodLikeData();
                            godData.Copy(result);
                            godUi.dataQueue.Enqueue(godData);
                            godUi.TweenFinish();
                        }
                        break;
                    case Battle_BroadCast_Type.Type_ZLMonster:
                        break;
                    case Battle_BroadCast_Type.Type_FirstKill:
                        {
                            GodLikeData godData = new GodLikeData();
                            godData.Copy(result);
                            godUi.dataQueue.Enqueue(godData);
                            godUi.TweenFinish();
                        }
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Accepted only while the player is in the HuanYingSiYuan scene; in any other scene the
    /// payload is not even deserialized.
    /// </summary>
    public static void RespondBattleResult(MUSocketConnectEventArgs e)
    {
        SceneUIClasses sceneType = Global.GetMapSceneUIClass();
        if(sceneType != SceneUIClasses.HuanYingSiYuan)
        {
            return;
        }
        HYSYResultData result = DataHelperEx.BytesToObject<HYSYResultData>(e.bytesData, 0, e.bytesData.Length);
        // Stored for the result window; a null payload leaves mRecentResultData null.
        mRecentResultData = ConvertFromHYSYResultData(result);

        {
            HuanYingSiYuanInfoLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) as HuanYingSiYuanInfoLogic;
            if (ui != null && ui.isOpen())
            {
                // Switches the info window to its end-of-fight state right away, before the
                // delayed result window appears.
                ui.SceneInit(BattleStates.EndFight, 0);
            }
        }

        // After 3 seconds the TieXueJieSuanUI window opens, but only if the map is still
        // HuanYingSiYuan at that moment, so leaving the scene during the delay skips it.
        float time = 3f;
        if (showResultHandler == null)
        {
            showResultHandler = delegate(object s, EventArgs e1)
            {
                SceneUIClasses sceneType1 = Global.GetMapSceneUIClass();
                if (sceneType1 == SceneUIClasses.HuanYingSiYuan)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI, true, true, true, true);
                }
            };
        }
        UIHelper.DelayInvokeOnlyOnce(time, showResultHandler);
    }

    /// <summary>
    /// Skipped unless PlayGame is set; the reply is handled by RespondRankInfo.
    /// </summary>
    public static void RequestRankInfo()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string param = TMTools.GetStringWithSplitStr(":", new object[]
		{
			Global.Data.roleData.RoleID
		});
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HYSY_QUERY_RANK, param);
    }

    /// <summary>
    /// Passes the deserialized rank data, even when it is null, to the activity window if that
    /// window is open; nothing is cached.
    /// </summary>
    public static void RespondRankInfo(MUSocketConnectEventArgs e)
    {
        HYSYRankData result = DataHelperEx.BytesToObject<HYSYRankData>(e.bytesData, 0, e.bytesData.Length);

        {
            ActivityHYSYUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ActivityHYSY) as ActivityHYSYUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.SetRankInfo(result);
            }
        }
    }

    /// <summary>
    /// Returns the first ActivityAllVO, in enumeration order, whose ActivityTeam is 8100 and whose
    /// level range contains lv, or null if there is none. A MaxLevel of -1 means no upper limit:
    /// with MinLevel 100 and MaxLevel -1, level 350 passes because the bound becomes int.MaxValue.
    /// </summary>
    public static ActivityAllVO GetXmlDataByLv(int lv)
    {
        AldaRix.Common.DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            ActivityAllVO value = enumerator.Current.Value;
            if (value == null)
            {
                continue;
            }
            int Team = value.ActivityTeam;
            if (Team == 8100)
            {
                int minLevel = value.MinLevel;
                int maxLevel = value.MaxLevel;
                maxLevel = ((maxLevel != -1) ? maxLevel : 2147483647);
                if (lv >= minLevel && lv <= maxLevel)
                    return value;
            }
        }
        return null;
    }
}
