/*
 * Handles server responses for a store feature and for mount (V2) operations on the partial
 * PlayZone class. Each handler turns e.bytesData into a packet object with
 * DataHelperEx.BytesToObject and checks its error code or Result. It then writes shared client
 * state held in Global.Data, such as newSecreStoreInfo or a role's mountsDataV2, and refreshes
 * whichever UI windows GetUIInstanceByType returns and isOpen confirms. The two store handlers
 * share a per-role PlayerPrefs key made of "SecretStoreBuyID" plus the role ID: the info handler
 * reads it and resets it, and the award handler deletes it. Mount handlers hide the
 * network-waiting indicator first and use DealWithErrorCode to turn the packet's Result into a
 * success flag.
 */
using System;
using Server.Data;
using AldaRix.GameEngine.Network;

public partial class PlayZone : BasePlayZone,AldaRix.GameFramework.Logic.ISystemHelpPart
{
    //新神秘商店-商店信息
    private void CMD_SPR_NEWSECRESTORE_INFO_Respond(MUSocketConnectEventArgs e)
    {
        // The whole payload is deserialized. A null packet, or a missing Global.Data, falls
        // through to the final else branch, which clears any stored store info.
        Server.Data.SecreStoreInfo newinfo = DataHelperEx.BytesToObject<Server.Data.SecreStoreInfo>(e.bytesData, 0, e.bytesData.Length);
        if (newinfo != null && AldaRix.GameEngine.Logic.Global.Data != null)
        {
            MUDebug.Log("RECV SecreStoreInfo:" + newinfo.currStage + " state:" + newinfo.state + " isOpen:" + newinfo.isOpen);
            // When the packet's state is 3 or 1, the per-role key is reset to 0. The override
            // below needs a positive key, so it stops firing on later packets until a positive
            // value is stored again.
            if (newinfo.state == 3 || newinfo.state == 1)
            {
                UnityEngine.PlayerPrefs.SetInt("SecretStoreBuyID" + AldaRix.GameEngine.Logic.Global.Data.RoleID, 0);
            }
            // Non-negative error codes count as success and replace Global.Data.newSecreStoreInfo.
            // Codes -1 to -5 only show a hint and leave the stored info as it was, and -6 clears
            // it. Any other negative code does nothing.
            if(newinfo.errorCode >= 0)
            {
                AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = newinfo;
                // A positive value under the per-role key together with a server state of 0 forces
                // the stored state to 3. For example, key 5 and state 0 give stored state 3, while
                // key 0 (or a missing key, which GetInt reads as 0) leaves state 0.
                if(UnityEngine.PlayerPrefs.GetInt("SecretStoreBuyID" + AldaRix.GameEngine.Logic.Global.Data.RoleID) > 0 && AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo.state == 0)
                {
                    AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo.state = 3;
                }
                // Activity tip 3021 is on only when the stored state is exactly 2. Every other
                // state, including a state forced to 3 just above, turns it off.
                if(AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo.state == 2)
                {
                    //新神秘商店系統
                    AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(3021, true);                
                }
                else
                {
                    AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(3021, false);                      
                }
                // GetMapSceneUIClass(-1) classifies the current map. The main UI store entry is
                // refreshed only when that class is the 0 value or ZhanMengLingDi.
                AldaRix.GameFramework.Logic.SceneUIClasses maptype = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1);
				if(maptype == 0 || maptype == AldaRix.GameFramework.Logic.SceneUIClasses.ZhanMengLingDi)
				{
                    if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                    {
                        AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                    }
				}
                // An open store window re-initializes from the new data on any map type. A closed
                // or missing window is not touched.
                NewSecretStoreUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewSecretStore) as NewSecretStoreUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.InitController();
                }
            }
            else if(newinfo.errorCode == -1)
            {
                // Each error code from -1 to -5 shows its own localized hint with the Goods icon.
                // The award handler below uses the same code-to-text table.
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHENMIMAIJIAWEIBEI3451"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(newinfo.errorCode == -2)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHENMISHANGRENPEIZHI3452"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -3)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_MEIYOUGOUMAIBUNENG3453"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -4)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGQIJIAN3454"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -5)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUBUNENG3455"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(newinfo.errorCode == -6)
            {
                // Code -6 drops the stored info and refreshes the main UI store entry on any map
                // type, unlike the success path, which checks the map class first.
                AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = null;
                //新神秘商店系統關閉
                if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                }
            }
        }
        else
        {
            // A packet that cannot be deserialized is treated like the -6 case. The stored info is
            // cleared when Global.Data exists, and the main UI entry is refreshed even when
            // Global.Data is null.
            if(AldaRix.GameEngine.Logic.Global.Data != null)
            {
                AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = null;
            }
            //新神秘商店系統關閉
            if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
            }
        }
    }

    //新神秘商店-领取道具返回
    private void CMD_SPR_NEWSECRESTORE_AWARD_Respond(MUSocketConnectEventArgs e)
    {
        // The award response uses the same packet type and the same error-code handling as the
        // info handler. Its success path differs.
        Server.Data.SecreStoreInfo newinfo = DataHelperEx.BytesToObject<Server.Data.SecreStoreInfo>(e.bytesData, 0, e.bytesData.Length);
        if (newinfo != null)
        {
            if(newinfo.errorCode >= 0)
            {
                // On success with Global.Data present, the per-role key is deleted and saved to
                // disk before the packet is stored. A later info packet with state 0 then reads 0
                // from GetInt and is not forced to state 3.
                if(AldaRix.GameEngine.Logic.Global.Data != null)
                {
                    UnityEngine.PlayerPrefs.DeleteKey("SecretStoreBuyID" + AldaRix.GameEngine.Logic.Global.Data.RoleID);
                    UnityEngine.PlayerPrefs.Save();
                    AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = newinfo;
                    // Both the main UI refresh and the DalbeNo.UI call for an open store window
                    // happen here only on the listed map types. The info handler instead
                    // re-initializes the window on any map.
                    AldaRix.GameFramework.Logic.SceneUIClasses maptype = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1);
                    if (maptype == 0 || maptype == AldaRix.GameFramework.Logic.SceneUIClasses.ZhanMengLingDi)
                    {
                        if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                        {
                            AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                        }
                        NewSecretStoreUILogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewSecretStore) as NewSecretStoreUILogic;
                        if (logic != null && logic.isOpen())
                        {
                            DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewSecretStore,false,false,true,true);
                        }
                    }
                }
            }
            else if(newinfo.errorCode == -1)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHENMIMAIJIAWEIBEI3451"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(newinfo.errorCode == -2)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHENMISHANGRENPEIZHI3452"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -3)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_MEIYOUGOUMAIBUNENG3453"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -4)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGQIJIAN3454"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (newinfo.errorCode == -5)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIJINGLINGQUBUNENG3455"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(newinfo.errorCode == -6)
            {
                // Code -6 clears the stored info, guarded against a null Global.Data, and
                // refreshes the main UI entry. Unlike the success and undeserializable paths, it
                // keeps the PlayerPrefs key.
                if (AldaRix.GameEngine.Logic.Global.Data != null)
                {
                    AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = null;
                }
                //新神秘商店系統关闭
                if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
                }
            }
        }
        else
        {
            // An award packet that cannot be deserialized clears both the per-role key and the
            // stored info. It then refreshes the main UI entry.
            if (AldaRix.GameEngine.Logic.Global.Data != null)
            {
                UnityEngine.PlayerPrefs.DeleteKey("SecretStoreBuyID" + AldaRix.GameEngine.Logic.Global.Data.RoleID);
                UnityEngine.PlayerPrefs.Save();
                AldaRix.GameEngine.Logic.Global.Data.newSecreStoreInfo = null;
            }
            //新神秘商店系統关闭
            if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
            {
                AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateSecretStore();
            }
        }
    }

    /// <summary>
    /// The handler body is empty, so this response is received and ignored.
    /// </summary>
    private void CTOS_RET_CLIENT_MACHINE_INFOespond(MUSocketConnectEventArgs e)
    {
    }
    
    private void STOC_SET_CONTROL_INFORespond(MUSocketConnectEventArgs e)
    {
        // bBuglyEnable is a string compared ordinally and case-sensitively with "true" and
        // "false". Any other value, including null or "True", leaves the current setting
        // unchanged.
        SStocSetControlInfo settingInfo = DataHelperEx.BytesToObject<SStocSetControlInfo>(e.bytesData, 0, e.bytesData.Length);
        if (settingInfo != null)
        {
            if (settingInfo.bBuglyEnable == "true")
            {
                TencentPluginMgr.Enablebugly(true);
            }else if(settingInfo.bBuglyEnable == "false")
            {
                TencentPluginMgr.Enablebugly(false);
            }
        }
    }
    
    private void CMD_SPR_MOUNTSV2_LEVELUP_Respond(MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden before the null check, so it is dismissed even when the
        // packet cannot be deserialized.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        SCMountUp p = DataHelperEx.BytesToObject<SCMountUp>(e.bytesData, 0, e.bytesData.Length);
        if (p == null) { return; }

        // DealWithErrorCode runs before the Global.Data check, so its handling of Result happens
        // even without role data. Its return value gates the mount update below.
        bool result = DealWithErrorCode(p.Result);
        if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null) { return; }

        // Every state change in this handler happens only while the mount main window is open.
        // With the window closed, the response only goes through DealWithErrorCode.
        NewMountUILogic qi = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
        if (qi != null && qi.isOpen())
        {
            // Both lock flags on the window are cleared whether the result is success or failure.
            qi.isLockUp = false;
            qi.isLockUpGrade = false;
            int oldID = 0;
            int oldExp = 0;
            int oldFail = 0;
            RoleData target = null;
            // The target role is found from p.RoleID, checking the local role first and then
            // OtherRoles. If the target has no mountsDataV2, it is given an empty one.
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }
            if (target.mountsDataV2 == null)
            {
                target.mountsDataV2 = new MountsDataV2();
            }
            // The values captured and written below come from the local player's
            // roleData.mountsDataV2, not from target.
            MountsDataV2 mountdata = AldaRix.GameEngine.Logic.Global.Data.roleData.mountsDataV2;
            // The old MountID, StarExp and FailedNum are captured before they are overwritten.
            // This lets ShowExpTips compare the state before and after the upgrade.
            oldID = mountdata.MountID;
            oldExp = mountdata.StarExp;
            oldFail = mountdata.FailedNum;

            if (result)
            {
                mountdata.MountID = p.MountID;
                mountdata.StarExp = p.StarExp;
                mountdata.FailedNum = p.FailedNum;
                if (mountdata.SkinIDs == null)
                {
                    mountdata.SkinIDs = new System.Collections.Generic.List<int>();
                }
                // Skin IDs from ActiveSkin are merged in without duplicates. For example, SkinIDs
                // [4] with ActiveSkin [4, 7] becomes [4, 7].
                if (p.ActiveSkin != null)//只处理了将自己解锁情况
                {
                    for (int i = 0; i < p.ActiveSkin.Count; i++)
                    {
                        if (!mountdata.SkinIDs.Contains(p.ActiveSkin[i]))
                        {
                            mountdata.SkinIDs.Add(p.ActiveSkin[i]);
                        }
                    }
                }

                // The buttons are refreshed before the experience tips are shown. Nothing here
                // runs on failure beyond the lock reset above.
                qi.UpButtonRefresh();
                qi.ShowExpTips(mountdata, oldID, oldExp, oldFail);
            }
        }
    }

    private void CMD_SPR_MOUNTSV2_RANKUP_Respond(MUSocketConnectEventArgs e)
    {
        // The rank-up response shares the packet type, target lookup and lock reset with the
        // level-up handler. It adds a delayed finish path for a completed rank.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        SCMountUp p = DataHelperEx.BytesToObject<SCMountUp>(e.bytesData, 0, e.bytesData.Length);
        bool result = DealWithErrorCode(p.Result);
        if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null) { return; }
        NewMountUILogic qi = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
        if (qi != null && qi.isOpen())
        {
            qi.isLockUp = false;
            qi.isLockUpGrade = false;
            int oldID = 0;
            int oldExp = 0;
            int oldFail = 0;
            RoleData target = null;
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }
            if (target.mountsDataV2 == null)
            {
                target.mountsDataV2 = new MountsDataV2();
            }
            // When the local role has no mountsDataV2, a fresh MountsDataV2 is used, so the
            // captures below read its default values.
            MountsDataV2 mountdata = AldaRix.GameEngine.Logic.Global.Data.roleData.mountsDataV2;
            if (mountdata == null)
            {
                mountdata = new MountsDataV2();
            }
            oldID = mountdata.MountID;
            oldExp = mountdata.StarExp;
            oldFail = mountdata.FailedNum;
            // The delegate captures the isPlay variable, not its current value. Any run of the
            // callback after the assignment to false below sees false.
            bool isPlay = true;
            if (result)
            {
                mountdata.MountID = p.MountID;
                mountdata.StarExp = p.StarExp;
                mountdata.FailedNum = p.FailedNum;
                // A FailedNum of zero or less plays the upgrade sound and defers refresh and tips
                // to the UpdgradeFinish callback, passed 1.5f. A positive FailedNum refreshes at
                // once with isPlay still true.
                if (p.FailedNum <= 0)
                {
                    TMAudio.TMAudioManager.Instance.PlaySound("HUD_Mount_UpgradeLevel", 1.0f, 0f, false);
                    qi.UpdgradeFinish(delegate (object s, EventArgs a)
                    {
                        qi.UpButtonRefresh(isPlay);
                        qi.ShowExpTips(mountdata, oldID, oldExp, oldFail);
                        // The rank tip is looked up by mountdata.MountID at the time the callback
                        // runs. ShowUpGradeTip is called only if MountLevelUpVO has an entry for
                        // that ID.
                        MountLevelUpVO m = ConfigVO<MountLevelUpVO>.Instance.GetData(mountdata.MountID);
                        if (m != null)
                        {                            
                            qi.ShowUpGradeTip(m.Rank);
                        }
                    }, 1.5f);
                    isPlay = false;
                }
                else
                {
                    qi.UpButtonRefresh(isPlay);
                    qi.ShowExpTips(mountdata, oldID, oldExp, oldFail);
                }
            }
        }
    }

    private void CMD_SPR_MOUNTSV2_TAKE_Respond(MUSocketConnectEventArgs e)
    {
        // Unlike level-up and rank-up, this handler resolves the target and creates its
        // mountsDataV2 whether or not the mount window is open.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();

        SCMountOp p = DataHelperEx.BytesToObject<SCMountOp>(e.bytesData, 0, e.bytesData.Length);
        bool result = DealWithErrorCode(p.Result);
        if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null) { return; }
        RoleData target = null;
        NewMountUILogic qi = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
        if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
        {
            target = AldaRix.GameEngine.Logic.Global.Data.roleData;
        }
        else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
        {
            target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
        }
        if (target.mountsDataV2 == null)
        {
            target.mountsDataV2 = new MountsDataV2();
        }
        if (result)
        {
            // Mount fields are written only for the local player and only while the mount window
            // is open. For other roles, the hint below is still chosen from the target's current
            // IsUse.
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                if (qi != null && qi.isOpen())
                {
                    MountsDataV2 mountdata = target.mountsDataV2;
                    mountdata.MountID = p.MountID;
                    // IsUse and IsRiding become true only when the packet value is exactly 1. Any
                    // other value gives false.
                    mountdata.IsUse = p.IsUse == 1 ? true : false;
                    mountdata.IsRiding = p.IsRiding == 1 ? true : false;
                    qi.UpButtonRefresh();
                    // Activity tips 20100 and 20101 are recomputed from the two red-dot checks
                    // after the fields are updated.
                    AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(20100, NewMountUILogic.CheckMountBaseHongDian());
                    AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(20101, NewMountSkinLogic.CheckMountSkinHongDian());
                }  
            }
            // The first hint depends on the target's IsUse. When function 359 is not forbidden and
            // the stone point total is above 0, a second formatted hint follows, and each branch
            // uses a different format key.
            if (target.mountsDataV2.IsUse)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHEZHIMORENZUOQI3456"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                if(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false))
                {
                    int num = GoodsManager.GetRoleMountEquipBaoShiStoneTotalPoint(true);
                    if (num > 0)
                        AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_BAOSHIDIANSHU138"), num), 0, MainHintLogic.HintIconType.Goods, -1);
                }
            }
            else
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QUXIAOMORENZUOQI3457"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                if(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false))
                {
                    int num2 = GoodsManager.GetRoleMountEquipBaoShiStoneTotalPoint(true);
                    if (num2 > 0)
                        AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_BAOSHIDIANSHU168"), num2), 0, MainHintLogic.HintIconType.Goods, -1);
                }
            }
            
        }
        else
        {
            // On failure, an open mount window only refreshes its buttons, and no data is changed.
            if (qi != null && qi.isOpen())
            {
                qi.UpButtonRefresh();
            }
        }
        // The main UI mount state is refreshed for every packet that gets past the Global.Data
        // check, on success or failure, and only needs m_MainUILogic to be non-null.
        if (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic.UpdateMainMountState();
        }
    }

    private void CMD_SPR_MOUNTSV2_RIDE_Respond(MUSocketConnectEventArgs e)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();

        SCMountOp p = DataHelperEx.BytesToObject<SCMountOp>(e.bytesData, 0, e.bytesData.Length);
        // The scene's auto-load mount timer is reset before the result is checked, so it also
        // resets on failure.
        scene.ResetAutoLoadMountTime(false);
        bool result = DealWithErrorCode(p.Result);
        // Unlike the take handler, this path neither checks for open windows nor creates
        // mountsDataV2. It writes straight into the target's existing mountsDataV2.
        if (result)
        {
            RoleData target = null;
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }

            target.mountsDataV2.MountID = p.MountID;
            target.mountsDataV2.IsRiding = p.IsRiding == 1 ? true : false;
            target.mountsDataV2.IsUse = p.IsUse == 1 ? true : false;

            // The main UI mount state is refreshed only when the main UI exists and is open.
            MainUILogic main = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (main != null && main.isOpen())
            {
                main.UpdateMainMountState();
            }
        }
    }

    //兑换坐骑
    private void CMD_SPR_MOUNTSV2_EXCHANGE_Respond(MUSocketConnectEventArgs e)
    {
        // The exchange response adds the exchanged ID to the target's skin list and shows a model
        // window the first time that ID is gained.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        SCMountSkinOp p = DataHelperEx.BytesToObject<SCMountSkinOp>(e.bytesData, 0, e.bytesData.Length);
        bool result = DealWithErrorCode(p.Result);

        if (result)
        {
            RoleData target = null;
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }
            // If the target has no mountsDataV2, nothing is changed and no window or hint is
            // shown.
            MountsDataV2 mountdata = target.mountsDataV2;
            if (mountdata != null)
            {
                mountdata.MountID = p.MountID;
                if (mountdata.SkinIDs == null)
                {
                    mountdata.SkinIDs = new System.Collections.Generic.List<int>();
                }
                //玩家碎片兑换的不一定是当前拥有坐骑数据的皮肤还是坐骑
                if (mountdata.SkinIDs != null && !mountdata.SkinIDs.Contains(p.DuiHuanID))
                {
                    // A new DuiHuanID is appended to SkinIDs together with its SkinGainTime in the
                    // parallel list. This keeps both lists index-aligned, which the delete handler
                    // relies on when it removes by index.
                    mountdata.SkinIDs.Add(p.DuiHuanID);
                    if (mountdata.SkinGainTimes == null)
                    {
                        mountdata.SkinGainTimes = new System.Collections.Generic.List<string>();
                    }
                    mountdata.SkinGainTimes.Add(p.SkinGainTime);

                    // The GetModel window is requested through DalbeNo.UI. If
                    // GetModelUILogic.Instance exists, the lead-to-score check waits for its
                    // OnClose; otherwise the check runs at once.
                    DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_GetModel, true, false, true, true, null);
                    if (GetModelUILogic.Instance != null)
                    {
                        // The config VO for DuiHuanID is stored on the window, and its IsMountSkin
                        // result selects how RefreshStaticUI lays out the static parts.
                        DuiHuanMountsVO vo = ConfigVO<DuiHuanMountsVO>.Instance.GetData(p.DuiHuanID);
                        GetModelUILogic.Instance.curMountsVO = vo;
						GetModelUILogic.Instance.RefreshStaticUI(vo.IsMountSkin());
						GetModelUILogic.Instance.OnClose = delegate 
						{
							LeadToScoreUILogic.CheckAndShowLeadUI(LeadToScoreUILogic.LeadToScoreType.ActiveMountSkin);
						} ;
                    }
                    else
                    {
                        LeadToScoreUILogic.CheckAndShowLeadUI(LeadToScoreUILogic.LeadToScoreType.ActiveMountSkin);
                    }
                }
                else
                {
                    // An ID that is already owned only produces a success hint. No list changes
                    // and no model window follow.
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZUOQIXUSHICHENGGONG3458"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }

                // An open skin window is sent the updated mountdata whether the ID was new or
                // already owned.
                NewMountSkinLogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountSkin) as NewMountSkinLogic;
                if (logic != null && logic.isOpen())
                {
                    logic.NotifeMountData(mountdata);
                }

                // Activity tip 20014 follows whether the ZuoQi function is open, as reported by
                // GongnengYugaoMgr.
                AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(20014, GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZuoQi));
            }
        }
    }

    private void CMD_SPR_MOUNTSV2_ADDSKIN_Respond(MUSocketConnectEventArgs e)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        SCMountSkinOp p = DataHelperEx.BytesToObject<SCMountSkinOp>(e.bytesData, 0, e.bytesData.Length);
        // Adding a skin only changes data when ServerSkinOP is 1. The hint and window refreshes
        // below run on every successful result.
        bool result = DealWithErrorCode(p.Result);
        if (result)
        {
            RoleData target = null;
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }
            // mountsDataV2, SkinIDs and SkinGainTimes are created if missing, so the paired
            // appends below keep both lists the same length.
            if (target.mountsDataV2 == null)
            {
                target.mountsDataV2 = new MountsDataV2();
            }
            if (target.mountsDataV2.SkinIDs == null)
            {
                target.mountsDataV2.SkinIDs = new System.Collections.Generic.List<int>();
            }
            if (target.mountsDataV2.SkinGainTimes == null)
            {
                target.mountsDataV2.SkinGainTimes = new System.Collections.Generic.List<string>();
            }
            //玩家碎片兑换的不一定是当前拥有坐骑数据的皮肤还是坐骑
            if (p.ServerSkinOP == 1)
            {
                // The skin is added only when it is not already listed, and its gain time is
                // appended in the same step to keep the indexes matched.
                if (target.mountsDataV2.SkinIDs != null && !target.mountsDataV2.SkinIDs.Contains(p.DuiHuanID))
                {
                    target.mountsDataV2.SkinIDs.Add(p.DuiHuanID);
                    target.mountsDataV2.SkinGainTimes.Add(p.SkinGainTime);
                }
            }

            //穿戴显示
            if (!target.mountsDataV2.IsUse)
            {
                // If the target's mount is not in use, a hint is shown after the skin change.
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIXIEDAIZUOQIPI169"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }

            // Any open skin window re-applies mounts, and open castle-war and ShenYuanZhengBa
            // windows reset their buttons.
            NewMountSkinLogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountSkin) as NewMountSkinLogic;
            if (logic != null && logic.isOpen())
            {
                logic.UseMounts();
            }

            CastleWarUILogic castleLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CastleWarUI) as CastleWarUILogic;
            if (castleLogic != null && castleLogic.isOpen())
            {
                castleLogic.SetButton();
            }

            ShenYuanZhengBaMainUILogic ShenYuanZhengBaMainUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI) as ShenYuanZhengBaMainUILogic;
            if (ShenYuanZhengBaMainUILogic != null && ShenYuanZhengBaMainUILogic.isOpen())
            {
                ShenYuanZhengBaMainUILogic.SetButton();
            }
        }
    }

    private void CMD_SPR_MOUNTSV2_DELSKIN_Respond(MUSocketConnectEventArgs e)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        SCMountSkinOp p = DataHelperEx.BytesToObject<SCMountSkinOp>(e.bytesData, 0, e.bytesData.Length);
        // Removal only happens when ServerSkinOP is 2. The window refreshes below run on every
        // successful result.
        bool result = DealWithErrorCode(p.Result);
        if (result)
        {
            RoleData target = null;
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == p.RoleID)
            {
                target = AldaRix.GameEngine.Logic.Global.Data.roleData;
            }
            else if (AldaRix.GameEngine.Logic.Global.Data.OtherRoles != null && AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(p.RoleID))
            {
                target = AldaRix.GameEngine.Logic.Global.Data.OtherRoles[p.RoleID];
            }
            if (target.mountsDataV2 == null)
            {
                target.mountsDataV2 = new MountsDataV2();
            }
            if (target.mountsDataV2.SkinIDs == null)
            {
                target.mountsDataV2.SkinIDs = new System.Collections.Generic.List<int>();
            }
            //玩家碎片兑换的不一定是当前拥有坐骑数据的皮肤还是坐骑
            if (p.ServerSkinOP == 2)
            {
                // The removed ID is written through the error log channel.
                MUDebug.LogError("DELID" + p.DuiHuanID);
                if (target.mountsDataV2.SkinIDs != null && target.mountsDataV2.SkinIDs.Contains(p.DuiHuanID))
                {
                    // The index is taken before removal, and List.Remove drops the same first
                    // match that IndexOf found, so the gain time at that index is removed too. For
                    // example, SkinIDs [3, 8, 9] with times [a, b, c], deleting 8, gives index 1,
                    // [3, 9] and [a, c].
                    int index = target.mountsDataV2.SkinIDs.IndexOf(p.DuiHuanID);
                    target.mountsDataV2.SkinIDs.Remove(p.DuiHuanID);
                    // The Count check skips the gain-time removal when that list is missing or too
                    // short to hold the index.
                    if (target.mountsDataV2.SkinGainTimes != null && target.mountsDataV2.SkinGainTimes.Count > index)
                    {
                        target.mountsDataV2.SkinGainTimes.RemoveAt(index);
                    }
                    // If the removed skin was the one in use, UsingSkinID is reset to 0.
                    if (target.mountsDataV2.UsingSkinID > 0 && target.mountsDataV2.UsingSkinID == p.DuiHuanID)
                    {
                        target.mountsDataV2.UsingSkinID = 0;
                    }
                }
            }

            // The mount main window clears its skin selection, the skin window re-applies mounts
            // and the equip window reloads its model. The same two SetButton refreshes as in the
            // add handler follow.
            NewMountUILogic logicMountMain = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
            if (logicMountMain != null && logicMountMain.isOpen())
            {
                logicMountMain.SetSelectSkin(false);
            }
            NewMountSkinLogic logic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountSkin) as NewMountSkinLogic;
            if (logic != null && logic.isOpen())
            {
                logic.UseMounts();
            }
            NewMountEquipLogic logicMountEquip = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_NewMountEquip) as NewMountEquipLogic;
            if (logicMountEquip != null && logicMountEquip.isOpen())
            {
                logicMountEquip.ReLoadModel();
            }

            CastleWarUILogic castleLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CastleWarUI) as CastleWarUILogic;
            if (castleLogic != null && castleLogic.isOpen())
            {
                castleLogic.SetButton();
            }

            ShenYuanZhengBaMainUILogic ShenYuanZhengBaMainUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI) as ShenYuanZhengBaMainUILogic;
            if (ShenYuanZhengBaMainUILogic != null && ShenYuanZhengBaMainUILogic.isOpen())
            {
                ShenYuanZhengBaMainUILogic.SetButton();
            }
        }
    }
}
