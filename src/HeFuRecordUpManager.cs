/*
 * Holds the client side of one group of server activities: it sends activity requests, routes the
 * server's replies to whichever activity window is open, shows localized error hints, and caches
 * three configuration tables. Each request method sends only while Global.Data.PlayGame is true.
 * Each static reply handler deserializes its packet and picks a window by the activity type
 * carried in the reply, so the type a request sends is the type its reply is routed by. The three
 * cached tables are filled on demand by InitLocalDic, which reads OpenedActivityType, so that
 * field must be set before it is called. Dispose clears the tables and resets that field.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
public class HeFuRecordUpManager : IDisposable
{
    /// <summary>
    /// Lazily created backing instance; Dispose does not clear it, so the same object is reused
    /// afterwards.
    /// </summary>
    private static HeFuRecordUpManager m_Instance;
    /// <summary>
    /// Private so that the only instance is the one handed out by Instance.
    /// </summary>
    private HeFuRecordUpManager()
    {
    }
    public static HeFuRecordUpManager Instance
    {
        get
        {
            // Creates the instance on first access and reuses the cached one on every later
            // access.
            HeFuRecordUpManager heFuRecordUpManager = HeFuRecordUpManager.m_Instance ?? new HeFuRecordUpManager();
            HeFuRecordUpManager.m_Instance = heFuRecordUpManager;
            return heFuRecordUpManager;
        }
    }
    public void Dispose()
    {
        // Nulling the tables is enough to reset them, because each Init method reloads a table
        // when it is null or empty.
        this.LoginLocalDic = null;
        this.ChargeLocalDic = null;
        this.CostLocalDic = null;
        this.OpenedActivityType = HeFuActivitiesType.None;
    }
    /// <summary>
    /// Loads only the table that matches OpenedActivityType; for None or any unlisted value nothing
    /// is loaded. A table that already has entries is kept as is, so repeated calls do not re-read
    /// the configuration.
    /// </summary>
    public void InitLocalDic()
    {
        switch (this.OpenedActivityType)
        {
            case HeFuActivitiesType.None:
                break;
            case HeFuActivitiesType.ETotalLogin:
                this.InitLoginLocalDic();
                break;
            case HeFuActivitiesType.ETotalCharge:
                this.InitChargeLocalDic();
                break;
            case HeFuActivitiesType.ETotalCost:
                this.InitCostLocalDic();
                break;
            default:
                return;
        }
    }
    /// <summary>
    /// Asks the server for the data of one activity. When PlayGame is false nothing is sent and no
    /// reply will arrive.
    /// </summary>
    public void CMD_SPR_MERGESERVER_INFOS_UpMsg(HeFuHuoDongType eActivityType)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        ReqNYActivityData reqNYActivityData = new ReqNYActivityData();
        // The enum is sent as its integer value, and the reply handler casts it back to pick the
        // window.
        reqNYActivityData.type = (int)eActivityType;
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MERGESERVER_INFOS, reqNYActivityData.ObjectToBytes<ReqNYActivityData>());
    }
    /// <summary>
    /// Reply handler for the info request. A reply that fails to parse, or that has a null or empty
    /// objArray, only logs a localized error, so even the accumulated login, recharge and cost
    /// activities need a non-empty payload to refresh.
    /// </summary>
    public static void CMD_SPR_MERGESERVER_INFOS_DownMsg(MUSocketConnectEventArgs e)
    {
        ResHFActivityData resHFActivityData = DataHelperEx.BytesToObject<ResHFActivityData>(e.bytesData, 0, e.bytesData.Length);
        if (resHFActivityData == null || resHFActivityData.objArray == null || resHFActivityData.objArray.Length <= 0)
        {
            UtilityFunctions.ShowErrorLog(TMLocalization.Get("STR_FUWUQIHUODONGXIN406"));
            return;
        }
        // Each case refreshes its window only when that window exists and isOpen() is true;
        // otherwise the break leaves the switch and the reply is dropped. Unlisted types return
        // without any action.
        switch ((HeFuHuoDongType)resHFActivityData.type)
        {
            case HeFuHuoDongType.EHFHD_TotalLogin:
                {
                    HeFuRecordUpLoginUILogic heFuRecordUpLoginUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalLogin) as HeFuRecordUpLoginUILogic;
                    if (heFuRecordUpLoginUILogic != null && heFuRecordUpLoginUILogic.isOpen())
                    {
                        heFuRecordUpLoginUILogic.RefreshActivityInfo(resHFActivityData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_TotalRecharge:
                {
                    HeFuRecordUpChargeUILogic heFuRecordUpChargeUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge) as HeFuRecordUpChargeUILogic;
                    if (heFuRecordUpChargeUILogic != null && heFuRecordUpChargeUILogic.isOpen())
                    {
                        heFuRecordUpChargeUILogic.RefreshActivityInfo(resHFActivityData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_TotalCost:
                {
                    HeFuRecordUpCostUILogic heFuRecordUpCostUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCost) as HeFuRecordUpCostUILogic;
                    if (heFuRecordUpCostUILogic != null && heFuRecordUpCostUILogic.isOpen())
                    {
                        heFuRecordUpCostUILogic.RefreshActivityInfo(resHFActivityData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_LoginGift:
                {
                    HeFuHuoDongDengLuLiBaoUILogic heFuHuoDongDengLuLiBaoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao) as HeFuHuoDongDengLuLiBaoUILogic;
                    if (heFuHuoDongDengLuLiBaoUILogic != null && heFuHuoDongDengLuLiBaoUILogic.isOpen())
                    {
                        // For this activity objArray holds a second serialized object, which is
                        // decoded into its own response type before being handed to the window,
                        // whereas the three accumulated activities receive the whole outer
                        // response.
                        ResMergeServerLoginData initData = DataHelperEx.BytesToObject<ResMergeServerLoginData>(resHFActivityData.objArray, 0, resHFActivityData.objArray.Length);
                        heFuHuoDongDengLuLiBaoUILogic.ReturnGetInitData(initData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_LuoLanZhengBa:
                {
                    HeFuHuoDongLuoLanZhengBaUILogic heFuHuoDongLuoLanZhengBaUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa) as HeFuHuoDongLuoLanZhengBaUILogic;
                    if (heFuHuoDongLuoLanZhengBaUILogic != null && heFuHuoDongLuoLanZhengBaUILogic.isOpen())
                    {
                        // Same two-stage decoding as the login gift case, using this activity's
                        // own response type.
                        ResNYActivityLuoLanData initData2 = DataHelperEx.BytesToObject<ResNYActivityLuoLanData>(resHFActivityData.objArray, 0, resHFActivityData.objArray.Length);
                        heFuHuoDongLuoLanZhengBaUILogic.ReturnGetInitData(initData2);
                        return;
                    }
                    break;
                }
            default:
                return;
        }
    }
    /// <summary>
    /// Requests an award for one activity. nValue is sent unchanged as the request's value field,
    /// and the award reply handler passes the server's value back to the login gift and
    /// LuoLanZhengBa windows.
    /// </summary>
    public void CMD_SPR_MERGESERVER_AWARD_UpMsg(HeFuHuoDongType eActivityType, int nValue)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        ReqHFActivityAwardData reqHFActivityAwardData = new ReqHFActivityAwardData();
        reqHFActivityAwardData.type = (int)eActivityType;
        reqHFActivityAwardData.value = nValue;
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MERGESERVER_AWARD, reqHFActivityAwardData.ObjectToBytes<ReqHFActivityAwardData>());
    }
    /// <summary>
    /// Reply handler for award requests. Unlike the info handler it only rejects a null result, so
    /// an award reply needs no payload array.
    /// </summary>
    public static void CMD_SPR_MERGESERVER_AWARD_DownMsg(MUSocketConnectEventArgs e)
    {
        ResHFActivityAwardData resHFActivityAwardData = DataHelperEx.BytesToObject<ResHFActivityAwardData>(e.bytesData, 0, e.bytesData.Length);
        if (resHFActivityAwardData == null)
        {
            UtilityFunctions.ShowErrorLog(TMLocalization.Get("STR_FUWUQILINGJIANGJIE407"));
            return;
        }
        // Routing follows the same rule as the info handler: only an existing, open window of the
        // matching type receives the result, and other replies are dropped.
        switch ((HeFuHuoDongType)resHFActivityAwardData.type)
        {
            case HeFuHuoDongType.EHFHD_TotalLogin:
                {
                    HeFuRecordUpLoginUILogic heFuRecordUpLoginUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalLogin) as HeFuRecordUpLoginUILogic;
                    if (heFuRecordUpLoginUILogic != null && heFuRecordUpLoginUILogic.isOpen())
                    {
                        heFuRecordUpLoginUILogic.RefreshAwardResult(resHFActivityAwardData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_TotalRecharge:
                {
                    HeFuRecordUpChargeUILogic heFuRecordUpChargeUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge) as HeFuRecordUpChargeUILogic;
                    if (heFuRecordUpChargeUILogic != null && heFuRecordUpChargeUILogic.isOpen())
                    {
                        heFuRecordUpChargeUILogic.RefreshAwardResult(resHFActivityAwardData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_TotalCost:
                {
                    HeFuRecordUpCostUILogic heFuRecordUpCostUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCost) as HeFuRecordUpCostUILogic;
                    if (heFuRecordUpCostUILogic != null && heFuRecordUpCostUILogic.isOpen())
                    {
                        heFuRecordUpCostUILogic.RefreshAwardResult(resHFActivityAwardData);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_LoginGift:
                {
                    HeFuHuoDongDengLuLiBaoUILogic heFuHuoDongDengLuLiBaoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao) as HeFuHuoDongDengLuLiBaoUILogic;
                    if (heFuHuoDongDengLuLiBaoUILogic != null && heFuHuoDongDengLuLiBaoUILogic.isOpen())
                    {
                        // These two windows get the value and resCode fields separately instead of
                        // the whole response object.
                        heFuHuoDongDengLuLiBaoUILogic.ReturnGetReward(resHFActivityAwardData.value, resHFActivityAwardData.resCode);
                        return;
                    }
                    break;
                }
            case HeFuHuoDongType.EHFHD_LuoLanZhengBa:
                {
                    HeFuHuoDongLuoLanZhengBaUILogic heFuHuoDongLuoLanZhengBaUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa) as HeFuHuoDongLuoLanZhengBaUILogic;
                    if (heFuHuoDongLuoLanZhengBaUILogic != null && heFuHuoDongLuoLanZhengBaUILogic.isOpen())
                    {
                        heFuHuoDongLuoLanZhengBaUILogic.ReturnGetReward(resHFActivityAwardData.value, resHFActivityAwardData.resCode);
                        return;
                    }
                    break;
                }
            default:
                return;
        }
    }
    /// <summary>
    /// Sends the activity type as text joined with ":" instead of as a serialized object; like the
    /// other requests it is skipped while PlayGame is false.
    /// </summary>
    public void CMD_SPR_MERGESERVER_OPENTIME_UpMsg(HeFuHuoDongType eActivityType)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        string text = string.Empty;
        text = TMTools.GetStringWithSplitStr(":", new object[]
        {
            (int)eActivityType
        });
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MERGESERVER_OPENTIME, text);
    }
    /// <summary>
    /// Handles a store purchase reply. A null result is logged and ignored. The store window only
    /// has to exist, not be open, for the refresh to be applied.
    /// </summary>
    public static void ReturnHeFuHuoDongStoreBuyItem(MUSocketConnectEventArgs e)
    {
        ColorfulGiftBGRes colorfulGiftBGRes = DataHelperEx.BytesToObject<ColorfulGiftBGRes>(e.bytesData, 0, e.bytesData.Length);
        if (colorfulGiftBGRes == null)
        {
            MUDebug.LogError(new string[]
            {
                "合服活动-商店获取物品已经购买次数—服务器返回数据为NULL"
            });
            return;
        }
        HeFuHuoDongStoreUILogic heFuHuoDongStoreUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store) as HeFuHuoDongStoreUILogic;
        if (heFuHuoDongStoreUILogic != null)
        {
            heFuHuoDongStoreUILogic.BuySuccessRefresh(colorfulGiftBGRes);
        }
    }
    /// <summary>
    /// Handles the store's purchase-count reply. There is no null check here, so whatever the
    /// deserializer returns, including null, is passed to the store window if that window exists.
    /// </summary>
    public static void ReturnHeFuHuoDongStoreItemBuyInfo(MUSocketConnectEventArgs e)
    {
        ColorfulGiftShopLimitRes colorfulGiftShopLimitRes = DataHelperEx.BytesToObject<ColorfulGiftShopLimitRes>(e.bytesData, 0, e.bytesData.Length);
        HeFuHuoDongStoreUILogic heFuHuoDongStoreUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store) as HeFuHuoDongStoreUILogic;
        if (heFuHuoDongStoreUILogic != null)
        {
            heFuHuoDongStoreUILogic.ReturnGetItemInfo(colorfulGiftShopLimitRes);
        }
    }
    /// <summary>
    /// Shows a localized hint for a negative activity error code and ignores every other code.
    /// </summary>
    public void ShowErrorCodeMsg(MergeActivityErrorCode eErrorCode)
    {
        // Adding 16 moves the codes -16 through -1 onto cases 0 to 15. For example -16 becomes 0
        // and shows the first hint, and -1 becomes 15 and shows the last. A code of 0 or above, or
        // below -16, falls into default and shows nothing.
        switch ((int)eErrorCode + 16)
        {
            case 0:
                Super.HintMainText(TMLocalization.Get("STR_KOUKUANSHIBAI415"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 1:
                Super.HintMainText(TMLocalization.Get("STR_HUOBIBUZU4708"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 2:
                Super.HintMainText(TMLocalization.Get("STR_NINDEBEIBAOKONGJIAN414"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 3:
                Super.HintMainText(TMLocalization.Get("STR_ZHIYEBUDUI413"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 4:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAICISHUBUZU412"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 5:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUCIWUPIN411"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 6:
                Super.HintMainText(TMLocalization.Get("STR_HUODONGLEIXINGCUOWU410"), 0, MainHintLogic.HintIconType.Goods);
                return;
            // Cases 7 and 10 show the same localization key.
            case 7:
                Super.HintMainText(TMLocalization.Get("STR_LINGQUTIAOJIANWEIDA222"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 8:
                Super.HintMainText(TMLocalization.Get("STR_BUZAILINGQUDEJIANG409"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 9:
                Super.HintMainText(TMLocalization.Get("STR_SHURUCANSHUCUOWU341"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 10:
                Super.HintMainText(TMLocalization.Get("STR_LINGQUTIAOJIANWEIDA222"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 11:
                Super.HintMainText(TMLocalization.Get("STR_BUZAIHUODONGSHIJIAN518"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 12:
                Super.HintMainText(TMLocalization.Get("STR_ZHONGFULINGQU408"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 13:
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 14:
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU221"), 0, MainHintLogic.HintIconType.Goods);
                return;
            case 15:
                Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"), 0, MainHintLogic.HintIconType.Goods);
                return;
            default:
                return;
        }
    }
    /// <summary>
    /// The table starts as an empty instance, so the first call reads it from the configuration. If
    /// the configuration is also empty, every later call reads it again.
    /// </summary>
    private void InitLoginLocalDic()
    {
        if (this.LoginLocalDic == null || this.LoginLocalDic.Count == 0)
        {
            this.LoginLocalDic = ConfigVO<MergeAccumulatedLoginVO>.Instance.GetData();
        }
    }
    /// <summary>
    /// Same load-when-null-or-empty rule as the login table, applied to the recharge configuration.
    /// </summary>
    private void InitChargeLocalDic()
    {
        if (this.ChargeLocalDic == null || this.ChargeLocalDic.Count == 0)
        {
            this.ChargeLocalDic = ConfigVO<MergeAccumulatedChargeVO>.Instance.GetData();
        }
    }
    /// <summary>
    /// Same load-when-null-or-empty rule, applied to the expenditure configuration that backs the
    /// cost activity.
    /// </summary>
    private void InitCostLocalDic()
    {
        if (this.CostLocalDic == null || this.CostLocalDic.Count == 0)
        {
            this.CostLocalDic = ConfigVO<MergeAccumulatedExpenditureVO>.Instance.GetData();
        }
    }
    /// <summary>
    /// Public cache of the login configuration, keyed by int. It is null after Dispose and stays
    /// null until InitLocalDic runs while OpenedActivityType is ETotalLogin.
    /// </summary>
    public AldaRix.Common.DictionaryView<int, MergeAccumulatedLoginVO> LoginLocalDic = new AldaRix.Common.DictionaryView<int, MergeAccumulatedLoginVO>();
    /// <summary>
    /// Public cache of the recharge configuration; it is refilled only when OpenedActivityType is
    /// ETotalCharge.
    /// </summary>
    public AldaRix.Common.DictionaryView<int, MergeAccumulatedChargeVO> ChargeLocalDic = new AldaRix.Common.DictionaryView<int, MergeAccumulatedChargeVO>();
    /// <summary>
    /// Public cache of the expenditure configuration; it is refilled only when OpenedActivityType
    /// is ETotalCost.
    /// </summary>
    public AldaRix.Common.DictionaryView<int, MergeAccumulatedExpenditureVO> CostLocalDic = new AldaRix.Common.DictionaryView<int, MergeAccumulatedExpenditureVO>();
    /// <summary>
    /// Selects which table InitLocalDic loads. It is a separate enum from HeFuHuoDongType, which
    /// the network requests and replies use.
    /// </summary>
    public HeFuActivitiesType OpenedActivityType;
}
