/*
 * Handles server responses for the second mount system: skin expiry, skin selection, equipment
 * take-on and take-off, and level-up. Handlers read text fields or a serialized byte payload,
 * write the result into the role's mountsDataV2 or goods data, and then refresh whichever related
 * windows are open. The skin-selection and level-up handlers send their result code through
 * DealWithErrorCode. That method shows a localized hint on failure, clears the mount window's
 * auto-upgrade flags, and returns true only for success. The equipment handler maps its own subset
 * of failure codes to hints instead. Three of the four handlers call HideNetWaiting first, so the
 * waiting indicator closes on both success and failure paths.
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Runs when a skin expires, and the only field is the skin id. The expiry hint is shown even
    /// if the skin is not in the local list.
    /// </summary>
    private void CMD_SPR_MOUNTSV2SKINOVER_Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        // AssertNetworkException receives the condition, the field count and the command id. A
        // false result stops handling before any field is read.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int id = Convert.ToInt32(e.fields[0]);
        MUDebug.LogError("loseID" + id);
        // With no role or mount data there is nothing to remove, so the handler returns before the
        // hint and before any window refresh.
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.mountsDataV2 == null)
        {
            return;
        }
        MountsDataV2 mt = Global.Data.roleData.mountsDataV2;
        // The hint uses the name from the exchange config. An id missing from the config skips the
        // hint but still removes the skin below.
        var data = ConfigVO<DuiHuanMountsVO>.Instance.GetData(id);
        if (data != null)
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_YIDAOQIZIDONGXIE138"),data.Name));
        }
        if (mt.SkinIDs != null && mt.SkinIDs.Contains(id))
        {
            // SkinIDs and SkinGainTimes are kept as parallel lists, so the index is taken before
            // Remove shifts the entries. For example, SkinIDs [5, 9, 12] with id 9 gives index 1,
            // and both lists lose their second entry.
            var index = mt.SkinIDs.IndexOf(id);
            mt.SkinIDs.Remove(id);
            MUDebug.LogError("Remove" + id);
            // The length check keeps RemoveAt in range when SkinGainTimes is shorter than SkinIDs.
            if (mt.SkinGainTimes != null && mt.SkinGainTimes.Count > index )
            {
                mt.SkinGainTimes.RemoveAt(index);
            }
        }
        MUDebug.LogError("EQUAL" + (mt.UsingSkinID == id));
        // UsingSkinID 0 means no skin is worn, so only a worn skin that matches the expired id is
        // cleared.
        if (mt.UsingSkinID > 0 && mt.UsingSkinID == id)
        {
            mt.UsingSkinID = 0;
        }
        // The three windows are refreshed independently, and each is skipped if it is missing or
        // closed.
        NewMountSkinLogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountSkin) as NewMountSkinLogic;
        if (win!= null && win.isOpen())
        {
            win.UseMounts();
        }
        NewMountEquipLogic winEquip = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountEquip) as NewMountEquipLogic;
               if (winEquip != null && winEquip.isOpen())
        {
            winEquip.ReLoadModel();
        }
        NewMountUILogic mainWin = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
        if (mainWin != null && mainWin.isOpen())
        {
            mainWin.SetSelectSkin(false, false);
        }
    }

    /// <summary>
    /// Applies a skin choice to the local role or, when RoleID is a key in OtherRoles, to that
    /// role. An unknown role is ignored after the error check has passed.
    /// </summary>
    private void CMD_SPR_MOUNTSV2_TAKESKIN_Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        SCMountSkinOp data = DataHelperEx.BytesToObject<SCMountSkinOp>(e.bytesData, 0, e.bytesData.Length);
        // A null payload does nothing. A failed result is handled by DealWithErrorCode, which
        // shows the hint and clears the auto-upgrade flags.
        if (data != null && DealWithErrorCode(data.Result))
        {
            MUDebug.LogError("TAKESKIN" + data.ServerSkinOP);
            RoleData role = null;
            if (Global.Data.roleData.RoleID == data.RoleID)
            {
                role = Global.Data.roleData;
            }
            else if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(data.RoleID))
            {
                role = Global.Data.OtherRoles[data.RoleID];
            }
            if (role == null)
            {
                return;
            }
            // Mount and skin ids are overwritten from the server before any check, so a DuiHuanID
            // of 0 clears the worn skin.
            role.mountsDataV2.MountID = data.MountID;
            role.mountsDataV2.UsingSkinID = data.DuiHuanID;

            // A non-zero skin while IsUse is false shows a hint, but the ids above are already
            // stored.
            if (data.DuiHuanID > 0 && !role.mountsDataV2.IsUse)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIXIEDAIZUOQIPI169"));
            }

            // The window refreshes run for any resolved role, including roles taken from
            // OtherRoles.
            NewMountSkinLogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountSkin) as NewMountSkinLogic;
            if (win != null && win.isOpen())
            {
                win.UseMounts();
            }
            CastleWarUILogic winCast = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarUI) as CastleWarUILogic;
            if (winCast != null && winCast.isOpen())
            {
                winCast.SetButton();
            }
            ShenYuanZhengBaMainUILogic shenYuanMainUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI) as ShenYuanZhengBaMainUILogic;
            if (shenYuanMainUI != null && shenYuanMainUI.isOpen())
            {
                shenYuanMainUI.SetButton();
            }
            // Stores 2 when a skin was chosen and 1 when DuiHuanID is 0. Save then writes the
            // preference immediately.
            PlayerPrefs.SetInt("HasNewMountSkin", data.DuiHuanID > 0 ? 2 : 1);
            PlayerPrefs.Save();
        }
    }

    #region 坐骑装备
    private void CMD_SPR_MOUNTSV2EQUIPTAKE_Respond(MUSocketConnectEventArgs e)
    {
        // A null decode is logged and dropped without a hint or HideNetWaiting.
        SCMountV2EquipOp sc = DataHelperEx.BytesToObject<SCMountV2EquipOp>(e.bytesData, 0, e.bytesData.Length);
        if (sc == null)
        {
            MUDebug.Log("CMD_SPR_MOUNTSV2EQUIPTAKE_Respond error");
            return;
        }

        // Failures are mapped here instead of in DealWithErrorCode. Several hint keys differ from
        // that method's, the auto-upgrade flags are left untouched, and codes outside this switch
        // show nothing.
        MountsUpResult result = (MountsUpResult)sc.Result;
        if (result != MountsUpResult.MountsUpSuccess)
        {
            string strTips = string.Empty;
            switch (result)
            {
                case MountsUpResult.MountsEquipRepeat:
                    strTips = TMLocalization.Get("STR_YIJINGZHUANGBEIDEWU3460");
                    break;
                case MountsUpResult.MountsEquipNoExist:
                    strTips = TMLocalization.Get("STR_YAOZHUANGBEIDEWUPIN3461");
                    break;
                case MountsUpResult.MountsCannotTakeOffWhenUpLevel:
                    strTips = TMLocalization.Get("STR_ZUOQIZHUANGBEIYIJING3462");
                    break;
                case MountsUpResult.MountsCannotTakeOffWhenTakeOn:
                    strTips = TMLocalization.Get("STR_PEIDAIZUOQIZHUANGBEI3463");
                    break;
                case MountsUpResult.MountsCannotTakeOnWhenTakeOn:
                    strTips = TMLocalization.Get("STR_PEIDAIZUOQIZHUANGBEI3464");
                    break;
                case MountsUpResult.MountsDBIDListNotExists:
                    strTips = TMLocalization.Get("STR_BUCUNZAIZHUANGBEILIE3465");
                    break;
                case MountsUpResult.MountsNotSameTypeGoods:
                    strTips = TMLocalization.Get("STR_BEIBAOYIJINGMANWU3466");
                    break;
                case MountsUpResult.MountsCannotTakeOffWhenNotTakeOn:
                    strTips = TMLocalization.Get("STR_XIEXIAZUOQIZHUANGBEI3467");
                    break;
                case MountsUpResult.MountsLevelNotEnough:
                    strTips = TMLocalization.Get("STR_ZUOQIDENGJIBUZU3468");
                    break;
                case MountsUpResult.MountsCannotTakeOffWhenConflict:
                    strTips = TMLocalization.Get("STR_ZHONGFUPEIDAIQINGXIAN3469");
                    break;
                case MountsUpResult.MountsCannotTakeOffWhenLanShang:
                    strTips = TMLocalization.Get("STR_ZHUANGBEILANSHANGMEIYOU3470");
                    break;
                case MountsUpResult.MountsGradeEquipNotEqual:
                    strTips = DalbeNo.GetStringByLocalization("STR_EQUIPTIPS_SHENGELIMIT");
                    break;
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(strTips))
            {
                Super.HintMainText(strTips);
            }
            return;
        }

        // The item is looked up by DBID. If it is not in local goods, the response is logged and
        // dropped before any state changes.
        GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(sc.DBID, null);
        if (goodsData == null)
        {
            MUDebug.Log("CMD_SPR_MOUNTSV2EQUIPTAKE_Respond  找不到对应的goodsdata");
            return;
        }
        //背包同步
        int bag_using_status = goodsData.Using;

        if (goodsData != null)
        {
            // The old Using value is kept first so the backpack can tell whether the item moved
            // into or out of the equipped state.
            goodsData.Using = sc.Using;
        }

        //穿戴坐骑装备缓存
        if (Super.GData.MountUsingGoodsDataList != null)
        {
            // A positive Using adds the item to the equipped cache, keyed by its Id. Otherwise the
            // entry keyed by DBID is removed. The whole step is skipped if the cache is null.
            if (sc.Using > 0)
            {
                if (goodsData != null)
                {
                    Super.GData.MountUsingGoodsDataList[goodsData.Id] = goodsData;
                }
            }
            else
            {
                if (Super.GData.MountUsingGoodsDataList.ContainsKey(sc.DBID))
                {
                    Super.GData.MountUsingGoodsDataList.Remove(sc.DBID);
                }
            }
        }

        // The item was equipped and its state changed, so it is taken off and returns to the
        // backpack. For example, Using going from 1 to 0 adds it.
        if (bag_using_status > 0 && goodsData.Using != bag_using_status && CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.AddBackpackGoods(goodsData);
            CommonBackPackUILogic.CommonBackInstance.SafeRefreshGoods();
        }
        // The item was not equipped and now is, so it leaves the backpack. For example, 0 to 1
        // removes it. Equal old and new values trigger neither branch.
        if (bag_using_status <= 0 && goodsData.Using != bag_using_status && CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.RemoveBackpackGoods(goodsData);

            CommonBackPackUILogic.CommonBackInstance.SafeRefreshGoods();
        }

        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            // RefreshGoodsUsing runs on every successful response, even when neither backpack
            // branch fired.
            CommonBackPackUILogic.CommonBackInstance.RefreshGoodsUsing();
        }

        if (goodsData != null && NewMountEquipLogic.Instance != null && NewMountEquipLogic.Instance.isOpen())
        {
            // Equipment slots are updated before the power value is refreshed, so the power
            // reflects the new slot state.
            NewMountEquipLogic.Instance.ProcessMountEquip(goodsData);

            NewMountEquipLogic.Instance.RefreshZhanli();
        }
        // The awaken-effect check runs after the Using change. The timer becomes 0 when no effect
        // is active and -1 otherwise.
        bool isAwakenEquip = GoodsManager.EquipIsAwakenEffect();
        if (!isAwakenEquip)
            MainUILogic.curShowAwakenEquipTime = 0.0f;
        else
            MainUILogic.curShowAwakenEquipTime = -1;

        // The refine red-dot check runs last, once equipment state is final.
        ActivityTipManager.CheckJingLianHongDian();
    }
    #endregion

    #region 坐骑等级提升
    private void CMD_SPR_MOUNTSV2_NEWLEVELUP_Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        SCMountNewLevelUp sc = DataHelperEx.BytesToObject<SCMountNewLevelUp>(e.bytesData, 0, e.bytesData.Length);
        // A null payload does nothing. Failures go through DealWithErrorCode and leave level and
        // exp unchanged.
        if (sc != null && DealWithErrorCode(sc.Result))
        {
            if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.mountsDataV2 != null)
            {
                // Tab tips are recomputed only when the level changes, and this compares against
                // the old level before it is overwritten. A change in exp alone skips this step.
                if (Global.Data.roleData.mountsDataV2.Level != sc.Level)
                {
                    Dictionary<int, bool> listTips = null;
                    ActivityTabData.GetListTips(ref listTips, 8, true);
                    ActivityTabData.RefreshTips(listTips);
                    listTips = null;
                }
                // Level and exp always take the server values on success.
                Global.Data.roleData.mountsDataV2.Level = sc.Level;
                Global.Data.roleData.mountsDataV2.LevelExp = sc.LevelExp;
            }

            // The window refresh runs even when the role data was missing, so the UI redraws from
            // whatever state it holds.
            NewMountUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
            if (win != null && win.isOpen())
            {
                win.RefreshUI();
            }
        }
    }
    #endregion


    /// <summary>
    /// Returns true only for MountsUpSuccess, and every other code returns false. Most failures
    /// show a localized hint. MountsSubHuanhuaFail, MountsLevelNotEnough, the conflict and LanShang
    /// take-off codes, and unknown codes fail silently.
    /// </summary>
    bool DealWithErrorCode(int result)
    {
        bool re = false;
        switch (result)
        {
            case (int)MountsUpResult.MountsUpSuccess:
                re = true;
                break;
            case (int)MountsUpResult.MountsNotSetZero:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQITISHENGSHIBAI3471"));
                break; 
            case (int)MountsUpResult.MountsUpFailGold:
                Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"));
                break;
            case (int)MountsUpResult.MountsUpFailGoods:
                Super.HintMainText(TMLocalization.Get("STR_WUPINBUZU3472"));
                break;
            case (int)MountsUpResult.MountsUpFailDiamond:
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"));
                break;
            case (int)MountsUpResult.MountsSubGoldFail:
                Super.HintMainText(TMLocalization.Get("STR_JINBIKOUCHUSHIBAI3473"));
                break;
            case (int)MountsUpResult.MountsSubGoodsFail:
                Super.HintMainText(TMLocalization.Get("STR_WUPINKOUCHUSHIBAI3474"));
                break;
            case (int)MountsUpResult.MountsSubDiamondFail:
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIKOUCHUSHIBAI3475"));
                break;
            case (int)MountsUpResult.MountsSubBindYBFail:
                // The bind currency name is filled into the format string at runtime.
                Super.HintMainText(string.Format(TMLocalization.Get("STR_KOUCHUSHIBAI3476"),UIHelper.getBindYuanBaoName()));
                break;
            case (int)MountsUpResult.MountsSubNotEnoughItem:
                Super.HintMainText(TMLocalization.Get("STR_SHIYONGWUPINSHISHENG3477"));
                break;
            case (int)MountsUpResult.MountsSubDBIDListNotExists:
                Super.HintMainText(TMLocalization.Get("STR_SHUJUTONGBUDAOCUO3478"));
                break;
            case (int)MountsUpResult.MountsSubGoodsNotFull:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUZHAODAOXIAYI3479"));
                break;
            case (int)MountsUpResult.MountsSubHuanhuaFail:
                break;
            case (int)MountsUpResult.MountsDuihuanFail:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANDENGJIBUZU3480"));
                break;
            case (int)MountsUpResult.MountsNoMounts:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANDEPIFUYI3481"));
                break;
            case (int)MountsUpResult.MountsNotEnoughJuLongBi:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANPIFUWUPIN3482"));
                break;
            case (int)MountsUpResult.MountsNotEnoughItem:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANPIFUWUPIN3483"));
                break;
            case (int)MountsUpResult.MountsNotActive:
                Super.HintMainText(TMLocalization.Get("STR_WEIJIHUOBUNENGSHI139"));
                break;
            case (int)MountsUpResult.MountsNotInMap:
                Super.HintMainText(TMLocalization.Get("STR_JIAOSEBUZAIDITU3485"));
                break;
            case (int)MountsUpResult.MountsLevelNotAllow:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQIDENGJIBUNENG3486"));
                break;
            case (int)MountsUpResult.MountsAlreadyMaxLevel:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQIYISHENGZHIZUI3487"));
                break;
            case (int)MountsUpResult.MountsNotFindNextLevelVO:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQISHENGJIWUPIN3488"));
                break;
            case (int)MountsUpResult.FusionNotFindItem:
                Super.HintMainText(TMLocalization.Get("STR_DAISHIYONGDEWUPIN3489"));
                break;
            case (int)MountsUpResult.FusionNotSameLevel:
                Super.HintMainText(TMLocalization.Get("STR_SHENGJIDEDENGJISHE3490"));
                break;
            case (int)MountsUpResult.FusionMountsIsAdvance:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQISHENGJIWUPIN3491"));
                break;
            case (int)MountsUpResult.FusionDBIDListNotExists:
                Super.HintMainText(TMLocalization.Get("STR_TONGBUDAOSHUJUSHI3492"));
                break;
            case (int)MountsUpResult.MountsEquipRepeat:
                Super.HintMainText(TMLocalization.Get("STR_YIJINGZHUANGBEIDEWU135"));
                break;
            case (int)MountsUpResult.MountsEquipNoExist:
                Super.HintMainText(TMLocalization.Get("STR_YAOZHUANGBEIDEWUPIN3461"));
                break;
            case (int)MountsUpResult.MountsCannotTakeOffWhenUpLevel:
                Super.HintMainText(TMLocalization.Get("STR_ZUOQIZHUANGBEIYIJING136"));
                break;
            case (int)MountsUpResult.MountsCannotTakeOffWhenTakeOn:
                Super.HintMainText(TMLocalization.Get("STR_PEIDAIZUOQIZHUANGBEI137"));
                break;
            case (int)MountsUpResult.MountsCannotTakeOnWhenTakeOn:
                Super.HintMainText(TMLocalization.Get("STR_PEIDAIZUOQIZHUANGBEI138"));
                break;
            case (int)MountsUpResult.MountsDBIDListNotExists:
                Super.HintMainText(TMLocalization.Get("STR_BUCUNZAIZHUANGBEILIE3465"));
                break;
            case (int)MountsUpResult.MountsNotSameTypeGoods:
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIJINGMANLIAO139"));
                break;
            case (int)MountsUpResult.MountsCannotTakeOffWhenNotTakeOn:
                Super.HintMainText(TMLocalization.Get("STR_XIEXIAZUOQIZHUANGBEI3467"));
                break;
            case (int)MountsUpResult.MountsLevelNotEnough:
                break;
            case (int)MountsUpResult.MountsCannotTakeOffWhenConflict:
                break;
            case (int)MountsUpResult.MountsCannotTakeOffWhenLanShang:
                break;
             // This key is looked up through DalbeNo rather than TMLocalization, matching the
             // equipment handler's mapping for the same code.
             case (int)MountsUpResult.MountsGradeEquipNotEqual:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_EQUIPTIPS_SHENGELIMIT"));
                 break;
            default:
                break;
        }
        NewMountUILogic win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewMountMain) as NewMountUILogic;
        // Any failure clears both auto flags on the open mount main window. On success the flags
        // are left as they were.
        if(!re && win != null && win.isOpen())
        {
            win.IsAutoUp = false;
            win .IsAutoUpGrade = false;

        }
        return re;
    }
}
