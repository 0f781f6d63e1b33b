/*
 * Handles server replies for battlefield-style activities. Each handler either reads text fields,
 * after AssertNetworkException checks their count, or deserializes a binary payload with
 * DataHelperEx.BytesToObject. It then pushes the result into a window only when GetOpenUI finds
 * that window open. Some replies are also kept in static holders such as FightTeamFightManager,
 * FightTeamPKInfoLogic and KuaFuMainUILogic, so they are not lost while a window is closed.
 * Several commands forward their event args to a shared handler, so the forwarded command must
 * carry the same payload layout. The blood castle handlers keep wave, kill and score counters on
 * this instance between messages and redraw the info panel from all four each time.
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
using AldaRix.GameEngine.Common;

/// <summary>
/// 播放区域: 战场类活动(王者战场, 战盟竞技, 罗兰城战, 幻影寺院)的服务器指令
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 王者战场

    /// <summary>
    /// Looks up the window instance by type and returns it cast to T only when it is open. A
    /// missing window, a window of another type (the as cast yields null) and a closed window all
    /// give null, so every caller only needs a null check before pushing data.
    /// </summary>
    private static T GetOpenUI<T>(E_UIWindows_Type winType) where T : TMUIBase
    {
        T logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(winType) as T;
        if (null != logic && logic.isOpen())
        {
            return logic;
        }
        return null;
    }

    /// <summary>
    /// 王者战场活动页的信息: 缓存起来, 活动界面打开时刷新
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_GET_PAGE_INFOR_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattlePageInfo info = DataHelperEx.BytesToObject<KingOfBattlePageInfo>(e.bytesData, 0, e.bytesData.Length);
        // A payload that fails to deserialize is ignored, and the cached page info keeps its
        // previous value.
        if (null == info)
        {
            return;
        }
        // The info is cached before the open-window check, so it is stored even when the activity
        // window is closed and only the screen update is skipped.
        FightTeamFightManager.FightTeamFightData = info;
        ActivityFightTeamFightUILogic logic = GetOpenUI<ActivityFightTeamFightUILogic>(E_UIWindows_Type.E_UIWindows_ActivityFightTeamFightUI);
        if (null != logic)
        {
            logic.SetData(info);
        }
        // 活动界面里战盟战场的卡片按新的活动页显示(同罗兰盛宴的回复)
        ActityBaseUILogic list = GetOpenUI<ActityBaseUILogic>(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic);
        if (null != list)
        {
            list.UpdateTheItem(ActivityTeamType.ZhanMengZhanChang);
        }
    }

    /// <summary>
    /// 双方的总积分
    /// </summary>
    private void CMD_CMD_SPR_KINGOFBATTLE_SIDE_SCORE_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleScoreData data = DataHelperEx.BytesToObject<KingOfBattleScoreData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        // The payload and the open info panel must both be present. A score that arrives while the
        // panel is closed is dropped, because nothing here caches it.
        if (null != data && null != logic)
        {
            logic.SetSideScoreData(data);
        }
    }

    /// <summary>
    /// 自己的积分和血量
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_SELF_SCORE_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleThisScoreData data = DataHelperEx.BytesToObject<KingOfBattleThisScoreData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != data && null != logic)
        {
            logic.SetMyScoreData(data);
        }
    }

    /// <summary>
    /// 双方水晶的血量
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_SIDE_HP_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleHpData data = DataHelperEx.BytesToObject<KingOfBattleHpData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != data && null != logic)
        {
            // Current HP only; the maximum values come from the name data handler below, which the
            // panel receives separately.
            logic.SetSideHP(data);
        }
    }

    /// <summary>
    /// 双方水晶的最大血量(进入战场时发一次)
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_SIDE_Name_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleNameData data = DataHelperEx.BytesToObject<KingOfBattleNameData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != data && null != logic)
        {
            logic.SetKingOfBattleNameData(data);
        }
    }

    /// <summary>
    /// 实时战况: 双方每个人的积分和击杀
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_RealPKInfor_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleRealPkInforData data = DataHelperEx.BytesToObject<KingOfBattleRealPkInforData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamRealPKInfoLogic logic = GetOpenUI<FightTeamRealPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamRealPkInfoUI);
        if (null != data && null != logic)
        {
            logic.SetData(data);
        }
    }

    /// <summary>
    /// 战场里活着的怪物, 战场信息界面显示
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_ALL_ACTIVE_MONSTER_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleAllActiveMonster data = DataHelperEx.BytesToObject<KingOfBattleAllActiveMonster>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // The data is stored in a static field even when the panel is closed. RefreshMySide is
        // then called without arguments, so the field has to be assigned before that call.
        FightTeamPKInfoLogic.allActiveMonsterData = data;
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != logic)
        {
            logic.RefreshMySide();
        }
    }

    /// <summary>
    /// 战场增益: 加成值和持续时间
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_ALL_BUFFER_INFOR_Respond(MUSocketConnectEventArgs e)
    {
        KingOfBattleBufferInfo data = DataHelperEx.BytesToObject<KingOfBattleBufferInfo>(e.bytesData, 0, e.bytesData.Length);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != data && null != logic)
        {
            logic.SetBufferInfor(data);
        }
    }

    /// <summary>
    /// 采矿状态: roleID:采集图标状态, 更新角色头顶的采集图标
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_IN_MINE_STATE_Respond(MUSocketConnectEventArgs e)
    {
        // The reply is roleID then icon state as text. With fewer than two fields it is reported
        // and dropped.
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int iconState = Global.SafeConvertToInt32(e.fields[1]);
        // Only roles the client already holds get the new icon state; an unknown roleID is
        // silently ignored.
        RoleData roleData = Global.FindRoleDataByID(roleID);
        if (null != roleData)
        {
            roleData.KingOfBattleCaijiIconState = iconState;
        }
    }

    /// <summary>
    /// 战场内传送的结果: 0成功, 其他是错误码
    /// </summary>
    private void CMD_SPR_KINGOFBATTLE_TELEPORT_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Only negative results produce a message, so zero and any positive value are silent.
        // StringUtil.substitute puts the code into the localized template, e.g. a result of -5
        // shows the number 5 with its minus sign in the error box.
        if (result < 0)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QIEHUANDITUSHICUO4286"), result), 0, -1, -1, 0, 10000);
        }
    }

    #endregion

    #region 战盟竞技

    /// <summary>
    /// 报名结果: 0成功
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_SINGUP_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Any non-negative result counts as success. CheckJionFightArena gets true here and false
        // after a cancel, so the client's sign-up state follows each confirmed reply.
        if (result >= 0)
        {
            JoiningDataManager.CheckJionFightArena(true);
        }
        else
        {
            ShowZhanMengResultHint(result);
        }
    }

    /// <summary>
    /// 取消报名的结果
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_UNSINGUP_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result >= 0)
        {
            JoiningDataManager.CheckJionFightArena(false);
        }
        else
        {
            ShowZhanMengResultHint(result);
        }
    }

    /// <summary>
    /// 匹配成功: 双方的队员, 打开准备界面
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_NOTIFYMATCHING_Respond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, List<LeagueArenaMatchingRes>> dict = DataHelperEx.BytesToObject<Dictionary<int, List<LeagueArenaMatchingRes>>>(e.bytesData, 0, e.bytesData.Length);
        // The payload maps a side key to that side's members, and a null payload opens nothing.
        if (null == dict)
        {
            return;
        }
        // The match window is opened first so that the lookup below finds it. If it is still not
        // open afterwards, the teams are not shown.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MatchFight, true, false, true, true, null);
        MatchFightUILogic logic = GetOpenUI<MatchFightUILogic>(E_UIWindows_Type.E_UIWindows_MatchFight);
        if (null != logic)
        {
            logic.ShowFightTeamArena(dict);
        }
    }

    /// <summary>
    /// 某个队员点了准备
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_READY_Respond(MUSocketConnectEventArgs e)
    {
        LeagueArenaMatchingRes res = DataHelperEx.BytesToObject<LeagueArenaMatchingRes>(e.bytesData, 0, e.bytesData.Length);
        // This uses the static Instance instead of GetOpenUI, so the state is pushed whenever an
        // instance exists, even if isOpen would report it closed.
        if (null != res && null != MatchFightUILogic.Instance)
        {
            MatchFightUILogic.Instance.SetPlayerState(res);
        }
    }

    /// <summary>
    /// 战斗结果: 打开结算界面
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_FIGHTRESULT_Respond(MUSocketConnectEventArgs e)
    {
        LeaguePKResult data = DataHelperEx.BytesToObject<LeaguePKResult>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // Same open-then-look-up order as the match window: the result screen is requested first,
        // then filled only if it is found open.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamPKResultUI, true, false, true, true, null);
        FightTeamPKResultLogic logic = GetOpenUI<FightTeamPKResultLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKResultUI);
        if (null != logic)
        {
            // SetData runs first. The leave action is then attached on every result, which
            // replaces any action from an earlier result.
            logic.SetData(data);
            // 离开按钮和倒计时结束都离开战场(同分享关闭后)
            logic.actLeave = () => GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        }
    }

    /// <summary>
    /// 王者战场的战斗结果, 与战盟竞技用同一个结算界面
    /// </summary>
    private void CMD_SPR_FIGHT_TEAM_PK_FIGHTRESULT_Respond(MUSocketConnectEventArgs e)
    {
        // This reuses the arena result handler, so this payload must deserialize as
        // LeaguePKResult, and it gets the same result screen and leave action.
        CMD_SPR_LEAGUEARENA_FIGHTRESULT_Respond(e);
    }

    /// <summary>
    /// 战场里的双方积分
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_NOTIFYPOINT_Respond(MUSocketConnectEventArgs e)
    {
        // The whole event is forwarded, so this command must carry a KingOfBattleScoreData payload
        // for the side-score handler to accept it.
        CMD_CMD_SPR_KINGOFBATTLE_SIDE_SCORE_Respond(e);
    }

    /// <summary>
    /// 战场的阶段和结束时间: status:结束时间(毫秒)
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_NOTIFYSCENETIME_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The first field is cast straight to GameSceneStatuses with no range check, and the end
        // time is parsed as a 64-bit value so a number beyond int range is kept.
        GameSceneStatuses status = (GameSceneStatuses)Global.SafeConvertToInt32(e.fields[0]);
        long endTicks = Global.SafeConvertToInt64(e.fields[1]);
        FightTeamPKInfoLogic logic = GetOpenUI<FightTeamPKInfoLogic>(E_UIWindows_Type.E_UIWindows_FightTeamPKInfoUI);
        if (null != logic)
        {
            logic.SetSceneState(status, endTicks);
        }
    }

    /// <summary>
    /// 战场目标(摧毁水晶)的提示
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_NOTIFYSCENEMUBIAO_Respond(MUSocketConnectEventArgs e)
    {
        // The payload is not read. Every message shows the same localized hint for three seconds'
        // worth of the last argument.
        SystemHelpPart.ShowHintTextNoTarget(true, TMLocalization.Get("STR_CUIHUIDIFANGSHUIJING5957"), 3);
    }

    /// <summary>
    /// 击杀信息: 双方每个人的击杀和积分
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_KILLINFO_Respond(MUSocketConnectEventArgs e)
    {
        // The kill info is handed to the real-time PK handler, so its payload must deserialize as
        // KingOfBattleRealPkInforData.
        CMD_SPR_KINGOFBATTLE_RealPKInfor_Respond(e);
    }

    private void CMD_SPR_LEAGUE_PK_KILLINFO_Respond(MUSocketConnectEventArgs e)
    {
        // Second command name for the same kill-info payload, sent through the same handler.
        CMD_SPR_KINGOFBATTLE_RealPKInfor_Respond(e);
    }

    /// <summary>
    /// 击杀播报(连杀, 击杀数): 与其他战场同样的播报数据
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_KILLRESULT_Respond(MUSocketConnectEventArgs e)
    {
        // The raw event is passed on unchanged, and this handler does nothing else with it.
        DragonBattleManager.RespondBraodCast(e);
    }

    private void CMD_SPR_LEAGUE_PK_KILLRESULT_Respond(MUSocketConnectEventArgs e)
    {
        // Chains through the arena kill-result handler and ends in the same broadcast call.
        CMD_SPR_LEAGUEARENA_KILLRESULT_Respond(e);
    }

    /// <summary>
    /// 队员的信息变化(准备状态等)
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_PLAYER_Respond(MUSocketConnectEventArgs e)
    {
        // Forwards to the ready handler. A player update must therefore be a
        // LeagueArenaMatchingRes, and it reaches MatchFightUILogic.Instance.SetPlayerState.
        CMD_SPR_LEAGUEARENA_READY_Respond(e);
    }

    /// <summary>
    /// 领取竞技奖励的结果
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_TAKEAWARD_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Non-negative means the reward was taken. Negative codes go to the shared faction result
        // hint instead of the generic failure text.
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"));
        }
        else
        {
            ShowZhanMengResultHint(result);
        }
    }

    /// <summary>
    /// 战斗记录
    /// </summary>
    private void CMD_SPR_LEAGUEARENA_GETZHANDOULOG_Respond(MUSocketConnectEventArgs e)
    {
        List<string> logs = DataHelperEx.BytesToObject<List<string>>(e.bytesData, 0, e.bytesData.Length);
        if (null == logs)
        {
            return;
        }
        // Each log line becomes its own hint entry, in list order. An empty list adds nothing.
        for (int i = 0; i < logs.Count; i++)
        {
            SystemHintWindow.AddRoleInfoHintText(uint.MaxValue, logs[i]);
        }
    }

    #endregion

    #region 血色城堡 恶魔广场

    // 血色城堡战斗中的状态: 剩余波数, 本波已杀, 本波需杀, 积分
    private int m_BloodCastleLeftNum;
    private int m_BloodCastleKilled;
    private int m_BloodCastleNeedKill;
    /// <summary>
    /// This starts at -1, and the prepare handler resets it to -1 on every entry, so UpdateScore
    /// receives -1 until the first score message of a run arrives.
    /// </summary>
    private int m_BloodCastleScore = -1;

    /// <summary>
    /// Only updates a panel that is already open and never opens one, so stage messages that arrive
    /// while the panel is closed are dropped.
    /// </summary>
    private static void SetFightingScene(int type, int leftSecs)
    {
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic)
        {
            logic.SceneInit(type, leftSecs);
        }
    }

    /// <summary>
    /// 进入血色城堡, 恶魔广场时打开战斗信息
    /// </summary>
    private static void OpenFightingScene(int type, int leftSecs)
    {
        // Opens the panel only when it is not open yet, so repeated stage messages do not reopen
        // it, and then applies the stage through SetFightingScene.
        if (null == GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EMoFightingInfo, true, false, true, true, null);
        }
        SetFightingScene(type, leftSecs);
    }

    /// <summary>
    /// Always sends all four cached counters together. A kill update therefore reuses the last
    /// score, and a score update reuses the last kill counts.
    /// </summary>
    private void RefreshBloodCastleScore()
    {
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic)
        {
            logic.UpdateScore(m_BloodCastleLeftNum, m_BloodCastleKilled, m_BloodCastleNeedKill, m_BloodCastleScore);
        }
    }

    /// <summary>
    /// 血色城堡活动信息: 自己积分:进入次数:最高分角色:最高分
    /// </summary>
    private void QUERYBLOODCASTLEINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        BloodCastleActivityUILogic logic = GetOpenUI<BloodCastleActivityUILogic>(E_UIWindows_Type.E_UIWindows_YongZheZhiLu);
        if (null != logic)
        {
            // Only the second field is converted to a number. The score, the top role and the top
            // score are passed on as raw strings.
            logic.HandleYongZheInfo(e.fields[0], Global.SafeConvertToInt32(e.fields[1]), e.fields[2], e.fields[3]);
        }
        // The activity card is updated from the same fields whether or not the blood castle window
        // is open.
        UpdateActivityItem(ActivityTeamType.XueSeChengBao, e.fields);
    }

    /// <summary>
    /// 活动界面里这个活动的卡片: 回复的字段以':'连接交给它 (第二个字段为进入次数)
    /// </summary>
    private static void UpdateActivityItem(ActivityTeamType teamType, string[] fields)
    {
        ActityBaseUILogic activityUI = GetOpenUI<ActityBaseUILogic>(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic);
        if (null != activityUI)
        {
            // Joining rebuilds the colon-separated reply, e.g. fields "120", "2", "R", "300"
            // become "120:2:R:300".
            activityUI.UpdateTheItem(teamType, string.Join(":", fields));
        }
    }

    /// <summary>
    /// 进入血色城堡, 准备阶段的剩余秒数
    /// </summary>
    private void BLOODCASTLEPREPAREFIGHTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Entering a new run clears the counters of the previous run before the panel opens at
        // stage 2, so an old kill count or score is not shown.
        m_BloodCastleLeftNum = 0;
        m_BloodCastleKilled = 0;
        m_BloodCastleNeedKill = 0;
        m_BloodCastleScore = -1;
        OpenFightingScene(2, Global.SafeConvertToInt32(e.fields[0]));
    }

    /// <summary>
    /// 开始战斗, 战斗阶段的剩余秒数
    /// </summary>
    private void BLOODCASTLEBEGINFIGHTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Stage 3 only updates the panel. If the panel was closed after the prepare stage, the
        // fight stage is not shown.
        SetFightingScene(3, Global.SafeConvertToInt32(e.fields[0]));
    }

    /// <summary>
    /// 杀怪进度: 剩余波数:本波已杀:本波需杀
    /// </summary>
    private void BLOODCASTLEKILLMONSTERSTATUSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The three values replace the cached ones and the panel is redrawn with the last known
        // score. For example, "3:5:20" with a cached score of 40 shows 3 waves left, 5 of 20
        // killed, and 40 points.
        m_BloodCastleLeftNum = Global.SafeConvertToInt32(e.fields[0]);
        m_BloodCastleKilled = Global.SafeConvertToInt32(e.fields[1]);
        m_BloodCastleNeedKill = Global.SafeConvertToInt32(e.fields[2]);
        RefreshBloodCastleScore();
    }

    /// <summary>
    /// 本场的积分
    /// </summary>
    private void BLOODCASTLECOMBATPOINTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Only the score changes. The wave and kill counters keep their last values for the
        // redraw.
        m_BloodCastleScore = Global.SafeConvertToInt32(e.fields[0]);
        RefreshBloodCastleScore();
    }

    /// <summary>
    /// 本波的怪已经杀完: 地图编号
    /// </summary>
    private void BLOODCASTLEKILLMONSTERAHASDONERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int mapCode = Global.SafeConvertToInt32(e.fields[0]);
        // Only a message for the player's current map counts. It sets the kill count equal to the
        // needed count so the wave shows as complete, e.g. 17 of 20 becomes 20 of 20.
        if (mapCode == Global.Data.roleData.MapCode)
        {
            m_BloodCastleKilled = m_BloodCastleNeedKill;
            RefreshBloodCastleScore();
        }
    }

    /// <summary>
    /// 血色城堡的BOSS出现: 提示玩家
    /// </summary>
    private void BLOODCASTLBossRespond(MUSocketConnectEventArgs e)
    {
        // This handler skips AssertNetworkException. A missing or empty first field simply shows
        // nothing, and the server text is displayed as it arrives.
        if (null != e.fields && e.fields.Length >= 1 && !string.IsNullOrEmpty(e.fields[0]))
        {
            SystemHelpPart.ShowHintTextNoTarget(true, e.fields[0], 3);
        }
    }

    /// <summary>
    /// 战斗结束: 离开前的剩余秒数:自己的积分
    /// </summary>
    private void BLOODCASTLEENDFIGHTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Stage 4 is set first. The score is shown only when a second field exists, because only
        // one field is required.
        SetFightingScene(4, Global.SafeConvertToInt32(e.fields[0]));
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic && e.fields.Length >= 2)
        {
            logic.DisplayEndInfo(Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    /// <summary>
    /// 领取血色城堡奖励: 结果(0成功)
    /// </summary>
    private void GETBLOODCASTLEAWARDRespond(MUSocketConnectEventArgs e)
    {
        // Shares the award path with the devil square, so both use the same success and failure
        // hints.
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 恶魔广场活动信息: 自己积分:进入次数:最高分角色:最高分
    /// </summary>
    private void QUERYDAIMONSQUAREINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        ActivityDevilSquareUILogic logic = GetOpenUI<ActivityDevilSquareUILogic>(E_UIWindows_Type.E_UIWindows_EMoGuangChang);
        if (null != logic)
        {
            // Same four-field layout as the blood castle info, sent to the devil square window.
            logic.NotifyHuoDongData(e.fields[0], Global.SafeConvertToInt32(e.fields[1]), e.fields[2], e.fields[3]);
        }
        // The card is updated whether or not the devil square window is open, just as for the
        // blood castle.
        UpdateActivityItem(ActivityTeamType.EMoGuangChang, e.fields);
    }

    /// <summary>
    /// 恶魔广场的阶段: 阶段(2入场 3战斗 4离场):剩余秒数
    /// </summary>
    private void QUERYDAIMONSQUARETIMERINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The stage number comes from the server here, while the blood castle passes fixed 2, 3
        // and 4. Unlike the blood castle prepare step, no cached counters are reset.
        OpenFightingScene(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]));
    }

    /// <summary>
    /// 恶魔广场的波数和积分: 剩余波数:本波已杀:本波需杀:积分
    /// </summary>
    private void QUERYDAIMONSQUAREMONSTERWAVEANDPOINTRINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic)
        {
            // The four values go straight to the panel and are never cached, so they do not mix
            // with the blood castle counters on this instance.
            logic.UpdateScore(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]), Global.SafeConvertToInt32(e.fields[3]));
        }
    }

    /// <summary>
    /// 恶魔广场结束: 自己的积分
    /// </summary>
    private void DAIMONSQUAREENDFIGHTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic)
        {
            // Unlike the blood castle end, no stage is set here; only the final score is shown.
            logic.DisplayEndInfo(Global.SafeConvertToInt32(e.fields[0]));
        }
    }

    private void GETDAIMONSQUAREAWARDRespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 领奖类回复的共同处理: 第一个字段是结果, 0及以上成功
    /// </summary>
    private void ProcessGetAwardResult(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Zero and above count as success. Negative results show the generic failure text with the
        // code attached.
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 操作失败, 显示错误码
    /// </summary>
    private static void ShowResultError(int result)
    {
        // For example, a result of -12 shows the localized failure text followed by "(-12)".
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI4589") + "(" + result + ")", 0, MainHintLogic.HintIconType.Goods);
    }

    #endregion

    #region 天使神殿 幻影寺院 罗兰城战

    /// <summary>
    /// 天使神殿的伤害排行
    /// </summary>
    private void SPR_GETANGELRANKSRespond(MUSocketConnectEventArgs e)
    {
        // The ranks reply is forwarded to the full fight-info handler, so it must carry the same
        // payload.
        ANGELTEMPLEFIGHTINFOALLRespond(e);
    }

    /// <summary>
    /// 天使神殿当前阶段的剩余秒数: 阶段:剩余秒数
    /// </summary>
    private void SPR_GETANGELREMAINSECSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        MoNengYaoSaiInfoLogic logic = GetOpenUI<MoNengYaoSaiInfoLogic>(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo);
        if (null != logic)
        {
            // The first field is cast straight to AngelTempleStatus with no range check, and the
            // second is passed on as a count of seconds.
            logic.UpdataState((AngelTempleStatus)ConvertExt.SafeConvertToInt32(e.fields[0]), ConvertExt.SafeConvertToInt32(e.fields[1]));
        }
    }

    /// <summary>
    /// 幻影寺院报名排队: 结果
    /// </summary>
    private void HYSY_ENQUEUERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative result stops here with a sign-up failure hint. Success does not use the reply
        // further but asks the manager to query the server again for fresh queue state.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_BAOMINGSHIBAI5045"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        HuanYingSiYuanManager.RequestServerInfo();
    }

    /// <summary>
    /// 退出排队
    /// </summary>
    private void HYSY_DEQUEUERespond(MUSocketConnectEventArgs e)
    {
        // The reply contents are ignored, and leaving the queue always triggers the same requery
        // as a successful join.
        HuanYingSiYuanManager.RequestServerInfo();
    }

    /// <summary>
    /// 排队人数
    /// </summary>
    private void HYSY_QUEUE_PLAYER_NUMRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic)
        {
            // The queue size is shown on the shared fighting info panel, and only while it is
            // open.
            logic.ShowWaitingSateInfo(Global.SafeConvertToInt32(e.fields[0]));
        }
    }

    /// <summary>
    /// 排到了, 询问是否进入
    /// </summary>
    private void HYSY_ENTER_NOTIFYRespond(MUSocketConnectEventArgs e)
    {
        // The raw event goes to the manager, which decides how to ask the player about entering.
        HuanYingSiYuanManager.RespondActivityStatus(e);
    }

    /// <summary>
    /// 进入的结果
    /// </summary>
    private void HYSY_ENTER_RESPONDRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            // Only failures give feedback. A successful entry shows nothing here.
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 战斗中的积分信息
    /// </summary>
    private void HYSY_SCORE_INFORespond(MUSocketConnectEventArgs e)
    {
        // The score info is passed as raw event args. This handler does not parse it.
        HuanYingSiYuanManager.RespondBattleInfo(e);
    }

    private void HYSY_ADD_SCORERespond(MUSocketConnectEventArgs e)
    {
        // Personal score gains go to a separate manager method from the side scores above.
        HuanYingSiYuanManager.RespondSelfBattleInfo(e);
    }

    /// <summary>
    /// 战斗结果和奖励
    /// </summary>
    private void HYSY_AWARDRespond(MUSocketConnectEventArgs e)
    {
        // The result and reward screen is left entirely to the manager.
        HuanYingSiYuanManager.RespondBattleResult(e);
    }

    /// <summary>
    /// 今天的胜利次数变化: 重新查询活动界面的信息
    /// </summary>
    private void HYSY_SUCCESS_COUNTRespond(MUSocketConnectEventArgs e)
    {
        // The count in the reply is not read; the manager queries the whole activity info again.
        HuanYingSiYuanManager.RequestServerInfo();
    }

    /// <summary>
    /// 场景阶段: 阶段:剩余秒数 (魔能要塞的信息面板问的是自己的剩余时间)
    /// </summary>
    private void NOTIFY_TIME_STATERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Both panels get the same seconds. The fighting panel takes the stage and seconds, while
        // HandleLastTime takes milliseconds, e.g. 90 becomes 90000. The 1000L keeps the product in
        // long arithmetic so a large value cannot overflow int.
        SetFightingScene(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]));
        MoNengYaoSaiInfoLogic moNeng = GetOpenUI<MoNengYaoSaiInfoLogic>(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo);
        if (null != moNeng)
        {
            moNeng.HandleLastTime(Global.SafeConvertToInt32(e.fields[1]) * 1000L);
        }
    }

    /// <summary>
    /// 罗兰城主的信息, 城战界面显示
    /// </summary>
    private void GET_LUOLANCHENGZHU_INFORespond(MUSocketConnectEventArgs e)
    {
        LuoLanChengZhuInfo data = DataHelperEx.BytesToObject<LuoLanChengZhuInfo>(e.bytesData, 0, e.bytesData.Length);
        CastleWarUILogic logic = GetOpenUI<CastleWarUILogic>(E_UIWindows_Type.E_UIWindow_CastleWarUI);
        // A null payload or a closed castle war window both drop the data, because it is not
        // cached.
        if (null != data && null != logic)
        {
            logic.ShowCastleWarUI(data);
        }
    }

    /// <summary>
    /// 领取城战每日奖励: 结果(0成功)
    /// </summary>
    private void GET_CHENGZHAN_DAILY_AWARDRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Failures are reported and stop here. Only a success tells the open castle war window
        // that the daily reward was taken.
        if (result < 0)
        {
            ShowZhanMengResultHint(result);
            return;
        }
        CastleWarUILogic logic = GetOpenUI<CastleWarUILogic>(E_UIWindows_Type.E_UIWindow_CastleWarUI);
        if (null != logic)
        {
            logic.GetDayAwardSuccessBack();
        }
    }

    /// <summary>
    /// 城战竞价(报名)的结果
    /// </summary>
    private void CHENGZHAN_JINGJIARespond(MUSocketConnectEventArgs e)
    {
        // The bidding result is handled by the general castle war handler, so both commands share
        // one payload format.
        LUOLANCHENGZHANRespond(e);
    }

    /// <summary>
    /// 城战报名的战盟列表
    /// </summary>
    private void GET_LUOLANCHENGZHAN_REQUEST_INFO_LISTRespond(MUSocketConnectEventArgs e)
    {
        List<BangHuiLingDiInfoData> list = DataHelperEx.BytesToObject<List<BangHuiLingDiInfoData>>(e.bytesData, 0, e.bytesData.Length);
        // A null payload is ignored. Otherwise the open castle war window refreshes its buttons.
        if (null == list)
        {
            return;
        }
        CastleWarUILogic logic = GetOpenUI<CastleWarUILogic>(E_UIWindows_Type.E_UIWindow_CastleWarUI);
        if (null != logic)
        {
            logic.SetButton();
        }
    }

    /// <summary>
    /// 进入罗兰城战时的初始数据: 自己的阵营
    /// </summary>
    private void CMD_SPR_LUOLANCHENGZHAN_INITDATA_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // This is written to the role data even when no window is open, so anything that reads the
        // camp later sees the value from entry.
        Global.Data.roleData.LuoLanCampFlag = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 罗兰城战的状态(王城地图的战斗状态)
    /// </summary>
    private void CMD_SPR_LUOLANCHENGZHAN_STATUS_Respond(MUSocketConnectEventArgs e)
    {
        WangChengMapInfoData data = DataHelperEx.BytesToObject<WangChengMapInfoData>(e.bytesData, 0, e.bytesData.Length);
        // 战斗开始后城战信息界面才有内容可显示
        if (null != data && data.FightingState > 0)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI, true, false, true, true, null);
        }
    }

    /// <summary>
    /// 战盟资金变化: 战盟ID:资金
    /// </summary>
    private void SERVERUPDATE_ZHANMENGZIJINRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Changes for another faction are ignored. For the player's own faction, the open hall
        // requests fresh details instead of using ziJin, and a negative amount triggers no
        // request.
        int bhid = Global.SafeConvertToInt32(e.fields[0]);
        int ziJin = Global.SafeConvertToInt32(e.fields[1]);
        if (bhid != Global.Data.roleData.Faction)
        {
            return;
        }
        // 战盟大厅打开时重新查询战盟信息, 刷新显示的资金
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != house && house.isOpen() && ziJin >= 0)
        {
            GameInstance.Game.SpriteQueryBangHuiDetail(bhid);
        }
    }

    #endregion

    #region 阵营战场 跨服

    /// <summary>
    /// 阵营战场信息: 自己积分:进入次数:最高分角色:最高分
    /// </summary>
    private void QUERYCAMPBATTLEINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The same window type as the blood castle info receives these fields, but no activity
        // card is updated here.
        BloodCastleActivityUILogic logic = GetOpenUI<BloodCastleActivityUILogic>(E_UIWindows_Type.E_UIWindows_YongZheZhiLu);
        if (null != logic)
        {
            logic.HandleYongZheInfo(e.fields[0], Global.SafeConvertToInt32(e.fields[1]), e.fields[2], e.fields[3]);
        }
    }

    /// <summary>
    /// 战场里自己的信息: 杀人数:被杀数:积分
    /// </summary>
    private void NOTIFYBATTLEROLEINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        BingHuoZhanGeInfoLogic logic = GetOpenUI<BingHuoZhanGeInfoLogic>(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo);
        if (null != logic)
        {
            logic.RefreshSceneScoreInfo();
        }
    }

    /// <summary>
    /// 战场结束: 胜负方和奖励, 打开结算
    /// </summary>
    private void NOTIFYBATTLEENDINFORespond(MUSocketConnectEventArgs e)
    {
        ActivityJieSuanData data = DataHelperEx.BytesToObject<ActivityJieSuanData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
        CopyJieSuanUILogic logic = GetOpenUI<CopyJieSuanUILogic>(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic);
        if (null != logic)
        {
            JieSuanData jieSuan = new JieSuanData();
            // The win is decided only by IMyAwardParam1 being above zero. Zero or a negative value
            // shows as a loss.
            jieSuan.IsWin = data.IMyAwardParam1 > 0;
            jieSuan.ActivityData = data;
            logic.ShowCastleWarJieSuan(jieSuan);
        }
    }

    /// <summary>
    /// 服务器要求弹出一个窗口: 窗口编号:参数
    /// </summary>
    private void NOFITYPOPUPWINRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The second field is optional and becomes an empty string, so a window number alone is
        // accepted.
        ServerNotifyOpenWindow(Global.Data.RoleID, Global.SafeConvertToInt32(e.fields[0]), e.fields.Length >= 2 ? e.fields[1] : string.Empty);
    }

    /// <summary>
    /// 跨服活动的参加条件
    /// </summary>
    private void CMD_SPR_GET_KUAFU_CONDITION_Respond(MUSocketConnectEventArgs e)
    {
        KuaFuCondition condition = DataHelperEx.BytesToObject<KuaFuCondition>(e.bytesData, 0, e.bytesData.Length);
        if (null == condition)
        {
            return;
        }
        // Cached statically before the window check, so the conditions are kept even when the
        // cross-server window is closed.
        KuaFuMainUILogic.kuaFuCondition = condition;
        KuaFuMainUILogic logic = GetOpenUI<KuaFuMainUILogic>(E_UIWindows_Type.E_UIWindows_KuaFuMain);
        if (null != logic)
        {
            logic.HandleKuaFuCondition(condition);
        }
        // 混沌魔王的界面等它才能传送
        HunDunActivityUILogic hunDun = GetOpenUI<HunDunActivityUILogic>(E_UIWindows_Type.E_UIWindows_KunDunNinXi);
        // The chaos window is notified without the data, so it has to read the cached condition
        // set just above.
        if (null != hunDun)
        {
            hunDun.HandleMsg();
        }
    }

    /// <summary>
    /// 跨服怪物的状态
    /// </summary>
    private void QUERY_KFSMONSTER_ITEMRespond(MUSocketConnectEventArgs e)
    {
        KuaFuMonsterStateList list = DataHelperEx.BytesToObject<KuaFuMonsterStateList>(e.bytesData, 0, e.bytesData.Length);
        HunDunActivityUILogic logic = GetOpenUI<HunDunActivityUILogic>(E_UIWindows_Type.E_UIWindows_KunDunNinXi);
        if (null != list && null != logic)
        {
            // The payload and the open window must both be present; the monster states are not
            // cached.
            logic.HandleInfo(list);
        }
    }

    /// <summary>
    /// 切换到跨服服务器: 服务器要求客户端重新连接(地址:端口)
    /// </summary>
    private void KF_SWITCH_SERVERRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // 记下跨服服务器的地址, 断开当前服务器后由LoginKuaFuServer取出来连接
        KuaFuLoginManager.SetKuaFuServer(e.fields[0], Global.SafeConvertToInt32(e.fields[1]));
        // The address is stored before ReLoadGame runs. The host stays a string and the port is
        // converted to an int; swapping the two calls would reload before the cross-server target
        // is set.
        ReLoadGame(5);
    }

    /// <summary>
    /// 猎魔(稀有怪)活动的信息
    /// </summary>
    private void CMD_SPR_HUNTERRARITYINFO(MUSocketConnectEventArgs e)
    {
        HuntingRarityMonsterActivityInfoRet info = DataHelperEx.BytesToObject<HuntingRarityMonsterActivityInfoRet>(e.bytesData, 0, e.bytesData.Length);
        ActivityLieMoHunterUILogic logic = GetOpenUI<ActivityLieMoHunterUILogic>(E_UIWindows_Type.E_UIWindows_ActivityLieMoHunter);
        if (null != info && null != logic)
        {
            // True is passed with every refresh from this reply; a closed window or a null payload
            // drops the data.
            logic.RefreshInfo(info, true);
        }
    }

    /// <summary>
    /// 世界BOSS的信息
    /// </summary>
    private void CMD_SPR_QUERYWORLDBOSSINFO(MUSocketConnectEventArgs e)
    {
        Dictionary<int, WorldBossData> bosses = DataHelperEx.BytesToObject<Dictionary<int, WorldBossData>>(e.bytesData, 0, e.bytesData.Length);
        ActivityWorldBossUILogic logic = GetOpenUI<ActivityWorldBossUILogic>(E_UIWindows_Type.E_UIWindows_WorldBoss);
        if (null != bosses && null != logic)
        {
            // The boss dictionary is pushed as a whole only while the world boss window is open.
            logic.RefreshText(bosses, true);
        }
    }

    /// <summary>
    /// 试炼之地(古战场)已用的时间: 地图编号:已用秒数
    /// </summary>
    private void ShiLianZhiDiRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int mapCode = Global.SafeConvertToInt32(e.fields[0]);
        // Stored under mapCode whether or not the panel is open, so used time is kept per map. The
        // panel only refreshes when it is showing the GuZhanChang scene.
        Global.Data.MapLimitUsedSecs[mapCode] = Global.SafeConvertToInt64(e.fields[1]);
        EMoFightingInfoLogic logic = GetOpenUI<EMoFightingInfoLogic>(E_UIWindows_Type.E_UIWindows_EMoFightingInfo);
        if (null != logic && logic.SceneCode == SceneUIClasses.GuZhanChang)
        {
            logic.RefreshTime();
        }
    }

    /// <summary>
    /// 赤色要塞观战: 结果
    /// </summary>
    private void ChiSeYaoSaiGuanZhanResponse(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Only failures give feedback, using the generic failure text with the code.
        if (result < 0)
        {
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 语音的优先级列表
    /// </summary>
    private void GVOICE_GET_PRIORITYSRespond(MUSocketConnectEventArgs e)
    {
        List<int> roleIDs = DataHelperEx.BytesToObject<List<int>>(e.bytesData, 0, e.bytesData.Length);
        if (null == roleIDs)
        {
            return;
        }
        // Only the number of roles is logged, and the list is not kept.
        MUDebug.Log("GVoice priority roles: " + roleIDs.Count);
    }

    /// <summary>
    /// 语音引擎的编号和密钥 (GVoiceSceneData, 同进入游戏前角色管理界面收到的)
    /// </summary>
    private void GVOICE_SCENE_DATARespond(MUSocketConnectEventArgs e)
    {
        GVoiceSceneData data = DataHelperEx.BytesToObject<GVoiceSceneData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // Both values are copied into MUVoiceManager's static fields together. A null payload
        // leaves the earlier values in place.
        MUVoiceManager.VoiceAPP_ID = data.SDKGameID;
        MUVoiceManager.VoiceAPP_Key = data.SDKKey;
    }

    #endregion
}
