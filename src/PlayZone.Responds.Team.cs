/*
 * Handles server replies about mounts and teams for the client's play zone.
 * NOTIFYMOUNTSDATARespond decodes a binary mount notice and writes it into the cached data of the
 * local player or another known role. It then mounts or dismounts that role's sprite and refreshes
 * any open windows. TEAMRespond and COPYTEAMRespond check the field count of a text reply and pass
 * the fields on. ProcessTeamCmds parses the team fields and acts only on replies addressed to the
 * local role, turning each result code into a hint, a dialog, an automatic reply or a queued
 * request. Queued requests go into the shared Global.GData.TeamUIItemQueue, which is capped at 20,
 * and RefreshCopyTeamUI updates two activity windows if they are open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using TMAudio;
using Server.Tools;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.GameCore;
using System.Linq;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine;

/// <summary>
/// 游戏网络消息响应类
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Applies a mount-state notice to one role. The role's cached MountsDataV2 is updated first
    /// and the sprite is mounted or unmounted afterwards, so later checks in this method read the
    /// new cached values. Returns early when the payload does not decode or the role is neither the
    /// local player nor in OtherRoles. It also returns early when no sprite is found, but by then
    /// the cached data has already been updated.
    /// </summary>
    private void NOTIFYMOUNTSDATARespond(MUSocketConnectEventArgs e)
    {
        // Runs before the payload is decoded, so this scene reset happens even when the notice is
        // then discarded.
        scene.ResetAutoLoadMountTime(false);
        // The whole byte buffer, from offset 0 to its full length, is decoded as one
        // MountsNotifyDataV2.
        MountsNotifyDataV2 vv = DataHelperEx.BytesToObject<MountsNotifyDataV2>(e.bytesData, 0, e.bytesData.Length);

        if (null == vv) return;
        // The local player's own record is tried first. Any other role ID is looked up in the
        // OtherRoles dictionary, where TryGetValue leaves roleData null for an unknown ID.
        RoleData roleData = null;
        if (Global.Data != null)
        {
            if ((null != Global.Data.roleData) && (vv.RoleId == Global.Data.roleData.RoleID))
            {
                roleData = Global.Data.roleData;
            }
            else if (null != Global.Data.OtherRoles)
            {
                Global.Data.OtherRoles.TryGetValue(vv.RoleId, out roleData);
            }
        }

        // A role with no cached record is ignored, since there is nothing to update.
        if (null == roleData) return;
        // A role with no mount data yet gets an empty MountsDataV2, so the field copies below
        // cannot hit null.
        if (null == roleData.mountsDataV2) roleData.mountsDataV2 = new MountsDataV2();
        // The previous decoration is saved before it is overwritten, so a change can be detected
        // for the local player further down.
        int lastDeco = roleData.mountsDataV2.EquipDeco;

        // Only these five fields come from the notice; every other member of MountsDataV2 keeps
        // its cached value.
        roleData.mountsDataV2.MountID = vv.MountID;
        roleData.mountsDataV2.UsingSkinID = vv.UsingSkinID;
        roleData.mountsDataV2.IsUse = vv.IsUse;
        roleData.mountsDataV2.IsRiding = vv.IsRiding;
        roleData.mountsDataV2.EquipDeco = vv.EquipDecoID;

        RoleSpriteBase role = null;

        // Comparing against Global.Data.RoleID picks out the local player. That role's sprite is
        // the scene leader rather than an entry found through ObjectsManager.
        if (Global.Data.RoleID == vv.RoleId)
        {
            role = GetInstance().scene.Leader;

            // The mount equipment window reloads its model only when the decoration actually
            // changed and the window is open. For example, EquipDeco going from 3 to 5 triggers a
            // reload, while a repeat notice that keeps 5 does not.
            if (lastDeco != roleData.mountsDataV2.EquipDeco && NewMountEquipLogic.Instance != null &&
                NewMountEquipLogic.Instance.isOpen())
            {
                NewMountEquipLogic.Instance.ReLoadModel();
            }
        }
        else
        {
            // The "as" cast yields null when no sprite is found or it is not a RoleSpriteBase, and
            // the next check handles both cases.
            role = ObjectsManager.FindSprite(vv.RoleId) as RoleSpriteBase;
        }
        if (null == role) return;

        if (null != roleData && null != roleData.mountsDataV2)
        {
            if (roleData.mountsDataV2.IsRiding)
            {
                // Starts true; only the casting or attacking case below clears it.
                bool bNeedRideMount = true;

                // This case applies only when the local player is casting (GActions.Magic) or its
                // action state is Attack. Then the mount is not loaded; instead the ride command
                // is sent and the local IsRiding flag is cleared, so the role stays on foot.
                if (Global.Data.RoleID == vv.RoleId &&
                    (role.Action == GActions.Magic || (null != role.RoleAction && role.RoleAction.GetCurrentState() == ActionState.Attack))
                    )
                {
                    // The inner check reads the global role record again, so the ride command is
                    // sent only while that record still says riding.
                    if (null != Global.Data.roleData && null != Global.Data.roleData.mountsDataV2 && Global.Data.roleData.mountsDataV2.IsRiding)
                    {
                        GameInstance.Game.CMD_SPR_MOUNTLIST_RIDE();
                        // Clearing the flag right after sending means the cached state already
                        // says not riding before any reply arrives. The next mount notice
                        // overwrites it again through the field copies above.
                        Global.Data.roleData.mountsDataV2.IsRiding = false;
                        bNeedRideMount = false;
                    }
                }

                if (bNeedRideMount)
                {
                    // Other roles are always mounted in this branch; the sound plays only for the
                    // local player.
                    role.LoadMount();
                    if (Global.Data.RoleID == vv.RoleId)
                    {
                        TMAudioManager.Instance.PlaySound("MISC_Player_RideMount", 1, 0, false);
                    }
                }
            }
            else
            {
                // Both the mount and the dismount sound play only for the local player, so other
                // roles mounting or dismounting make no sound here.
                role.UnLoadMount(false);
                if (Global.Data.RoleID == vv.RoleId)
                {
                    TMAudioManager.Instance.PlaySound("MISC_Player_OffMount", 1, 0, false);
                }
            }
        }
        // The main window's mount indicator is refreshed only when the notice concerns the local
        // role record and the window is open.
        if (Global.Data.roleData.RoleID == vv.RoleId)
        {
            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (null != mainUILogic && mainUILogic.isOpen())
            {
                mainUILogic.UpdateMainMountState();
            }
        }
    }

    /// <summary>
    /// Team replies arrive as text fields, and exactly 13 are required. Any other count makes
    /// AssertNetworkException return false, and the message is dropped without parsing.
    /// </summary>
    private void TEAMRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 13, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        ProcessTeamCmds(e.fields);
    }
    /// <summary>
    /// Parses the 13 team fields and acts on them. The outer test keeps only replies whose roleID
    /// is the local player, then branches on teamCmd. In every branch a negative result is an error
    /// code mapped to a localized hint, and zero or above is success. For Invite and Apply, a
    /// success with otherRoleID above 0 is treated as an incoming request from that role.
    /// </summary>
    public void ProcessTeamCmds(String[] fields)
    {
        // Any parse failure throws into the catch below, which logs it and abandons the rest of
        // the message. This covers Convert.ToInt32 on a non-numeric field and long.Parse in the
        // -200 branches.
        try
        {
            int result = Convert.ToInt32(fields[0]);//返回码
            int roleID = Convert.ToInt32(fields[1]);
            int teamCmd = Convert.ToInt32(fields[2]);
            // In the -200 branches, this field and the next carry a copy map ID and a numeric team
            // ID instead of a role ID and a name.
            int otherRoleID = Convert.ToInt32(fields[3]); //对方RoleID
            string otherRoleName = fields[4];
            int occupationId = Convert.ToInt32(fields[5]);
            int roleLevel = Convert.ToInt32(fields[6]);
            int roleChangeLifeLevForPartner = Convert.ToInt32(fields[7]);
            int roleSex = Convert.ToInt32(fields[8]);
            int combatForce = Convert.ToInt32(fields[9]);
            int mapCode = Convert.ToInt32(fields[10]);
            int vipLv = Convert.ToInt32(fields[11]);
            string fightTeamName = fields[12];//战队名称

            // This runs before the roleID check, so it applies to every error reply. The team tip
            // icon is hidden only when no request is queued (or the queue is null); with a pending
            // request the icon is left alone.
            if (result < 0 && (Global.GData.TeamUIItemQueue == null || Global.GData.TeamUIItemQueue.Count <= 0))
            {
                ActivityTipManager.SetActivityTipItemActive((int)ActivityTipManager.TIP_TYPES.TASK_TEAM, false);//清除组队icon
            }

            // Replies for any other roleID skip everything below, so only the icon step above can
            // affect them.
            if (Global.Data.RoleID == roleID)//自己是发送者
            {
                //组队
                if (teamCmd == (int)TeamCmds.Team)
                {
                    // -1 has its own text; every other negative code is substituted into a generic
                    // failure text.
                    if (result < 0)
                    {
                        if (result == -1)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_YIJINGZAIDUIWUZHONG4298")), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_QINGQIUZUDUISHIFA4299"), result), 0, MainHintLogic.HintIconType.Goods);
                        }
                    }
                    else
                    {
                        // On success, pending team asks are cleared with true, and the team chat
                        // button on the main window is refreshed if that window exists.
                        UIGlobal.ClearAllTeamAsk(true);
                        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                        {
                            GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
                        }
                    }
                }
                //解散组队
                else if (teamCmd == (int)TeamCmds.Uninvite)
                {
                    // -7 has its own text, and other negative codes use a generic text with the
                    // code. Success is handled the same way as a successful Team command.
                    if (result < 0)
                    {
                        if (result == -7)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_ZUDUIDUORENFUBEN4300"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_QINGQIUJIESANDUIWU4301"), result), 0, MainHintLogic.HintIconType.Goods);
                        }
                    }
                    else
                    {
                        UIGlobal.ClearAllTeamAsk(true);
                        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                        {
                            GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
                        }
                    }
                }
                else
                {
                    //邀请入队
                    if (teamCmd == (int)TeamCmds.Invite)
                    {
                        //如果没有发送请求，会返回错误码，所有无需再客户端进行判断
                        if (result < 0)
                        {
                            // Codes -1 and -2 share one text, and -3 to -6 and -100 each have
                            // their own. -200 opens a copy-team prompt, and anything else shows
                            // the generic text with the code.
                            if (result == -1 || result == -2)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_XIANCHUANGJIANDUIWUHOU4302"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -3)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANZHIYOUDUICHANG4303"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -4)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANDUIWUDEZUI4304"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -5)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANJIAOSEYIJING211"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -6)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANDUIFANGYIYOU4306"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -100)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_YIJINGYAOQINGLIAODUI212"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -200)
                            {
                                // For -200, the other-role field holds the copy map ID and the
                                // name field holds the team ID, which long.Parse reads. A
                                // non-numeric name throws into the catch. If no FuBenVO has that
                                // ID, nothing is shown.
                                int copyMapID = otherRoleID;
                                long teamId = long.Parse(otherRoleName);
                                FuBenVO fuBenVO = FuBenVO.GetFuBenVOById(copyMapID);
                                if (fuBenVO != null)
                                {
                                    // The delegate captures teamId. When the dialog invokes it, a
                                    // copy-team Apply is sent for that team with zero for the
                                    // remaining arguments. The same block is repeated in the
                                    // Apply, RefuseInvite, AcceptInvite and AcceptApply branches.
                                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_ZHENGZAICANYUFUBEN4308"), fuBenVO.CopyName, TeamManager.GetFubenLevelStr(fuBenVO.FuBenLevel)), delegate(GameObject e)
                                    {
                                        GameInstance.Game.SpriteCopyTeam(AldaRix.GameEngine.Logic.TeamCmds.Apply, teamId, 0, 0, 0);
                                    });
                                }
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_YAOQINGZUDUISHIFA4309"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                        else
                        {
                            // otherRoleID above 0 marks an invite from another role; a success
                            // without one does nothing here.
                            if (otherRoleID > 0)
                            {
                                // RefuseTeamRequest takes priority over AutoAcceptTeamInvite, and
                                // the request queue is used only when neither is set.
                                if (!Global.Data.SysSetting.RefuseTeamRequest)
                                {
                                    if (Global.Data.SysSetting.AutoAcceptTeamInvite)
                                    {
                                        // Auto-accept goes ahead when there is no current copy
                                        // team or its TeamRoles list has at most 4 entries. With 5
                                        // or more, the invite gets no reply and is not queued.
                                        if (Global.Data.CurrentCopyTeamData == null || ((Global.Data.CurrentCopyTeamData != null) && (Global.Data.CurrentCopyTeamData.TeamRoles.Count <= 4)))
                                        {
                                            GameInstance.Game.SpriteTeam((int)TeamCmds.AcceptInvite, otherRoleID, 0, 1);
                                        }
                                    }
                                    else
                                    {
                                        // The queued item keeps every parsed field, plus the local
                                        // time it arrived in AddedTicks.
                                        TeamUIItem inv = new TeamUIItem();
                                        inv.TeamCmd = teamCmd;
                                        inv.OtherRoleID = otherRoleID;
                                        inv.OtherRoleName = otherRoleName;
                                        inv.AddedTicks = Global.GetCorrectLocalTime();
                                        inv.Occupation = occupationId;
                                        inv.Level = roleLevel;
                                        inv.ChangeLifeLevel = roleChangeLifeLevForPartner;
                                        inv.roleSex = roleSex;
                                        inv.combatForce = combatForce;
                                        inv.mapCode = mapCode;
                                        inv.vipLv = vipLv;
                                        inv.FightTeamName = fightTeamName;

                                        // If the shared queue is null, the item is not stored, but
                                        // the hint below is still raised.
                                        if (Global.GData.TeamUIItemQueue != null)
                                        {
                                            // At 20 or more entries, the oldest (index 0) is
                                            // removed and a RefuseInvite is sent to its role
                                            // before the new item goes in.
                                            if (Global.GData.TeamUIItemQueue.Count >= 20)
                                            {
                                                TeamUIItem removeInv = Global.GData.TeamUIItemQueue[0];
                                                Global.GData.TeamUIItemQueue.RemoveAt(0);
                                                GameInstance.Game.SpriteTeam((int)TeamCmds.RefuseInvite, removeInv.OtherRoleID, 0, 1);
                                            }
                                            //去除重复对像
                                            for (int i = 0; i < Global.GData.TeamUIItemQueue.Count; i++)
                                            {
                                                // Entries from the same role as the new item are
                                                // removed, so the newer request replaces the older
                                                // one. For example, a full queue of 20 drops its
                                                // oldest entry to reach 19. If the same role is
                                                // already queued, that entry is removed too, leaving
                                                // 18, and the append brings the count back to 19.
                                                if (inv.OtherRoleID == Global.GData.TeamUIItemQueue[i].OtherRoleID)
                                                {
                                                    Global.GData.TeamUIItemQueue.Remove(Global.GData.TeamUIItemQueue[i]);
                                                }
                                            }
                                            // New items are appended at the end, so index 0 holds
                                            // the oldest entry added here, which is what the cap
                                            // above relies on.
                                            Global.GData.TeamUIItemQueue.Add(inv);
                                        }
                                        // The hint is raised only if the hint queue window exists;
                                        // without it, the item stays queued with no hint.
                                        HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                                        if (null != hintQueueUILogic)
                                        {
                                            hintQueueUILogic.AddNewHint(HintQueueUILogic.HintTypes.TeamRequest);
                                        }
                                    }
                                }
                                else
                                {
                                    // With RefuseTeamRequest on, every incoming invite is answered
                                    // with RefuseInvite straight away.
                                    GameInstance.Game.SpriteTeam((int)TeamCmds.RefuseInvite, otherRoleID, 0, 1);
                                }
                            }
                        }
                    }// 申请入队
                    else if (teamCmd == (int)TeamCmds.Apply)
                    {
                        // Codes -2 and -6 share a text, and so do -3, -4 and -7. -200 opens the
                        // same copy-team prompt as in the invite branch.
                        if (result < 0)
                        {
                            if (result == -1)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_QINGTUICHUDANGQIANDUI4310"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -2 || result == -6)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN213"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -3 || result == -4 || result == -7)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANCIDUIWUYI4312"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -5)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUDEZUIDAREN4313"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -100)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_YIJINGSHENQINGLIAOJIA214"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -200)
                            {
                                int copyMapID = otherRoleID;
                                long teamId = long.Parse(otherRoleName);
                                FuBenVO fuBenVO = FuBenVO.GetFuBenVOById(copyMapID);
                                if (fuBenVO != null)
                                {
                                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_ZHENGZAICANYUFUBEN4308"), fuBenVO.CopyName, TeamManager.GetFubenLevelStr(fuBenVO.FuBenLevel)), delegate(GameObject e)
                                    {
                                        GameInstance.Game.SpriteCopyTeam(AldaRix.GameEngine.Logic.TeamCmds.Apply, teamId, 0, 0, 0);
                                    });
                                }
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_SHENQINGRUDUISHIFA4316"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                        else
                        {
                            // As with invites, otherRoleID above 0 marks an application from
                            // another role.
                            if (otherRoleID > 0)
                            {
                                // With AutoAcceptTeamApply on, the application is accepted only
                                // when the local player leads the current copy team. Otherwise it
                                // is neither accepted nor queued.
                                if (Global.Data.SysSetting.AutoAcceptTeamApply)
                                {
                                    if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.LeaderRoleID == Global.Data.roleData.RoleID)
                                    {
                                        GameInstance.Game.SpriteTeam((int)TeamCmds.AcceptApply, otherRoleID, 0, 1);
                                    }
                                }
                                else
                                {
                                    TeamUIItem inv = new TeamUIItem();
                                    inv.TeamCmd = teamCmd;
                                    inv.OtherRoleID = otherRoleID;
                                    inv.OtherRoleName = otherRoleName;
                                    inv.AddedTicks = Global.GetCorrectLocalTime();
                                    inv.Occupation = occupationId;
                                    inv.Level = roleLevel;
                                    inv.ChangeLifeLevel = roleChangeLifeLevForPartner;
                                    inv.roleSex = roleSex;
                                    inv.combatForce = combatForce;
                                    inv.mapCode = mapCode;

                                    if (Global.GData.TeamUIItemQueue != null)
                                    {
                                        // Uses the same 20-entry cap as the invite queue, and the
                                        // evicted entry's role is sent RefuseInvite.
                                        if (Global.GData.TeamUIItemQueue.Count >= 20)
                                        {
                                            TeamUIItem removeInv = Global.GData.TeamUIItemQueue[0];
                                            Global.GData.TeamUIItemQueue.RemoveAt(0);
                                            GameInstance.Game.SpriteTeam((int)TeamCmds.RefuseInvite, removeInv.OtherRoleID, 0, 1);
                                        }

                                        //去除重复对像
                                        for (int i = 0; i < Global.GData.TeamUIItemQueue.Count; i++)
                                        {
                                            // Uses the same removal by OtherRoleID as for invites,
                                            // so a role's newer application replaces its older
                                            // queued one.
                                            if (inv.OtherRoleID == Global.GData.TeamUIItemQueue[i].OtherRoleID)
                                            {
                                                Global.GData.TeamUIItemQueue.Remove(Global.GData.TeamUIItemQueue[i]);
                                            }
                                        }

                                        Global.GData.TeamUIItemQueue.Add(inv);
                                    }
                                    HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                                    if (null != hintQueueUILogic)
                                    {
                                        hintQueueUILogic.AddNewHint(HintQueueUILogic.HintTypes.TeamInvite);
                                    }
                                }
                            }
                        }
                    }// 拒绝入队/行会
                    else if (teamCmd == (int)TeamCmds.RefuseInvite)
                    {
                        // A result of 0 shows a hint naming otherRoleName. Negative results are
                        // errors, and a positive result with otherRoleID above 0 reports another
                        // role's refusal.
                        if (result == 0)
                        {
                            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TONGYINIDEZUDUI4317"), otherRoleName), 0, MainHintLogic.HintIconType.Goods);
                        }
                        // 失败
                        else if (result < 0)
                        {
                            if (result == -200)
                            {
                                int copyMapID = otherRoleID;
                                long teamId = long.Parse(otherRoleName);
                                FuBenVO fuBenVO = FuBenVO.GetFuBenVOById(copyMapID);
                                if (fuBenVO != null)
                                {
                                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_ZHENGZAICANYUFUBEN4308"), fuBenVO.CopyName, TeamManager.GetFubenLevelStr(fuBenVO.FuBenLevel)), delegate(GameObject e)
                                    {
                                        GameInstance.Game.SpriteCopyTeam(AldaRix.GameEngine.Logic.TeamCmds.Apply, teamId, 0, 0, 0);
                                    });
                                }
                            }
                            else if (result == -3)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUYIJINGJIESAN4318"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                // Codes other than -200 and -3 are only written to the Unity log;
                                // the player sees nothing.
                                UnityEngine.Debug.LogError(StringUtil.substitute(Global.GetLang("拒绝时发生错误: {0}"), result));
                            }
                        }
                        else if (otherRoleID > 0)
                        {
                            // A leader of the current copy team sees one message. Anyone else,
                            // including a player with no copy team data, sees the other.
                            if (Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.LeaderRoleID == Global.Data.roleData.RoleID)
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JUJUELIAONIDEZU4319"), otherRoleName), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JUJUELIAONIDEJIA4320"), otherRoleName), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                    }// 同意入队/行会
                    else if (teamCmd == (int)TeamCmds.AcceptInvite)
                    {
                        // 失败
                        if (result < 0)
                        {
                            // -3 and -4 reuse the text that the Apply branch shows for -3, -4 and
                            // -7.
                            if (result == -1)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZIJIYIJINGZAIDUI4321"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -2)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN215"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -3 || result == -4)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BAOQIANCIDUIWUYI4312"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -5)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUDEDUICHANGYI216"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -6)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUDEZUIDAREN4324"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -200)
                            {
                                int copyMapID = otherRoleID;
                                long teamId = long.Parse(otherRoleName);
                                FuBenVO fuBenVO = FuBenVO.GetFuBenVOById(copyMapID);
                                if (fuBenVO != null)
                                {
                                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_ZHENGZAICANYUFUBEN4308"), fuBenVO.CopyName, TeamManager.GetFubenLevelStr(fuBenVO.FuBenLevel)), delegate(GameObject e)
                                    {
                                        GameInstance.Game.SpriteCopyTeam(AldaRix.GameEngine.Logic.TeamCmds.Apply, teamId, 0, 0, 0);
                                    });
                                }
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TONGYIZUDUIYAOQING4325"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                        else
                        {
                            // A successful accept clears pending team asks with true and refreshes
                            // the team chat button, the same as after forming a team.
                            UIGlobal.ClearAllTeamAsk(true);
                            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                            {
                                GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
                            }
                        }
                    }// 同意申请
                    else if (teamCmd == (int)TeamCmds.AcceptApply)
                    {
                        // Only failures are handled here; a successful accept changes nothing
                        // locally.
                        if (result < 0)
                        {
                            if (result == -1)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZIJIBUZAIDUIWU4326"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -2)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN215"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -3)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIFANGYIJINGZAIDUI4327"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -4 || result == -5)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUDEBUCUNZAI4328"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -6)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DUIWUDEZUIDAREN4324"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result == -200)
                            {
                                int copyMapID = otherRoleID;
                                long teamId = long.Parse(otherRoleName);
                                FuBenVO fuBenVO = FuBenVO.GetFuBenVOById(copyMapID);
                                if (fuBenVO != null)
                                {
                                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_ZHENGZAICANYUFUBEN4308"), fuBenVO.CopyName, TeamManager.GetFubenLevelStr(fuBenVO.FuBenLevel)), delegate(GameObject e)
                                    {
                                        GameInstance.Game.SpriteCopyTeam(AldaRix.GameEngine.Logic.TeamCmds.Apply, teamId, 0, 0, 0);
                                    });
                                }
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TONGYIZUDUISHENQING4329"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                    }// 踢出组队/行会
                    else if (teamCmd == (int)TeamCmds.GetAway)
                    {
                        // Only failures are handled. -7 has its own text, and other codes use a
                        // generic failure text with the code.
                        if (result < 0)
                        {
                            if (result == -7)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZUDUIDUORENFUBEN4330"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TICHUDUIWUSHIFA4331"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                    }// 离开组队/行会
                    else if (teamCmd == (int)TeamCmds.LeaveTeam)
                    {
                        // Failures other than -7 are only logged to the Unity console.
                        if (result < 0)
                        {
                            if (result == -7)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZUDUIDUORENFUBEN4332"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("退队出错------------------");
                            }
                        }
                        else
                        {
                            // Clearing the cached copy team means the next invite auto-accept
                            // check sees no team and goes ahead.
                            Global.Data.CurrentCopyTeamData = null;
                            if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                            {
                                GameUIFrameLogic.GetInstance().m_MainUILogic.SetDuiWuChatBtn();
                            }
                        }
                    }// 任命队长
                    else if (teamCmd == (int)TeamCmds.AppointLeader)
                    {
                        if (result < 0)
                        {
                            if (result == -7)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZUDUIDUORENFUBEN4333"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_RENMINGDUICHANGSHIFA4334"), result), 0, MainHintLogic.HintIconType.Goods);
                            }
                        }
                        else
                        {
                            // After appointing a leader, pending asks are cleared with false
                            // rather than the true used in the join branches.
                            UIGlobal.ClearAllTeamAsk(false);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Logs the exception only. No hint is shown, and any steps after the failing one are
            // skipped.
            MUDebug.LogException(ex);
        }
    }

    /// <summary>
    /// Copy-team replies must carry exactly 8 fields. Any other count makes AssertNetworkException
    /// return false, and the message is dropped.
    /// </summary>
    private void COPYTEAMRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 8, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        ProcessCopyTeamCmds(e.fields);
    }
    #region 狼魂
    /// <summary>
    /// Refreshes the two activity windows that show copy-team data. Each is refreshed only if it
    /// exists, has the expected type and is open.
    /// </summary>
    private void RefreshCopyTeamUI()
    {
        // The "as" cast yields null for a missing or differently typed window, so the refresh for
        // that window is skipped.
        ActivityWolfSoulUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic) as ActivityWolfSoulUILogic;
        if (null != logic && logic.isOpen())
        {
            logic.RefreshData();
        }
        ActivityKaLiMaTempleUILogic kalimalogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KaLiMaUILogic) as ActivityKaLiMaTempleUILogic;
        if (null != kalimalogic && kalimalogic.isOpen())
        {
            kalimalogic.RefreshData();
        }
    }
    #endregion
}
