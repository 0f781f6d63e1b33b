/*
 * Handles the server's guild (战盟) replies for the play zone. Each handler decodes either the
 * reply's text fields or its serialized byte payload, writes any lasting state into Global.Data or
 * Global.Data.roleData, and then forwards the result to whichever related window is currently
 * open. ParseBangHuiResult is the shared gate for replies whose first field is a result code: it
 * checks the field count and turns negative codes into the guild error hint. Many command handlers
 * simply delegate to a sibling because several command IDs carry the same reply layout. Global
 * state is written even when no window is open, while window updates are skipped, so windows
 * opened later must read the stored state.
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
/// 播放区域: 战盟(帮会)的服务器指令
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 只有一个结果字段的战盟回复: 小于0时显示战盟错误, 返回结果
    /// </summary>
    private bool ParseBangHuiResult(MUSocketConnectEventArgs e, out int result)
    {
        // Starts at -1 so that callers see a negative result whenever the field-count check fails
        // and the method returns before parsing.
        result = -1;
        // AssertNetworkException gets the condition, the actual field count and the command ID;
        // when it returns false the reply is dropped.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return false;
        }
        // For example, field "0" gives result 0 and true, and "-3" gives -3, shows the hint and
        // returns false; any non-negative value counts as success.
        result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            // The hint is shown once here, so callers that get false only need to return.
            ShowZhanMengResultHint(result);
            return false;
        }
        return true;
    }

    #region 创建 列表 职务

    /// <summary>
    /// 创建战盟: 结果:战盟ID:战盟名
    /// </summary>
    private void CREATEBANGHUIRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // Looked up before parsing because the failure path is also routed to this window.
        FightTeamCreateLogic logic = GetOpenUI<FightTeamCreateLogic>(E_UIWindows_Type.E_UIWindows_FightTeamCreate);
        // Only a negative result with the create window open takes this branch, and 0 is passed as
        // the guild ID; a negative result with the window closed falls through to
        // ParseBangHuiResult and its generic hint instead.
        if (null != logic && e.fields.Length >= 1 && Global.SafeConvertToInt32(e.fields[0]) < 0)
        {
            // 创建界面开着: 失败也交给它, 它停下网络等待并显示失败
            logic.NotifyCreateBangHuiResult(Global.SafeConvertToInt32(e.fields[0]), Global.Data.roleData.RoleID, 0);
            return;
        }
        // Success needs three fields (result, guild ID, name); a non-negative result with fewer
        // fields writes nothing.
        if (!ParseBangHuiResult(e, out result) || e.fields.Length < 3)
        {
            return;
        }
        int bhid = Global.SafeConvertToInt32(e.fields[1]);
        string bhName = e.fields[2];
        // Local role data is updated before the scene and the window are told, so both see the new
        // guild.
        Global.Data.roleData.Faction = bhid;
        Global.Data.roleData.BHName = bhName;
        // 创建者是首领
        Global.Data.roleData.BHZhiWu = 1;
        if (null != scene)
        {
            // The last argument 1 matches the leader duty just set on the own role.
            scene.ServerChangeBangHuiInfo(Global.Data.roleData.RoleID, bhid, bhName, 1);
        }
        // 交给创建界面: 成功时关闭它并打开战盟成员界面
        if (null != logic)
        {
            // Here result is never negative, because negatives returned above.
            logic.NotifyCreateBangHuiResult(result, Global.Data.roleData.RoleID, bhid);
        }
    }

    /// <summary>
    /// 战盟列表
    /// </summary>
    private void GETBANGHUILISTRespond(MUSocketConnectEventArgs e)
    {
        // The whole payload is decoded from offset 0; the list is not cached, so it is dropped
        // when the create window is closed or the decoded object is null.
        BangHuiListData data = DataHelperEx.BytesToObject<BangHuiListData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamCreateLogic logic = GetOpenUI<FightTeamCreateLogic>(E_UIWindows_Type.E_UIWindows_FightTeamCreate);
        if (null != data && null != logic)
        {
            logic.GetDataFromServer(data);
        }
    }

    /// <summary>
    /// 战盟职务变化: roleID:战盟ID:职务
    /// </summary>
    private void NOTIFYBHZHIWURespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int bhid = Global.SafeConvertToInt32(e.fields[1]);
        int zhiWu = Global.SafeConvertToInt32(e.fields[2]);
        // The own role is taken from Global.Data.roleData directly; other roles are looked up, and
        // an unknown role ends the handler before the scene is updated.
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        if (null == roleData)
        {
            return;
        }
        roleData.BHZhiWu = zhiWu;
        if (null != scene)
        {
            // The reply carries no name, so the guild name already held on the role data is
            // reused.
            scene.ServerChangeBangHuiInfo(roleID, bhid, roleData.BHName, zhiWu);
        }
        // 自己的职务变了: 打开的成员列表重新查询战盟信息和成员(菜单按新职务)
        FightTeamManagerLogic manager = GetOpenUI<FightTeamManagerLogic>(E_UIWindows_Type.E_UIWindows_FightTeamManager);
        // Reference comparison, true only when roleID matched the own role ID above.
        if (roleData == Global.Data.roleData && null != manager)
        {
            // 0 is passed as the result because this is a server notice, not a reply to a request.
            manager.NotifyBangHuiMemberZhiWu(0, bhid, roleID, zhiWu);
        }
    }

    /// <summary>
    /// 战盟等级变化: roleID:战盟等级
    /// </summary>
    private void ChangeRoleBangHuiLvRespond(MUSocketConnectEventArgs e)
    {
        long value;
        // ParseSelfValueChange decides whether the change applies to the own role; the long value
        // is narrowed to int when stored.
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.ZhanMengLevel = (int)value;
        }
    }

    /// <summary>
    /// 战盟领地列表
    /// </summary>
    private void LINGDIFORBHRespond(MUSocketConnectEventArgs e)
    {
        // The whole dictionary is replaced, not merged; a null decode keeps the previous
        // dictionary.
        Dictionary<int, BangHuiLingDiItemData> dict = DataHelperEx.BytesToObject<Dictionary<int, BangHuiLingDiItemData>>(e.bytesData, 0, e.bytesData.Length);
        if (null != dict)
        {
            Global.Data.roleData.BangHuiLingDiItemsDict = dict;
        }
    }

    #endregion

    #region 捐献 贡献 建筑 福利

    /// <summary>
    /// 捐献的数据
    /// </summary>
    private void CMD_SPR_BANGHUI_QUERY_JUAN_XIANRespond(MUSocketConnectEventArgs e)
    {
        // Donation data is not stored anywhere, so it only reaches an already open donate window.
        BangHuiQueryJuanXianData data = DataHelperEx.BytesToObject<BangHuiQueryJuanXianData>(e.bytesData, 0, e.bytesData.Length);
        FightTeamDonateLogic logic = GetOpenUI<FightTeamDonateLogic>(E_UIWindows_Type.E_UIWindows_FightTeamDonate);
        if (null != data && null != logic)
        {
            logic.NotifyJuanXianDataFromServer(data);
        }
    }

    /// <summary>
    /// 捐献的结果: 结果:捐献项ID
    /// </summary>
    private void CMD_SPR_BANGHUI_JUAN_XIAN_REQUESTRespond(MUSocketConnectEventArgs e)
    {
        // Needs result and item ID; unlike ParseBangHuiResult, the raw result is passed on whether
        // negative or not, without the shared error hint.
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        FightTeamDonateLogic logic = GetOpenUI<FightTeamDonateLogic>(E_UIWindows_Type.E_UIWindows_FightTeamDonate);
        if (null != logic)
        {
            logic.NotifyJuanXianResultFromServer(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    /// <summary>
    /// 领取捐献奖励的结果: 结果:奖励ID
    /// </summary>
    private void CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARDRespond(MUSocketConnectEventArgs e)
    {
        // Same layout as the donation result: result then award ID, passed raw to the open donate
        // window.
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        FightTeamDonateLogic logic = GetOpenUI<FightTeamDonateLogic>(E_UIWindows_Type.E_UIWindows_FightTeamDonate);
        if (null != logic)
        {
            logic.NotifyGetGiftResultFromServer(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    /// <summary>
    /// 捐钱的结果: 结果:战盟贡献
    /// </summary>
    private void DONATEBGMONEYRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // A negative result shows the guild error hint and stops here.
        if (!ParseBangHuiResult(e, out result))
        {
            return;
        }
        // The contribution field is optional; a success with only one field leaves BangGong
        // unchanged.
        if (e.fields.Length >= 2)
        {
            Global.Data.roleData.BangGong = Global.SafeConvertToInt32(e.fields[1]);
            // Called after BangGong is set so the currency display picks up the new contribution
            // value.
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 捐物品的结果: 结果:战盟贡献
    /// </summary>
    private void DONATEBGGOODSRespond(MUSocketConnectEventArgs e)
    {
        // The goods donation reply has the same result:contribution layout, so it reuses the money
        // path.
        DONATEBGMONEYRespond(e);
    }

    /// <summary>
    /// 贡献的历史记录
    /// </summary>
    private void GETBANGGONGHISTRespond(MUSocketConnectEventArgs e)
    {
        BangHuiShiJianQueryList data = DataHelperEx.BytesToObject<BangHuiShiJianQueryList>(e.bytesData, 0, e.bytesData.Length);
        // The house event window is reached through its Instance and isOpen rather than GetOpenUI.
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != data && null != house && house.isOpen())
        {
            house.DisplayEventList(data);
        }
    }

    /// <summary>
    /// 战盟事件的详细列表
    /// </summary>
    private void ZHANMENGSHIJIAN_DETAILRespond(MUSocketConnectEventArgs e)
    {
        List<ZhanMengShiJianData> list = DataHelperEx.BytesToObject<List<ZhanMengShiJianData>>(e.bytesData, 0, e.bytesData.Length);
        FightTeamEventLogic logic = GetOpenUI<FightTeamEventLogic>(E_UIWindows_Type.E_UIWindows_FightTeamEvent);
        if (null != list && null != logic)
        {
            logic.DisplayEventList(list);
        }
    }

    /// <summary>
    /// 战盟建筑升级: 结果:新等级:消耗的资金
    /// </summary>
    private void ZHANMENGBUILDUPLEVELRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // Needs result, new level and spent funds; a short success reply is ignored.
        if (!ParseBangHuiResult(e, out result) || e.fields.Length < 3)
        {
            return;
        }
        int newLevel = Global.SafeConvertToInt32(e.fields[1]);
        int subMoney = Global.SafeConvertToInt32(e.fields[2]);
        // The house window and the house event window are notified independently; either, both or
        // neither may be open.
        FightTeamHouseLogic houseLogic = GetOpenUI<FightTeamHouseLogic>(E_UIWindows_Type.E_UIWindows_FightTeamHouse);
        if (null != houseLogic)
        {
            houseLogic.NotifyBuildingLevelUpSucess(newLevel, subMoney);
        }
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != house && house.isOpen())
        {
            house.NotifyBuildingLevelUpSucess(newLevel, subMoney);
        }
    }

    /// <summary>
    /// 领取建筑的增益: 结果
    /// </summary>
    private void ZHANMENGBUILDGETBUFFERRespond(MUSocketConnectEventArgs e)
    {
        int result;
        if (ParseBangHuiResult(e, out result))
        {
            // The same success text is used for buff, daily welfare and dividend claims.
            Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 领取战盟每日福利: 结果
    /// </summary>
    private void MD_SPR_GET_BH_FULIRespond(MUSocketConnectEventArgs e)
    {
        int result;
        if (!ParseBangHuiResult(e, out result))
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != house && house.isOpen())
        {
            // The welfare state is reset only after a successful claim, so a failed claim leaves
            // it as it was.
            house.ResetFuli();
        }
    }

    /// <summary>
    /// 领取基金分红: 结果
    /// </summary>
    private void CMD_SPR_BANGHUI_JIJINFENHONG_TAKE_Respond(MUSocketConnectEventArgs e)
    {
        int result;
        if (ParseBangHuiResult(e, out result))
        {
            Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 分红状态变化: 战盟大厅打开时重新查询战盟信息
    /// </summary>
    private void CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUSRespond(MUSocketConnectEventArgs e)
    {
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        // The payload is ignored; a re-query is sent only while the hall is open and the role
        // belongs to a guild (Faction greater than 0).
        if (null != house && house.isOpen() && Global.Data.roleData.Faction > 0)
        {
            GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
        }
    }

    /// <summary>
    /// 战盟副本的信息: 结果
    /// </summary>
    private void GETBANGHUIFUBENRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // The only effect is the error hint on a negative result; success does nothing further
        // here.
        ParseBangHuiResult(e, out result);
    }

    private void GETBANGHUIFUBENAWARDRespond(MUSocketConnectEventArgs e)
    {
        // Award replies share the common ProcessGetAwardResult path.
        ProcessGetAwardResult(e);
    }

    #endregion

    #region 敌对 结盟

    /// <summary>
    /// 敌对战盟列表变化(添加, 移除, 宣战都回同样的列表)
    /// </summary>
    private void CMD_SPR_BANGHUI_ADD_ENEMY_LIST_Respond(MUSocketConnectEventArgs e)
    {
        // Adding, removing and declaring war all return the full enemy list, so the stored list is
        // replaced wholesale.
        BangHuiEnemyListData data = DataHelperEx.BytesToObject<BangHuiEnemyListData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // Stored before OnBangHuiEmemyListChange runs, so anything reading Global.Data during the
        // change sees the new list.
        Global.Data.mBangHuiEnemyListData = data;
        OnBangHuiEmemyListChange(data);
    }

    private void CMD_SPR_BANGHUI_REMOVE_ENEMY_LIST_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_BANGHUI_ADD_ENEMY_LIST_Respond(e);
    }

    private void CMD_SPR_BANGHUI_DECLARE_WAR_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_BANGHUI_ADD_ENEMY_LIST_Respond(e);
    }

    /// <summary>
    /// 结盟数据(请求, 申请, 拒绝, 状态通知都回最新的结盟数据)
    /// </summary>
    private void CMD_SPR_BANGHUI_NOTIFY_LEAGUE_STATE_Respond(MUSocketConnectEventArgs e)
    {
        // A null decode keeps the previous league data; no window is notified, so readers pick it
        // up from Global.Data.
        BangHuiLeagueData data = DataHelperEx.BytesToObject<BangHuiLeagueData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            Global.Data.mBangHuiLeagueData = data;
        }
    }

    /// <summary>
    /// Request, apply and refuse replies carry the same league data as the state notice.
    /// </summary>
    private void CMD_SPR_BANGHUI_REQUST_LEAGUE_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_BANGHUI_NOTIFY_LEAGUE_STATE_Respond(e);
    }

    private void CMD_SPR_BANGHUI_APPLY_LEAGUE_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_BANGHUI_NOTIFY_LEAGUE_STATE_Respond(e);
    }

    private void CMD_SPR_BANGHUI_REFUSE_LEAGUE_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_BANGHUI_NOTIFY_LEAGUE_STATE_Respond(e);
    }

    /// <summary>
    /// 解除结盟: 解除的战盟, 记入战盟大厅的事件
    /// </summary>
    private void CMD_SPR_BANGHUI_DISMISS_LEAGUE_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiEnemyData data = DataHelperEx.BytesToObject<BangHuiEnemyData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // League data is cleared once the dismissed guild decodes; the event record is added only
        // when the hall event window is open.
        Global.Data.mBangHuiLeagueData = null;
        FightTeamHouseEventLogic house = FightTeamHouseEventLogic.Instance;
        if (null != house && house.isOpen())
        {
            house.AddDismissLeagueData(data);
        }
    }

    #endregion

    #region 运势 互助 答题 传功

    /// <summary>
    /// Returns the mutual-help window only when it is open, so callers need a single null check.
    /// </summary>
    private static FightTeamHuZhuLogic GetOpenHuZhu()
    {
        FightTeamHuZhuLogic logic = FightTeamHuZhuLogic.Instance;
        return (null != logic && logic.isOpen()) ? logic : null;
    }

    /// <summary>
    /// 成员的运势列表
    /// </summary>
    private void CMD_SPR_BANGHUI_GETMEMBERYUNSHILIST_Respond(MUSocketConnectEventArgs e)
    {
        List<BangHuiRoleLuckShareData> list = DataHelperEx.BytesToObject<List<BangHuiRoleLuckShareData>>(e.bytesData, 0, e.bytesData.Length);
        FightTeamHuZhuLogic logic = GetOpenHuZhu();
        if (null != list && null != logic)
        {
            logic.GetShareDataList(list);
        }
    }

    /// <summary>
    /// 请求分享运势的列表
    /// </summary>
    private void CMD_SPR_BANGHUI_SHARELUCKREQUESTLIST_Respond(MUSocketConnectEventArgs e)
    {
        // The share request list has the same payload type as the member fortune list.
        CMD_SPR_BANGHUI_GETMEMBERYUNSHILIST_Respond(e);
    }

    /// <summary>
    /// 分享运势类操作(请求, 分享, 接受, 清空)的结果: 成功后刷新分享次数
    /// </summary>
    private void ProcessYunShiShareResult(MUSocketConnectEventArgs e)
    {
        int result;
        // Failures were already hinted by ParseBangHuiResult, so nothing is refreshed for them.
        if (!ParseBangHuiResult(e, out result))
        {
            return;
        }
        FightTeamHuZhuLogic logic = GetOpenHuZhu();
        if (null != logic)
        {
            // Share counts are refreshed only after a success, and only when the help window is
            // open.
            logic.RefreshYunShiState();
        }
    }

    private void CMD_SPR_BANGHUI_REQUESTSHAREYUNSHI_Respond(MUSocketConnectEventArgs e)
    {
        ProcessYunShiShareResult(e);
    }

    private void CMD_SPR_BANGHUI_SHAREYUNSHI_Respond(MUSocketConnectEventArgs e)
    {
        ProcessYunShiShareResult(e);
    }

    private void CMD_SPR_BANGHUI_ACCEPTROLESHARELUCK_Respond(MUSocketConnectEventArgs e)
    {
        ProcessYunShiShareResult(e);
    }

    private void CMD_SPR_BANGHUI_CLEARSHARELUCKREQUESTLIST_Respond(MUSocketConnectEventArgs e)
    {
        ProcessYunShiShareResult(e);
    }

    /// <summary>
    /// 有人请求分享运势: 加入提示队列
    /// </summary>
    private void CMD_SPR_BANGHUI_NOTIFYSHARELUCKDATA_Respond(MUSocketConnectEventArgs e)
    {
        BangHuiRoleLuckShareData data = DataHelperEx.BytesToObject<BangHuiRoleLuckShareData>(e.bytesData, 0, e.bytesData.Length);
        // The hint is queued even when no guild window is open, so the request is not lost.
        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (null != data && null != hintQueue)
        {
            hintQueue.AddNewHint(HintQueueUILogic.HintTypes.ShareYunShi, data);
        }
    }

    /// <summary>
    /// 改运的结果: 结果(GuildProto._ManualRefreshYunShiResult); 打开的互助和改运界面显示新的运势
    /// </summary>
    private void CMD_SPR_BANGHUI_RefreshYunShiRespond(MUSocketConnectEventArgs e)
    {
        // Every result, success included, is turned into text by GetErrStr and shown.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        Super.HintMainText(FightTeamJinRiYunShiLogic.GetErrStr(Global.SafeConvertToInt32(e.fields[0])), 0, MainHintLogic.HintIconType.Goods);
        FightTeamHuZhuLogic logic = GetOpenHuZhu();
        if (null != logic)
        {
            // Both the help window and the change-fortune window may be open, and each refreshes
            // on its own.
            logic.RefreshYunShi();
        }
        FightTeamJinRiYunShiLogic change = GetOpenUI<FightTeamJinRiYunShiLogic>(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi);
        if (null != change)
        {
            change.RefreshYunShi();
        }
    }

    /// <summary>
    /// 战盟任务互助的结果
    /// </summary>
    private void CMD_SPR_BANGHUI_HuZhuDataRespond(MUSocketConnectEventArgs e)
    {
        // The decoded data is used only as a presence check; the task box then refreshes all tasks
        // with -1, -1.
        BangHuiTaskHuZhuResultData data = DataHelperEx.BytesToObject<BangHuiTaskHuZhuResultData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data && null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
        }
    }

    /// <summary>
    /// 参加战盟答题的结果
    /// </summary>
    private void CMD_SPR_BANGHUI_RespondJoinDati(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // A negative result is cast to DaTiErrorCodes to pick the message; any other value opens
        // the answer window.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(FightTeamAnswer.DaTiErrorCodeToString((DaTiErrorCodes)result));
            return;
        }
        // The answer window is opened only after the server accepts the join.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamAnswer, true, false, true, true, null);
    }

    /// <summary>
    /// 答题的题目和状态
    /// </summary>
    private void CMD_SPR_BANGHUI_RespondDatiData(MUSocketConnectEventArgs e)
    {
        BangHuiDaTiData data = DataHelperEx.BytesToObject<BangHuiDaTiData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        // Stored globally before the window update, so an answer window opened later can read the
        // current question.
        Global.Data.DaTiData = data;
        FightTeamAnswer logic = GetOpenUI<FightTeamAnswer>(E_UIWindows_Type.E_UIWindows_FightTeamAnswer);
        if (null != logic)
        {
            logic.SetData(data);
        }
    }

    /// <summary>
    /// 有人请求传功: 加入提示队列
    /// </summary>
    private void CMD_NTF_BANGHUI_REQUEST_CHUANGONGERRespond(MUSocketConnectEventArgs e)
    {
        // The pass-power request is queued like fortune sharing and handled when the player reacts
        // to the hint.
        ReqChuanGongData req = DataHelperEx.BytesToObject<ReqChuanGongData>(e.bytesData, 0, e.bytesData.Length);
        HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (null != req && null != hintQueue)
        {
            hintQueue.AddNewHint(HintQueueUILogic.HintTypes.ChuanGong, req);
        }
    }

    /// <summary>
    /// 传功的数据变化: 传功开始, 传功的进度提示打开
    /// </summary>
    private void CMD_SPR_BANGHUI_CHUANGONG_MSGRespond(MUSocketConnectEventArgs e)
    {
        ChuanGongData data = DataHelperEx.BytesToObject<ChuanGongData>(e.bytesData, 0, e.bytesData.Length);
        if (null != data)
        {
            // The data is stored before the progress window opens, so the window reads the new
            // state.
            Global.Data.roleData.ChuanGongData = data;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ChuanGong, true, false, true, true, null);
        }
    }

    /// <summary>
    /// 清除传道(传功)记录: 结果
    /// </summary>
    private void CMD_SPR_BANGHUI_CLEAR_CHUANDAORespond(MUSocketConnectEventArgs e)
    {
        int result;
        if (ParseBangHuiResult(e, out result))
        {
            // Cleared only on success; a failed clear keeps the current pass-power data.
            Global.Data.roleData.ChuanGongData = null;
        }
    }

    #endregion

    #region 置换 求助

    /// <summary>
    /// 战盟置换(仓库)查询和操作的结果
    /// </summary>
    private void CMD_SPR_BANGHUI_ZHI_HUAN_QUERYRespond(MUSocketConnectEventArgs e)
    {
        // The decoded goods list is only logged by count; nothing is stored or shown.
        List<GoodsData> list = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        if (null != list)
        {
            MUDebug.Log("banghui zhihuan goods: " + list.Count);
        }
    }

    private void CMD_SPR_BANGHUI_ZHI_HUAN_REQUESTRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // Only a failure produces visible feedback, through the shared error hint.
        ParseBangHuiResult(e, out result);
    }

    private void CMD_SPR_BANGHUI_ZHI_HUAN_BUYRespond(MUSocketConnectEventArgs e)
    {
        int result;
        if (ParseBangHuiResult(e, out result))
        {
            // A purchase success shows its own text in addition to the shared error handling.
            Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"));
        }
    }

    private void CMD_SPR_BANGHUI_ZHI_HUAN_DESTROYRespond(MUSocketConnectEventArgs e)
    {
        int result;
        // As with the exchange request, only a negative result is shown.
        ParseBangHuiResult(e, out result);
    }

    /// <summary>
    /// 求助复活: 战盟成员可以用圣源帮你复活
    /// </summary>
    private void GULID_HELPERespond(MUSocketConnectEventArgs e)
    {
        // No reply fields are read; the open revive window handles the reply itself.
        RelifeLogic relife = GetOpenUI<RelifeLogic>(E_UIWindows_Type.E_UIWindows_Relife);
        if (null != relife)
        {
            relife.HandleShengYuanBack();
        }
    }

    /// <summary>
    /// 有战盟成员帮你复活: 成员名
    /// </summary>
    private void HandleShengYuanHelp(MUSocketConnectEventArgs e)
    {
        RelifeLogic relife = GetOpenUI<RelifeLogic>(E_UIWindows_Type.E_UIWindows_Relife);
        if (null != relife && null != e.fields && e.fields.Length >= 1)
        {
            // The last field is taken as the member name, so extra leading fields are ignored; a
            // null or empty field array skips the call.
            relife.HandShengYuanSuccessBack(e.fields[e.fields.Length - 1]);
        }
    }

    /// <summary>
    /// 取消求助
    /// </summary>
    private void CancelGuide_HelpResopnd(MUSocketConnectEventArgs e)
    {
        // The cancel reply carries nothing read here and only reaches an open revive window.
        RelifeLogic relife = GetOpenUI<RelifeLogic>(E_UIWindows_Type.E_UIWindows_Relife);
        if (null != relife)
        {
            relife.CancelShengYuanBack();
        }
    }

    #endregion
}
