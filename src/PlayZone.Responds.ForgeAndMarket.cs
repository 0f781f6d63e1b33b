/*
 * Handles server responses for equipment forging, wash and inherit operations, stalls, item sales
 * and a rune book. Each handler reads either the delimited string array `e.fields` or the
 * serialized payload `e.bytesData`, and most string-based handlers first reject an unexpected
 * field count through `AssertNetworkException`. A typical handler parses a result code and an item
 * db id and finds the local `GoodsData` through `GoodsManager.GetGoodsDataByDbID`. It changes that
 * item in place and then calls `GoodsManager.UpdateRoleUsingGoodsDataList`, so the role's copy
 * shows the change. Open UI windows are looked up and told the result, and hints or sounds report
 * failures. Market handlers move goods between the backpack and the sale list, and they store
 * stall data in `Global.Data`, separately for the own role and for other roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using Server.Tools;
using Server.Data;
using UnityEngine;
using Client;
using AldaRix.UIEngine;
using AldaRix.GameEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
	#region 服务器端回应
	/// <summary>
	/// Merges per-slot equipment data from the server into `RoleEquipPartDataDic`. Slots missing
	/// from the response keep their old local values, because nothing is removed. After the merge,
	/// the backpack window reloads its equipment view if it is open.
	/// </summary>
	private void EQUIP_DATA_Respond(MUSocketConnectEventArgs e)
	{
        // If deserialization yields null, the dictionary is still created when missing, and the
        // backpack is still refreshed with the existing data.
        Dictionary<int, RoleEquipData> tmp = DataHelperEx.BytesToObject<Dictionary<int, RoleEquipData>>(e.bytesData, 0, e.bytesData.Length);
        if (Global.Data.roleData.RoleEquipPartDataDic == null)
        {
            Global.Data.roleData.RoleEquipPartDataDic = new Dictionary<int, RoleEquipData>();
        }
        if (tmp != null)
        {
            RoleEquipData data;
            int pointStone;
            Dictionary<int, RoleEquipData>.Enumerator tEnumerator = tmp.GetEnumerator();
            while (tEnumerator.MoveNext())
            {
                data = tEnumerator.Current.Value;
                pointStone = tEnumerator.Current.Key;
                // Slots already present locally are overwritten; keys the server sends that are
                // not yet in the dictionary are added.
                if (Global.Data.roleData.RoleEquipPartDataDic.ContainsKey(pointStone))
                {
                    Global.Data.roleData.RoleEquipPartDataDic[pointStone] = data;
                }
                else
                {
                    Global.Data.roleData.RoleEquipPartDataDic.Add(pointStone, data);
                }
            }
        }

        // The forge window is looked up here, but the block that follows does nothing, so only the
        // backpack window is refreshed by this response.
        LianLuZhuiJiaLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia) as LianLuZhuiJiaLogic;
        if (logic != null && logic.isOpen())
        {
        }

        // `LoadRoleEquip(true)` runs only when the backpack singleton exists and is open; a closed
        // backpack is not touched.
        NewBackpackUILogic newBackpack = NewBackpackUILogic.Instance;
        if (newBackpack != null && newBackpack.isOpen())
        {
            newBackpack.LoadRoleEquip(true);
        }
	}

    #region 炼炉锻造 - 锻造 UT_Forge
    /// <summary>
    /// 晴化
    /// EquipQinghua
    /// </summary>
    /// <param name="e"></param>
    private void QingHuaRespond(MUSocketConnectEventArgs e)
    {
        // The network waiting indicator is hidden before validation, so it goes away even when the
        // response is rejected for too few fields.
        Super.HideNetWaiting();

        // At least five fields are needed: result code, item db id, new level, material cost and
        // binding. Extra fields are ignored.
        if (!AssertNetworkException((e.fields.Length >= 5), e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int tQingHuaRet = Convert.ToInt32(e.fields[0]);
        long tOldGoodsDbID = long.Parse(e.fields[1]);
        int tQingHuaLevel = int.Parse(e.fields[2]);
        int tMaterialCost = int.Parse(e.fields[3]);
        int tBinding = int.Parse(e.fields[4]);

        // The binding from the server is applied whenever the item is found locally, whatever the
        // result code, including failures.
        GoodsData equip = GoodsManager.GetGoodsDataByDbID(tOldGoodsDbID);
        if (equip != null)
        {
            equip.Binding = tBinding;
        }
        Dictionary<int, bool> dic;
        // Result 0 is the success path. It sets `Forge_level`, then collects tips for activity
        // tabs 19 and 18 into one dictionary and refreshes them in a single `RefreshTips` call.
        if (tQingHuaRet == 0)
        {
            if (equip != null)
            {
                equip.Forge_level = tQingHuaLevel;
            }
            // `dic` is passed by `ref` from null, so both `GetListTips` calls fill the same
            // dictionary that `RefreshTips` then receives.
            dic = null;
            ActivityTabData.GetListTips(ref dic, 19, true);
            ActivityTabData.GetListTips(ref dic, 18, true);
            ActivityTabData.RefreshTips(dic);
            dic = null;
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Strengthen_Success", 1f, 0f, false);
        }
        else if (tQingHuaRet == 1)
        {
            // Codes 1 and 2 play the failure sound. Code 2 also appends the returned level to its
            // hint, so a level of 7 shows the hint text followed by "7".
            Super.HintMainText(TMLocalization.Get("STR_QIANGHUASHIBAIZHUANGBEI4247"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Strengthen_Failed", 1f, 0f, false);
        }
        else if (tQingHuaRet == 5)
        {
            // Codes 5, 3, 4, 6, 8 and 9 only show a hint. Any other nonzero code shows nothing
            // here but still reaches the window notification below.
            Super.HintMainText(TMLocalization.Get("STR_YIDADAOQIANGHUASHANG4248"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 2)
        {
            TMAudio.TMAudioManager.Instance.PlaySound("HUD_Strengthen_Failed", 1f, 0f, false);
            Super.HintMainText(TMLocalization.Get("STR_QIANGHUASHIBAIDENGJI4249") + tQingHuaLevel, 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 3)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUSHIZHUANGBEI4250"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 4)
        {
            Super.HintMainText(TMLocalization.Get("STR_MEIYOUZHUANGBEI4251"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 6)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUNENGQIANGHUA4252"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 8)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tQingHuaRet == 9)
        {
            Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

        // The forge window receives all five parsed values for every result code, so it must
        // handle failure codes as well as success.
        NewQiangHuaLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuQiangHua) as NewQiangHuaLogic;
        if (logic != null && logic.isOpen())
        {
            logic.NotifyForgetResult(tQingHuaRet, tOldGoodsDbID, tQingHuaLevel, tMaterialCost, tBinding);
        }
        
        // Both tip refreshes run at the end of every response, after the item data above has been
        // updated.
        ActivityTipManager.QiangHuaTip();
        ActivityTipManager.SetActivityTipItemActive(20038, BaoShiEquipUILogic.CanEquipBaoShi(BaoShiEquipType.None));
    }

    /// <summary>
    /// 祝铃
    /// ForgeMTGreat
    /// </summary>
    /// <param name="e"></param>
    private void ZhuLingRespond(MUSocketConnectEventArgs e)
    {
        // Exactly one field, the result code, is expected; any other count is reported and
        // ignored.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int tForgeMTGreatRet = Convert.ToInt32(e.fields[0]);

        LianLuZhuiJiaLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia) as LianLuZhuiJiaLogic;
        if (logic != null && logic.isOpen())
        {
        }
    }
    #endregion

    #region 藏宝
    /// <summary>
    /// CMD_SPR_EQUIP_RONGLIAN
    /// </summary>
    /// <param name="e"></param>
    private void CMD_SPR_EQUIP_RONGLIAN_Respond(MUSocketConnectEventArgs e)
    {
        // On a non-negative error code, scans `GoodsDataList` for the first entry whose `Id`
        // matches and updates its binding, level and value. Unlike the other handlers it searches
        // only this list and does not call `UpdateRoleUsingGoodsDataList`.
        EquipRongLianResponse resp = DataHelperEx.BytesToObject<EquipRongLianResponse>(e.bytesData, 0, e.bytesData.Length);
        if (resp == null)
            return;
        // A null goods list or a negative error code leaves every item unchanged.
        if (resp.ErrorCode >= 0 && Global.Data.roleData.GoodsDataList != null)
        {
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                if (Global.Data.roleData.GoodsDataList[i].Id == resp.EquipDbId)
                {
                    Global.Data.roleData.GoodsDataList[i].Binding = resp.Bind;
                    Global.Data.roleData.GoodsDataList[i].RongLianLevel = resp.NewRongLianLevel;
                    Global.Data.roleData.GoodsDataList[i].RongLianValue = resp.NewRongLianValue;
                    break;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 附魔(锻造光环)
    /// BUY_FORGEPROPS
    /// </summary>
    /// <param name="e"></param>
    private void FuMoRespond(MUSocketConnectEventArgs e)
    {
        // The payload is a list of integers whose first element is the buy type. The second
        // element is read only when the type is 1.
        List<int> tResultList = DataHelperEx.BytesToObject<List<int>>(e.bytesData, 0, e.bytesData.Length);

        if (tResultList == null)
        {
            return;
        }

        int tBuyType = tResultList[0];

        if (tBuyType == 1 && tResultList[1] == 0)
        {
            List<double> list = new List<double>();
            // The loop copies from index 2 up to, but not including, the last element. For `[1, 0,
            // 5, 6, 7]` it copies 5 and 6.
            for (int i = 2; i < tResultList.Count - 1; i++)
            {
                list.Add(tResultList[i]);
            }
            return;
        }
    }

    #region 装备升级相关
    private void FORGERespond(MUSocketConnectEventArgs e)
    {

    }

    /// <summary>
    /// 装备等级预留
    /// </summary>
    private void EQUIPUPGRADERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
    }

    /// <summary>
    /// 连炉精炼
    /// FORGEJINGLIAN
    /// </summary>
    /// <param name="e"></param>
    private void LIANLUJINGLIANRespond(MUSocketConnectEventArgs e)
    {
        // Five fields are required; only the first two, the db id and the level, are parsed.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        long tOldGoodsDbID = Convert.ToInt64(e.fields[0]);
        int tJinglianLevel = Convert.ToInt32(e.fields[1]);

    }

    /// <summary>
    /// 装备附加属性
    /// EQUIPAPPENDPROP
    /// </summary>
    /// <param name="e"></param>
    private void EQUIPAPPENDPROPRespond(MUSocketConnectEventArgs e)
    {
        // The expected layout is result at 0, item db id at 2, new level at 3 and binding at 4.
        // Field 1 is not read.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRet = Convert.ToInt32(e.fields[0]);
        long tDbID = Convert.ToInt64(e.fields[2]);
        int appendLev = Convert.ToInt32(e.fields[3]);
        int bind = Convert.ToInt32(e.fields[4]);

        GoodsData equip = GoodsManager.GetGoodsDataByDbID(tDbID);

        if (equip != null)
        {
            int oldLev = equip.AppendPropLev;
            // Only a non-negative result changes the level and binding and syncs the role's item
            // list. A failure leaves the item as it was.
            if (tRet >= 0)
            {
                equip.AppendPropLev = appendLev;
                equip.Binding = bind;
                //角色当前武将背包的物品数据需要改变
                GoodsManager.UpdateRoleUsingGoodsDataList(equip);
            }
        }
    }

    private void MUEQUIPUPGRADERespond(MUSocketConnectEventArgs e)
    {
        // Three fields are expected: result, type and item db id. The db id is parsed only on
        // success, so failed responses never parse field 2.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int ret = Convert.ToInt32(e.fields[0]);
        int type = Convert.ToInt32(e.fields[1]);
        if (ret >= 0)
        {
            long oldGoodsDbID = long.Parse(e.fields[2]);
            GoodsData newEquip = GoodsManager.GetGoodsDataByDbID(oldGoodsDbID);
            
            if (newEquip != null)
            {
                // The upgraded item is wrapped in a notify message and queued in `AwardTipsDatas`
                // before `OpenAwardTipsWindow` runs, so the window can show it when it opens.
                NotifyMsgWithGoodsData tMsgWithGoods = new NotifyMsgWithGoodsData();
                tMsgWithGoods.goodsDataList = new List<GoodsData>();
                tMsgWithGoods.goodsDataList.Add(newEquip);
                GetInstance().AwardTipsDatas.Add(tMsgWithGoods);
                GetInstance().OpenAwardTipsWindow();
                tMsgWithGoods = null;
            }
        }
        else 
        {
            // Result -27 shows a message box with only a Yes button and returns early, so the
            // window below is not notified for this code. Result -28 shows a hint and falls
            // through.
            if (ret == -27)
            {
                MsgBoxUILogic.MsgBoxStyle tbtnStyle = new MsgBoxUILogic.MsgBoxStyle();
                tbtnStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, tbtnStyle, string.Empty, string.Empty, true, -1, null, null, true);
                return;
            }
            if (ret == -28)
            {
                Super.HintMainText(TMLocalization.Get("STR_EQUIPAWAKEN_UPGRADENOFU"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }

		// The window receives the result code for success and for every failure except -27.
		// Negative codes other than -27 and -28 have no other visible effect.
		DaTianShiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DaTianShi) as DaTianShiLogic;
        if (logic != null && logic.isOpen())
        {
            logic.HandJinJie(ret);
        }
    }
    #endregion

    #region 装备洗炼相关
    private void EQUIPAPPENDINHERITRespond(MUSocketConnectEventArgs e)
    {
        // Eighteen fields are expected. Fields 0 to 3 are result, role id, material item id and
        // target item id. Fields 4 to 10 hold the material's seven new attributes, and fields 11
        // to 17 hold the target's same seven attributes in the same order.
        if (!AssertNetworkException(e.fields.Length == 18, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRetCode = Convert.ToInt32(e.fields[0]);
        int tRoleID = Convert.ToInt32(e.fields[1]);
        long tMaterialEquipDbID = Convert.ToInt64(e.fields[2]);
        long tOriginalEquipDbID = Convert.ToInt64(e.fields[3]);

        // Responses for another role id are ignored entirely.
        if (tRoleID == Global.Data.roleData.RoleID)
        {
            GoodsData materialEquip = GoodsManager.GetGoodsDataByDbID(tMaterialEquipDbID);
            GoodsData originalEquip = GoodsManager.GetGoodsDataByDbID(tOriginalEquipDbID);

            // The two items are updated independently, so a missing material item does not stop
            // the target item from being updated.
            if (materialEquip != null && tRetCode >= 0)
            {
                materialEquip.BornIndex = Convert.ToInt32(e.fields[4]);
                materialEquip.AddPropIndex = Convert.ToInt32(e.fields[5]);
                materialEquip.Quality = Convert.ToInt32(e.fields[6]);
                materialEquip.AppendPropLev = Convert.ToInt32(e.fields[7]);
                materialEquip.Binding = Convert.ToInt32(e.fields[8]);
                materialEquip.Lucky = Convert.ToInt32(e.fields[9]);
                materialEquip.Strong = Convert.ToInt32(e.fields[10]);

                GoodsManager.UpdateRoleUsingGoodsDataList(materialEquip);
            }

            if (originalEquip != null && tRetCode >= 0)
            {
                originalEquip.BornIndex = Convert.ToInt32(e.fields[11]);
                originalEquip.AddPropIndex = Convert.ToInt32(e.fields[12]);
                originalEquip.Quality = Convert.ToInt32(e.fields[13]);
                originalEquip.AppendPropLev = Convert.ToInt32(e.fields[14]);
                originalEquip.Binding = Convert.ToInt32(e.fields[15]);
                originalEquip.Lucky = Convert.ToInt32(e.fields[16]);
                originalEquip.Strong = Convert.ToInt32(e.fields[17]);

                GoodsManager.UpdateRoleUsingGoodsDataList(originalEquip);
            }
        }
    }

    /// <summary>
    /// 洗炼装备属性(加锁)
    /// EXEC_WASHPROPS
    /// </summary>
    /// <param name="e"></param>
    private void EXEC_WASHPROPSRespond(MUSocketConnectEventArgs e)
    {
        // The payload is a list of longs that begins with a four-value header: result, role id,
        // item db id and binding. The values after the header are the item's wash properties.
        List<long> retData = DataHelperEx.BytesToObject<List<long>>(e.bytesData, 0, e.bytesData.Length);
        if (retData == null)
        {
            return;
        }

        int tRetCode = (int)retData[0];
        int tRoleID = (int)retData[1];
        long tDbID = retData[2];
        int tBind = (int)retData[3];
        // Removing the header leaves only the properties in `retData`, and that same list object
        // becomes `WashProps`. For `[0, 7, 1234, 1, a, b, c]` the properties are `[a, b, c]`.
        retData.RemoveRange(0, 4);

        GoodsData goods = GoodsManager.GetGoodsDataByDbID(tDbID);
        // The role check only requires a positive id; it does not compare the id with the current
        // role.
        if (goods != null && tRoleID > 0)
        {
            goods.Binding = tBind;
            // Only non-negative result codes replace the wash properties; every other code still
            // updates the binding and refreshes the item.
            if (tRetCode >= 0)
            {
                goods.WashProps = retData;
            }
            GoodsManager.UpdateRoleUsingGoodsDataList(goods);
        }
    }

    private void EXEC_WASHPROPSINHERITRespond(MUSocketConnectEventArgs e)
    {
        // The four-value header is result, material item id, target item id and binding. A null or
        // shorter payload is dropped before any item is touched.
        List<long> tDataList = DataHelperEx.BytesToObject<List<long>>(e.bytesData, 0, e.bytesData.Length);
        if (tDataList == null || tDataList.Count < 4)
        {
            return;
        }

        int retCode = (int)tDataList[0];
        long tMaterialEquipDbID = tDataList[1];
        long tOriginalEquipDbID = tDataList[2];
        int binding = (int)tDataList[3];

        GoodsData materialEquip = GoodsManager.GetGoodsDataByDbID(tMaterialEquipDbID);
        GoodsData originalEquip = GoodsManager.GetGoodsDataByDbID(tOriginalEquipDbID);

        // The material loses its wash properties for non-negative results, the same results
        // that update the target item.
        if (materialEquip != null && retCode >= 0)
        {
            materialEquip.WashProps = null;
            GoodsManager.UpdateRoleUsingGoodsDataList(materialEquip);
        }

        if (originalEquip != null && retCode >= 0)
        {
            // The header is stripped only inside this branch, so the target receives the remaining
            // values as its new `WashProps`. The material's binding is not changed.
            tDataList.RemoveRange(0, 4);
            originalEquip.Binding = binding;
            originalEquip.WashProps = tDataList;
            GoodsManager.UpdateRoleUsingGoodsDataList(originalEquip);
        }
    }
    #endregion
    #region 神像
    private void ARTIFACT_UPRespond(MUSocketConnectEventArgs e)
    {
        // Three fields are expected: result, item db id and binding. The binding is applied only
        // on a non-negative result.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRetCode = Convert.ToInt32(e.fields[0]);
        long tDbID = Convert.ToInt64(e.fields[1]);
        int binding = Convert.ToInt32(e.fields[2]);
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(tDbID);
        if (goods != null && tRetCode >= 0)
        {
            goods.Binding = binding;
            GoodsManager.UpdateRoleUsingGoodsDataList(goods);
        }
    }
    #endregion
    #region 摊位相关
    private void GOODSSTALLRespond(MUSocketConnectEventArgs e)
    {
        // At least three fields are required before parsing is handed to `ProcessGoodsStall`.
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        ProcessGoodsStall(e.fields);
    }

    /// <summary>
    /// Parses result code, role id and stall command type, and acts only when the role id is the
    /// current role's id. A parse error is caught and logged, so a malformed array ends processing
    /// without propagating the exception.
    /// </summary>
    public void ProcessGoodsStall(string[] fields)
    {
        try
        {
            int tRetCode = Convert.ToInt32(fields[0]);
            int tRoleID = Convert.ToInt32(fields[1]);
            int tType = Convert.ToInt32(fields[2]);
            if (Global.Data.RoleID == tRoleID)
            {
                if (tType == StallCmdType.STALLCMD_REQUEST_LIST)
                {
                    if (tRetCode < 0)
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QINGQIUBAITANSHICUO4253"), tRetCode), 0, -1, -1, 0, 10000);
                    }
                    else if (Global.Data.StallDataItem != null)
                    {
                    }
                }
                else if (tType == StallCmdType.STALLCMD_START)
                {
                    if (tRetCode < 0)
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_KAISHIBAITANSHICUO4254"), tRetCode), 0, -1, -1, 0, 10000);
                    }
                }
                else if (tType == StallCmdType.STALLCMD_CANCEL)
                {
                    if (tRetCode < 0)
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_QUXIAOBAITANSHICUO4255"), tRetCode), 0, -1, -1, 0, 10000);
                    }
                    // Cancelling clears the own stall data even when the result code is negative.
                    Global.Data.StallDataItem = null;
                }
                else if (tType == StallCmdType.STALLCMD_PUT ||
                            tType == StallCmdType.STALLCMD_POP ||
                            tType == StallCmdType.STALLCMD_CHANGE)
                {

                }
                else if (tType == StallCmdType.STALLCMD_SOLD)
                {
                    if (tRetCode < 0)
                    {
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_XIANSHIBAITANSHICUO4256"), tRetCode), 0, -1, -1, 0, 10000);
                    }
                }
                else if (tType == StallCmdType.STALLCMD_BUY)
                {
                    if (tRetCode < 0)
                    {
                        // For a buy, -13 gets its own message and any other code at or below -11
                        // gets a second message. Codes from -1 to -10 show a third message with
                        // the code substituted in.
                        if (tRetCode <= -11)
                        {
                            if (tRetCode == -13)
                            {
                                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_YUEBUZUWUFA4257"), new object[0]), 0, -1, -1, 0, 10000);
                            }
                            else
                            {
                                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_YAOGOUMAIDEWUPIN4258"), new object[0]), 0, -1, -1, 0, 10000);
                            }
                        }
                        else
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_BAITANGOUMAISHICUO4259"), tRetCode), 0, -1, -1, 0, 10000);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            MUDebug.LogException(e);
        }
    }

    private void STALLDATARespond(MUSocketConnectEventArgs e)
    {
        // Stores a deserialized stall under `StallDataItem` when it belongs to the current role
        // and under `OtherStallDataItem` otherwise. Either way the stored value is replaced, and a
        // null payload changes nothing.
        StallData stallData = DataHelperEx.BytesToObject<StallData>(e.bytesData, 0, e.bytesData.Length);
        if (stallData == null)
            return;
        if (stallData.RoleID == Global.Data.roleData.RoleID)
        {
            Global.Data.StallDataItem = stallData;

            if (Global.Data.StallDataItem != null)
            {
            }
        }
        else
        {
            Global.Data.OtherStallDataItem = stallData;
            if (Global.Data.OtherStallDataItem != null)
            {
            }
        }
    }

    private void STALLNAMERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRoleID = Convert.ToInt32(e.fields[0]);
        string tName = e.fields[1];

        // The scene applies the new stall name to the role whose id is given in field 0.
        scene.ServerChangeStallName(tRoleID, tName);
    }
    #endregion

    #region 卖物品相关
    private void SALEGOODSRespond(MUSocketConnectEventArgs e)
    {
        // Seven fields are expected: result, sale type, item db id, site, gold price, yuanbao
        // price and yinpiao price. Nothing happens unless the result is non-negative.
        if (!AssertNetworkException(e.fields.Length == 7, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRetCode = Convert.ToInt32(e.fields[0]);
        int tSaleType = Convert.ToInt32(e.fields[1]);
        long tDbID = Convert.ToInt64(e.fields[2]);
        int fromSite = Convert.ToInt32(e.fields[3]);
        int tSaleMoney = Convert.ToInt32(e.fields[4]);
        int tSaleYuanBao = Convert.ToInt32(e.fields[5]);
        int tSaleYinpiao = Convert.ToInt32(e.fields[6]);

        GoodsData goods = null;

        if (tRetCode >= 0)
        {
            // The item is looked up among backpack goods first and then among sale goods, so the
            // lookup works in either direction of a move.
            goods = GoodsManager.GetGoodsDataByDbID(tDbID);
            if (goods == null)
            {
                goods = GoodsManager.GetSaleGoodsDataByDbID(tDbID);    
            }
            if (goods != null)
            {
                SellUILogic logic = SellUILogic.Instance;
                //临时放上架的物品列表里面
                if (goods.Site != fromSite)
                {
                    if (goods.Site == (int)EquipGoodsSite.Backpack && fromSite == (int)EquipGoodsSite.Stall)
                    {
                        goods.Site = fromSite;
                        goods.SaleMoney1 = tSaleMoney;
                        goods.SaleYuanBao = tSaleYuanBao;
                        goods.SaleYinPiao = tSaleYinpiao;
                        // Backpack to stall: the prices are set, the item is removed from the
                        // goods list and added to the sale list, and the open sell window redraws
                        // its selling list.
                        GoodsManager.RemoveGoodsData(goods);
                        GoodsManager.AddSaleGoodsData(goods);
                        if (logic != null && logic.isOpen())
                        {
                            logic.ShowSellingList();
                        }
                    }
                    else if (goods.Site == (int)EquipGoodsSite.Stall && fromSite == (int)EquipGoodsSite.Backpack)
                    {
                        goods.Site = fromSite;
                        goods.SaleMoney1 = tSaleMoney;
                        goods.SaleYuanBao = tSaleYuanBao;
                        goods.SaleYinPiao = tSaleYinpiao;
                        // Stall to backpack: the item leaves the sale list, and it returns to the
                        // backpack with a refresh of child window counts unless its `GoodsID` is
                        // 50200.
                        GoodsManager.RemoveSaleGoodsData(goods);
                        if (goods.GoodsID != 50200)
                        {
                            GoodsManager.AddGoodsData(goods, true);
                            this.RefreshChildWindowsGoodsCount();
                        }
                        if (logic != null && logic.isOpen())
                        {
                            logic.ShowSellingList();
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 梅兰竹菊书
    private void UPDATEMERLINBOOKRespond(MUSocketConnectEventArgs e)
    {
        // A missing or empty field array is ignored instead of being reported through
        // `AssertNetworkException`.
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int tResult = Convert.ToInt32(e.fields[0]);

        MeiLanBookUILogic logic = MeiLanBookUILogic.Instance;
        // On result 0 the rune id advances. The id divided by 100 is a tier and the remainder is a
        // position from 1 to 36, and an id of 0 starts at 101. For example, 136 becomes 201 and
        // 215 becomes 216. The lucky value is then reset to 0.
        if (tResult == 0)
        {
            if (Global.Data.roleData.MeiLanFuWenId == 0)
            {
                Global.Data.roleData.MeiLanFuWenId = 101;
            }
            else
            {
                if (Global.Data.roleData.MeiLanFuWenId % 100 >= 36)
                {
                    Global.Data.roleData.MeiLanFuWenId = ((Global.Data.roleData.MeiLanFuWenId / 100) + 1) * 100 + 1;
                }
                else
                {
                    Global.Data.roleData.MeiLanFuWenId = Global.Data.roleData.MeiLanFuWenId + 1;
                }
            }

            Global.Data.roleData.MeiLanLuckyValue = 0;

            if (logic != null && logic.isOpen())
            {
                logic.InitBook();   
            }
        }
        else if (tResult == 1)
        {
            // On result 1 the lucky value is processed whenever the window instance exists, even
            // if it is closed. The book is redrawn only if the window is open, and a failure hint
            // is shown.
            if (logic != null)
            {
                logic.ProccessFuWenLuckyValue();
            }

            if (logic != null && logic.isOpen())
            {
                logic.InitBook();
            }

            Super.HintMainText(TMLocalization.Get("STR_JIHUOSHIBAI157"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tResult == -3)
        {
            // Results -3 and -4 only show a hint. Any other code is ignored.
            Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ITEM_GOLD_NOTENOUGH"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (tResult == -4)
        {
            Super.HintMainText(TMLocalization.Get("STR_MOFAJIEJINGBUZU4261"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }
    #endregion

    #region 离线摆摊相关
    private void OTHERSALEGOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        // The list of another player's goods is replaced wholesale; a failed deserialization
        // stores null.
        List<GoodsData> goodsData = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.OtherSaleGoodsDataList = goodsData;
    }

    private void MARKETROLELISTRespond(MUSocketConnectEventArgs e)
    {
        List<SaleRoleData> recvDatas = DataHelperEx.BytesToObject<List<SaleRoleData>>(e.bytesData, 0, e.bytesData.Length);
    }

    private void SELFSALEGOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        // Own sale goods are replaced the same way, including with null.
        List<GoodsData> goodsData = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.SaleGoodsDataList = goodsData;
    }

    private void MARKETGOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        List<SaleGoodsData> recvDatas = DataHelperEx.BytesToObject<List<SaleGoodsData>>(e.bytesData, 0, e.bytesData.Length);
    }

    private void MARKETBUYGOODSRespond(MUSocketConnectEventArgs e)
    {
        // Seven fields are required; nothing else is done with them.
        if (!AssertNetworkException(e.fields.Length == 7, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
    }

    private void GETLIXIANBAITANTICKSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int tRetCode = Convert.ToInt32(e.fields[0]);
        int tNum = Convert.ToInt32(e.fields[1]);
    }

    private void UPDATELIXIANBAITANTICKSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // The second field is a status. Values of 0 or more show nothing. A value of -1 opens the
        // guide window of type `NeedJinbi`, -2 shows a fixed hint, and any other negative value is
        // formatted into a hint. For example, -5 fills the format placeholder with -5.
        int tRetCode = Convert.ToInt32(e.fields[0]);
        int tNum = Convert.ToInt32(e.fields[1]);
        if (tNum >= 0)
        {
        }
        else if (tNum == -1)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
        }
        else if (tNum == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAILIXIANBAITAN158"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            Super.HintMainText(string.Format(TMLocalization.Get("STR_GOUMAILIXIANBAITAN159"), tNum), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }
    #endregion

    #endregion
}
