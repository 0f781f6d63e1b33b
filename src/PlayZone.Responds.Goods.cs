/*
 * Handles the server's replies about items, equipment, bag grids, surface chests, element hearts,
 * exchanges, runes and pets. Replies arrive either as a colon-split field array or as a serialized
 * byte payload. Most field replies go through ParseGoodsResult, which checks that a result code is
 * present and shows an error when it is negative. Byte replies are deserialized with DataHelperEx
 * and written into the shared client state in GoodsManager and Global.Data.roleData, and then any
 * open window fetched with GetOpenUI is refreshed. Many handlers are thin wrappers that forward to
 * one shared processor.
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
/// 播放区域: 物品, 装备, 背包, 外观箱子, 元素之心等的服务器指令
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 只有一个结果字段的物品操作: 小于0时显示失败, 返回是否成功
    /// </summary>
    private bool ParseGoodsResult(MUSocketConnectEventArgs e)
    {
        // A reply with no fields fails the assertion and returns false, so callers treat a
        // malformed reply the same way as a failed operation.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return false;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Only negative codes count as failure, so zero and positive codes both pass. For example,
        // -3 shows an error and returns false, while 0 returns true.
        if (result < 0)
        {
            ShowResultError(result);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 装备的新数据(强化, 镶嵌等之后服务器发回), 替换背包里的那件; 返回新数据
    /// </summary>
    private GoodsData UpdateGoodsFromBytes(MUSocketConnectEventArgs e)
    {
        // A payload that deserializes to null leaves the bag untouched and returns null. The gem
        // handlers pass that null straight on to OnGemChanged.
        GoodsData goodsData = DataHelperEx.BytesToObject<GoodsData>(e.bytesData, 0, e.bytesData.Length);
        if (null == goodsData)
        {
            return null;
        }
        // The old entry with the same DbID is removed before the new one is added, so the bag
        // never holds two entries for one Id. An item not yet known is simply added.
        GoodsData old = GoodsManager.GetGoodsDataByDbID(goodsData.Id);
        if (null != old)
        {
            GoodsManager.RemoveGoodsData(old);
        }
        GoodsManager.AddGoodsData(goodsData, true);
        if (null != NewBackpackUILogic.Instance)
        {
            NewBackpackUILogic.Instance.LoadRoleEquip(true);
        }
        return goodsData;
    }

    #region 强化 镶嵌 传承

    /// <summary>
    /// 强化: 结果 (装备的新数据另外推送)
    /// </summary>
    private void ENCHANCERespond(MUSocketConnectEventArgs e)
    {
        // The return value is ignored because the updated equipment data comes in a separate push.
        // Only the error display matters here.
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 镶嵌宝石: 结果
    /// </summary>
    private void ENCHASEJEWELRespond(MUSocketConnectEventArgs e)
    {
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 副锻造: 结果
    /// </summary>
    private void SUBFORGERespond(MUSocketConnectEventArgs e)
    {
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 宝石镶入装备后装备的新数据
    /// </summary>
    private void GEMINSERTTOEQUIP(MUSocketConnectEventArgs e)
    {
        // UpdateGoodsFromBytes may return null, and that null is passed to OnGemChanged unchanged.
        BaoShiEquipUILogic.OnGemChanged(UpdateGoodsFromBytes(e));
    }

    /// <summary>
    /// 宝石从装备取下后装备的新数据
    /// </summary>
    private void GEMREMOVEFROMEQUIP(MUSocketConnectEventArgs e)
    {
        BaoShiEquipUILogic.OnGemChanged(UpdateGoodsFromBytes(e));
    }

    /// <summary>
    /// 装备传承: 结果:原装备DbID:新装备DbID(两件的新数据已随背包发来). 成功时调用发起传承时给的回调
    /// (GoodsManager里在回调中穿上装备), 然后清掉; 打开着的传承界面显示两件传承后的装备
    /// </summary>
    private void EQUIPINHERITRespond(MUSocketConnectEventArgs e)
    {
        // The callback is read and cleared before the result is checked. A failed or malformed
        // reply therefore also discards it, and a stale callback can never fire on a later reply.
        Action callback = GameInstance.Game.EquipInheritCallback;
        GameInstance.Game.EquipInheritCallback = null;
        if (!ParseGoodsResult(e))
        {
            return;
        }
        if (null != callback)
        {
            // The callback runs before the inherit window is looked up, so any equipping it does
            // has already happened when the window shows the two items.
            callback();
        }
        ChuanChenLogic chuanChen = GetOpenUI<ChuanChenLogic>(E_UIWindows_Type.E_UIWindow_ChuanChen);
        // Fields 1 and 2 are read only when at least three fields arrive; otherwise both items are
        // null and the window is not updated. The DbID lookup works because the new data for both
        // items has already arrived with the bag.
        GoodsData left = e.fields.Length >= 3 ? GoodsManager.GetGoodsDataByDbID(Global.SafeConvertToInt64(e.fields[1])) : null;
        GoodsData right = e.fields.Length >= 3 ? GoodsManager.GetGoodsDataByDbID(Global.SafeConvertToInt64(e.fields[2])) : null;
        if (null != chuanChen && null != left && null != right)
        {
            // The result code passed here has already been checked as non-negative by
            // ParseGoodsResult.
            chuanChen.OnEquipInheritCompleted(Global.SafeConvertToInt32(e.fields[0]), left, right);
        }
    }

    #endregion

    #region 背包

    /// <summary>
    /// 背包格子的数据(解锁, 整理, 重置, 移动后服务器发回全部格子)
    /// </summary>
    private void ProcessBagGridData(MUSocketConnectEventArgs e)
    {
        // The received list replaces BagGridDataList outright instead of being merged into it.
        List<BagGridData> list = DataHelperEx.BytesToObject<List<BagGridData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        Global.Data.roleData.BagGridDataList = list;
        CangKuUILogic cangKu = GetOpenUI<CangKuUILogic>(E_UIWindows_Type.E_UIWindows_CangKu);
        // An empty list still replaces the stored list but skips the warehouse refresh. Only the
        // first grid entry is passed to the warehouse.
        if (null != cangKu && list.Count > 0)
        {
            cangKu.RefreshCangKu(list[0]);
        }
    }

    /// <summary>
    /// The unlock, get, move, move-all and reset commands all return the full grid list, so each of
    /// these wrappers just forwards to ProcessBagGridData.
    /// </summary>
    private void CMD_SPR_BAG_UNLOCKRespond(MUSocketConnectEventArgs e)
    {
        ProcessBagGridData(e);
    }

    private void CMD_SPR_BAG_GET_GOODSRespond(MUSocketConnectEventArgs e)
    {
        ProcessBagGridData(e);
    }

    private void CMD_SPR_BAG_MOVE_GOODSRespond(MUSocketConnectEventArgs e)
    {
        ProcessBagGridData(e);
    }

    private void CMD_SPR_BAG_MOVE_ALLGOODSRespond(MUSocketConnectEventArgs e)
    {
        ProcessBagGridData(e);
    }

    private void CMD_SPR_BAG_RESETRespond(MUSocketConnectEventArgs e)
    {
        ProcessBagGridData(e);
    }

    /// <summary>
    /// 解锁背包格子: 结果:背包格子数
    /// </summary>
    private void CMD_SPR_BAG_GRID_UNLOCKRespond(MUSocketConnectEventArgs e)
    {
        if (!ParseGoodsResult(e))
        {
            return;
        }
        // The bag count in field 1 is optional; when it is missing, BagNum keeps its old value.
        if (e.fields.Length >= 2)
        {
            Global.Data.roleData.BagNum = Global.SafeConvertToInt32(e.fields[1]);
        }
    }

    /// <summary>
    /// 背包格子解锁的计时: 开格子的时间
    /// </summary>
    private void CMD_SPR_BAG_GRIDTICKRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        Global.Data.roleData.OpenGridTime = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 销毁物品: 结果:物品DbID
    /// </summary>
    private void CMD_SPR_BAG_DESTORYRespond(MUSocketConnectEventArgs e)
    {
        // ParseGoodsResult runs first, so a negative code still shows its error. A successful
        // reply that lacks the DbID removes nothing.
        if (!ParseGoodsResult(e) || e.fields.Length < 2)
        {
            return;
        }
        GoodsManager.RemoveGoodsData(Global.SafeConvertToInt64(e.fields[1]));
    }

    /// <summary>
    /// 拾取: 结果
    /// </summary>
    private void GETTHINGRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The picking-up flag is cleared on any reply that has a field, whether it succeeded or
        // failed. It stays set only when the field check fails.
        Global.Data.isPickingUp = false;
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Unlike ParseGoodsResult, a failure shows nothing here unless the bag is actually full,
        // and then it shows only the bag-full hint.
        if (result < 0 && GoodsManager.IsBagFull())
        {
            HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (null != hintQueue)
            {
                hintQueue.AddNewHint(HintQueueUILogic.HintTypes.BagFull);
            }
        }
    }

    /// <summary>
    /// 物品的格子位置全部更新: 物品DbID与位置的对应
    /// </summary>
    private void UPDATEALLTHINGINDEXSRespond(MUSocketConnectEventArgs e)
    {
        // The payload maps item DbID to bag index. Items missing from the map keep their BagIndex,
        // and map keys with no matching item are ignored. For example, items 5 and 9 with the map
        // {5:12} give item 5 index 12 and leave item 9 unchanged.
        Dictionary<long, int> indexs = DataHelperEx.BytesToObject<Dictionary<long, int>>(e.bytesData, 0, e.bytesData.Length);
        if (null == indexs || null == Global.Data.roleData.GoodsDataList)
        {
            return;
        }
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            GoodsData goodsData = Global.Data.roleData.GoodsDataList[i];
            int bagIndex;
            if (null != goodsData && indexs.TryGetValue(goodsData.Id, out bagIndex))
            {
                goodsData.BagIndex = bagIndex;
            }
        }
        if (null != NewBackpackUILogic.Instance)
        {
            NewBackpackUILogic.Instance.LoadRoleEquip(true);
        }
    }

    #endregion

    #region 外观箱子

    /// <summary>
    /// Each surface-chest reply reuses the matching general surface handler.
    /// </summary>
    private void CMD_SURFACE_CHEST_LIST_Respond(MUSocketConnectEventArgs e)
    {
        CMD_S2C_SurfaceAllListRespond(e);
    }

    private void CMD_SURFACE_CHEST_LOAD_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SURFACE_LOAD_Respond(e);
    }

    private void CMD_SURFACE_CHEST_UNLOAD_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SURFACE_UNLOAD_Respond(e);
    }

    private void CMD_SURFACE_CHEST_OVERTIME_Respond(MUSocketConnectEventArgs e)
    {
        CMD_SURFACE_OVERTIME_Respond(e);
    }

    /// <summary>
    /// 开启箱子格子: 结果
    /// </summary>
    private void CMD_SURFACE_CHEST_OPEN_POSITION_Respond(MUSocketConnectEventArgs e)
    {
        // Error text is looked up only when exactly one field arrives, and an empty string shows
        // no hint. The tip refresh below runs in every case.
        if (e.fields.Length == 1)
        {
            string errorStr = GetSurfaceErrorStr(Global.SafeConvertToInt32(e.fields[0]));
            if (!string.IsNullOrEmpty(errorStr))
            {
                Super.HintMainText(errorStr, 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
        ActivityTipManager.WaiGuanUpTip();
    }

    #endregion

    #region 元素之心

    /// <summary>
    /// 元素之心类操作的结果: 结果 (物品的新数据另外推送)
    /// </summary>
    private void ProcessElementHeartResult(MUSocketConnectEventArgs e)
    {
        // The result is only used to show an error, because the changed items arrive in a separate
        // push.
        ParseGoodsResult(e);
    }

    /// <summary>
    /// The refine, cultivate, take/untake, bag reset, position open and split commands all share
    /// this result handling.
    /// </summary>
    private void CMD_SPR_ELEMENT_HEART_REFINE_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    private void CMD_SPR_ELEMENT_HEART_CULTIVATE_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    private void CMD_SPR_ELEMENT_HEART_TAKE_UNTAKE_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    private void CMD_SPR_ELEMENT_HEART_BAG_RESET_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    private void CMD_SPR_ELEMENT_HEART_POS_OPEN_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    private void CMD_SPR_ELEMENT_HEART_SPLITE_GOODS_Respond(MUSocketConnectEventArgs e)
    {
        ProcessElementHeartResult(e);
    }

    /// <summary>
    /// 元素之心的信息(已装备的元素之心物品)
    /// </summary>
    private void CMD_SPR_ELEMENT_HEART_QUERY_INFO_Respond(MUSocketConnectEventArgs e)
    {
        // Only items whose DbID is not yet known are added. Existing entries are left as they are
        // rather than replaced, unlike in UpdateGoodsFromBytes.
        List<GoodsData> list = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == list)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (null != list[i] && null == GoodsManager.GetGoodsDataByDbID(list[i].Id))
            {
                GoodsManager.AddGoodsData(list[i], false);
            }
        }
    }

    #endregion

    #region 兑换 成就符文 精灵 战印 宠物

    /// <summary>
    /// 兑换的查询: 可兑换的次数
    /// </summary>
    private void EXCHANGE_QUERYRespond(MUSocketConnectEventArgs e)
    {
        // The counts are dropped when the points window is not open.
        Dictionary<int, int> times = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        BaoZangJiFenLogic logic = GetOpenUI<BaoZangJiFenLogic>(E_UIWindows_Type.E_UIWIndows_BaoZangJiFen);
        if (null != times && null != logic)
        {
            logic.LoadDuiHuanDir(times);
        }
    }

    /// <summary>
    /// 兑换物品: 结果
    /// </summary>
    private void EXCHANGE_ITEMRespond(MUSocketConnectEventArgs e)
    {
        // The purchase-success hint appears only when the code is non-negative.
        if (ParseGoodsResult(e))
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"));
        }
    }

    /// <summary>
    /// 礼包兑换码: 结果
    /// </summary>
    private void GIFTDUIHUANRespond(MUSocketConnectEventArgs e)
    {
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// 挖宝积分兑换: 结果:宝藏类型:物品ID:换过的次数:物品的DbID; 积分兑换的界面刷新积分、这件的次数和拥有数
    /// </summary>
    private void CMD_SPR_DIG_DUIHUAN_ITEM_Respond(MUSocketConnectEventArgs e)
    {
        // EXCHANGE_ITEMRespond runs first and shows the error or success hint. The refresh below
        // is gated separately on five fields and a non-negative code. For example,
        // "0:2:1005:3:778" refreshes money, then calls LoadDuiHuanDir(2, 1005, 3) and
        // RefreshItem(2, 778).
        EXCHANGE_ITEMRespond(e);
        BaoZangJiFenLogic logic = GetOpenUI<BaoZangJiFenLogic>(E_UIWindows_Type.E_UIWIndows_BaoZangJiFen);
        if (null != logic && e.fields.Length >= 5 && Global.SafeConvertToInt32(e.fields[0]) >= 0)
        {
            int type = Global.SafeConvertToInt32(e.fields[1]);
            logic.RefreshMoney();
            logic.LoadDuiHuanDir(type, Global.SafeConvertToInt32(e.fields[2]), Global.SafeConvertToInt32(e.fields[3]));
            logic.RefreshItem(type, Global.SafeConvertToInt64(e.fields[4]));
        }
    }

    /// <summary>
    /// 成就符文的信息: 当前符文ID:等级
    /// </summary>
    private void ACHIEVEMENT_RUNE_INFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Only the rune ID is read, and only for logging; the level field is not used.
        int runeID = Global.SafeConvertToInt32(e.fields[0]);
        MUDebug.Log("achievement rune: " + runeID);
    }

    /// <summary>
    /// 成就符文升级: 结果
    /// </summary>
    private void ACHIEVEMENT_RUNE_UPRespond(MUSocketConnectEventArgs e)
    {
        ParseGoodsResult(e);
    }

    /// <summary>
    /// 精灵图鉴属性: 图鉴字符串
    /// </summary>
    private void CMD_SPR_GET_FAIRY_GET_TUJIAN_PROP_Respond(MUSocketConnectEventArgs e)
    {
        // The string is stored as received, and a reply with no fields leaves the old value in
        // place.
        if (null != e.fields && e.fields.Length >= 1)
        {
            Global.Data.roleData.FairyQualityTuJian = e.fields[0];
        }
    }

    /// <summary>
    /// 激活战印: 结果:当前战印
    /// </summary>
    private void CMDZHANYIN_JiHHUORespond(MUSocketConnectEventArgs e)
    {
        if (!ParseGoodsResult(e))
        {
            return;
        }
        // The current seal in field 1 is optional; without it, CurrZhanYin is unchanged.
        if (e.fields.Length >= 2)
        {
            Global.Data.roleData.CurrZhanYin = Global.SafeConvertToInt32(e.fields[1]);
        }
    }

    /// <summary>
    /// 宠物(精灵)的数据变化
    /// </summary>
    private void CMDPETCHANGEPropertyRespond(MUSocketConnectEventArgs e)
    {
        // The property-change, level-up, star-up and in-use pet replies all carry one PetData, and
        // a payload that deserializes to null is ignored.
        PetData petData = DataHelperEx.BytesToObject<PetData>(e.bytesData, 0, e.bytesData.Length);
        if (null != petData)
        {
            Global.UpdatePetData(petData);
        }
    }

    private void CMDPETLEVELUPResponse(MUSocketConnectEventArgs e)
    {
        CMDPETCHANGEPropertyRespond(e);
    }

    private void CMDPETSTARUPResponse(MUSocketConnectEventArgs e)
    {
        CMDPETCHANGEPropertyRespond(e);
    }

    /// <summary>
    /// 出战宠物的数据
    /// </summary>
    private void CMD_SPR_NOTIFY_PETUSEDATA_Respond(MUSocketConnectEventArgs e)
    {
        CMDPETCHANGEPropertyRespond(e);
    }

    /// <summary>
    /// 女神(宠物)攻击的通知: 施法者:目标:技能
    /// </summary>
    private void CMD_SPR_NOTIFY_NVHSEN_ATTACK_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // With no scene the notification is dropped. fields[2] is passed third and fields[1] last,
        // so the argument order differs from the field order, and the map code comes from the
        // role's current map.
        if (null != scene)
        {
            scene.ServerMagicCode(Global.SafeConvertToInt32(e.fields[0]), Global.Data.roleData.MapCode, Global.SafeConvertToInt32(e.fields[2]), -1, -1, Global.SafeConvertToInt32(e.fields[1]));
        }
    }

    #endregion
}
