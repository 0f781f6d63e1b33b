/*
 * Client-side ornament feature logic: static methods send ornament requests (info, unlock, inlay,
 * take off, level up, grade up, recycle) through GameUIFrameLogic.SendMessage and handle the
 * matching server replies decoded with DataHelperEx.BytesToObject. Most reply handlers go through
 * ErrorCodeHandler first, then write the result into Global.Data.roleData, refresh the
 * ShiPinZhuangPeiUILogic window only if it is open, and finish with CheckAndShowRedPoint. Shared
 * state lives in Global.Data.roleData: OrnamentGoodsList, OrnamentHoleInfoList and
 * LingWenOfOrnament are read and changed here. The info, unlock, inlay and take-off handlers merge
 * the reply's hole list by index before the red-point check runs, so that check sees the server's
 * slots. The rest derives display stats, upgrade eligibility and combat power from the
 * ShiPinShuXingVO, ShiPinJinJieVO, ShiPinLevelVO and SuiJiShuXingVO config tables.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using System.Text;
using Mellalia.Contract.Data;

/// <summary>
/// 饰品系统相关的处理方法类
/// </summary>
public class ShiPinManager
{
    #region 全局方法

    /// <summary>
    /// 得到饰品并 返回AldaRix.Common.ListView<Server.Data.GoodsData>
    /// </summary>
    /// <param name="dbIDList">该饰品库ID存在列表中 那么跳过不读 null表示全读取</param>
    /// <param name="goodIDList">该饰品ID存在列表中 那么跳过不读 null表示全读取</param>
    /// <returns></returns>
    public static ListView<GoodsData> GetAllShiPin(List<long> dbIDList = null, List<int> goodIDList = null)
    {
        // The result starts empty and is returned as is when the role has no goods, so callers
        // always get a list and never null.
        ListView<GoodsData> goodsData = new ListView<GoodsData>();
        if (null != Global.Data.roleData.GoodsDataList && Global.Data.roleData.GoodsDataList.Count > 0)
        {
            foreach (var item in Global.Data.roleData.GoodsDataList)
            {
                // Only entries with Using == 0 and Site == 0 are kept, and null entries are
                // skipped; anything in use or at another site never reaches the config lookup.
                if (null == item || item.Using != 0 || item.Site != 0)
                    continue;

                // Looks up static config by GoodsID; goods with no config row, or with a category
                // other than Ornament, are dropped.
                var staticItemVO = ConfigVO<GoodVO>.Instance.GetData(item.GoodsID);

                if (null == staticItemVO || staticItemVO.Categoriy != (int)ItemCategories.Ornament)
                    continue;

                // Exclusion applies only inside this branch: an item is dropped when its Id is in
                // dbIDList, or when goodIDList is also given and holds its GoodsID. Example:
                // dbIDList {5} and goodIDList {1001} drop the item with Id 5 and every item with
                // GoodsID 1001 and keep the rest.
                if (null != dbIDList)
                {
                    bool exclude = dbIDList.Contains(item.Id);
                    if (null != goodIDList)
                    {
                        if (goodIDList.Contains(item.GoodsID))
                            continue;
                    }

                    if (exclude)
                        continue;
                }

                // Adds the GoodsData instance held in GoodsDataList itself, so changes made
                // through the returned list show up in role data.
                goodsData.Add(item);
            }
        }

        return goodsData;
    }

    /// <summary>
    /// 错误消息显示和有主要逻辑写的地方
    /// </summary>
    /// <param name="errorCode"></param>
    /// <returns></returns>
    public static bool ErrorCodeHandler(int errorCode)
    {
        // The raw int is cast straight to the enum; a value with no matching case skips every
        // branch and ends at the false return with no hint shown.
        Mellalia.Contract.Data.ErrCode_OrnamentSys errorType = (Mellalia.Contract.Data.ErrCode_OrnamentSys)errorCode;
        switch (errorType)
        {
            // Success is the only case that returns true. Every reply handler uses that true as
            // its signal to apply the reply's data, so every other code leaves role data
            // untouched.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_Success:
                return true;
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_ItemCate:
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI470"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_ItemNotExist:
                {
                    Super.HintMainText(TMLocalization.Get("STR_CAOWEIBUCUNZAIJIE471"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_UnLocked:
                {
                    Super.HintMainText(TMLocalization.Get("STR_CAOWEIYIJINGJIESUO472"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_NotMoney:
                {
                    Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUJIESUO473"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_NotEnoughGoods:
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGXIANTISHENGDENGJI474"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_HoleNoFound:
                {
                    Super.HintMainText(TMLocalization.Get("STR_CAOWEISHANGWEIJIESUO475"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo1:
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUCUNZAIDESHIPIN476"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo2:
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUFAZHUANGPEIXIANGTONG477"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo3:
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUCUNZAIDECAOWEI478"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo4:
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUFAZHONGFUXIANGQIAN479"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo5:
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHINENGXIANGQIANSHIPIN480"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            // Two different codes share one message key here.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayNo6:
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_TakeOffNo:
                Super.HintMainText(TMLocalization.Get("STR_SHIPINBUZAIBEIBAO481"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_TakeOffNo2:
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN482"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_TakeOffNo3:
                {
                    Super.HintMainText(TMLocalization.Get("STR_CICAOWEIMEIYOUXIANG483"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_TakeOffNo4:
                {
                    // Uses the same message key as the CallBackNo3 case further down.
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_TakeOffNo5:
                {
                    Super.HintMainText(TMLocalization.Get("STR_WEIJIESUODECAOWEI484"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            // These codes are silent: no hint appears, but the method still returns false, so the
            // caller skips its success path.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo:
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo2:
                break;
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo3:
                {
                    Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUSHENGJI6207"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo4:
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIJINGMANJIWUXU485"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo5:
                {
                    Super.HintMainText(TMLocalization.Get("STR_RENWUDENGJIXIANZHI486"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo6:
                {
                    Super.HintMainText(TMLocalization.Get("STR_LINGWENBUZUSHENGJI487"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            // Silent failure codes like the pair above: false with no hint.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo7:
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_LevelUpNo8:
                break;
            // Silent grade-up failures: the caller treats them as failures without any on-screen
            // text.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo:
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo2:
                break;
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo3:
                {
                    Super.HintMainText(TMLocalization.Get("STR_LINGWENBUZUCAOZUO488"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo4:
                {
                    Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUCAOZUO489"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo5:
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIJINGMANJIEWUXU490"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            // Also silent; returns false.
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo6:
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_GradeUpNo7:
                break;
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo:
                {
                    Super.HintMainText(TMLocalization.Get("STR_HUISHOUSHIBAIBUCUN491"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo2:
                {
                    Super.HintMainText(TMLocalization.Get("STR_HUISHOUSHIBAICHAOCHU492"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo3:
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo4:
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHIPINBEISHIYONGHUI493"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo5:
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHINENGHUISHOUSHIPIN494"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
            case Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_InlayLevelLimit:
                {
                    Super.HintMainText(TMLocalization.Get("STR_YIXIANGQIANXIANGTONGDE495"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                }
        }

        // Reached by every non-success code, whether or not a hint was shown.
        return false;
    }

    /// <summary>
    /// 错误消息的显示
    /// </summary>
    /// <param name="errorcode"></param>
    /// <returns></returns>
    public static string ErrorCodeHandler_ErrCode_TTOO(int errorcode)
    {
        // Both Success and any code missing from the switch produce string.Empty; only the listed
        // failure codes produce a localized message.
        string errStr = string.Empty;
        // The int is cast to ErrCode_TTOO, a separate enum from ErrCode_OrnamentSys, so the same
        // number can mean different things in the two handlers.
        Mellalia.Contract.Data.ErrCode_TTOO errorType = (Mellalia.Contract.Data.ErrCode_TTOO)errorcode;
        switch (errorType)
        {
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Success:
                errStr = string.Empty;
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Opedeny:
                errStr = TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444");
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Parameter:
                errStr = TMLocalization.Get("STR_SHURUCANSHUCUOWU341");
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Game:
                errStr = TMLocalization.Get("STR_FUWUQIDUANPEIZHI496");
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Monry:
                errStr = TMLocalization.Get("STR_HUOBIBUZU4708");
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_Data:
                errStr = TMLocalization.Get("STR_CANGKUKONGJIANBUZU497");
                break;
            case Mellalia.Contract.Data.ErrCode_TTOO.eErrCode_System:
                errStr = TMLocalization.Get("STR_FUWUQICHULICUO498");
                break;
        }

        return errStr;
    }

    #region 向饰品背包中 添加 删除 移除 饰品

    /// <summary>
    /// 从饰品背包列表中获取饰品
    /// </summary>
    /// <param name="dbID"></param>
    /// <returns></returns>
    public static GoodsData GetOrnamentFromBagList(long dbID)
    {
        // Returns null when role data is not loaded, as well as when no entry matches.
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return null;
        }
        if (null != Global.Data.roleData.OrnamentGoodsList)
        {
            // Linear scan of the ornament bag list; the first entry whose database Id equals dbID
            // wins.
            for (int i = 0; i < Global.Data.roleData.OrnamentGoodsList.Count; i++)
            {
                if (Global.Data.roleData.OrnamentGoodsList[i].Id == dbID)
                {
                    return Global.Data.roleData.OrnamentGoodsList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 从饰品背包列表中获取饰品
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static GoodsData GetOrnamentFromBagListByGoodsID(int goodsID)
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return null;
        }
        if (null != Global.Data.roleData.OrnamentGoodsList)
        {
            for (int i = 0; i < Global.Data.roleData.OrnamentGoodsList.Count; i++)
            {
                // Matches on GoodsID, the config id, which several bag entries can share, so this
                // returns the earliest one in list order.
                if (Global.Data.roleData.OrnamentGoodsList[i].GoodsID == goodsID)
                {
                    return Global.Data.roleData.OrnamentGoodsList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 向饰品列表添加饰品
    /// </summary>
    public static void AddToOrnamentBagList(GoodsData gd)
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }
        // Creates the list on first use, already containing gd. There is no duplicate check, so
        // adding the same instance twice leaves it in the list twice.
        if (null == Global.Data.roleData.OrnamentGoodsList)
        {
            Global.Data.roleData.OrnamentGoodsList = new List<GoodsData>() { gd };
        }
        else
        {
            Global.Data.roleData.OrnamentGoodsList.Add(gd);
        }
    }

    /// <summary>
    /// 向饰品列表移除饰品
    /// </summary>
    public static void RemoveFromOrnamentBagList(GoodsData gd)
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }
        if (null != Global.Data.roleData.OrnamentGoodsList)
        {
            // List.Remove removes only the first element equal to gd and does nothing when gd is
            // absent.
            Global.Data.roleData.OrnamentGoodsList.Remove(gd);
        }
    }

    /// <summary>
    /// 根据卡槽索引查找卡槽信息
    /// </summary>
    /// <param name="idx">卡槽索引</param>
    /// <returns></returns>
    public static SOrnamentSys_HoleInfo GetHoleInfoByIdx(List<SOrnamentSys_HoleInfo> listHoleInfo, int idx)
    {
        // A null list gives null. Matching is on nIndex, not list position: for holes
        // [{nIndex=3},{nIndex=1}], idx 1 returns the second element.
        if (listHoleInfo != null)
        {
            for (int i = 0; i < listHoleInfo.Count; i++)
            {
                if (listHoleInfo[i].nIndex == idx)
                {
                    return listHoleInfo[i];
                }
            }
        }

        return null;
    }
    #endregion

    #endregion
    #region 请求--响应------（协议处理）

    /// <summary>
    /// 请求进入饰品界面
    /// </summary>
    /// <param name="roleID"></param>
    public static void RequestOranmentInfo(int roleID)
    {
        // Builds the info request for the given role; the reply arrives in RespondOranmentInfo.
        SOrnamentSys_GetOranmentInfoInPlayer cmd = new SOrnamentSys_GetOranmentInfoInPlayer();
        cmd.nRoleID = roleID;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_GetOranmentInfoInPlayer>(cmd);
        // The waiting indicator shown here is hidden at the start of RespondOranmentInfo; none of
        // the other requests in this class show it.
        Super.ShowNetWaiting(null, false);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_GetOranmentInfoInPlayer, bytes);
    }

    /// <summary>
    /// 响应饰品界面信息
    /// </summary>
    /// <param name="e"></param>
    public static void RespondOranmentInfo(MUSocketConnectEventArgs e)
    {
        // Hidden before decoding, so the indicator clears even when the reply carries an error
        // code.
        Super.HideNetWaiting();
        // Decodes the whole payload from offset 0.
        SOrnamentSys_OranmentInfoPlayer re = DataHelperEx.BytesToObject<SOrnamentSys_OranmentInfoPlayer>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            // The hole list is merged into role data before the UI refresh and the red-point
            // check, because both read the stored slots.
            UpdateRoleAllHoleMiniInfo(re.listHoleInfo);
            // The window is looked up by type and refreshed only when it exists and is open; the
            // stored data is updated either way.
            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                logic.RefreshEquipShiPin(re);
            }

            CheckAndShowRedPoint();
        }
    }

    /// <summary>
    /// 响应灵纹更新
    /// </summary>
    /// <param name="e"></param>
    public static void RespondLingWenOfOranment(MUSocketConnectEventArgs e)
    {
        // A payload that decodes to null is ignored.
        SOrnamentSys_UpdateLingWenOfOranment cmd = DataHelperEx.BytesToObject<SOrnamentSys_UpdateLingWenOfOranment>(e.bytesData, 0, e.bytesData.Length);
        if (cmd == null)
            return;
        // Updates for other roles are dropped.
        if (Global.Data.roleData.RoleID == cmd.nRoleID)
        {
            //tips 信息提示
            //灵纹增加后显示tips
            if (Global.Data.roleData.LingWenOfOrnament < cmd.nLingWenMoneyValue)
            {
                // The hint text is followed by the gain: going from 120 to 150 appends 30. A
                // decrease or no change shows nothing.
                Super.HintMainText(TMLocalization.Get("STR_HUODELINGWEN499") + (cmd.nLingWenMoneyValue - Global.Data.roleData.LingWenOfOrnament));
            }
            //赋值灵纹总和
            Global.Data.roleData.LingWenOfOrnament = cmd.nLingWenMoneyValue;
            //显示灵纹UI值
            UIGlobal.RefreshHuoBi(-1);
            // Runs after the total is stored, so upgrade checks that read owned powder see the new
            // amount.
            CheckAndShowRedPoint();
        }
    }

    #endregion

    #region 解锁卡槽

    /// <summary>
    /// 请求解锁卡槽
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lanWeiIdx"></param>
    public static void RequestUnLockHole(int roleID, int lanWeiIdx)
    {
        // Unlock request for one hole index; the reply arrives in RespondUnLockHole.
        SOrnamentSys_UnLockHole cmd = new SOrnamentSys_UnLockHole();
        cmd.nRoleID = roleID;
        cmd.nHoleIndex = lanWeiIdx;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_UnLockHole>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_UnLockHole, bytes);
    }

    /// <summary>
    /// 响应解锁饰品卡槽
    /// </summary>
    /// <param name="e"></param>
    public static void RespondUnLockHole(MUSocketConnectEventArgs e)
    {
        // On success the reply's hole list replaces the matching stored holes by index.
        SOrnamentSys_UnLockHole_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_UnLockHole_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            UpdateRoleAllHoleMiniInfo(re.listHoleInfo);

            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                // Wraps the reply's hole list in an info object with error code 0, so the window's
                // single refresh entry point can be reused for this reply.
                SOrnamentSys_OranmentInfoPlayer lo = new SOrnamentSys_OranmentInfoPlayer() { listHoleInfo = re.listHoleInfo, nErrCode = 0 };
                logic.RefreshEquipShiPin(lo);
            }
            CheckAndShowRedPoint();
        }
    }
    #endregion

    #region 镶嵌饰品
    /// <summary>
    /// 请求镶嵌饰品
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lanWeiIdx"></param>
    /// <param name="dbID"></param>
    public static void RequestOrnamentInlay(int roleID, int lanWeiIdx, long dbID)
    {
        // The request carries the target hole index and the database id of the bag ornament to
        // place in it.
        SOrnamentSys_Inlay cmd = new SOrnamentSys_Inlay();
        cmd.nRoleID = Global.Data.RoleID;
        cmd.nHoleIndex = lanWeiIdx;
        cmd.nOrnmentDBID = dbID;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_Inlay>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_Inlay, bytes);
    }

    /// <summary>
    /// 响应镶嵌饰品
    /// </summary>
    /// <param name="e"></param>
    public static void RespondOrnamentInlay(MUSocketConnectEventArgs e)
    {
        // The inlay reply follows the same flow as unlock, plus a success hint.
        SOrnamentSys_Inlay_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_Inlay_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            UpdateRoleAllHoleMiniInfo(re.listHoleInfo);
            // The hint is shown after the stored holes have been merged.
            Super.HintMainText(TMLocalization.Get("STR_ZHUANGPEICHENGGONG500"), 0, MainHintLogic.HintIconType.Goods);
            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                SOrnamentSys_OranmentInfoPlayer lo = new SOrnamentSys_OranmentInfoPlayer() { listHoleInfo = re.listHoleInfo, nErrCode = 0 };
                logic.RefreshEquipShiPin(lo);
            }

            CheckAndShowRedPoint();
        }
    }

    #endregion

    #region 卸下饰品
    /// <summary>
    /// 请求卸下饰品
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lanWeiIdx"></param>
    public static void RequestOrnamentTakeOff(int roleID, int lanWeiIdx)
    {
        // Take-off needs only the hole index; the server decides which ornament is in it.
        SOrnamentSys_TakeOff cmd = new SOrnamentSys_TakeOff();
        cmd.nRoleID = roleID;
        cmd.nHoleIndex = lanWeiIdx;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_TakeOff>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_TakeOff, bytes);
    }

    /// <summary>
    /// 响应卸下饰品
    /// </summary>
    /// <param name="e"></param>
    public static void RespondOrnamentTakeOff(MUSocketConnectEventArgs e)
    {
        // The take-off reply merges holes, shows a hint and refreshes, in the same order as inlay.
        SOrnamentSys_TakeOff_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_TakeOff_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            UpdateRoleAllHoleMiniInfo(re.listHoleInfo);
            Super.HintMainText(TMLocalization.Get("STR_XIEXIACHENGGONGSHIPIN501"), 0, MainHintLogic.HintIconType.Goods);
            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                SOrnamentSys_OranmentInfoPlayer lo = new SOrnamentSys_OranmentInfoPlayer() { listHoleInfo = re.listHoleInfo, nErrCode = 0 };
                logic.RefreshEquipShiPin(lo);
            }

            CheckAndShowRedPoint();
        }
    }
    #endregion

    #region 饰品升级
    /// <summary>
    /// 请求饰品升级
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lanWeiIdx"></param>
    public static void RequestShengJi(int roleID, int lanWeiIdx)
    {
        // Level-up request for the ornament in one hole; the reply arrives in RespondShengJi.
        SOrnamentSys_LevelUp cmd = new SOrnamentSys_LevelUp();
        cmd.nRoleID = roleID;
        cmd.nHoleIndex = lanWeiIdx;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_LevelUp>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_LevelUp, bytes);
    }

    /// <summary>
    /// 响应饰品升级
    /// </summary>
    /// <param name="e"></param>
    public static void RespondShengJi(MUSocketConnectEventArgs e)
    {
        // Unlike the unlock and inlay handlers, this one does not merge the hole list into role
        // data; it only updates the ornament's level.
        SOrnamentSys_LevelUp_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_LevelUp_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            // Finds the upgraded hole by the index echoed in the reply and copies its new level
            // into the bag GoodsData's Forge_level. CanLevelUp and the property and combat-power
            // math read that field.
            SOrnamentSys_HoleInfo hi = GetHoleInfoByIdx(re.listHoleInfo, re.nHoleIndex);
            if (hi != null && hi.ItemInfo != null)
            {
                GoodsData gd = GetOrnamentFromBagList(hi.ItemInfo.nDBID);
                gd.Forge_level = hi.ItemInfo.nLevel;
            }

            Super.HintMainText(TMLocalization.Get("STR_SHIPINSHENGJICHENGGONG502"));

            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                SOrnamentSys_OranmentInfoPlayer lo = new SOrnamentSys_OranmentInfoPlayer() { listHoleInfo = re.listHoleInfo, nErrCode = 0 };
                logic.RefreshEquipShiPin(lo);

                // The success effect plays after the refresh, so it runs over the updated slot
                // view.
                logic.PlayLevelUpSucessEffect();
            }

            CheckAndShowRedPoint();
        }
        else
        {
            // On any non-success code the window's automatic level-up is stopped, so a repeating
            // upgrade halts at its first failure.
            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                logic.StopAutoShengJi();
            }
        }
    }
    #endregion

    #region 饰品升星
    /// <summary>
    /// 请求饰品升星
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="lanWeiIdx"></param>
    public static void RequestShengXing(int roleID, int lanWeiIdx)
    {
        // Grade-up request for the ornament in one hole; the reply arrives in RespondShengXing.
        SOrnamentSys_GradeUp cmd = new SOrnamentSys_GradeUp();
        cmd.nRoleID = roleID;
        cmd.nHoleIndex = lanWeiIdx;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_GradeUp>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_GradeUp, bytes);
    }

    /// <summary>
    /// 响应饰品升星
    /// </summary>
    /// <param name="e"></param>
    public static void RespondShengXing(MUSocketConnectEventArgs e)
    {
        SOrnamentSys_GradeUpUp_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_GradeUpUp_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (ErrorCodeHandler(re.nErrCode))
        {
            // Copies the hole's new grade into AppendPropLev. CanGradeUp, GetStageProperty and
            // GetShiPinCombatForce read grade from that field.
            SOrnamentSys_HoleInfo hi = GetHoleInfoByIdx(re.listHoleInfo, re.nHoleIndex);
            if (hi != null && hi.ItemInfo != null)
            {
                GoodsData gd = GetOrnamentFromBagList(hi.ItemInfo.nDBID);
                gd.AppendPropLev = hi.ItemInfo.nGrade;
            }

            ShiPinZhuangPeiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei) as ShiPinZhuangPeiUILogic;
            if (logic != null && logic.isOpen())
            {
                SOrnamentSys_OranmentInfoPlayer lo = new SOrnamentSys_OranmentInfoPlayer() { listHoleInfo = re.listHoleInfo, nErrCode = 0 };
                logic.RefreshEquipShiPin(lo);
                // Receives the hole found above, after the refresh.
                logic.OnGradeUpSucessEffect(hi);
            }

            CheckAndShowRedPoint();
        }
    }
    #endregion

    #region 饰品回收
    /// <summary>
    /// 请求饰品回收
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="type"></param>
    public static void RequestHuiShou(int roleID, List<long> dbList, HuiShouType type)
    {
        // The id list is placed into the command as is; nType carries the HuiShouType as an int.
        SOrnamentSys_CallBack cmd = new SOrnamentSys_CallBack();
        cmd.nRoleID = roleID;
        cmd.listItemDBID = dbList;
        cmd.nType = (int)type;
        byte[] bytes = DataHelperEx.ObjectToBytes<SOrnamentSys_CallBack>(cmd);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_CTOS_OrnamentSys_CallBack, bytes);
    }

    /// <summary>
    /// 响应饰品回收
    /// </summary>
    /// <param name="e"></param>
    public static void RespondHuiShou(MUSocketConnectEventArgs e)
    {
        // isRecoving is cleared before decoding, so the recycle window unlocks even when the
        // payload decodes to null and the method returns early.
        ShiPinHuiShouUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou) as ShiPinHuiShouUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.isRecoving = false;
        }

        SOrnamentSys_CallBack_Ret re = DataHelperEx.BytesToObject<SOrnamentSys_CallBack_Ret>(e.bytesData, 0, e.bytesData.Length);
        if (re == null)
            return;

        // The window always gets the raw error code, whether or not the recycle succeeded.
        if (logic != null && logic.isOpen())
        {
            logic.OnHuiShouOver((ErrCode_OrnamentSys)re.nErrCode);
        }

        // CallBackNo3 is handled here with its own message key instead of going through
        // ErrorCodeHandler; this path shows no rewards and skips the red-point check.
        if (re.nErrCode == (int)Mellalia.Contract.Data.ErrCode_OrnamentSys.eErrCode_CallBackNo3)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGWEIBUZU2"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (ErrorCodeHandler(re.nErrCode))
        {
            List<OramentRetGoods> ret = re.listRetGoods;
            if (null != ret && ret.Count > 0)
            {
                var e1 = ret.GetEnumerator();

                NotifyMsgWithGoodsData item = new NotifyMsgWithGoodsData();
                item.goodsDataList = new List<GoodsData>();
                // Reads the ShiPinRecycleShow system parameter and splits it with '|' and ',' into
                // a map from goods id to an int. That int is used below as a per-unit powder
                // amount.
                Dictionary<int, int> showGoodSList = UIHelper.GetSplitDic(ConfigSystemParam.GetSystemParamByName("ShiPinRecycleShow", true), '|', ',');

                #region 饰品粉末和道具支持奖励界面
                //累计  饰品粉末
                int ornPowder = re.nOrnamentPowderValue;
                //处理界面显示的物品数量
                while (e1.MoveNext())
                {
                    if (showGoodSList.ContainsKey(e1.Current.GoodsID))
                    {
                        // Returned goods listed in the map are folded into the powder total
                        // instead of being shown as items. Example: entry 2001→10 with 3 units
                        // returned adds 30.
                        ornPowder += showGoodSList[e1.Current.GoodsID] * e1.Current.GoodsNum;
                    }
                    else
                    {
                        // All other returned goods become one reward entry each, keeping id, count
                        // and binding.
                        GoodsData goodsItem = new GoodsData();
                        goodsItem.GoodsID = e1.Current.GoodsID;
                        goodsItem.GCount = e1.Current.GoodsNum;
                        goodsItem.Binding = e1.Current.Binging;
                        item.goodsDataList.Add(goodsItem);
                    }
                }

                //把饰品粉末信息转换（增加）为物品奖励信息
                if (ornPowder > 0)
                {
                    // The powder reward entry is added only when the first key copied out of the
                    // map is positive.
                    int[] keys = new int[showGoodSList.Keys.Count];
                    showGoodSList.Keys.CopyTo(keys, 0);
                    if (keys[0] > 0)
                    {
                        GoodsData goodsItem = new GoodsData();
                        // The powder is shown as one goods entry whose id is derived from the
                        // PowderOfOrnament currency type, with the summed count.
                        goodsItem.GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament);
                        goodsItem.GCount = ornPowder;
                        item.goodsDataList.Add(goodsItem);
                    }
                    ornPowder = 0;
                }

                //物品奖励信息队列添加一次信息（添加后会检测队列数量 弹出）
                PlayZone.GetInstance().AwardTipsDatas.Add(item);
                // Opening the award window after queuing lets it show this entry along with
                // anything already queued.
                PlayZone.GetInstance().OpenAwardTipsWindow();
                AwardGoodsTipsUILogic a = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic) as AwardGoodsTipsUILogic;
                if (null != a && a.isOpen())
                {
                    // Text on the award tips window is hidden once it is open.
                    a.HideText();
                }

                #endregion
            }

            // Reached only on success, after any reward display.
            CheckAndShowRedPoint();
        }
    }
    #endregion

    #region 响应服务器饰品粉末数量变化
    public static void RespondOrnamentValue(MUSocketConnectEventArgs e)
    {
        SUPDATE_ORNAMENT_POWDER cmd = DataHelperEx.BytesToObject<SUPDATE_ORNAMENT_POWDER>(e.bytesData, 0, e.bytesData.Length);
        // Null payloads and updates for other roles are ignored.
        if (cmd == null || cmd.nRole != Global.Data.RoleID)
            return;

        // The new powder amount is stored in LingWenOfOrnament, the same field
        // RespondLingWenOfOranment writes, so both handlers track one value.
        long beforeValue = Global.Data.roleData.LingWenOfOrnament;
        long currentValue = cmd.nOrnamentPowder;

        Global.Data.roleData.LingWenOfOrnament = currentValue;


        long increaseValue = currentValue - beforeValue;
        // Only a gain shows a hint: going from 40 to 55 shows "+15". Drops are stored silently.
        if (increaseValue > 0)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TMLocalization.Get("STR_LINGWEN314"));
            sb.Append(" +");
            sb.Append(increaseValue);

            Super.HintMainText(sb.ToString());
        }

        // Refreshes only the PowderOfOrnament currency display, whereas RespondLingWenOfOranment
        // passes -1.
        UIGlobal.RefreshHuoBi((int)MoneyTypes.PowderOfOrnament);

        CheckAndShowRedPoint();
    }

    #endregion


    /// <summary>
    /// 该饰品是否可以升级 如果可以升级 则可以升级的饰品条件
    /// </summary>
    /// <param name="gd"></param>
    /// <returns></returns>
    public static LevelUpCondition CanLevelUp(GoodsData gd)
    {
        // The checks run in a fixed order and the first failure is reported: max level, then
        // role-level cap, then gold, then powder. Example: Forge_level 10 with role level 10
        // reports CanNotMaxThanRoleLv even when gold is also short.
        if (null != gd)
        {
            //已经到最大等级了 则不可以升级
            if (gd.Forge_level >= GetMaxLevel())
            {
                return LevelUpCondition.MaxLevel;
            }
            if (gd.Forge_level >= Global.Data.roleData.Level)
            {
                return LevelUpCondition.CanNotMaxThanRoleLv;
            }

            // Costs come from the row for the next level. If that row is missing, both cost checks
            // are skipped and CanLevelUp is returned.
            var shipinLevelVO = ShiPinLevelVO.GetDataByID(gd.Forge_level + 1);
            if (null != shipinLevelVO)
            {
                //检测下一个等级 所需要的金币是否足够
                var jinbi = Global.GetRoleOwnNumByCostType((int)MoneyTypes.JinBi);
                if (jinbi < shipinLevelVO.CostJinBi)
                {
                    return LevelUpCondition.NeedJinBi;
                }

                //检测下一个等级 所需要的灵纹是否足够
                var lingwen = Global.GetRoleOwnNumByCostType((int)MoneyTypes.PowderOfOrnament);
                if (lingwen < shipinLevelVO.LingWenCost)
                {
                    return LevelUpCondition.NeedPowderOfOrnament;
                }
            }

            return LevelUpCondition.CanLevelUp;
        }

        // None is returned only for a null input.
        return LevelUpCondition.None;
    }

    /// <summary>
    /// 该饰品是否可以升星
    /// </summary>
    /// <param name="gd"></param>
    /// <returns></returns>
    public static bool CanGradeUp(GoodsData gd)
    {
        // This overload drops the missing goods id and reports only whether the outcome is
        // CanGradeUp.
        int goodsId = 0;
        return CanGradeUp(gd, out goodsId) == GradeUpCondition.CanGradeUp;
    }

    /// <summary>
    /// 该饰品是否可以升星 返回可以升星的条件
    /// </summary>
    /// <param name="gd"></param>
    /// <returns></returns>
    public static GradeUpCondition CanGradeUp(GoodsData gd, out int goodsId)
    {
        // goodsId stays 0 unless a goods shortage is the reason returned.
        goodsId = 0;
        if (null != gd)
        {
            //已经到达最大的阶数 则不可能升阶
            if (gd.AppendPropLev >= GetMaxJieShu(gd.GoodsID))
            {
                return GradeUpCondition.MaxGrade;
            }

            //根据不同的饰品不同的阶数 取得不同的阶级属性 并检测这个属性是否达到
            var shipinsuxing = ShiPinShuXingVO.GetDataByID(gd.GoodsID);
            // The costs for the next grade are read from the row at JinJieID and AppendPropLev +
            // 1. If that row is missing, no cost is checked and CanGradeUp is returned.
            var jinjieVo = ShiPinJinJieVO.GetDataByID(shipinsuxing.JinJieID, gd.AppendPropLev + 1);
            if (null != jinjieVo)
            {
                //看金币是否达到
                var jinbi = Global.GetRoleOwnNumByCostType((int)MoneyTypes.JinBi);
                if (jinbi < jinjieVo.MoneyCost)
                {
                    return GradeUpCondition.NeedJinBi;
                }

                //看升阶需要的物品是否达到
                foreach (var item in jinjieVo.CostGoods)
                {
                    var itemCount = GoodsManager.GetTotalGoodsCountByID(item.Key);
                    if (itemCount < item.Value)
                    {
                        goodsId = item.Key;
                        return GradeUpCondition.NeedGoods;
                    }
                }
            }

            return GradeUpCondition.CanGradeUp;
        }

        return GradeUpCondition.None;
    }

    //检测是否可以饰品装配
    public static bool CanEquipShiPin()
    {
        // Collects the GoodsIDs already held in the ornament bag list, skipping null entries, to
        // compare with the general bag below.
        List<int> shipinIDList = new List<int>();
        //统计背包中有无饰品
        if (null != Global.Data.roleData.OrnamentGoodsList)
        {
            for (int i = 0; i < Global.Data.roleData.OrnamentGoodsList.Count; i++)
            {
                if (null != Global.Data.roleData.OrnamentGoodsList[i])
                {
                    shipinIDList.Add(Global.Data.roleData.OrnamentGoodsList[i].GoodsID);
                }
            }
        }

        //如果没有 其他位置没有解锁的 无法提示装备饰品
        if (null == Global.Data.roleData.OrnamentHoleInfoList)
        {
            return false;
        }

        //检测解锁的卡槽是否有空余的
        bool hasHole = false;
        // A hole counts as free when it is unlocked (nOpenState non-zero) and holds no ornament
        // (nGoodsDBID ≤ 0). Empty holes merged from replies store 0, so they qualify.
        for (int i = 0; i < Global.Data.roleData.OrnamentHoleInfoList.Count; i++)
        {
            if (Global.Data.roleData.OrnamentHoleInfoList[i].nOpenState != 0 && Global.Data.roleData.OrnamentHoleInfoList[i].nGoodsDBID <= 0)
            {
                hasHole = true;
                break;
            }
        }

        if (!hasHole)
            return false;

        // True when some bag ornament's GoodsID is absent from the ornament bag list. Example: the
        // list holds 1001 and the bag holds 1001 and 1002, so the result is true.
        List<GoodsData> olist = GoodsManager.GetGoodsListByCategory(ItemCategories.Ornament);
        bool hasItem = false;
        if (null != olist)
        {
            for (int i = 0; i < olist.Count; i++)
            {
                if (!shipinIDList.Contains(olist[i].GoodsID))
                {
                    hasItem = true;
                    break;
                }
            }
        }

        return hasHole ? hasItem : false;
    }

    //检测显示入口红点
    public static void CheckAndShowRedPoint()
    {
        //根据不同种方式检测 有无红点

        //卡槽有空位置并有可以装配的饰品无法装配
        bool hasShipinCanEquip = CanEquipShiPin();
        // The upgrade scan is skipped when equipping is already possible, because the tip is
        // turned on either way.
        bool hasShipinCanLevelUp = false;
        bool hasShipinCanGradeUp = false;
        //判断卡槽是否有饰品可以升级或升星
        if (!hasShipinCanEquip && null != Global.Data.roleData.OrnamentGoodsList)
        {
            for (int i = 0; i < Global.Data.roleData.OrnamentGoodsList.Count; i++)
            {
                if (null == Global.Data.roleData.OrnamentGoodsList)
                {
                    continue;
                }

                // The loop stops at the first ornament that can level up or grade up; one is
                // enough to light the tip.
                if (CanLevelUp(Global.Data.roleData.OrnamentGoodsList[i]) == LevelUpCondition.CanLevelUp)
                {
                    hasShipinCanLevelUp = true;
                    break;
                }

                if (CanGradeUp(Global.Data.roleData.OrnamentGoodsList[i]))
                {
                    hasShipinCanGradeUp = true;
                    break;
                }
            }
        }

        // The tip is active when any of the three conditions holds.
        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.ShiPinZhuangPei, hasShipinCanEquip || hasShipinCanLevelUp ? true : hasShipinCanGradeUp);
    }

    //更新角色上的饰品信息
    private static void UpdateRoleAllHoleMiniInfo(List<SOrnamentSys_HoleInfo> listHoleInfo)
    {
        // A null list clears the stored holes entirely. A non-null list only merges, so holes
        // missing from the reply keep their old values.
        if (null == listHoleInfo)
        {
            Global.Data.roleData.OrnamentHoleInfoList = null;
        }
        else
        {
            for (int i = 0; i < listHoleInfo.Count; i++)
            {
                int ornamentID = 0;
                long ornamentDBID = 0;
                // A hole with no item is stored with id 0 and database id 0, which CanEquipShiPin
                // reads as empty.
                if (null != listHoleInfo[i].ItemInfo)
                {
                    ornamentID = listHoleInfo[i].ItemInfo.nGoodsID;
                    ornamentDBID = listHoleInfo[i].ItemInfo.nDBID;
                }
                int holeIndex = listHoleInfo[i].nIndex;
                // The stored open state is copied from nIsUnLocked.
                Server.Data.Ornament_HoleMiniInfo mi = new Server.Data.Ornament_HoleMiniInfo()
                {
                    nHoleIndex = listHoleInfo[i].nIndex,
                    nGoodsID = ornamentID,
                    nGoodsDBID = ornamentDBID,
                    nOpenState = listHoleInfo[i].nIsUnLocked
                };

                // Each hole is merged on its own, keyed by its index.
                UpdateRoleHoleMiniInfo(holeIndex, mi);
            }
        }
    }

    //更新角色卡槽信息
    private static void UpdateRoleHoleMiniInfo(int holeIndex, Server.Data.Ornament_HoleMiniInfo miniInfo)
    {
        // The first merge creates the list.
        if (null == Global.Data.roleData.OrnamentHoleInfoList)
        {
            Global.Data.roleData.OrnamentHoleInfoList = new List<Server.Data.Ornament_HoleMiniInfo>();
            Global.Data.roleData.OrnamentHoleInfoList.Add(miniInfo);
        }
        else
        {
            for (int i = 0; i < Global.Data.roleData.OrnamentHoleInfoList.Count; i++)
            {
                if (Global.Data.roleData.OrnamentHoleInfoList[i].nHoleIndex == holeIndex)
                {
                    // Existing entries are updated in place with CopyFrom, so references already
                    // held to that entry see the new values.
                    Global.Data.roleData.OrnamentHoleInfoList[i].CopyFrom(miniInfo);
                    return;
                }
            }

            // An index not stored yet is appended; later merges find it by index.
            Global.Data.roleData.OrnamentHoleInfoList.Add(miniInfo);
        }
    }

    /// <summary>
    /// 以饰品id为索引 得到当前饰品的最大阶数
    /// </summary>
    /// <param name="shiPinID"></param>
    /// <returns></returns>
    public static int GetMaxJieShu(int shiPinID)
    {
        // Looks up the ornament config row, then defers to the overload that counts grade rows.
        var shipinVO = ShiPinShuXingVO.GetDataByID(shiPinID);
        return GetMaxJieShu(shipinVO);
    }

    /// <summary>
    /// 以饰品StaticVO为索引 得到当前饰品的最大阶数
    /// </summary>
    /// <returns></returns>
    public static int GetMaxJieShu(ShiPinShuXingVO shiPinVO)
    {
        // The maximum grade is the row count minus one, so grades start at 0: six rows (grades 0
        // to 5) give a cap of 5.
        var jinjieList = ShiPinJinJieVO.GetDataListByJinJieID(shiPinVO.JinJieID);
        if (null != jinjieList)
        {
            return jinjieList.Count - 1;
        }

        // No rows gives 0, so any AppendPropLev ≥ 0 already counts as max grade in CanGradeUp.
        return 0;
    }

    /// <summary>
    /// 得到饰品最大等级
    /// </summary>
    /// <returns></returns>
    public static int GetMaxLevel()
    {
        // The maximum level equals the number of ShiPinLevelVO rows; CanLevelUp blocks once
        // Forge_level reaches it.
        return ShiPinLevelVO.TotalCount;
    }

    public static Dictionary<string, List<float>> GetBaseProperty(GoodsData goodsData)
    {
        if (goodsData == null)
            return null;

        // The three-argument overload below takes the growth factor from the current grade's row.
        ShiPinShuXingVO shiPinVO = ShiPinShuXingVO.GetDataByID(goodsData.GoodsID);

        return GetVOBaseProperty(shiPinVO, goodsData.Forge_level, goodsData.AppendPropLev);
    }

    /// <summary>
    /// 根据传进来的饰品 解析出当前饰品的
    /// </summary>
    /// <param name="goodsData"></param>
    /// <returns></returns>
    /// 
    public static Dictionary<string, List<float>> GetAllProperty(GoodsData goodsData)
    {
        if (goodsData == null)
            return null;

        ShiPinShuXingVO shiPinVO = ShiPinShuXingVO.GetDataByID(goodsData.GoodsID);

        // Combines level-scaled base stats with cumulative flat grade bonuses for the ornament's
        // current level and grade.
        return GetVOAllProperty(shiPinVO, goodsData.Forge_level, goodsData.AppendPropLev, goodsData.Jewellist);
    }

    public static Dictionary<int, ShiPinRandomeProperty> GetRandomProperty(GoodsData goodsData)
    {
        if (goodsData == null)
            return null;

        // Parses the ornament's Jewellist string into random-property entries keyed by property
        // id.
        return ParseRandomProperty(goodsData.Jewellist);
    }

    /// <summary>
    /// 通过饰品给的属性 返回饰品阶变的属性
    /// </summary>
    /// <param name="goodsData"></param>
    /// <returns></returns>
    public static Dictionary<string, float> GetStageProperty(GoodsData goodsData)
    {
        // A negative grade yields null instead of an empty map.
        if (goodsData == null || goodsData.AppendPropLev < 0)
            return null;

        ShiPinShuXingVO shiPinVO = ShiPinShuXingVO.GetDataByID(goodsData.GoodsID);

        return GetStageProperty(shiPinVO, goodsData.AppendPropLev);
    }

    /// <summary>
    /// 根据传进来的饰品阶来计算 在ShiPinVo中传入饰品的升阶ID 得到提升属性
    /// </summary>
    /// <param name="shiPinVO"></param>
    /// <param name="gradeLevel"></param>
    /// <returns></returns>
    public static Dictionary<string, float> GetStageProperty(ShiPinShuXingVO shiPinVO, int gradeLevel)
    {
        // Sums the stage properties of grades 0 through gradeLevel inclusive. Example: grade 2
        // with rows 0:{Attack 10}, 1:{Attack 5}, 2:{Attack 5, MaxLifeV 20} gives Attack 20 and
        // MaxLifeV 20. Grade 0 is included here, unlike GetVOAllStageProperty.
        Dictionary<string, float> dataDic = new Dictionary<string, float>();
        //阶属性，将所有到当前阶的属性都加上

        for (int i = 0; i <= gradeLevel; i++)
        {
            var vodic = GetVOStageProperty(shiPinVO.JinJieID, i);
            if (vodic != null && vodic.Count > 0)
            {
                //把前几阶的属性值 和 等阶的属性值叠加
                foreach (var itemDic in vodic)
                {
                    if (dataDic.ContainsKey(itemDic.Key))
                    {
                        dataDic[itemDic.Key] += itemDic.Value;
                    }
                    else
                    {
                        dataDic.Add(itemDic.Key, itemDic.Value);
                    }
                }
            }
        }

        return dataDic;
    }

    /// <summary>
    /// 得到当前饰品中提升的属性（等级+阶数）
    /// </summary>
    /// <param name="shiPinVO">饰品</param>
    /// <param name="level">等级</param>
    /// <param name="stageLv">阶数</param>
    public static Dictionary<string, List<float>> GetVOAllProperty(ShiPinShuXingVO shiPinVO, int level, int stageLv, string random = "")
    {

        // The multiplier stays 1 unless the row for stageLv exists, in which case its Grow
        // replaces it.
        float grow = 1f;

        // Must run before the base-property call because it sets grow through ref.
        Dictionary<string, float> otherDic = GetVOAllStageProperty(shiPinVO.JinJieID, stageLv, ref grow);
        Dictionary<string, List<float>> basicPropDic = GetVOBaseProperty(shiPinVO, level, stageLv, grow);

        if (basicPropDic != null)
        {
            foreach (var item in basicPropDic)
            {
                string key = item.Key;
                List<float> extList = item.Value;
                // The flat grade bonus for a key is added to every value in that key's list.
                // Example: Attack [100, 150] with a stage Attack bonus of 20 becomes [120, 170].
                // Keys found only in the stage map are not added.
                if (otherDic != null && otherDic.ContainsKey(key))
                {
                    float other = otherDic[key];
                    for (int i = 0; i < extList.Count; i++)
                    {
                        extList[i] += other;
                    }
                }
            }
        }

        return basicPropDic;
    }

    /// <summary>
    /// 得到等级的提升对应饰品的属性 
    /// </summary>
    public static Dictionary<string, List<float>> GetVOBaseProperty(ShiPinShuXingVO shiPinVO, int level, int stageLv)
    {
        // Growth is the Grow of the row at the current grade.
        ShiPinJinJieVO shiPinJinJie = ShiPinJinJieVO.GetDataByID(shiPinVO.JinJieID, stageLv);     
        float growth = shiPinJinJie.Grow;             
        return GetVOBaseProperty(shiPinVO, level, stageLv, growth);
    }
    /// <summary>
    /// 得到等级的提升对应饰品的属性
    /// </summary>
    public static Dictionary<string, List<float>> GetVOBaseProperty(ShiPinShuXingVO shiPinVO, int level, int stageLv, float growth)
    {
        // A missing config row gives null rather than an empty map.
        if (null == shiPinVO)
        {
            return null;
        }
        Dictionary<string, List<float>> basicPropertyDir = new Dictionary<string, List<float>>();
        // AttackType 1 feeds Attack, 2 feeds Mattack and -1 feeds both; defense follows the same
        // pattern below.
        if (shiPinVO.AttackType == 1 || shiPinVO.AttackType == -1)
        {
            if (shiPinVO.MinAttack > 0)
            {
                // Each value is (base + (level − 1) × per-level parameter) × growth. Example:
                // MinAttack 50, AttackParam 5, level 3 and growth 1.2 give (50 + 10) × 1.2 = 72.
                // At level 1 only the base is scaled.
                AddPropertyToDic(basicPropertyDir, ExtProp.Attack.ToString(), ((shiPinVO.MinAttack + (level - 1) * shiPinVO.AttackParam) * growth));
            }
            if (shiPinVO.MaxAttack > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.Attack.ToString(), ((shiPinVO.MaxAttack + (level - 1) * shiPinVO.AttackParam) * growth));
            }
        }
        if (shiPinVO.AttackType == 2 || shiPinVO.AttackType == -1)
        {
            if (shiPinVO.MinAttack > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.Mattack.ToString(), ((shiPinVO.MinAttack + (level - 1) * shiPinVO.AttackParam) * growth));
            }
            if (shiPinVO.MaxAttack > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.Mattack.ToString(), ((shiPinVO.MaxAttack + (level - 1) * shiPinVO.AttackParam) * growth));
            }
        }

        // Defense uses the same rule: 1 feeds PhDefense, 2 feeds MaDefense, and -1 feeds both.
        if (shiPinVO.DefenseType == 1 || shiPinVO.DefenseType == -1)
        {
            if (shiPinVO.MinDefense > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.PhDefense.ToString(), ((shiPinVO.MinDefense + (level - 1) * shiPinVO.DenfenseParam) * growth));
            }
            if (shiPinVO.MaxDenfense > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.PhDefense.ToString(), ((shiPinVO.MaxDenfense + (level - 1) * shiPinVO.DenfenseParam) * growth));
            }
        }
        if (shiPinVO.DefenseType == 2 || shiPinVO.DefenseType == -1)
        {
            if (shiPinVO.MinDefense > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.MaDefense.ToString(), ((shiPinVO.MinDefense + (level - 1) * shiPinVO.DenfenseParam) * growth));
            }
            if (shiPinVO.MaxDenfense > 0)
            {
                AddPropertyToDic(basicPropertyDir, ExtProp.MaDefense.ToString(), ((shiPinVO.MaxDenfense + (level - 1) * shiPinVO.DenfenseParam) * growth));
            }

        }

        // MaxLifeV follows the same formula with MaxLifeParam.
        if (shiPinVO.MaxLife > 0)
        {
            AddPropertyToDic(basicPropertyDir, ExtProp.MaxLifeV.ToString(), ((shiPinVO.MaxLife + (level - 1) * shiPinVO.MaxLifeParam) * growth));
        }

        // Special properties are keyed by name, with an optional per-level parameter under the
        // same key.
        var basic = shiPinVO.SpecialProperty;
        var specProp = shiPinVO.SpecialPropertyPercentUpParam;
        if (null != basic && basic.Count > 0)
        {
            var e = basic.GetEnumerator();
            while (e.MoveNext())
            {
                float tempPerProp = 0f;
                if (null != specProp && specProp.Count > 0)
                {
                    // TryGetValue leaves 0 when there is no per-level parameter, so the value is
                    // just base × growth at every level.
                    specProp.TryGetValue(e.Current.Key, out tempPerProp);
                }

                // Values that come out ≤ 0 are dropped inside AddPropertyToDic, so a key can be
                // absent or hold only one entry.
                AddPropertyToDic(basicPropertyDir, e.Current.Key, ((e.Current.Value + (level - 1) * tempPerProp) * growth));
            }
        }

        return basicPropertyDir;
    }


    /// <summary>
    /// 根据阶数和设定规则  计算饰品的阶属性（有千倍的属性）
    /// </summary>
    /// <param name="jinJieID">Jin jie I.</param>
    /// <param name="jieShu">Jie shu.</param>
    public static Dictionary<string, float> GetVOStageProperty(int jinJieID, int jieShu)
    {
        // Reads the flat bonuses configured on the row for this exact grade.
        ShiPinJinJieVO jinjieVO = ShiPinJinJieVO.GetDataByID(jinJieID, jieShu);
        return ParseProperty(jinjieVO.JinJieProperty);
    }


    /// <summary>
    /// 根据阶数全部属性
    /// </summary>
    /// <param name="jinJieID">Jin jie I.</param>
    /// <param name="jieShu">Jie shu.</param>
    public static Dictionary<string, float> GetVOAllStageProperty(int jinJieID, int jieShu, ref float rate)
    {
        // Walks grades from jieShu down to 1 and sums each row's parsed bonuses; grade 0 is not
        // included. rate is taken only from the row at jieShu and is left unchanged when that row
        // is missing or jieShu ≤ 0.
        Dictionary<string, float> dataDic = new Dictionary<string, float>();

        for (int i = jieShu; i > 0; i--)
        {
            var jinJieVO = ShiPinJinJieVO.GetDataByID(jinJieID, i);

            if (null == jinJieVO)
            {
                continue;
            }

            if (i == jieShu)
            {
                rate = jinJieVO.Grow;
            }

            var vodic = ParseProperty(jinJieVO.JinJieProperty);
            if (null != vodic)
            {
                foreach (var tmpPair in vodic)
                {
                    string key = tmpPair.Key;
                    float value = tmpPair.Value;
                    if (dataDic.ContainsKey(key))
                    {
                        dataDic[key] += value;
                    }
                    else
                    {
                        dataDic.Add(key, value);
                    }
                }
            }
        }

        return dataDic;
    }   

    /// <summary>
    /// 解析formula表达式软编码 
    /// 如：AddAttack,500 这个表达式  主要用在阶的值加成，tips.prop
    /// </summary>
    /// <returns>The property.</returns>
    /// <param name="property">Property.</param>
    public static Dictionary<string, float> ParseProperty(string property)
    {
        if (string.IsNullOrEmpty(property))
        {
            return null;
        }
        Dictionary<string, float> dataDic = new Dictionary<string, float>();
        // The format is key,value pairs separated by '|'. Pieces that do not split into exactly
        // two parts are ignored.
        string[] strArr = property.Split('|');
        if (strArr != null && strArr.Length > 0)
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                var propertyItem = strArr[i].Split(',');
                if (propertyItem != null && propertyItem.Length == 2)
                {
                    string key = propertyItem[0];
                    // float.Parse uses the current culture and throws FormatException on a value
                    // that is not a number.
                    float value = float.Parse(propertyItem[1]);
                    // AddAttack adds the same amount to both Attack and Mattack. Example:
                    // "AddAttack,500|MaxLifeV,30" gives Attack 500, Mattack 500, and MaxLifeV 30
                    // when RoleTipVO knows that key.
                    if (key == "AddAttack")
                    {
                        if (dataDic.ContainsKey(ExtProp.Attack.ToString()))
                        {
                            dataDic[ExtProp.Attack.ToString()] += value;
                        }
                        else
                        {
                            dataDic.Add(ExtProp.Attack.ToString(), value);
                        }

                        if (dataDic.ContainsKey(ExtProp.Mattack.ToString()))
                        {
                            dataDic[ExtProp.Mattack.ToString()] += value;
                        }
                        else
                        {
                            dataDic.Add(ExtProp.Mattack.ToString(), value);
                        }

                    }
                    else if (key == "AddDefense")
                    {
                        // AddDefense fans out to PhDefense and MaDefense in the same way.
                        if (dataDic.ContainsKey(ExtProp.PhDefense.ToString()))
                        {
                            dataDic[ExtProp.PhDefense.ToString()] += value;
                        }
                        else
                        {
                            dataDic.Add(ExtProp.PhDefense.ToString(), value);
                        }

                        if (dataDic.ContainsKey(ExtProp.MaDefense.ToString()))
                        {
                            dataDic[ExtProp.MaDefense.ToString()] += value;
                        }
                        else
                        {
                            dataDic.Add(ExtProp.MaDefense.ToString(), value);
                        }

                    }
                    else
                    {
                        // Any other key is kept only when RoleTipVO has an entry for it; unknown
                        // keys are dropped.
                        RoleTipVO roletipVo = RoleTipVO.GetVoByZiDuan(key);
                        if (null == roletipVo)
                            continue;

                        // A key repeated in the string is summed rather than overwritten.
                        if (dataDic.ContainsKey(key))
                        {
                            dataDic[key] += value;
                        }
                        else
                        {
                            dataDic.Add(key, value);
                        }
                    }
                }
            }
        }

        return dataDic;
    }

    /// <summary>
    /// 解析formula表达式软编码 
    /// 
    /// </summary>
    /// <returns>The property.</returns>
    /// <param name="property">Property.</param>
    public static Dictionary<int, ShiPinRandomeProperty> ParseRandomProperty(string property)
    {
        if (string.IsNullOrEmpty(property))
        {
            return null;
        }
        Dictionary<int, ShiPinRandomeProperty> dataDic = new Dictionary<int, ShiPinRandomeProperty>();
        // Entries are separated by '_' and each must be propID,quality,value. Example:
        // "12,3,0.5_40,1,8" gives {12:(3, 0.5), 40:(1, 8)}.
        string[] strArr = property.Split('_');
        if (strArr != null && strArr.Length > 0)
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                var propertyItem = strArr[i].Split(',');
                if (propertyItem != null && propertyItem.Length == 3)
                {
                    int propID = 0;
                    // An entry with an unparsable id is skipped. Unparsable quality or value
                    // default to 0.
                    if (!int.TryParse(propertyItem[0], out propID))
                    {
                        continue;
                    }

                    int quality = 0;
                    int.TryParse(propertyItem[1], out quality);

                    float value = 0;
                    float.TryParse(propertyItem[2], out value);

                    // Dictionary.Add throws ArgumentException when the same propID appears twice.
                    dataDic.Add(propID, new ShiPinRandomeProperty() { quality = quality, value = value });
                }
            }
        }

        return dataDic;
    }

    private static void AddPropertyToDic(Dictionary<string, List<float>> basicPropertyDir, string extproStr, float value)
    {
        // Non-positive values are never stored.
        if (value > 0)
        {
            List<float> valueList = new List<float>();
            // The first value for a key creates its list and later values are appended, so Min
            // before Max yields [min, max].
            if (!basicPropertyDir.ContainsKey(extproStr))
            {
                valueList.Add(value);
                basicPropertyDir.Add(extproStr, valueList);
            }
            else if (basicPropertyDir.TryGetValue(extproStr, out valueList))
            {
                valueList.Add(value);
            }
        }
    }

    /// <summary>
    /// 获取饰品具体的战斗力
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static int GetShiPinCombatForce(GoodsData data)
    {
        // Returns 0 for null data.
        int combatForce = 0;

        double dleftPower = 0;
        if (null == data)
        {
            return combatForce;
        }

        double leftPower = 0;

        double phaseCombatForec = 0;

        double randomCombatForce = 0;

        var vo = ShiPinShuXingVO.GetDataByID(data.GoodsID);

        if (null != vo)
        {
            // Growth stays 1 at grade 0 or when the current grade's row is missing.
            float grow = 1f;
            //计算阶级的战力
            for (int i = data.AppendPropLev; i > 0; i--)
            {
                ShiPinJinJieVO shipUpLev = ShiPinJinJieVO.GetDataByID(vo.JinJieID, i);

                if (null == shipUpLev)
                    continue;

                if (data.AppendPropLev == i)
                {
                    grow = shipUpLev.Grow;
                }

                phaseCombatForec += (shipUpLev.JinJieZhanLi);
            }


            //计算 等阶的战力 有计算阶的加强
            leftPower = grow * (vo.ZhanLi + (data.Forge_level - 1) * vo.ZhanLiParameter);



        }

        //计算随机属性的战斗力
        if (!string.IsNullOrEmpty(data.Jewellist))
        {
            var shipRan = GetRandomProperty(data);
            if (null != shipRan)
            {
                var e = shipRan.GetEnumerator();


                while (e.MoveNext())
                {
                    var ranVo = SuiJiShuXingVO.GetDataByID(e.Current.Key);

                    if (null == ranVo)
                        continue;

                    // Each random property adds its table Zhanli times the rolled value. Example:
                    // Zhanli 2 and value 8 add 16.
                    randomCombatForce += (ranVo.Zhanli * e.Current.Value.value);

                }
            }
        }

        // The level part is grow × (ZhanLi + (Forge_level − 1) × ZhanLiParameter). Example: ZhanLi
        // 100, parameter 10, level 5 and grow 1.5 give 210. The random and grade parts are added
        // to it only when positive.
        dleftPower = leftPower;
        //左边是最终战斗力 右边是叠加的战斗力（随机的战斗力）
        if (randomCombatForce > 0)
        {
            dleftPower += randomCombatForce;
        }

        //原始+阶的属性战力 阶级属性战力
        if (phaseCombatForec > 0)
        {
            dleftPower += phaseCombatForec;
        }

        // Goes through decimal and rounds halves away from zero, so 210.5 becomes 211.
        combatForce = (int)Math.Round((decimal)dleftPower, 0, MidpointRounding.AwayFromZero);


        // Negative totals are clamped to 0.
        return Math.Max(0, combatForce);
    }

    #region 临时用的枚举和类型
    /// <summary>
    /// 升级条件
    /// </summary>
    public enum LevelUpCondition
    {
        /// <summary>
        /// Returned only when the GoodsData is null.
        /// </summary>
        None,//为null
        CanLevelUp,//可以升级
        MaxLevel,//已经达到最大等级
        CanNotMaxThanRoleLv,//不能超过角色等级 
        NeedJinBi,//升级需要的金币不足
        NeedPowderOfOrnament//升级需要的灵纹不足
    }

    /// <summary>
    /// 升星条件
    /// </summary>
    public enum GradeUpCondition
    {
        /// <summary>
        /// Returned only when the GoodsData is null.
        /// </summary>
        None,//为null
        CanGradeUp,//可以升星
        MaxGrade,//已经达到最大星级
        NeedJinBi,//金币不足
        NeedGoods//物品不足
    }

    /// <summary>
    /// 回收类型
    /// </summary>
    public enum HuiShouType
    {
        /// <summary>
        /// Sent as its int value in nType: BeiBao is 0 and CangKu is 1.
        /// </summary>
        BeiBao,
        CangKu
    }

    /// <summary>
    /// 饰品随机属性数据
    /// </summary>
    public struct ShiPinRandomeProperty
    {
        /// <summary>
        /// Taken from the second comma field of a Jewellist entry; 0 when it does not parse.
        /// </summary>
        public int quality;
        /// <summary>
        /// Taken from the third field; GetShiPinCombatForce multiplies it by the property's table
        /// Zhanli.
        /// </summary>
        public float value;
    }
    #endregion
}
