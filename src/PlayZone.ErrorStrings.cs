/*
 * These PlayZone handlers take server replies about NvShen blessing and praise, BangHui membership
 * and details, the BangHui help task and the KaoHuo campfire, and turn them into role state, scene
 * updates, hint text and window refreshes. A handler either checks the field count of the text
 * reply with AssertNetworkException or rebuilds an object from bytesData with
 * DataHelperEx.BytesToObject, and drops the reply when that fails. Windows are found again on each
 * reply through GameUIFrameLogic by E_UIWindows_Type, and each one is touched only if the "as"
 * cast succeeds and the window reports itself open. State shared between the handlers is
 * Global.Data.roleData, Super.GData.BangHuiUIItemQueue, the scene's BangHui info and the static
 * ms_CLCallBack.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.SceneManagement;
using AldaRix.GameFramework.Logic;
using AldaRix;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// Needs exactly 3 fields. The raw field array goes to HandleBlessFlush without being parsed
    /// here, and only when the NvShen window exists and is open.
    /// </summary>
    void CMD_SPR_GODDESS_BLESS_FLUSHRespond(MUSocketConnectEventArgs e)
    {
        // When AssertNetworkException returns false, the reply is dropped and nothing else in the
        // handler runs. Each handler that checks a field count uses the same pattern.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // If the instance registered for this window type is not an NvShenUILogic, the "as" cast
        // gives null and the null check skips it.
        NvShenUILogic uiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NvShen) as NvShenUILogic;

        if (uiInstance != null && uiInstance.isOpen())
        {
            uiInstance.HandleBlessFlush(e.fields);
        }
    }

    /// <summary>
    /// This static delegate is shared by all PlayZone instances. It stays null until the first
    /// AlreadyInOtherKaoHuo reply builds it in CMD_SPR_BANGHUI_RespondJoinKaoHuo, and that delegate
    /// is reused for every later reply of that kind.
    /// </summary>
    static UIEventListener.VoidDelegate ms_CLCallBack;

    /// <summary>
    /// Needs exactly 7 fields. The status in field 0 decides which hint is shown and whether the
    /// praise values reach the NvShen window.
    /// </summary>
    void CMD_SPR_GODDESS_PRAISERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 7, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int parisestatus = Global.SafeConvertToInt32(e.fields[0]);
        int paiserank = Global.SafeConvertToInt32(e.fields[2]);
        int paisescore = Global.SafeConvertToInt32(e.fields[3]);
        int paisetimes = Global.SafeConvertToInt32(e.fields[4]);
        // Only the value 1 gives true. Any other converted value gives false.
        bool isempty = Global.SafeConvertToInt32(e.fields[5]) == 1 ? true : false;
        // The ticks field is read as a 64-bit value with Int64.Parse. That call throws
        // FormatException on non-numeric text and OverflowException on values out of range.
        long paiseticks = Int64.Parse(e.fields[6]);
        // Statuses 1, 2 and 3 each show their own hint, and status 1 also opens the NeedYuanBao
        // guide window. Status 0 shows no hint. Any other value shows no hint and is not forwarded
        // either.
        if (parisestatus == 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUGOU4551"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
        }
        else if (parisestatus == 2)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZANMEICISHUYIHAO4552"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (parisestatus == 3)
        {
            Super.HintMainText(TMLocalization.Get("STR_KOUCHUZUANSHISHIBAI4553"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        // The window lookup runs whatever the status, but the values are forwarded only when the
        // status is 0 and the window is open. For example, a status of 2 shows its hint and stops
        // there.
        NvShenUILogic uiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NvShen) as NvShenUILogic;
        if (uiInstance != null && uiInstance.isOpen() && parisestatus == 0)
        {
            uiInstance.HandleGoddessParise(paiserank, paisescore, paisetimes, isempty, paiseticks);
        }
    }

    /// <summary>
    /// Needs 4 fields: role id, faction, BangHui name and zhiwu. The scene update and the queue
    /// reset below happen for any role id, not only the local role.
    /// </summary>
    void CHGBANGHUIINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int faction = Global.SafeConvertToInt32(e.fields[1]);
        string bhname = e.fields[2];
        int zhiwu = Global.SafeConvertToInt32(e.fields[3]);
        // A chat line goes out only when the reply is about the local role, the new faction is
        // positive, and it differs from the faction in roleData. This check reads roleData before
        // ServerChangeBangHuiInfo runs.
        if (roleID == Global.Data.roleData.RoleID && faction > 0 && faction != Global.Data.roleData.Faction)
        {
            // In multi-language mode the localization key is sent between tildes. Otherwise the
            // text is resolved with TMLocalization.Get before it is sent.
            if (Context.IsMultiLanguage)
                GameInstance.Game.SpriteSendChat(3, Global.FormatRoleName(Global.Data.roleData), string.Empty, "~STR_DAJIAHAOHENGAOXING4554~", ChatType.TextOrSymbol, ChatMsgState.State_Normal, string.Empty, 0);
            else
                GameInstance.Game.SpriteSendChat(3, Global.FormatRoleName(Global.Data.roleData), string.Empty, TMLocalization.Get("STR_DAJIAHAOHENGAOXING4554"), ChatType.TextOrSymbol, ChatMsgState.State_Normal, string.Empty, 0);
        }
        scene.ServerChangeBangHuiInfo(roleID, faction, bhname, zhiwu);
        // The queue is replaced with a new empty list on every such reply, including replies about
        // other roles.
        Super.GData.BangHuiUIItemQueue = new List<BangHuiUIItem>();
        // Window handling from here on applies only when the reply is about the local role.
        if (roleID == Global.Data.roleData.RoleID)
        {
            FightTeamCreateLogic fightTeamCreateUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamCreate) as FightTeamCreateLogic;
            // This branch runs when the create window is open and roleData shows a nonzero faction
            // with a non-empty name. It closes the create window, shows the BangHui UI, refreshes
            // the task box, and then returns, so the else branch is skipped.
            if (fightTeamCreateUILogic != null && Global.Data.roleData.Faction != 0 && Global.Data.roleData.BHName != string.Empty && fightTeamCreateUILogic.isOpen())
            {
                fightTeamCreateUILogic.Close();
                GetInstance().ShowUI(ChuanQiUI.BangHui, 0);    // 在关闭的时候显示该 UI
                TaskBoxMiniUILogic taskBox = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskBox) as TaskBoxMiniUILogic;
                if (taskBox != null)
                {
                    taskBox.RefreshTasks(-1, -1);
                }
                return;
            }
            else
            {
                // This branch acts only when roleData has faction 0 and an empty name. It shows a
                // message box and then closes each of the six FightTeam windows (create, manager,
                // event, house, family, donate) that exists and is open.
                if (Global.Data.roleData.Faction == 0 && Global.Data.roleData.BHName == string.Empty)
                {
                    DalbeNo.MessageBox(TMLocalization.Get("STR_NIYIJINGTUICHUZHAN4555"), null);

                    if (fightTeamCreateUILogic != null && fightTeamCreateUILogic.isOpen())
                    {
                        // Each window is closed with Close followed by CloseByPublicUI(null,
                        // false, NONE). The windows below use the same pair of calls in the same
                        // order.
                        fightTeamCreateUILogic.Close();
                        fightTeamCreateUILogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                    FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
                    if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
                    {
                        fightTeamManagerLogic.Close();
                        fightTeamManagerLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                    FightTeamEventLogic fightTeamEventLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamEvent) as FightTeamEventLogic;
                    if (fightTeamEventLogic != null && fightTeamEventLogic.isOpen())
                    {
                        fightTeamEventLogic.Close();
                        fightTeamEventLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                    FightTeamHouseLogic fightTeamHouseLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamHouse) as FightTeamHouseLogic;
                    if (fightTeamHouseLogic != null && fightTeamHouseLogic.isOpen())
                    {
                        fightTeamHouseLogic.Close();
                        fightTeamHouseLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                    FightTeamFamilyLogic fightTeamFamilyLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamFamily) as FightTeamFamilyLogic;
                    if (fightTeamFamilyLogic != null && fightTeamFamilyLogic.isOpen())
                    {
                        fightTeamFamilyLogic.Close();
                        fightTeamFamilyLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                    FightTeamDonateLogic fightTeamDonateLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamDonate) as FightTeamDonateLogic;
                    if (fightTeamDonateLogic != null && fightTeamDonateLogic.isOpen())
                    {
                        fightTeamDonateLogic.Close();
                        fightTeamDonateLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds BangHuiDetailData from the whole byte payload. A null result ends the handler;
    /// otherwise the same object goes to every one of up to four windows that is open.
    /// </summary>
    void QUERYBANGHUIDETAILRespond(MUSocketConnectEventArgs e)
    {
        Server.Data.BangHuiDetailData retData = DataHelperEx.BytesToObject<BangHuiDetailData>(e.bytesData, 0, e.bytesData.Length);
        if (retData == null)
        {
            return;
        }
        // The instance registered under E_UIWindows_FightTeamHouse is cast to
        // FightTeamHouseEventLogic. If it is some other type, the cast gives null and the refresh
        // is skipped.
        FightTeamHouseEventLogic fightTeamHouseEventLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamHouse) as FightTeamHouseEventLogic;
        if (fightTeamHouseEventLogic != null && fightTeamHouseEventLogic.isOpen())
        {
            fightTeamHouseEventLogic.RefreshZhanMengInfo(retData);
        }
        FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
        if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
        {
            fightTeamManagerLogic.RefreshZhanMengInfo(retData);
        }
        FightTeamEventLogic fightTeamEventLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamEvent) as FightTeamEventLogic;
        if (null != fightTeamEventLogic && fightTeamEventLogic.isOpen())
        {
            fightTeamEventLogic.RefreshZhanMengInfo(retData);
        }

        ActityBaseUILogic mBaseActivity = GameUIFrameLogic.GetInstance()
            .GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        // This window is checked through its bIsOpen member instead of isOpen().
        if (mBaseActivity != null && mBaseActivity.bIsOpen)
        {
            mBaseActivity.NotifyBangHuiDetailData(retData);
        }
    }

    /// <summary>
    /// The member list rebuilt from the byte payload is passed unchanged to whichever of the
    /// manager, XuanShang task and team invite windows are open. The team invite window receives it
    /// under the Family role type.
    /// </summary>
    void GETBHMEMBERDATALISTRespond(MUSocketConnectEventArgs e)
    {
        List<BangHuiMemberData> retData = DataHelperEx.BytesToObject<List<BangHuiMemberData>>(e.bytesData, 0, e.bytesData.Length);
        FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
        if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
        {
            fightTeamManagerLogic.RefreshUI(retData);
        }

        XuanShangTaskUILogic xuanShangTaskUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XuanShangTask) as XuanShangTaskUILogic;
        if (xuanShangTaskUILogic != null && xuanShangTaskUILogic.isOpen())
        {
            xuanShangTaskUILogic.ShowMengYouList(retData);
        }

        TeamInviteListUILogic teamInviteListUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite) as TeamInviteListUILogic;
        if (teamInviteListUILogic != null && teamInviteListUILogic.isOpen())
        {
            teamInviteListUILogic.SetFamilyDatas(TeamInviteListUILogic.UITeamInviteRoleType.Family, retData);
        }
    }

    /// <summary>
    /// Needs 5 fields: result, role id, old zhiwu, new zhiwu and faction. They are forwarded only
    /// when the role id is the local role's and the manager window is open.
    /// </summary>
    void CHGBHMEMBERZHIWURespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int native_result = Global.SafeConvertToInt32(e.fields[0]);
        int roleID = Global.SafeConvertToInt32(e.fields[1]);
        int oldzhiwu = Global.SafeConvertToInt32(e.fields[2]);
        int newzhiwu = Global.SafeConvertToInt32(e.fields[3]);
        int faction = Global.SafeConvertToInt32(e.fields[4]);

        if (Global.Data.roleData.RoleID == roleID)
        {
            FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
            if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
            {
                fightTeamManagerLogic.NotifyBangHuiMemberZhiWu(native_result, oldzhiwu, newzhiwu, faction);
            }
        }

    }

    /// <summary>
    /// Only field 0 is read. A value of 0 shows the first hint, and any other value shows the
    /// second.
    /// </summary>
    void UPDATEBANGHUIBULLETINRespond(MUSocketConnectEventArgs e)
    {
        int succ = Global.SafeConvertToInt32(e.fields[0]);
        if (succ == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGGONGGAOGENGXIN4556"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGGONGGAONEIRONG4557"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    /// <summary>
    /// Needs 5 fields: result, role id, old zhiwu, new zhiwu and the chenghao text in field 4.
    /// </summary>
    void CHGBHMEMBERCHENGHAORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int retCode = Global.SafeConvertToInt32(e.fields[0]);
        int roleID = Global.SafeConvertToInt32(e.fields[1]);
        int oldzhiwu = Global.SafeConvertToInt32(e.fields[2]);
        int newzhiwu = Global.SafeConvertToInt32(e.fields[3]);
        string chenghao = e.fields[4];


        if (Global.Data.roleData.RoleID == roleID)
        {
        }

    }

    /// <summary>
    /// Needs 4 fields: result, role id, old zhiwu and faction. For the local role, the result, old
    /// zhiwu and faction go to RefreshItemList on the open manager window.
    /// </summary>
    void REMOVEBHMEMBERRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int retCode = Global.SafeConvertToInt32(e.fields[0]);
        int roleID = Global.SafeConvertToInt32(e.fields[1]);
        int oldzhiwu = Global.SafeConvertToInt32(e.fields[2]);
        int faction = Global.SafeConvertToInt32(e.fields[3]);

        if (Global.Data.roleData.RoleID == roleID)
        {
            FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
            if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
            {
                fightTeamManagerLogic.RefreshItemList(retCode, oldzhiwu, faction);
            }
        }
    }

    /// <summary>
    /// Needs 3 fields: result, role id and faction. Only replies about the local role are handled.
    /// A result of 0 or more counts as success and runs the cleanup. The results -1001 and -1020
    /// have their own hints, and any other negative code gets its text from
    /// BangHuiErrorCodes.GetErrorMsg.
    /// </summary>
    void QUITFROMBANGHUIRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int retCode = Global.SafeConvertToInt32(e.fields[0]);
        int roleID = Global.SafeConvertToInt32(e.fields[1]);
        int faction = Global.SafeConvertToInt32(e.fields[2]);

        if (Global.Data.roleData.RoleID == roleID)
        {
            if (retCode >= 0)
            {
                FightTeamManagerLogic fightTeamManagerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
                if (fightTeamManagerLogic != null && fightTeamManagerLogic.isOpen())
                {
                    fightTeamManagerLogic.Close();
                    fightTeamManagerLogic.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                }
                // The FightTeam HongDian state is cleared even when the manager window was not
                // open.
                FightTeamManagerLogic.ClearFightTeamHongDian();
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null && GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.isOpen())
                {
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
                }
                // Activity tip item 302 is hidden on every successful quit.
                ActivityTipManager.SetActivityTipItemActive(302, false);
                RedPacketInitList redPacketDic = RedBagUILogic.RedPacketDic;
                // Every link in the chain is null-checked. The list stored under key 2 is then
                // emptied in place with Clear, not replaced.
                if (redPacketDic != null && redPacketDic.RedPacketsList != null && redPacketDic.RedPacketsList.ContainsKey(2))
                {
                    redPacketDic.RedPacketsList[2].Clear();
                }
            }
            else if (retCode == -1001)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGYIJINGBUCUN4558"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (retCode == -1020)  // 成员不存在
            {
                Super.HintMainText(TMLocalization.Get("STR_CHENGYUANYIJINGBUZAI4559"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else
            {
                Super.HintMainText(BangHuiErrorCodes.GetErrorMsg(retCode), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
    }

    /// <summary>
    /// Needs 3 fields: result, role id and faction. When the reply is about the local role, a
    /// result of 0 or more resets the role's BangHui state. When it is about another role whose
    /// faction matches the local faction, a similar reset runs. For example, if the local faction
    /// is 5 and the reply's role id is someone else's with faction 5, the second branch runs.
    /// </summary>
    void DESTROYBANGHUIRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int retCode = Global.SafeConvertToInt32(e.fields[0]);
        int roleID = Global.SafeConvertToInt32(e.fields[1]);
        int faction = Global.SafeConvertToInt32(e.fields[2]);

        if (Global.Data.roleData.RoleID == roleID)
        {
            if (retCode >= 0)
            {
                // roleData is reset to faction 0, an empty name and zhiwu 0, and the scene is then
                // given the same zeros so both sides agree.
                Global.Data.roleData.Faction = 0;
                Global.Data.roleData.BHName = string.Empty;
                Global.Data.roleData.BHZhiWu = 0;
                scene.ServerChangeBangHuiInfo(roleID, 0, string.Empty, 0);
                Super.GData.BangHuiUIItemQueue = new List<BangHuiUIItem>();
                FightTeamManagerLogic.ClearFightTeamHongDian();
                Global.Data.mBangHuiEnemyListData = null;
                Global.Data.mBangHuiLeagueData = null;
                // The enemy list and league data are set to null before OnBangHuiEmemyListChange
                // is called with null.
                OnBangHuiEmemyListChange(null);
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null && GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.isOpen())
                {
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
                }
                ActivityTipManager.SetActivityTipItemActive(302, false);
                RedPacketInitList redPacketDic = RedBagUILogic.RedPacketDic;
                if (redPacketDic != null && redPacketDic.RedPacketsList != null && redPacketDic.RedPacketsList.ContainsKey(2))
                {
                    redPacketDic.RedPacketsList[2].Clear();
                }
            }
            else if (retCode == -1010)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGYIJINGBUCUN4561"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else
            {
                // The result code is passed as the format argument, so any placeholder in the
                // localized text shows the numeric code.
                Super.HintMainText(string.Format(TMLocalization.Get("STR_JIESANZHANMENGSHIFA4562"), retCode), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
        else
        {
            // This branch is for another role's reply. It also zeroes BangGong, empties the
            // existing queue in place instead of replacing it, and leaves the activity tip and red
            // packet list unchanged. If the local faction and the reply's faction are both 0, the
            // branch still runs and writes the same zeros again.
            if (Global.Data.roleData.Faction == faction)
            {
                Global.Data.roleData.Faction = 0;
                Global.Data.roleData.BHName = string.Empty;
                Global.Data.roleData.BHZhiWu = 0;
                Global.Data.roleData.BangGong = 0;
                scene.ServerChangeBangHuiInfo(Global.Data.roleData.RoleID, 0, string.Empty, 0);
                Super.GData.BangHuiUIItemQueue.Clear();
                Global.Data.mBangHuiEnemyListData = null;
                FightTeamManagerLogic.ClearFightTeamHongDian();
                Global.Data.mBangHuiLeagueData = null;
                OnBangHuiEmemyListChange(null);
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null && GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.isOpen())
                {
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
                }
            }
        }

        // The manager window is closed for every reply that passes the field count check, whatever
        // the role id or result.
        FightTeamManagerLogic fightTeamManagerLogic1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
        if (fightTeamManagerLogic1 != null && fightTeamManagerLogic1.isOpen())
        {
            fightTeamManagerLogic1.Close();
            fightTeamManagerLogic1.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
        }
    }

    #region 战盟护送
    /// <summary>
    /// Rebuilds the help-task result from the byte payload. Any result other than Result_Success is
    /// turned into hint text through GetErrorStr.
    /// </summary>
    void CMD_SPR_BANGHUI_RefreshTaskRespond(MUSocketConnectEventArgs e)
    {
        Server.Data.BangHuiTaskHuZhuResultData retData = DataHelperEx.BytesToObject<BangHuiTaskHuZhuResultData>(e.bytesData, 0, e.bytesData.Length);
        if (retData != null)
        {
            if (retData.Result != (int)ZhanMengHuZhuResult.Result_Success)
            {
                Super.HintMainText(GetErrorStr(retData.Result), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else
            {
                if (FightTeamHuZhuLogic.Instance != null)
                {
                }
            }
        }
    }
    /// <summary>
    /// Casts the code to ZhanMengHuZhuResult and maps each of the seven listed members to a
    /// localized string. A code matching none of them returns string.Empty.
    /// </summary>
    private string GetErrorStr(int errorCode)
    {
        ZhanMengHuZhuResult result = (ZhanMengHuZhuResult)errorCode;
        switch (result)
        {
            case ZhanMengHuZhuResult.Result_Success:
                return DalbeNo.GetStringByLocalization("STR_ERROR_SUCCESS");
            case ZhanMengHuZhuResult.Result_YunShiClose:
                return DalbeNo.GetStringByLocalization("STR_ERROR_YUNSHICLOSE");
            case ZhanMengHuZhuResult.Result_SelfHelpFull:
                return DalbeNo.GetStringByLocalization("STR_ERROR_SELFHELPFULL");
            case ZhanMengHuZhuResult.Result_OtherOffline:
                return DalbeNo.GetStringByLocalization("STR_ERROR_OTHEROFFLINE");
            case ZhanMengHuZhuResult.Result_OtherFightTeam:
                return DalbeNo.GetStringByLocalization("STR_ERROR_OTHERFIGHTTEAM");
            case ZhanMengHuZhuResult.Result_NoFindTask:
                return DalbeNo.GetStringByLocalization("STR_ERROR_NOFINDTASK");
            case ZhanMengHuZhuResult.Result_OtherHelpFull:
                return DalbeNo.GetStringByLocalization("STR_ERROR_OTHERHELPFULL");
        }
        return string.Empty;
    }
    #endregion


    #region  篝火烤火
    /// <summary>
    /// Needs exactly 1 field, which is cast to KaoHuoErrorCodes. Success produces no output.
    /// AlreadyInOtherKaoHuo opens a confirm box. Every other code shows a hint, but only if its
    /// text is not empty.
    /// </summary>
    void CMD_SPR_BANGHUI_RespondJoinKaoHuo( MUSocketConnectEventArgs e )
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int errorCode = Global.SafeConvertToInt32(e.fields[0]);
        var codeType = (KaoHuoErrorCodes)errorCode;

        if (codeType == KaoHuoErrorCodes.Success)
        {
            // nothing
        }
        else if (codeType == KaoHuoErrorCodes.AlreadyInOtherKaoHuo)
        {
            string msg = FightTeamFireAndAnswer.KaoHuoErrorCodeToString(codeType);

            if (ms_CLCallBack == null)
            {
                // The callback is built once and kept in the static field, so every later "already
                // in another campfire" reply reuses the same delegate. It only calls static
                // DalbeNo methods and captures nothing from this instance. When confirmed, it
                // closes the campfire and answer windows and then opens the guild create window,
                // in that order.
                ms_CLCallBack =go =>
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityFire, false, false);
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityAnswer, false, false);

                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, false);
                    };
            }
            // The cached ms_CLCallBack is passed as the message box's first callback. The two
            // buttons are labelled with the STR_JIARU4563 and STR_Common_Cancel texts.
            DalbeNo.MessageBox(msg, ms_CLCallBack, null, TMLocalization.Get("STR_JIARU4563"), TMLocalization.Get("STR_Common_Cancel"));
        }
        else
        {
            string msg = FightTeamFireAndAnswer.KaoHuoErrorCodeToString(codeType);
            if (!string.IsNullOrEmpty(msg)) Super.HintMainText(msg, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

    }

    /// <summary>
    ///  服务器返回喝酒是否成功
    /// </summary>
    void CMD_SPR_BANGHUI_RespondDrinkWine( MUSocketConnectEventArgs e )
    {
        // Same single-field check and error mapping as the join reply, but without the message box
        // case: Success is silent and every other code shows a non-empty hint.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int errorCode = Global.SafeConvertToInt32(e.fields[0]);
        var codeType = (KaoHuoErrorCodes)errorCode;

        if (codeType == KaoHuoErrorCodes.Success)
        {
            // nothing
        }
        else
        {
            string msg = FightTeamFireAndAnswer.KaoHuoErrorCodeToString(codeType);
            if (!string.IsNullOrEmpty(msg)) Super.HintMainText(msg, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    /// <summary>
    /// Rebuilds BangHuiKaoHuoData from the byte payload. The window instance must already exist
    /// even when it is closed, because a missing instance is logged and ends the handler before any
    /// open or close happens.
    /// </summary>
    void CMD_SPR_BANGHUI_RespondKaoHuoData( MUSocketConnectEventArgs e )
    {
        BangHuiKaoHuoData data = DataHelperEx.BytesToObject<BangHuiKaoHuoData>(e.bytesData, 0, e.bytesData.Length);
        if(data == null)
        {
            return;
        }

        FightTeamFireAndAnswer fireActivity = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FireAndAnswer) as FightTeamFireAndAnswer;
        if(fireActivity == null)
        {
            MUDebug.LogError("烤火UI not found");
            return;
        }

        // KaoHuoEndTicks values of 0 and -1 both close the window if it is open. Any other value,
        // including other negatives such as -5, opens the window when needed and then passes the
        // data to it.
        if(data.KaoHuoEndTicks == 0)
        {
            // close 
            if (fireActivity.isOpen())
               fireActivity.Close();
            
        }
        else if(data.KaoHuoEndTicks == -1)
        {
            // close 
            if (fireActivity.isOpen())
                 fireActivity.Close();
           
        }
        else
        {
            // The window is opened by type through DalbeNo.UI, and SetData is then called on the
            // instance fetched earlier, both when the window was already open and when it was just
            // opened.
            if(!fireActivity.isOpen())
                 DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FireAndAnswer, true, false);
            fireActivity.SetData(data);
        }
    }

    #endregion
}
