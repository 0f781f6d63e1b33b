/*
 * Client-side handling for the dragon battle activity. Request methods send sign-up and query
 * commands through GameUIFrameLogic.SendMessage. Respond methods parse server replies, given
 * either as string fields or as serialized bytes, into static state and push that state into
 * whichever related windows are open. Sign-up state, the remaining-time value, the sign-up
 * timestamp and the latest battle result sit in static fields, so every window reads the same
 * values. RespondError turns result codes into hints, dialogs and window changes, and the
 * battle-time methods drive the in-battle info window, broadcast popups and the delayed result
 * screen.
 */
using System;
using Server.Data;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Common;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Share.Protocol;
using Object = System.Object;
using Global = AldaRix.GameEngine.Logic.Global;
using TCPGameServerCmds = AldaRix.GameEngine.Network.TCPGameServerCmds;

public class DragonBattleManager
{
    /// <summary>
    /// Backing field for IsSignUp; assign through the property so JoiningDataManager is told of
    /// each change.
    /// </summary>
    static bool mIsSignUp = false;
    /// <summary>
    /// Taken from field 4 of the server-info reply and forwarded to the windows; stays zero until
    /// the first reply.
    /// </summary>
    static int mLastTime = 0;
    /// <summary>
    /// Last battle result decoded in RespondBattleResult; null until a result arrives in the dragon
    /// battle scene, and afterwards replaced by each later result rather than cleared.
    /// </summary>
    private static IronBloodResultData mRecentResultData;
    public static bool IsSignUp
    {
        get { return mIsSignUp; }
        // Every assignment calls JoiningDataManager.CheckJoinDragonBattle, even when the value
        // does not change, so sign-up changes inside this class should always go through the
        // property.
        private set
        {
            mIsSignUp = value;
            JoiningDataManager.CheckJoinDragonBattle(value);
        }
    }

    public static int LastTime
    {
        get { return mLastTime; }
    }

    public static IronBloodResultData RecentResultData
    {
        get { return mRecentResultData; }
    }

    /// <summary>
    /// Set from field 1 of a sign-up success code and from field 6 of the server-info reply.
    /// </summary>
    static long mSignUpTime = 0;

    public static long SignUpTime
    {
        get { return mSignUpTime; }
    }

    /// <summary>
    /// Holds the dialog most recently opened by RespondError or RespondTieXueTeamChange; each new
    /// dialog overwrites the reference.
    /// </summary>
    public static MsgBoxUILogic msgBoxUI;
    /// <summary>
    /// Dispatches on the result code in field 0, and some codes also read field 1, either as a
    /// timestamp or as a value formatted into the message. Codes not listed here leave both state
    /// and UI untouched.
    /// </summary>
    public static void RespondError(MUSocketConnectEventArgs e)
    {
        BingHuo_Error error_type = (BingHuo_Error)int.Parse(e.fields[0]);
        switch (error_type)
        {
            case BingHuo_Error.Error_SingUp_Succeed:
                // The timestamp is stored before IsSignUp is set, so SignUpTime is already current
                // when the setter's notification runs.
                mSignUpTime = long.Parse(e.fields[1]);
                IsSignUp = true;
                DragonBattleUILogic dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonBattle) as DragonBattleUILogic;
                if (dragonUI != null && dragonUI.isOpen())
                {
                    dragonUI.Close();
                }
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
                break;
            case BingHuo_Error.Error_SingUp_UnSingUpSucceed:
                IsSignUp = false;
                DragonBattleUILogic tieXueUI1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonBattle) as DragonBattleUILogic;
                if (tieXueUI1 != null && tieXueUI1.isOpen())
                {
                    tieXueUI1.SetUIJoinType(false);
                }
                break;
            case BingHuo_Error.Error_SingUp_MatchSucceed:
                // A completed match clears the local sign-up flag.
                IsSignUp = false;
                Super.HintMainText(TMLocalization.Get("STR_PIPEICHENGGONGZHENGZAI5044"));
                break;
            case BingHuo_Error.Error_SingUp_Condition:
                IsSignUp = false;
                Super.HintMainText(TMLocalization.Get("STR_BAOMINGSHIBAI5045"));
                break;
            // The player is already signed up, so the open window is switched to the joined state
            // without IsSignUp itself being changed.
            case BingHuo_Error.Error_SingUp_AlreadySingUp:
                Super.HintMainText(TMLocalization.Get("STR_YIJINGBAOMINGQINGNAI5046"));
                DragonBattleUILogic dragonUI4 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonBattle) as DragonBattleUILogic;
                if (dragonUI4 != null && dragonUI4.isOpen())
                {
                    dragonUI4.SetUIJoinType(true);
                }
                break;
            case BingHuo_Error.Error_SingUp_MustBeTeamLeader:
                Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5047"));
                break;
            case BingHuo_Error.Error_SingUp_UnSingUp_TeamLeader:
                Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5048"));
                break;
            // When no attempts remain, a player in a team gets only an informational box, while a
            // solo player gets a box with two actions.
            case BingHuo_Error.Error_SingUp_NoTimes:
                if (TeamManager.IsInTeam(Global.Data.roleData.RoleID))
                {
                    msgBoxUI = DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_JINRIYIDAZUIDA5049"));
                }
                else
                {
                    string text1 = TMLocalization.Get("STR_JINRIYIDAZUIDA5049");
                    // The first action resends the sign-up command with the values 1 and 1 after
                    // the role ID.
                    UIEventListener.VoidDelegate ActionA1 = (h) =>
                    {
                        string values1 = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 1, 1);
                        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_SINGUP, values1);
                    };
                    // The second action sends the values 0 and 0, and only while IsSignUp is still
                    // true; otherwise it does nothing.
                    UIEventListener.VoidDelegate ActionB1 = (h) =>
                    {
                        if (IsSignUp)
                        {
                            string values1 = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 0, 0);
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_SINGUP, values1);
                        }
                    };
                    msgBoxUI = DalbeNo.MessageBox(text1, ActionA1, ActionB1);
                    msgBoxUI.SetParam(-1, 0);
                }
                break;
            // Splits the same way as the case above, but the message includes field 1 and the solo
            // dialog offers only the resend action.
            case BingHuo_Error.Error_SingUp_OtherPlayer_NoTimes:
                if (TeamManager.IsInTeam(Global.Data.roleData.RoleID))
                {
                    msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]));
                }
                else
                {
                    string text2 = string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]);
                    UIEventListener.VoidDelegate ActionA2 = (h) =>
                    {
                        string values1 = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 1, 1);
                        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_SINGUP, values1);
                    };
                    msgBoxUI = DalbeNo.MessageBox(text2, ActionA2, null);
                    msgBoxUI.SetParam(-1, 0);
                }
                break;
            case BingHuo_Error.Error_SingUp_TeamMemberLevelLimite:
                msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_WANJIADENGJIBUFU5051"), e.fields[1]));
                break;
            // The activity has not opened yet, so the open window is reset to the not-joined state
            // before the hint appears.
            case BingHuo_Error.Error_SingUp_NoReachTime:
                DragonBattleUILogic dragonUI1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonBattle) as DragonBattleUILogic;
                if (dragonUI1 != null && dragonUI1.isOpen())
                {
                    dragonUI1.SetUIJoinType(false);
                }
                Super.HintMainText(TMLocalization.Get("STR_HUODONGSHANGWEIKAIQI5052"));
                break;
            case BingHuo_Error.Error_SingUp_MatchNotSucceed:
                Super.HintMainText(TMLocalization.Get("STR_PIPEISHIBAIQINGZHONG5053"));
                break;
            case BingHuo_Error.Error_SingUp_ActiveOver:
                Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJINGJIESHU1787"));
                break;
        }

    }

    /// <summary>
    /// The confirm action re-enters through the team flow when the current team target is 23, and
    /// otherwise signs up directly through RequestJoin(true).
    /// </summary>
    public static void RespondTieXueTeamChange(MUSocketConnectEventArgs e)
    {
        string text3 = TMLocalization.Get("STR_DUIWUGAIBIANQINGZHONG5054");
        UIEventListener.VoidDelegate ActionAller = (h) =>
        {
            if (TeamUIManager.CurTeamTarget == 23)
            {
                TeamUIManager.TeamEnterHandler(23);
            }
            else
            {
                RequestJoin(true);
            }
        };
        msgBoxUI = DalbeNo.MessageBox(text3, ActionAller, null, TMLocalization.Get("STR_BAOMING5055"), TMLocalization.Get("STR_Common_Cancel"));
    }

    /// <summary>
    /// Joins the role ID, 1 for join or 0 for leave, and a trailing 0 with ':' and sends the result
    /// as the sign-up command.
    /// </summary>
    public static void RequestJoin(bool isJoin)
    {
        string values = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, (isJoin ? 1 : 0), (isJoin ? 0 : 0));
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_SINGUP, values);
    }
    /// <summary>
    /// Does nothing unless Global.Data.PlayGame is set; otherwise it queries point info for the
    /// current role.
    /// </summary>
    public static void RequestServerInfo()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string values = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DRAGONCASTLE_QUERY_POINT_INFO, values);
    }

    /// <summary>
    /// Expects at least seven fields. Fields 0 to 3 go straight to the window, 4 is the remaining
    /// time, 5 is the sign-up flag (only "1" counts as signed up), and 6 is the sign-up timestamp.
    /// </summary>
    public static void RespondServerInfo(MUSocketConnectEventArgs e)
    {
        mLastTime = int.Parse(e.fields[4]);
        // IsSignUp is set before the window update, so SetUIInfo receives the new flag.
        IsSignUp = string.Equals(e.fields[5], "1");
        DragonBattleUILogic dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonBattle) as DragonBattleUILogic;
        if (dragonUI != null && dragonUI.isOpen())
        {
            dragonUI.SetUIInfo(
                   int.Parse(e.fields[0]),
                   int.Parse(e.fields[1]),
                   e.fields[2],
                   int.Parse(e.fields[3]), mLastTime, IsSignUp);
        }

        ActityBaseUILogic activityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (activityUI != null && activityUI.isOpen())
        {
            // The activity list item gets a two-part string made of 0 and the remaining time.
            string str = TMTools.GetStringWithSplitStr(":", 0, mLastTime);
            activityUI.UpdateTheItem(ActivityTeamType.DragonBattle, str);
        }
        // The timestamp is stored only after the windows are updated, so during that update
        // SignUpTime still holds the previous value.
        mSignUpTime = long.Parse(e.fields[6]);
    }

    /// <summary>
    /// Updates the in-battle info window only if it is open; otherwise the reply is dropped. Fields
    /// 1 and 2 are never read, and -1 is passed in their place.
    /// </summary>
    public static void RespondBattleInfo(MUSocketConnectEventArgs e)
    {
        DragonBattleInfoLogic dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) as DragonBattleInfoLogic;
        if (dragonUI != null && dragonUI.isOpen())
        {
            BH_Battle_Side side = (BH_Battle_Side)int.Parse(e.fields[0]);
            int fightNum = 0;
            int monsterNum = 0;
            // Fields 12 and 13 are optional and are read only when at least 14 fields arrived. For
            // example, a 12-field reply yields fightNum 0 and monsterNum 0.
            if (e.fields.Length > 13)
            {
                fightNum = Global.SafeConvertToInt32(e.fields[12]);
                monsterNum = Global.SafeConvertToInt32(e.fields[13]);
            }
            dragonUI.SetData(side, -1, -1,
               Double.Parse(e.fields[3]),
               Double.Parse(e.fields[4]),
               int.Parse(e.fields[5]),
               int.Parse(e.fields[6]),
               int.Parse(e.fields[7]),
               int.Parse(e.fields[8]),
               int.Parse(e.fields[9]),
               fightNum,
               monsterNum);
            // A 1 in field 10 re-initialises the scene in mode 1, with field 11 as its argument.
            if (int.Parse(e.fields[10]) == 1)
            {
                dragonUI.SceneInit(1, int.Parse(e.fields[11]));
            }
        }
    }

    /// <summary>
    /// Decodes the broadcast from the raw bytes, and a payload that decodes to null is ignored.
    /// </summary>
    public static void RespondBraodCast(MUSocketConnectEventArgs e)
    {
        WarBroadcastData warBroadCastData = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);
        if (warBroadCastData == null)
        {
            return;
        }
        Battle_BroadCast_Type type = (Battle_BroadCast_Type)(warBroadCastData.type);
        // Kill-count updates go only to the main UI and return before the popup window is touched.
        if (type == Battle_BroadCast_Type.Type_KillCount)
        {
            int killNum = warBroadCastData.killNum;
            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (mainUILogic != null && mainUILogic.isOpen())
            {
                mainUILogic.SetContinueKillCount(killNum);
            }
            return;
        }
        // For every other type the GodLike window is opened if needed, even for types the switch
        // below ignores. If the window still cannot be found, the broadcast is dropped.
        GodLikeUILogic godUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
        if (godUI == null || !godUI.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GodLike, true);
            godUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
            if (godUI == null)
            {
                return;
            }
        }


        switch (type)
        {
            case Battle_BroadCast_Type.None:
                {
                    break;
                }
            // The four handled types share one path: copy the broadcast into a new queue entry,
            // enqueue it, then call TweenFinish. None, Type_BossBeHert and Type_ZLMonster add
            // nothing.
            case Battle_BroadCast_Type.Type_ContinueKill:
                {
                    GodLikeData killData = new GodLikeData();
                    killData.Copy(warBroadCastData);
                    godUI.dataQueue.Enqueue(killData);
                    godUI.TweenFinish();
                    break;
                }
            case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                {
                    GodLikeData killData = new GodLikeData();
                    killData.Copy(warBroadCastData);
                    godUI.dataQueue.Enqueue(killData);
                    godUI.TweenFinish();
                    break;
                }
            case Battle_BroadCast_Type.Type_BossBeHert:
                {
                    break;
                }
            case Battle_BroadCast_Type.Type_GuangMu:
                {
                    GodLikeData killData = new GodLikeData();
                    killData.Copy(warBroadCastData);
                    godUI.dataQueue.Enqueue(killData);
                    godUI.TweenFinish();
                    break;
                }
            case Battle_BroadCast_Type.Type_ZLMonster:
                {
                    break;
                }
            case Battle_BroadCast_Type.Type_FirstKill:
                {
                    GodLikeData killData = new GodLikeData();
                    killData.Copy(warBroadCastData);
                    godUI.dataQueue.Enqueue(killData);
                    godUI.TweenFinish();
                    break;
                }
        }
    }

    /// <summary>
    /// Acts only when the info window instance already exists. If closed, it is opened, then
    /// fetched again and given the countdown from field 0.
    /// </summary>
    public static void RespondBattleStartTime(MUSocketConnectEventArgs e)
    {
        DragonBattleInfoLogic dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) as DragonBattleInfoLogic;
        if (dragonUI != null)
        {
            if (!dragonUI.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_DragonBattleInfo, true, false, true, true, null);
            }

            dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) as DragonBattleInfoLogic;

            int fightTime = int.Parse(e.fields[0]);

            dragonUI.SetTimeToBegin(fightTime);
        }
    }

    /// <summary>
    /// Replies are ignored outside the dragon battle scene class, so RecentResultData only changes
    /// there.
    /// </summary>
    public static void RespondBattleResult(MUSocketConnectEventArgs e)
    {
        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
        if (mapType != SceneUIClasses.DragonBattle)
        {
            return;
        }

        mRecentResultData = DataHelperEx.BytesToObject<IronBloodResultData>(e.bytesData, 0, e.bytesData.Length);

        DragonBattleInfoLogic dragonUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_DragonBattleInfo) as DragonBattleInfoLogic;
        if (dragonUI != null && dragonUI.isOpen())
        {
            // If the info window is open, it is put into mode 4 with the ClearTime of the first
            // DragonBattle activity entry; a missing or empty list skips this step.
            ListView<ActivityAllVO> data = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.DragonBattle);
            if (data != null && data.Count > 0)
            {
                dragonUI.SceneInit(4, data[0].ClearTime);
            }
        }

        // The settlement window is scheduled to open once after 3 seconds, whether or not the info
        // window was open.
        float time = 3;
        UIHelper.DelayInvokeOnlyOnce(time, (s, e1) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI, true, true);
        });
    }

    /// <summary>
    /// Returns the first non-null, non-newcomer entry in enumeration order whose inclusive
    /// ZhanLiLimit range contains fightNum, where a max of -1 means no upper bound. For example,
    /// "1000,-1" with fightNum 5000 becomes 1000..int.MaxValue and matches. Returns null when no
    /// entry matches.
    /// </summary>
    public static IronBloodVO GetXmlDataByFightNum(int fightNum)
    {
        DictionaryView<int, IronBloodVO>.Enumerator enumerator = IronBloodVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            IronBloodVO vo = enumerator.Current.Value;
            if (vo == null || vo.NewPlayerTask) { continue; }
            // Expects two comma-separated integers, minimum first.
            string[] limits = vo.ZhanLiLimit.Split(',');
            int minFight = Convert.ToInt32(limits[0]);
            int maxFight = Convert.ToInt32(limits[1]);
            maxFight = maxFight == -1 ? int.MaxValue : maxFight;
            if (fightNum >= minFight && fightNum <= maxFight)
            {
                return vo;
            }
        }
        return null;
    }
}
