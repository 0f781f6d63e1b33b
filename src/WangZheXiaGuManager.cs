/*
 * Keeps the client-side sign-up state of a team battle activity and turns server replies into UI
 * updates. Request methods send role-ID-based strings through GameUIFrameLogic.SendMessage. The
 * Respond methods parse the reply, either split fields in e.fields or a serialized object in
 * e.bytesData, update the static state and pass values to the matching window only when an
 * instance exists and is open. ClearAllData resets the sign-up fields and the last result.
 * Assigning IsSignUp also notifies JoiningDataManager, and the message-box callbacks are cached in
 * static delegates built on first use.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using Server.Data;
using AldaRix.GameEngine.Logic;
using Share.Protocol;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 王者峡谷逻辑管理器
/// 凡是需要控制存储，或者对UI数据进行修改的，都统一在该类中进行封装
/// 避免给UILogic加入额外的逻辑信息
/// </summary>
public class WangZheXiaGuManager
{
    /// <summary>
    /// Callbacks for the confirmation boxes, created the first time each box is shown and reused
    /// afterwards; they read the role ID and IsSignUp when clicked, not when created.
    /// </summary>
    static UIEventListener.VoidDelegate onEventYesDelegate;
    static UIEventListener.VoidDelegate onEventNoDelegate;
    static UIEventListener.VoidDelegate onEventNoorYesDelegate;
    static UIEventListener.VoidDelegate onEventNoNoDelegate;
    static UIEventListener.VoidDelegate onEventYesYesDelegate;
    static UIEventListener.VoidDelegate onEventBingHuoTeamChange;

    /// <summary>
    /// 每个怪的迷雾状态 怪ID , BuffID
    /// </summary>
    public static Dictionary<int, int> MonsterToGuangMu = new Dictionary<int, int>();

    /// <summary>
    /// Looks up the buff ID stored for the dying monster and passes it with state 0 to
    /// SetGuangMuState; monsters with no entry are ignored.
    /// </summary>
    public static void OnMonsterDie(int monsterId)
    {
        if (MonsterToGuangMu.ContainsKey(monsterId))
        {
            Global.Data.GameScene.SetGuangMuState(MonsterToGuangMu[monsterId], 0);
        }
    }

    #region 成员变量
    /// <summary>
    /// 是否已经报名
    /// </summary>
    private static bool mIsSignUp = false;
    /// <summary>
    /// 剩余时间
    /// </summary>
    private static int mLastTime = 0;
    /// <summary>
    /// 最近结果
    /// </summary>
    private static IronBloodResultData mRecentResultData = null;
    /// <summary>
    /// 报名时间  如果大于0 即为已报名
    /// </summary>
    private static long mSignUpTime = 0;
    #endregion

    #region 属性
    /// <summary>
    /// The setter calls JoiningDataManager.CheckJoinBHZG on every assignment, even when the value
    /// is unchanged; writing mIsSignUp directly would skip that call.
    /// </summary>
    public static bool IsSignUp
    {
        get { return mIsSignUp; }
        private set
        {
            mIsSignUp = value;
            JoiningDataManager.CheckJoinBHZG(value);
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

    public static long SignUpTime
    {
        get { return mSignUpTime; }
    }
    #endregion

    #region 公有方法
    /// <summary>
    /// Resets the flag through the property, so JoiningDataManager is notified, and clears the time
    /// fields and the last result; MonsterToGuangMu is left as is.
    /// </summary>
    public static void ClearAllData()
    {
        IsSignUp = false;
        mSignUpTime = 0;
        mLastTime = 0;
        mRecentResultData = null;
    }

    #region 报名相关
    /// <summary>
    /// Field 0 is the result code, and some codes also read field 1. Codes not listed are ignored,
    /// and a non-numeric field 0 makes int.Parse throw.
    /// </summary>
    public static void RespondError(MUSocketConnectEventArgs e)
    {
        BingHuo_Error errorType = (BingHuo_Error)int.Parse(e.fields[0]);
        switch (errorType)
        {
            case BingHuo_Error.Error_SingUp_Succeed:                            //报名成功
                {
                    // Field 1 is stored as the sign-up time, then the battle window is closed if
                    // open and the activity window is opened in its place.
                    mSignUpTime = long.Parse(e.fields[1]);
                    IsSignUp = true;
                    ActivityBingHuoUILogic activityBingHuoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGu) as ActivityBingHuoUILogic;
                    if (activityBingHuoUILogic != null && activityBingHuoUILogic.isOpen())
                    {
                        activityBingHuoUILogic.Close();
                    }

                    //报名成功后直接返回活动界面
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true);
                }
                break;
            case BingHuo_Error.Error_SingUp_UnSingUpSucceed:                   //取消报名成功
                {
                    IsSignUp = false;

                    //取消报名后，修改王者峡谷的界面报名按钮，如果界面已经开启。修改按钮状态
                    ActivityBingHuoUILogic activityBingHuoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGu) as ActivityBingHuoUILogic;
                    if (activityBingHuoUILogic != null && activityBingHuoUILogic.isOpen())
                    {
                        activityBingHuoUILogic.SetUIJoinType(false);
                    }
                }
                break;
            case BingHuo_Error.Error_SingUp_MatchSucceed:
                {
                    // A completed match and a failed condition both clear the flag; the two cases
                    // differ only in the hint shown.
                    IsSignUp = false;
                    Super.HintMainText(TMLocalization.Get("STR_PIPEICHENGGONGZHENGZAI5044"));
                }
                break;
            case BingHuo_Error.Error_SingUp_Condition:
                {
                    IsSignUp = false;
                    Super.HintMainText(TMLocalization.Get("STR_BAOMINGSHIBAI5045"));
                }
                break;
            case BingHuo_Error.Error_SingUp_AlreadySingUp:
                {
                    // This reply leaves IsSignUp untouched but sets the open window's join button
                    // to the joined state.
                    Super.HintMainText(TMLocalization.Get("STR_YIJINGBAOMINGQINGNAI5046"));

                    ActivityBingHuoUILogic activityBingHuoUILogic =
                        GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGu) as ActivityBingHuoUILogic;
                    if (activityBingHuoUILogic != null && activityBingHuoUILogic.isOpen())
                    {
                        activityBingHuoUILogic.SetUIJoinType(true);
                    }
                }
                break;
            case BingHuo_Error.Error_SingUp_MustBeTeamLeader:
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5047"));
                }
                break;
            case BingHuo_Error.Error_SingUp_UnSingUp_TeamLeader:           //队长取消后提示
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5048"));
                }
                break;
            case BingHuo_Error.Error_SingUp_NoTimes:
                {
                    string str = TMLocalization.Get("STR_JINRIYIDAZUIDA5049");
                    // Confirm resends a sign-up with both values 1; decline sends a cancel only if
                    // IsSignUp is still true when clicked.
                    if (onEventYesDelegate == null)
                    {
                        onEventYesDelegate =
                        (g) =>
                        {
                            //此时为 直接报名
                            string splitStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 1/*sign up*/, 1/*IsSkipConsume*/);
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStr);
                        };
                    }
                    UIEventListener.VoidDelegate yesDelegate = onEventYesDelegate;

                    if (onEventNoDelegate == null)
                    {
                        onEventNoDelegate =
                        (go) =>
                        {
                            if (IsSignUp)
                            {
                                //此时为 取消报名
                                string splitStrUnSignUp = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 0 /*sign up*/, 0/*IsSkipConsume*/);
                                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStrUnSignUp);
                            }
                        };
                    }

                    DalbeNo.MessageBox(str, yesDelegate, onEventNoDelegate).SetParam(new int[] { -1, 0 });
                }
                break;
            case BingHuo_Error.Error_SingUp_OtherPlayer_NoTimes:  // 有队员 今天已经参加了5次   只有队长有权捏
                {
                    // Field 1 is inserted into the text; the choices match the NoTimes case but go
                    // through their own cached delegates.
                    string str = string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]);
                    if (onEventYesYesDelegate == null)
                    {
                        onEventYesYesDelegate =
                        (go) =>
                        {
                            //此时为 直接报名
                            string splitStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 1/*sign up*/, 1/*IsSkipConsume*/);
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStr);
                        };
                    }
                    UIEventListener.VoidDelegate yesyesDelegate = onEventYesYesDelegate;

                    if (onEventNoNoDelegate == null)
                    {
                        onEventNoNoDelegate =
                        (go) =>
                        {
                            if (IsSignUp)
                            {
                                //此时为 取消报名
                                string splitStrUnSignUp = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 0 /*sign up*/, 0/*IsSkipConsume*/);
                                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStrUnSignUp);
                            }
                        };
                    }
                    DalbeNo.MessageBox(str, yesyesDelegate, onEventNoNoDelegate).SetParam(new int[] { -1, 0 });
                }
                break;
            case BingHuo_Error.Error_SingUp_TeamMemberLevelLimite:   //组队时候 队员等级太低
                {
                    string str = string.Format(TMLocalization.Get("STR_ZHANDOULIGUODIGAO5145"), e.fields[1]);
                    // Only a confirm callback is given, so declining sends nothing; accepting
                    // sends the same sign-up with both values 1.
                    if (onEventNoorYesDelegate == null)
                    {
                        onEventNoorYesDelegate =
                        (go) =>
                        {
                            //此时为 直接报名
                            string splitStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, 1/*sign up*/, 1/*IsSkipConsume*/);
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStr);
                        };
                    }
                    DalbeNo.MessageBox(str, onEventNoorYesDelegate);
                }
                break;
            case BingHuo_Error.Error_SingUp_NoReachTime:               //活动没达到开启时间
                {
                    ActivityBingHuoUILogic activityBingHuoUILogic =
                        GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGu) as ActivityBingHuoUILogic;
                    // Before the opening time the open window's button is reset to not joined, and
                    // then a hint is shown.
                    if (activityBingHuoUILogic != null && activityBingHuoUILogic.isOpen())
                    {
                        activityBingHuoUILogic.SetUIJoinType(false);
                    }

                    Super.HintMainText(TMLocalization.Get("STR_HUODONGSHANGWEIKAIQI5052"));
                }
                break;
        }
    }
    /// <summary>
    /// Asks the player to sign up again after the team changed; confirm calls RequestJoin(true),
    /// and cancel has no callback.
    /// </summary>
    public static void RespondBingHuoTeamChange(MUSocketConnectEventArgs e)
    {
        string str = TMLocalization.Get("STR_DUIWUGAIBIANQINGZHONG5146");

        if (onEventBingHuoTeamChange == null)
        {
            onEventBingHuoTeamChange = (go) =>
            {
                RequestJoin(true);
            }
            ;
        }

        DalbeNo.MessageBox(str, onEventBingHuoTeamChange, null, TMLocalization.Get("STR_BAOMING5055"), TMLocalization.Get("STR_Common_Cancel"));
    }

    public static void RequestJoin(bool isJoin)
    {
        // Sends the role ID, 1 to join or 0 to cancel, and a third value that is 0 in both cases,
        // unlike the message-box paths, which send 1.
        string splitStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID, isJoin ? 1 : 0, isJoin ? 0 : 0);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_SINGUP, splitStr);
    }

    #endregion

    #region 窗口信息
    public static void RequestServerInfo()
    {
        // Nothing is sent unless the player is in game.
        if (!Global.Data.PlayGame)
        {
            return;
        }

        string splitStr = TMTools.GetStringWithSplitStr(":", Global.Data.roleData.RoleID);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QUERY_POINT_INFO, splitStr);
    }

    /// <summary>
    /// Reply layout: fields 0 to 3 go only to SetUIInfo, field 4 is the remaining time, field 5 is
    /// "1" when signed up and field 6 is the sign-up time. The stored state is updated even when
    /// the window is closed.
    /// </summary>
    public static void RespondServerInfo(MUSocketConnectEventArgs e)
    {
        mLastTime = int.Parse(e.fields[4]);
        IsSignUp = (e.fields[5] == "1" ? true : false);

        ActivityBingHuoUILogic activityBingHuoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGu) as ActivityBingHuoUILogic;
        if (activityBingHuoUILogic != null && activityBingHuoUILogic.isOpen())
        {
            activityBingHuoUILogic.SetUIInfo(int.Parse(e.fields[0]), int.Parse(e.fields[1]), e.fields[2], int.Parse(e.fields[3]), mLastTime, IsSignUp);
        }

        mSignUpTime = long.Parse(e.fields[6]);
    }
    #endregion

    #region 战斗中信息更新
    public static void RespondBattleInfo(MUSocketConnectEventArgs e)
    {
        // The reply is parsed only while the info window is open, so while it is closed the data
        // is dropped.
        WangZheXiaGuInfo uiInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) as WangZheXiaGuInfo;
        if (uiInfo != null && uiInfo.isOpen())
        {
            BH_Battle_Side side = (BH_Battle_Side)int.Parse(e.fields[0]);
            int iceScorePercentage = 0;
            int fireScorePercentage = 0;
            // Fields 12 and 13 are read only when there are at least 14 fields and default to 0
            // otherwise; fields 1 to 9 are passed to SetData in order.
            if (e.fields.Length > 13)
            {
                iceScorePercentage = Global.SafeConvertToInt32(e.fields[12]);
                fireScorePercentage = Global.SafeConvertToInt32(e.fields[13]);
            }
            uiInfo.SetData(side, int.Parse(e.fields[1]), int.Parse(e.fields[2]), double.Parse(e.fields[3]), double.Parse(e.fields[4]), int.Parse(e.fields[5]), int.Parse(e.fields[6]), int.Parse(e.fields[7]), int.Parse(e.fields[8]), int.Parse(e.fields[9]), iceScorePercentage, fireScorePercentage);

            // A value of 1 in field 10 calls SceneInit with mode 1 and field 11.
            if (int.Parse(e.fields[10]) == 1)
            {
                uiInfo.SceneInit(1, int.Parse(e.fields[11]));
            }
        }
    }
    /// <summary>
    /// Deserializes e.bytesData into WarBroadcastData and ignores a null result. Kill-count
    /// broadcasts go to the main UI only if it is open; every other type first makes sure the
    /// GodLike window is open.
    /// </summary>
    public static void RespondBraodCast(MUSocketConnectEventArgs e)
    {
        WarBroadcastData data = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            return;
        }
        Battle_BroadCast_Type type = (Battle_BroadCast_Type)data.type;
        if (type == Battle_BroadCast_Type.Type_KillCount)
        {
            int killNum = data.killNum;
            MainUILogic ui = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.SetContinueKillCount(killNum);
            }
        }
        else
        {
            GodLikeUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
            // The window is opened even for BossBeHert and ZLMonster, which add nothing to its
            // queue.
            if (ui == null || ui.isOpen() == false)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GodLike, true, false);
                ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
                if (ui == null)
                {
                    return;
                }
            }

            switch (type)
            {
                case Battle_BroadCast_Type.Type_ContinueKill:
                    // Each displayed type enqueues its own GodLikeData copy of the broadcast and
                    // then calls TweenFinish on the window.
                    GodLikeData dataKill = new GodLikeData();
                    dataKill.Copy(data);
                    ui.dataQueue.Enqueue(dataKill);
                    ui.TweenFinish();
                    break;
                case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                    GodLikeData dataTargetKill = new GodLikeData();
                    dataTargetKill.Copy(data);
                    ui.dataQueue.Enqueue(dataTargetKill);
                    ui.TweenFinish();
                    break;
                case Battle_BroadCast_Type.Type_BossBeHert:
                    break;
                case Battle_BroadCast_Type.Type_GuangMu:
                    GodLikeData dataGuangMu = new GodLikeData();
                    dataGuangMu.Copy(data);
                    ui.dataQueue.Enqueue(dataGuangMu);
                    ui.TweenFinish();
                    break;
                case Battle_BroadCast_Type.Type_ZLMonster:
                    break;
                case Battle_BroadCast_Type.Type_FirstKill:
                    GodLikeData dataFirstKill = new GodLikeData();
                    dataFirstKill.Copy(data);
                    ui.dataQueue.Enqueue(dataFirstKill);
                    ui.TweenFinish();
                    break;
            }
        }
    }

    public static void RespondBattleStartTime(MUSocketConnectEventArgs e)
    {
        // Acts only when a window instance already exists: it is opened if closed and fetched
        // again before field 0 is passed to SetTimeToBegin.
        WangZheXiaGuInfo uiInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) as WangZheXiaGuInfo;
        if (uiInfo != null)
        {
            if (!uiInfo.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo, true, false);
            }
            uiInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) as WangZheXiaGuInfo;

            int isOpen = int.Parse(e.fields[0]);
            uiInfo.SetTimeToBegin(isOpen);
        }
    }

    public static void RespondBattleResult(MUSocketConnectEventArgs e)
    {
        //当前不是王者峡谷,广播过来的直接不响应
        SceneUIClasses eui = Global.GetMapSceneUIClass();
        // Results that arrive outside that map scene are dropped before anything is stored.
        if (eui != SceneUIClasses.WangZheXiaGu)
        {
            return;
        }

        // The result is stored even if the info window is closed; an open window gets SceneInit
        // with mode 2.
        mRecentResultData = DataHelperEx.BytesToObject<IronBloodResultData>(e.bytesData, 0, e.bytesData.Length);
        WangZheXiaGuInfo uiInfo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WangZheXiaGuInfo) as WangZheXiaGuInfo;
        if (uiInfo != null && uiInfo.isOpen())
        {
            uiInfo.SceneInit(2, 0);
        }
        // bSucceed 2 plays one CG for every player; values 1 and anything else select the two
        // branches below.
        if (mRecentResultData.bSucceed == 2)//平局，不出结算界面，出个cg搞一下
        {
            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("BingHuoPing", true)));
        }
        else
        {
            Share.Protocol.IronBloodResult dataResult = mRecentResultData.GetBattleResultByRoleID(Global.Data.RoleID);

            // A player missing from the result gets no CG.
            if (dataResult == null)
            {
                return;
            }

            BH_Battle_Side roleSide = (BH_Battle_Side)dataResult.nPlayerSide;

            string str = string.Empty;
            // Traced through both branches, an ice or fire player on the winning side gets a Bing
            // parameter and one on the losing side a Huo parameter. BattleResultType 0 picks the
            // Boss variant, and any other value the Ji variant. Example: the fire side wins, the
            // player is on fire, type 0, so BingBoss is used.
            if (mRecentResultData.bSucceed == 1)//冰方赢
            {
                switch (roleSide)
                {
                    case BH_Battle_Side.Side_Ice:
                        if (mRecentResultData.BattleResultType == 0)
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("BingBoss", true)));
                        }
                        else
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("BingJi", true)));
                        }
                        break;
                    case BH_Battle_Side.Side_Fire:
                        if (mRecentResultData.BattleResultType == 0)
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("HuoBoss", true)));
                        }
                        else
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("HuoJi", true)));
                        }
                        break;
                }
            }
            else//火方赢
            {
                switch (roleSide)
                {
                    case BH_Battle_Side.Side_Ice:
                        if (mRecentResultData.BattleResultType == 0)
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("HuoBoss", true)));
                        }
                        else
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("HuoJi", true)));
                        }
                        break;
                    case BH_Battle_Side.Side_Fire:
                        if (mRecentResultData.BattleResultType == 0)
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("BingBoss", true)));
                        }
                        else
                        {
                            Super.CgCtrl.TriggleCgEvent(int.Parse(ConfigSystemParam.GetSystemParamByName("BingJi", true)));
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first config row whose ZhanLiLimit "min,max" contains fightNum, inclusive at
    /// both ends, with max -1 meaning no upper bound. Rows are tried in enumerator order, null rows
    /// are skipped, and null is returned when none matches. Example: "5000,-1" matches 8000 and
    /// "0,4999" does not.
    /// </summary>
    public static BingHuoVO GetXmlDataByFightNum(int fightNum)
    {
        DictionaryView<int, BingHuoVO>.Enumerator enumerator = BingHuoVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, BingHuoVO> kvp = enumerator.Current;
            BingHuoVO xml = kvp.Value;
            if (xml == null)
            {
                continue;
            }

            string[] strings = xml.ZhanLiLimit.Split(',');
            // A row without a comma makes strings[1] throw, and non-numeric parts make
            // Convert.ToInt32 throw.
            int min = Convert.ToInt32(strings[0]);
            int max = Convert.ToInt32(strings[1]);
            max = max == -1 ? int.MaxValue : max;
            if (fightNum >= min && fightNum <= max)
            {
                return xml;
            }
        }
        return null;
    }
    #endregion

    #endregion
}

/// <summary>
/// Plain container for one player's settlement values and the per-player ranking rows; it has no
/// logic.
/// </summary>
public class WangZheXiaGuJieSuanData
{
    public bool isWin;
    public int myScore;
    public int myRank;
    public int gold;
    public int exp;
    public List<GoodsData> goods;
    public List<WangZheXiaGuPersonData> personDatas;
}

/// <summary>
/// One row of that ranking.
/// </summary>
public class WangZheXiaGuPersonData
{
    public int rank;
    public string playerName;
    public string zhanMengName;
    public int killNum;
    public int score;
}
