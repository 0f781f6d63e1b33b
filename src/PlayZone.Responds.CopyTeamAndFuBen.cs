/*
 * Handles server replies for copy (dungeon) teams, team IDs, area events and dungeon data in this
 * part of PlayZone. Each handler reads either the string array e.fields or a byte payload turned
 * into an object by DataHelperEx.BytesToObject. It then updates shared state, chiefly
 * Global.Data.CurrentCopyTeamData and TeamManager.CopyTeamSearchData, and refreshes the affected
 * windows. Field-based handlers first check the field count with AssertNetworkException and return
 * if that check fails. Windows are found by type through GameUIFrameLogic and changed only when
 * the lookup returns a window and, in most places, only when it is open.
 */
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    //组队数据发生了变化
    public void ProcessCopyTeamCmds(string[] fields)
    {
        try
        {
            // All six fields are parsed before branching, so even the error path needs six
            // numeric-where-expected fields. A short array or a bad number throws and is caught
            // below.
            int CmdID = Convert.ToInt32(fields[0]);
            int roleid = Convert.ToInt32(fields[1]);
            int teamid = Convert.ToInt32(fields[2]);
            long leaderRoleID = Convert.ToInt64(fields[3]);
            string leaderRoleName = fields[4];
            int occupation = Convert.ToInt32(fields[5]);


            // Only command 1 carries a team action. Any other command ID passes the whole array to
            // DuoRenFuBenUIlogic as an error report.
            if (1 == CmdID)
            {
                // Notifications addressed to other roles are ignored. Here fields[2] is read as a
                // TeamCmds value, not as a real team id.
                if (Global.Data.RoleID == roleid)
                {
                    Debug.LogError("CopyTeam：" + (TeamCmds)teamid);
                    // Only Quit, Invite and FriendInvite act. Quit drops the local team and
                    // redraws the team UI. Invite and FriendInvite show the same invitation tip,
                    // differing only in YaoQingTipType, with the leader's name, occupation and id
                    // from fields 3 to 5.
                    switch ((TeamCmds)teamid)
                    {
                        case TeamCmds.Quit:
                            Global.Data.CurrentCopyTeamData = null;
                            RefreshCopyTeamUI();
                            break;
                        case TeamCmds.Create:
                            break;
                        case TeamCmds.Apply:
                            break;
                        case TeamCmds.Invite:
                            GameUIFrameLogic.GetInstance().m_MainUILogic.ShowYaoQingTip(
                                YaoQingTipType.TeamFubenEnter, roleid, leaderRoleName, occupation, leaderRoleID);
                            break;
                        case TeamCmds.AppointLeader:
                            break;
                        case TeamCmds.GetThingOpt:
                            break;
                        case TeamCmds.Ready:
                            break;
                        case TeamCmds.QuickJoinTeam:
                            break;
                        case TeamCmds.Start:
                            break;
                        case TeamCmds.FriendInvite:
                            GameUIFrameLogic.GetInstance().m_MainUILogic.ShowYaoQingTip(
                                YaoQingTipType.TeamFubenInvite, roleid, leaderRoleName, occupation, leaderRoleID);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                DuoRenFuBenUIlogic.ProcessErrorCode(fields);
            }
        }
        catch (Exception ex)
        {
            // Any parse failure, or any exception from the UI calls above, is logged and
            // swallowed, so one bad message leaves the current team state as it was.
            MUDebug.LogException(ex);
        }
    }

    //返回了复制队伍数据
    private void COPYTEAMDATARespond(MUSocketConnectEventArgs e)
    {
        // The payload goes through three normalising steps before it is stored. First, a negative
        // LeaderRoleID is treated as having no team, and the data becomes null.
        CopyTeamData copyTeamData = DataHelperEx.BytesToObject<CopyTeamData>(e.bytesData, 0, e.bytesData.Length);

        if (null != copyTeamData && copyTeamData.LeaderRoleID < 0)
        {
            copyTeamData = null;
        }
        // Second, the team is discarded if the local role is not among TeamRoles, so
        // CurrentCopyTeamData only ever keeps a roster that includes the player. A null TeamRoles
        // skips this check and the data is kept.
        if (null != copyTeamData && null != copyTeamData.TeamRoles)
        {
            bool bInTeam = false;
            for (int i = 0; i < copyTeamData.TeamRoles.Count; i++)
            {
                if (copyTeamData.TeamRoles[i].RoleID == Global.Data.roleData.RoleID)
                {
                    bInTeam = true;
                    break;
                }
            }
            if (!bInTeam)
            {
                copyTeamData = null;
            }
        }
        // Third, the leader is swapped into slot 0. For example, roles [A, B, L] with L as leader
        // become [L, B, A], so the others' order is not preserved. If the leader is missing,
        // indexLeader stays 0 and nothing moves.
        if (null != copyTeamData && null != copyTeamData.TeamRoles && copyTeamData.TeamRoles.Count > 0)
        {
            int indexLeader = 0;
            for (int i = 0; i < copyTeamData.TeamRoles.Count; ++i)
            {
                if (copyTeamData.TeamRoles[i].RoleID == copyTeamData.LeaderRoleID)
                {
                    indexLeader = i;
                    break;
                }
            }
            if (0 != indexLeader)
            {
                CopyTeamMemberData temp = copyTeamData.TeamRoles[0];
                copyTeamData.TeamRoles[0] = copyTeamData.TeamRoles[indexLeader];
                copyTeamData.TeamRoles[indexLeader] = temp;
            }
        }

        // This is assigned even when null, so a rejected payload clears the player's team.
        Global.Data.CurrentCopyTeamData = copyTeamData;

        // The open activity panels are refreshed only after the assignment, because they read the
        // new team state.
        ActivityWolfSoulUILogic wolfSoulPanel = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic)
            as ActivityWolfSoulUILogic;
        if (null != wolfSoulPanel && wolfSoulPanel.isOpen())
        {
            wolfSoulPanel.RefreshData();
        }

        ActivityKaLiMaTempleUILogic kalimatePanel = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KaLiMaUILogic)
            as ActivityKaLiMaTempleUILogic;
        if (null != kalimatePanel && kalimatePanel.isOpen())
        {
            kalimatePanel.RefreshData();
        }
        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
        }
    }

    //通知队伍ID信息
    private void TEAMIDRespond(MUSocketConnectEventArgs e)
    {
        // The reply has exactly three fields: roleID, teamID and userID. The scene records the
        // team change for any role, not just the local one.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleID = Convert.ToInt32(e.fields[0]);
        long teamID = Convert.ToInt64(e.fields[1]);
        int userID = Convert.ToInt32(e.fields[2]);

        scene.ServerChangeTeamID(roleID, teamID, userID);

        if (roleID == Global.Data.roleData.RoleID)
        {
            // A zero or negative team id for the local player means no team. The copy team is
            // cleared and the task box team list is redrawn, and a positive id changes nothing
            // here.
            if(teamID <= 0)
            {
                Global.Data.CurrentCopyTeamData = null;
                if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null)
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTeamList();
            }
        }

        // This runs for every notification, so the team labels over other players track each
        // change.
        scene.UpdateOthersTeamLabel();
    }

    //通知玩家进入新场景，传送门，服务器指令驱动的镜头，服务器弹出公告，服务器通知弹出UI
    private void PROCESSAREAEVENTRespond(MUSocketConnectEventArgs e)
    {
        // At least four fields are needed, though type 10 reads only fields[1].
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int type = Convert.ToInt32(e.fields[0]);
        if (type == 10)
        {
            // For type 10, fields[1] holds a window type, optionally followed by "_" and a help
            // index. For example, "25_3" triggers help event 3 and opens window type 25. Without
            // an underscore, only the window opens. The method returns before fields 2 and 3 are
            // parsed, so they need not be numeric.
            string[] istr = e.fields[1].Split(new char[]{ '_' });
            if (istr.Length > 1)
            {
                int index = Global.SafeConvertToInt32(istr[1]);
                UserHelpManager.Instance.TriggleHelpEvent(index);
            }
            DalbeNo.UI((AldaRix.UIEngine.E_UIWindows_Type)Global.SafeConvertToInt32(istr[0]), true, true, true, true, null);
            return;
        }
        // Every other type parses fields 1 to 3 as integers, and Convert.ToInt32 throws on
        // non-numeric text.
        int x = Convert.ToInt32(e.fields[1]);
        int y = Convert.ToInt32(e.fields[2]);
        int p = Convert.ToInt32(e.fields[3]);

        // 动画
        if (type == 2)
        {
            // For type 2, the code records whether auto fight or auto pathing was running, cancels
            // both, and restarts auto fight once the decoration is destroyed.
            Boolean IsInAutoFight = false;

            // 场景正常初始化
            if ((null != Global.Data) && (null != Global.Data.GameScene))
            {
                if (Global.IsAutoFighting())
                {
                    IsInAutoFight = true;
                    Global.Data.GameScene.CancelAutoFight(0, true);
                }

                // A cancelled auto path also sets the flag, so after the animation the player
                // resumes auto fight rather than the old path.
                if (Global.Data.GameScene.CancelAutoFindRoad(true))
                {
                    IsInAutoFight = true;
                }
            }

            // x and the point (y, p) locate the decoration. If none is found, no skip window
            // appears and the auto fight cancelled above is not restarted here.
            GDecoration d = Global.GetDecoration(x, new AldaRix.Drawing.Point(y, p));
            if (null != d)
            {
                // The callback captures IsInAutoFight. On destruction it closes the skip window,
                // resumes main-task pathing when in the main city, restarts auto fight if it was
                // on, and makes the main UI visible.
                d.DecorationDestroyNotify = (sender, evtargs) =>
                {
                    GetInstance().ClosSkipWindow();
                    if (SceneUIClasses.CityMain == Global.GetMapSceneUIClass(-1))
                    {
                        TaskVO tv = TaskUILogic.GetMainTaskVO(AldaRix.GameEngine.Logic.TaskClasses.Main);
                        if (null != tv)
                        {
                            AldaRix.GameFramework.Logic.Super.ProccessAutoTaskFindRoad(tv.ID, false, true);
                        }
                    }

                    if (IsInAutoFight)
                    {
                        Global.Data.GameScene.StartAutoFight(-1);
                    }

                    if(GameUIFrameLogic.GetInstance().m_MainUILogic!=null)
                    {
                        GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = true;
                    }
                };

                // The destroy hook is attached before the window is shown, so it is in place
                // however quickly the decoration ends.
                GetInstance().ShowSkipWindow(d, null);
            }
        }
        else if (type == 3) // 镜头拉近拉远
        {
            // For type 3, x = 1 plays the camera move only from the normal state, and x = 0 plays
            // it only from the other state. Repeated or other values do nothing. A main camera
            // without MoveCamera ends the handler.
            MoveCamera cs = Camera.main.GetComponent<MoveCamera>();
            if (null == cs)
                return;
            if (x == 1 && cs.NormalState)
            {
                cs.Play(false);
            }
            else if (x == 0 && !cs.NormalState)
            {
                cs.Play(true);
            }
        }
        else if (type == 4)//触发CG
        {
            // For type 4, the entrance window is closed if open, then CG number x is triggered
            // when a CG controller exists.
            UIEntranceLogic uientLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_UIEntrance) as UIEntranceLogic;
            if (null != uientLogic)
                if (uientLogic.isOpen())
                    uientLogic.Close();

            if (null != AldaRix.GameFramework.Logic.Super.CgCtrl)
            {
                AldaRix.GameFramework.Logic.Super.CgCtrl.TriggleCgEvent(x);
            }
        }
        else if (type == 9)//屏显公告目前仅用于剧情界面
        {
            // For type 9, x is shown as text through ShowAreaMapTip, only while the main UI is
            // open. Other types are ignored.
            MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if ((null != mainUI) && mainUI.isOpen())
            {
                mainUI.ShowAreaMapTip(x + string.Empty, 0.3f);
            }
        }
    }

    //返回了复制队伍状态
    private void COPYTEAMSTATERespond(MUSocketConnectEventArgs e)
    {
        // The reply has exactly three fields. Team ids -11 and -12 are handled the same way: the
        // local copy team is cleared and the UI redrawn.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleID = Convert.ToInt32(e.fields[0]);
        long teamID = Convert.ToInt64(e.fields[1]);
        int teamState = Convert.ToInt32(e.fields[2]);

        //后面有服务器端消除队伍的操作
        if (teamID == -11)
        {
            Global.Data.CurrentCopyTeamData = null;
            RefreshCopyTeamUI();
        }
        else if (teamID == -12)
        {
            Global.Data.CurrentCopyTeamData = null;
            RefreshCopyTeamUI();
        }
        else
        {
            if (null != Global.Data.CurrentCopyTeamData && teamID == Global.Data.CurrentCopyTeamData.TeamID)
            {
            }
        }


        // The team chat button is refreshed whatever the state value was.
        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
        }
    }

    //获取了指定地图列表的复制队伍数据
    private void LISTCOPYTEAMDATARespond(MUSocketConnectEventArgs e)
    {
        CopyTeamData ctd = null;

        // Unlike COPYTEAMDATARespond, a null payload is guarded before deserialising, and a null
        // result returns at once.
        if (e.bytesData != null)
        {
            ctd = DataHelperEx.BytesToObject<CopyTeamData>(e.bytesData, 0, e.bytesData.Length);
        }

        if (null == ctd)
            return;

        if (null != Global.Data.CurrentCopyTeamData && ctd.TeamID == Global.Data.CurrentCopyTeamData.TeamID)
        {
            return;
        }
    }

    //通知副本的伤害信息
    private void COPYTEAMDAMAGEINFORespond(MUSocketConnectEventArgs e)
    {
        // List.Sort uses RoleDamage's own comparison, so the display order depends on that type.
        // The list is sorted even when no damage box is open.
        List<RoleDamage> list = DataHelperEx.BytesToObject<List<RoleDamage>>(e.bytesData, 0, e.bytesData.Length);

        if (null != list)
        {
            list.Sort();
            ZuduiFubenDamageBox db = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox)
            as ZuduiFubenDamageBox;
            if (null != db && db.isOpen())
            {
                db.NotifyDamageValue(list);
            }
        }
    }

    // 返回秘籍副本信息 
    private void CMD_SPR_COPY_WOLF_SCORE_INFORespond(MUSocketConnectEventArgs e)
    {
        // A payload that does not deserialise is dropped. Otherwise the score goes straight to the
        // static handler in ZuduiFuBen_MiJiShouHu.
        CopyWolfScoreData cwdata = DataHelperEx.BytesToObject<CopyWolfScoreData>(e.bytesData, 0, e.bytesData.Length);

        if (cwdata == null)
        {
            return;
        }

        ZuduiFuBen_MiJiShouHu.RecvCMD_MiJiShouHuScoreInfo(cwdata);
    }

    // 返回秘籍副本信息 
    private void CMD_SPR_COPY_WOLF_AWARDRespond(MUSocketConnectEventArgs e)
    {
        // When award data parses, the settlement window is opened and then filled with panel type
        // 9. The damage box is told the dungeon is over even if the award data was null.
        CopyWolfResultData cwRdata = DataHelperEx.BytesToObject<CopyWolfResultData>(e.bytesData, 0, e.bytesData.Length);
        if (null != cwRdata)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
            CopyJieSuanUILogic CopyJSUI = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)
                as AldaRix.GameEngine.CopyJieSuanUILogic;

            CopyJSUI.ShowJieSuanPanelType9(cwRdata);
        }
        ZuduiFubenDamageBox db = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox)
            as ZuduiFubenDamageBox;
        if (null != db && db.isOpen())
        {
            db.MiJiFubenOver();
        }
    }

    //返回了搜索角色列表
    private void SEARCHROLESRespond(MUSocketConnectEventArgs e)
    {
    }

    private void LISTROLESRespond(MUSocketConnectEventArgs e)
    {
        // The nearby-role list is passed to the invite window only while it is open, and it is
        // passed as is even if deserialisation gave null.
        ListRolesData data = DataHelperEx.BytesToObject<ListRolesData>(e.bytesData, 0, e.bytesData.Length);
        TeamInviteListUILogic teamInviteNewUILogic = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TeamNewInvite)) as TeamInviteListUILogic;
        if (teamInviteNewUILogic != null && teamInviteNewUILogic.isOpen())
        {
            teamInviteNewUILogic.SetNearDatas(TeamInviteListUILogic.UITeamInviteRoleType.NearRole, data);
        }
    }

    //返回了搜索队伍列表
    private void LISTTEAMSRespond(MUSocketConnectEventArgs e)
    {
        SearchTeamData data = DataHelperEx.BytesToObject<SearchTeamData>(e.bytesData, 0, e.bytesData.Length);
    }

    //通过了队伍成员的等级发生了变化
    private void NOTIFYTEAMCHGLEVELRespond(MUSocketConnectEventArgs e)
    {
        // The reply has three fields: team id, role id and new level, which RefreshTeamDataLevel
        // applies.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int teamID = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int roleNewLev = Convert.ToInt32(e.fields[2]);

        RefreshTeamDataLevel(teamID, roleID, roleNewLev);
    }

    //通过了队伍成员的战力发生了变化
    private void NOTIFYTEAMCHGZHANLIRespond(MUSocketConnectEventArgs e)
    {
        // Only the team and role ids arrive, with no power value, so RefreshTeamDataZhanLi must
        // obtain the new figure itself.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int teamID = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);

        RefreshTeamDataZhanLi(teamID, roleID);
    }

    private void RUNTOMAPRespond(MUSocketConnectEventArgs e)
    {
        // The reply has four fields: role id, map id, x and y. The role id is not compared with
        // the local role before auto pathing starts toward that map point.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleID = Convert.ToInt32(e.fields[0]);
        int toMapId = Convert.ToInt32(e.fields[1]);
        int toMapX = Convert.ToInt32(e.fields[2]);
        int toMapY = Convert.ToInt32(e.fields[3]);

        Point ptTo = new Point(toMapX, toMapY);
        Global.Data.GameScene.AutoFindRoad(toMapId, ptTo, 0, ExtActionTypes.EXTACTION_NONE, -1, true);
    }

    //寻找镖车
    private void FINDBIAOCHERespond(MUSocketConnectEventArgs e)
    {
        // This uses the same four-field layout and the same pathing call as RUNTOMAPRespond.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleID = Convert.ToInt32(e.fields[0]);
        int toMapId = Convert.ToInt32(e.fields[1]);
        int toMapX = Convert.ToInt32(e.fields[2]);
        int toMapY = Convert.ToInt32(e.fields[3]);

        Point ptTo = new Point(toMapX, toMapY);
        Global.Data.GameScene.AutoFindRoad(toMapId, ptTo, 0, ExtActionTypes.EXTACTION_NONE, -1, true);
    }

    //个人BOSS下发副本奖励
    private void ZuDuiGeRenBossAwardRespond(MUSocketConnectEventArgs e)
    {
        // Two separate checks follow. If the story-dungeon task window is open, it shows the
        // pick-up panel and calls ShowGeRenBossJieSuan when pick time runs out. If the current map
        // is TeamAltar, the settlement is scheduled directly.
        FuBenTongGuanDataForTeam _data = DataHelperEx.BytesToObject<FuBenTongGuanDataForTeam>(e.bytesData, 0, e.bytesData.Length);
        if (null != _data)
        {
            //禁闭神殿在个人BOSS界面弹出
            JuQingFuBenTaskLogic JQFBUI = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic)
                as AldaRix.GameEngine.JuQingFuBenTaskLogic;
            if (null != JQFBUI && JQFBUI.isOpen())
            {
                JQFBUI.ShowPickUpPanel(_data, new JuQingFuBenTaskLogic.OnPickTimeOver(ShowGeRenBossJieSuan));
            }
            SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
            if (mapType == SceneUIClasses.TeamAltar)
            {
                ShowGeRenBossJieSuan(_data);
            }
        }
    }

    /// <summary>
    /// This waits three seconds, once, then opens the settlement window and fills it with panel
    /// type 13 if it is open. The argument is cast with "as", so any other type arrives as null.
    /// </summary>
    void ShowGeRenBossJieSuan(object o)
    {
        UIHelper.DelayInvokeOnlyOnce(3.0F, (s, e) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
            CopyJieSuanUILogic copyJSUI = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)
                as AldaRix.GameEngine.CopyJieSuanUILogic;
            if (copyJSUI.isOpen())
            {
                copyJSUI.ShowJieSuanPanelType13(o as FuBenTongGuanDataForTeam);
            }
        }
        );
    }

    //返回了复制队伍列表
    private void LISTCOPYTEAMSRespond(MUSocketConnectEventArgs e)
    {
        // A missing or empty payload means no team list. Search data and the current team are both
        // cleared and the team UI is redrawn.
        if (null == e.bytesData || 0 == e.bytesData.Length)
        {
            TeamManager.CopyTeamSearchData = null;
            Global.Data.CurrentCopyTeamData = null;
            RefreshCopyTeamUI();
        }
        else
        {
            TeamManager.CopyTeamSearchData = DataHelperEx.BytesToObject<CopySearchTeamData>(e.bytesData, 0, e.bytesData.Length);
        }

        if (null != TeamManager.CopyTeamSearchData)
        {
            var _isTeamDataNull = Global.Data.CurrentCopyTeamData == null;
            // Whenever search data parses, the current team is replaced by MyTeamData, so a null
            // MyTeamData clears it. Unlike COPYTEAMDATARespond, there is no leader reordering or
            // membership check here.
            Global.Data.CurrentCopyTeamData = TeamManager.CopyTeamSearchData.MyTeamData;
            if (null != Global.Data.CurrentCopyTeamData)
            {
                if (Global.Data.CurrentCopyTeamData.LeaderRoleID == Global.Data.RoleID)
                {
                }
            }
        }

        // The activity panels are refreshed on both branches, including after a clear.
        ActivityWolfSoulUILogic wolfSoulPanel = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic)
            as ActivityWolfSoulUILogic;
        if (null != wolfSoulPanel && wolfSoulPanel.isOpen())
        {
            wolfSoulPanel.RefreshData();
        }

        ActivityKaLiMaTempleUILogic kalimatePanel = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KaLiMaUILogic)
            as ActivityKaLiMaTempleUILogic;
        if (null != kalimatePanel && kalimatePanel.isOpen())
        {
            kalimatePanel.RefreshData();
        }
    }

    //经验副本优化
    private void FUBENDATARespond(MUSocketConnectEventArgs e)
    {
        // One dungeon record updates the global counters, the activity tips and the dungeon count
        // UI. The open activity window then redraws its two dungeon entries.
        FuBenData data = DataHelperEx.BytesToObject<FuBenData>(e.bytesData, 0, e.bytesData.Length);

        if (data != null)
        {
            Global.UpdateFuBenData(data.TimesID, data.DayID, data.EnterNum, data.FinishNum, data.StarCount);
            ActivityTipManager.OnQueryFuBenInfoResult(data.TimesID, data.QuickPassTimer, data.EnterNum, null, -1, data.FinishNum, data.DayID);

            FuBenBaseUILogic.UpdateFubenTimes(data);

            ActityBaseUILogic activityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
            if (null != activityUI && activityUI.isOpen())
            {
                activityUI.UpdateTheItem(ActivityTeamType.JingYanFuBen, string.Empty);
                activityUI.UpdateTheItem(ActivityTeamType.TanLanDongKu, string.Empty);
            }
        }
    }

    private void FUBENALLDATARespond(MUSocketConnectEventArgs e)
    {
        FuBenSystemData data = DataHelperEx.BytesToObject<FuBenSystemData>(e.bytesData, 0, e.bytesData.Length);

        // The role's whole dungeon list is replaced, with null if parsing failed. Each entry is
        // then replayed into the activity tips.
        Global.Data.roleData.FuBenDatas = data;

        if (data != null && data.FuBenDataList != null)
        {
            for (int i = 0; i < data.FuBenDataList.Count; i++)
            {
                FuBenData f = data.FuBenDataList[i];
                ActivityTipManager.OnQueryFuBenInfoResult(f.TimesID, f.QuickPassTimer, f.EnterNum, null, -1, f.FinishNum, f.DayID);
            }
        }

        // The activity window redraws even when the new data is null.
        ActityBaseUILogic activityUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (null != activityUI && activityUI.isOpen())
        {
            activityUI.UpdateTheItem(ActivityTeamType.JingYanFuBen, string.Empty);
            activityUI.UpdateTheItem(ActivityTeamType.TanLanDongKu, string.Empty);
        }
    }

    //进入副本响应
    private void ENTERFUBENRespond(MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden before the field check, so it closes even for a
        // malformed reply.
        Super.HideNetWaiting();
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int result = Convert.ToInt32(e.fields[0]);
        int mapcode = Convert.ToInt32(e.fields[1]);

        // Each listed nonzero code shows its own localized hint. Codes not listed show nothing.
        if (result == -1000)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINBUNENGJINRUCI4335"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -1007)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANBUNENGJIN4336"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -6)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINJINRIDEJINRU4337"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -5)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDENGJIBU4338"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == Error_In_Team)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZAIZUDUIZHUANGTAIXIA4339"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -7)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANFUBENWEIZAI280"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -8)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGDENGJIBUZU6076"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (result == -9)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGXIANJIARUZHANMENG5234"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

        else if (result == 0)
        {
            // Result 0 closes the blood castle window if it is open, and nothing else happens on
            // success.
            BloodCastleActivityUILogic bloodCastleUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheZhiLu)
                as BloodCastleActivityUILogic;
            if (null != bloodCastleUI && bloodCastleUI.isOpen())
            {
                bloodCastleUI.Close();
            }
        }
    }

    //通知进入副本
    private void NOTIFYENTERFUBENRespond(MUSocketConnectEventArgs e)
    {
        // The reply has four fields. Only the dungeon id and sequence id are used, and the role id
        // and result are not checked.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleId = Convert.ToInt32(e.fields[0]);
        int result = Convert.ToInt32(e.fields[1]);
        int fuBenID = Convert.ToInt32(e.fields[2]);
        int fuBenSeqID = Convert.ToInt32(e.fields[3]);

        // The NPC dialog and game guide are closed at once, before the countdown starts.
        NPCDialogUILogic uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
        if (null != uiLogic && uiLogic.isOpen())
        {
            uiLogic.Close();
        }


        PlayGameGuideUILogic _PlayGameGuideLogic = GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic;
        if (_PlayGameGuideLogic != null && _PlayGameGuideLogic.isOpen())
        {
            _PlayGameGuideLogic.Close();
        }


        // After a three-second countdown, both windows are closed again, covering any that opened
        // meanwhile. Only then is the game told to enter dungeon fuBenID with sequence fuBenSeqID.
        SystemHelpPart.Countdown(3,
             (s0, e0) =>
             {
                 NPCDialogUILogic _uiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
                 if (null != _uiLogic && _uiLogic.isOpen())
                 {
                     _uiLogic.Close();
                 }

                 PlayGameGuideUILogic _PlayGameGuideLogic2 = GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic;
                 if (_PlayGameGuideLogic2 != null && _PlayGameGuideLogic2.isOpen())
                 {
                     _PlayGameGuideLogic2.Close();
                 }

                 var gi = GameInstance.Game;
                 gi.SpriteNotifyEnterFuBen(fuBenID, fuBenSeqID);
             }, true);
    }

    //通知获取副本历史数据响应
    private void GETFUBENHISTDATARespond(MUSocketConnectEventArgs e)
    {
        FuBenHistData fuBenHistDataRet = DataHelperEx.BytesToObject<FuBenHistData>(e.bytesData, 0, e.bytesData.Length);
        if (null != fuBenHistDataRet)
        {
        }
    }

}
