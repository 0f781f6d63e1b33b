/*
 * Routes skill and friend replies from the server into the shared role data on
 * Global.Data.roleData, into SkillManager and into whichever skill, main or hint windows exist.
 * Text replies are checked for an exact field count before parsing, while binary replies are
 * deserialized and null-checked. Several skill handlers act only when the role id in the reply
 * matches the local role. GETSKILLINFORespond merges an incoming skill list into
 * roleData.SkillDataList by SkillID before resetting SkillManager. Friend replies turn a result
 * code into a hint or a request-list refresh, and FriendDataRespond then asks for fresh friend
 * data.
 */
using System;
using System.Collections.Generic;
using Client;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine;

public partial class PlayZone : BasePlayZone
{
    /// <summary>
    /// 升级技能
    /// </summary>
    /// <param name="e"></param>
    private void UPSKILLLEVELRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        SCSkillLevelUp scSkillLvlUp = null;

        // Any exception thrown while constructing or parsing the reply is swallowed here.
        try
        {
            scSkillLvlUp = new SCSkillLevelUp();
            scSkillLvlUp.fromBytes(e.bytesData, 0, e.bytesData.Length);
        }
        catch (Exception)
        {
        }

        // Reports a network exception and stops when the reply object is null.
        if (!TMTools.AssertNetworkException((scSkillLvlUp != null), e.CmdID, null))
        {
            return;
        }

        int nErrCode = scSkillLvlUp.State;
        int userID = scSkillLvlUp.RoleID;

        int skillId = scSkillLvlUp.SkillID;

        // Replies about other roles are ignored.
        if (userID == AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID)
        {
            // State is cast straight to ESkillUpgradResult. A value with no matching branch below
            // does nothing.
            ESkillUpgradResult result = (ESkillUpgradResult)nErrCode;

            if (result == ESkillUpgradResult.Success)
            {
                // On success the role's skill list is updated from the reply first. The reminder
                // check then runs, and the skill window, if it exists, refreshes the upgraded
                // skill.
                int lvlupNum = SkillManager.UpdateRoleSkillList(scSkillLvlUp);
                UIGlobal.IsSkillTiShi();
                if (SkillUILogic.Instance != null)
                {
                    SkillUILogic.Instance.RefreshUpgradeSkill(scSkillLvlUp);
                }
            }
            else if (result == ESkillUpgradResult.ErrorNoSkillData)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_WUFAZHAODAOJINENG4501), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else if (result == ESkillUpgradResult.ErrorNoSkillInfo)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_WUFAZHAODAOJINENG4502), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else if (result == ESkillUpgradResult.ErrorNoMainSkill)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_BUSHIZHUJINENG4503), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else if (result == ESkillUpgradResult.ErrorMaxLevel)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_YIJINGDADAOZUIGAO4504), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else if (result == ESkillUpgradResult.ErrorNoMoney)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_MEIYOUZUGOUJINBI4505), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
            else if (result == ESkillUpgradResult.ErrorNoGoods)
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_MEIYOUZUGOUWUPIN4506), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
        }
    }
    /// <summary>
    /// 技能获得 获得新的技能信息ADD_SKILL
    /// </summary>
    /// <param name="e"></param>
    private void ADD_SKILLRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A payload that fails to deserialize into SkillData ends the handler with no changes.
        SkillData skdata = DataHelperEx.BytesToObject<SkillData>(e.bytesData, 0, e.bytesData.Length);
        if (skdata == null)
        {
            return;
        }
        // The skill is registered with SkillManager first. The main UI is told only if it is open,
        // and the skill window only if it exists.
        SkillManager.AddSkillData(skdata.DbID, skdata.SkillID, skdata.SkillLevel);
        MainUILogic mainUI = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null && mainUI.isOpen())
        {
            mainUI.AddLearnedSkill(skdata.SkillID);
        }

        if (SkillUILogic.Instance != null)
        {
            SkillUILogic.Instance.RefreshActiveSkill(skdata);   
        }

        // Only skills whose config row has a nonzero MainSkillID update the SkillAoYi activity
        // tip, which is set from SkillUILogic.HaveAoYiHongDian.
        SkillActVO voSkillAct = ConfigVO<SkillActVO>.Instance.GetData(skdata.SkillID);
        if (voSkillAct!=null&&voSkillAct.MainSkillID != 0) {
            ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.SkillAoYi, SkillUILogic.HaveAoYiHongDian());
        } 
    }


    /// <summary>
    /// 激活技能
    /// 
    /// </summary>
    /// <param name="e"></param>
    private void ACTIVE_SKILLRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Requires exactly three fields in order: role id, skill id and result code.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int bRoleID = Convert.ToInt32(e.fields[0]);
        int skillId = Convert.ToInt32(e.fields[1]);
        int result = Convert.ToInt32(e.fields[2]);
        ELearnSkill res = (ELearnSkill)result;
        if (res == ELearnSkill.Success)
        {
            // On success the skill is added with db id -1 and level 0, and the returned SkillData
            // refreshes the skill window.
            SkillData skillData = SkillManager.AddSkillData(-1, skillId, 0);
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_JIHUOCHENGGONG224), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            if (SkillUILogic.Instance != null)
            {
                SkillUILogic.Instance.RefreshActiveSkill(skillData);
            }
        }
        else
        {
            // Other results are mapped to text through GetELearnSkillStr. A null or empty string
            // shows no hint.
            string str = SkillUILogic.GetELearnSkillStr(result);
            if (!string.IsNullOrEmpty(str))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(str, PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// 激活奥义
    /// 
    /// </summary>
    /// <param name="e"></param>
    private void ACTIVE_TALENTRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The net-waiting indicator is hidden before validation, so it clears even when the field
        // count is wrong.
        Super.HideNetWaiting();
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int dbRoleID = Convert.ToInt32(e.fields[0]);
        int talentId = Convert.ToInt32(e.fields[1]);
        int result = Convert.ToInt32(e.fields[2]);
        SkillActVO talentVO = ConfigVO<SkillActVO>.Instance.GetData(talentId);
        SkillData skillData = SkillManager.GetSkillDataByID(talentVO.MainSkillID);
    }

    private void MODDEFSKILLIDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Expects the role id and the new default skill id. The default is stored only for the
        // local role.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int dbRoleID = Convert.ToInt32(e.fields[0]);
        int skillId = Convert.ToInt32(e.fields[1]);

        if (dbRoleID == AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID)
        {
            AldaRix.GameEngine.Logic.Global.Data.roleData.DefaultSkillID = skillId;
        }
    }

    private void CHGNUMSKILLIDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int dbRoleID = Convert.ToInt32(e.fields[0]);
        int skillId = Convert.ToInt32(e.fields[1]);
        // The role id is parsed but not compared, so NumSkillID is set by every reply that passes
        // the field count check.
        AldaRix.GameEngine.Logic.Global.Data.roleData.NumSkillID = skillId;
    }

    private void GETSKILLUSEDNUMRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int dbRoleID = Convert.ToInt32(e.fields[0]);
        int skillDbID = Convert.ToInt32(e.fields[1]);
        int isUsed = Convert.ToInt32(e.fields[2]);
        int usedNum = Convert.ToInt32(e.fields[3]);
    }

    private void SKILLUSEDNUMFULLRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Expects five fields in order: role id, skill db id, skill id, used count and level.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int dbRoleID = Convert.ToInt32(e.fields[0]);
        int skillDbID = Convert.ToInt32(e.fields[1]);
        int skillID = Convert.ToInt32(e.fields[2]);
        int usedNum = Convert.ToInt32(e.fields[3]);
        int skillLevel = Convert.ToInt32(e.fields[4]);

        if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == dbRoleID)
        {
            // The skill is found by its db id, not its skill id. If no entry is found, no data
            // changes and no hint is shown.
            SkillData skillData = SkillManager.GetSkillDataByDbID(skillDbID);
            if (skillData != null)
            {
                int oldUsedNum = skillData.UsedNum;
                skillData.UsedNum = usedNum;
                skillData.SkillLevel = skillLevel;
                // After the count and level are stored, the hint queue is notified with the skill
                // id.
                HintQueueUILogic hintUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                if (hintUILogic != null)
                {
                    hintUILogic.OnSkillUsedNumFull(skillData.SkillID);
                }
            }
        }
    }

    private void GETSKILLINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Hides the net-waiting indicator first, so it clears even when the list fails to
        // deserialize.
        Super.HideNetWaiting();
        List<SkillData> skillList = DataHelperEx.BytesToObject<List<SkillData>>(e.bytesData, 0, e.bytesData.Length);
        if (skillList != null)
        {
            // Creates the role's list on first use so that incoming skills can be appended.
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList == null)
            {
                AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList = new List<SkillData>();
            }
            for (int j = 0; j < skillList.Count; j++)
            {
                bool bIsExist = false;
                // Runs a linear search by SkillID. The first match is replaced and the search
                // stops, so an incoming skill that already exists is never appended a second time.
                for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList.Count; i++)
                {
                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList[i].SkillID == skillList[j].SkillID)
                    {
                        SkillData tSkillData = AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList[i];
                        SkillData nSkillData = skillList[j];
                        // 关联技能状态改变
                        if (tSkillData.RelateSkillID != nSkillData.RelateSkillID)
                        {
                            // A change of RelateSkillID drives the hints. A change from 0 to
                            // nonzero shows the activation text for the new related skill, and
                            // nonzero to 0 shows the removal text for the old one. A switch
                            // between two nonzero ids shows the old skill's removal and then the
                            // new one's activation. For example, 0 to 501 shows one activation
                            // hint with config 501's SPName.
                            if (tSkillData.RelateSkillID == 0)
                            {
                                SkillActVO relate = ConfigVO<SkillActVO>.Instance.GetData(nSkillData.RelateSkillID);
                                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get(PandoraKey.STR_JIHUOAOYI225),relate.SPName), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                            }
                            else if (nSkillData.RelateSkillID == 0)
                            {
                                SkillActVO relate = ConfigVO<SkillActVO>.Instance.GetData(tSkillData.RelateSkillID);
                                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get(PandoraKey.STR_XIEZAICHENGGONG226), relate.SPName), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
                                SkillActVO relate = ConfigVO<SkillActVO>.Instance.GetData(tSkillData.RelateSkillID);
                                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get(PandoraKey.STR_XIEZAICHENGGONG226), relate.SPName), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                                relate = ConfigVO<SkillActVO>.Instance.GetData(nSkillData.RelateSkillID);
                                AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get(PandoraKey.STR_JIHUOAOYI225), relate.SPName), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                            }
                        }

                        // The stored entry is replaced by the incoming object rather than merged,
                        // and the skill window updates its talent state from it.
                        AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList[i] = skillList[j];
                        if (SkillUILogic.Instance != null)
                        {
                            SkillUILogic.Instance.ActiveSkillTalent(skillList[j]);
                        }
                        bIsExist = true;
                        break;
                    }
                }

                // Skills not already in the list are appended at the end.
                if (!bIsExist)
                {
                    AldaRix.GameEngine.Logic.Global.Data.roleData.SkillDataList.Add(skillList[j]);
                }
            }
        }
        // SkillManager is reset after the merge, and also when the payload did not deserialize.
        SkillManager.ResetSkillData();
    }

    private void FriendDataRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        Share.Protocol.FriendTranslateResult result = DataHelperEx.BytesToObject<Share.Protocol.FriendTranslateResult>(e.bytesData, 0, e.bytesData.Length);
        if (result != null)
        {
            // Result 10 branches on the operation type. Types 0 and 1 reload the request list only
            // while that window is open, and type 2 shows a deletion hint.
            if (result.nResult == 10)
            {
                if (result.nOpType == 0 || result.nOpType == 1)
                {
                    FriendsUI_RequesetListLogic uiInstance = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FriendUIRequestList) as FriendsUI_RequesetListLogic;
                    if (uiInstance != null && uiInstance.isOpen())
                    {
                        FriendsManager.GetFriendsRequestData();
                    }
                }
                else if (result.nOpType == 2)
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get(PandoraKey.STR_SHANCHUCHENGGONG4510), PandoraKey.PublicSize, MainHintLogic.HintIconType.Goods);
                }
            }
            else
            {
                // Any other result is cast to FriendRequestResultCode and reported through
                // FriendRespondMsg with the target name.
                FriendRespondMsg((FriendRequestResultCode)result.nResult, result.strTargetName);
            }
            // Friend data is requested again after every reply that deserializes, whatever its
            // result.
            FriendsManager.GetNewData(SerchType.Serch_NULL);
        }
    }

    private void AddFriendApplyRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        Share.Protocol.AddFriendResult result = DataHelperEx.BytesToObject<Share.Protocol.AddFriendResult>(e.bytesData, 0, e.bytesData.Length);
        if (result != null)
        {
            // Only reports the result code; no friend data is requested here.
            FriendRespondMsg((FriendRequestResultCode)result.nResult, result.strTargetName);
        }
    }
}
