/*
 * Caches shop data from the server for the whole game in one lazily created instance. Request
 * methods send a string made of ':'-joined fields, with the role ID first, under a command number.
 * Reply methods store the decoded data and, if the matching store window is open, pass the data to
 * it. Replies with the full shop list also notify registered listeners. After a successful
 * purchase the same shop is queried again, so the window receives fresh items through the normal
 * reply path.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;

/// <summary>
/// 商城数据: 所有商店的信息(页签), 当前打开的商店的商品, 跨服商店的商品; 发出查询和购买后的刷新,
/// 服务器回复后交给打开着的商城窗口. 请求为字符串指令, 字段以':'连接, 第一个为角色ID.
/// </summary>
public class GameStore
{
    /// <summary>
    /// 商店编号 (ShopInfoData.Id)
    /// </summary>
    public enum StoreType
    {
        /// <summary>
        /// Members without an explicit value count up from VIP = 0 to FuManyQuick = 6, then Limit
        /// is 8 and ZuanShiStore follows at 9.
        /// </summary>
        None = -1,
        VIP,
        Money,
        Bind,
        Brave,
        Faction,
        HunJing,
        FuManyQuick,
        // 幸运商城：KuaFuStoreUILogic 的 1200 号分页同样要有 LuckyBuff 才能买，NewBuffManager 按 1200 认它
        TiyanPack = 1200,
        Limit = 8,
        ZuanShiStore,
    }

    /// <summary>
    /// These are the command numbers passed to SendData as the second argument of each request.
    /// </summary>
    private const int CMD_CHAXUNSHANGCHENGINFO = 1920;
    private const int CMD_GETALLSHOPINFO = 2020;
    private const int CMD_GETFREQUENTLYUSEDGOODS = 2021;
    private const int CMD_QUERY_SECRETSTORE_ITEMS = 1965;
    private const int CMD_ZHIGOUHUODONGLIST = 3291;
    private const int CMD_CANBUYZHIGOU = 3292;

    private static GameStore _instance;

    public static GameStore instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new GameStore();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 所有商店的信息, 收到前为null
    /// </summary>
    public AllShopInfoData AllShopInfo;

    /// <summary>
    /// 最近收到的商店商品
    /// </summary>
    public RespondFreshShopItemsData storeData;

    /// <summary>
    /// 最近收到的跨服商店商品
    /// </summary>
    public RespondKFSecretStoreData kuaFuStoreData;

    /// <summary>
    /// 常用物品 (服务器回复 2021 的字段)
    /// </summary>
    public List<int> FrequentlyUsedGoodsIDs = new List<int>();

    /// <summary>
    /// Listeners are called with no arguments after each full shop list arrives; they then read
    /// AllShopInfo themselves.
    /// </summary>
    private List<Action> m_ShopInfoChangeListeners = new List<Action>();

    /// <summary>
    /// 是否有开着的商店: 开放(OpenVal大于0)且在开放时间内
    /// </summary>
    public bool HasStoreOpen
    {
        get
        {
            // This stays false until the first RespondAllShopData has stored data.
            if (null == AllShopInfo || null == AllShopInfo.ShopInfoList)
            {
                return false;
            }
            for (int i = 0; i < AllShopInfo.ShopInfoList.Count; i++)
            {
                ShopInfoData info = AllShopInfo.ShopInfoList[i];
                if (null != info && info.OpenVal > 0 && IsStoreInTime(info))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 商店是否在开放时间内: OpenBeginTime/OpenEndTime 为1970年起的秒数, 0及以下为不限.
    /// </summary>
    public static bool IsStoreInTime(ShopInfoData info)
    {
        if (null == info)
        {
            return false;
        }
        long now = Global.GetStandardTimeStamp();
        // The start bound is inclusive and the end bound exclusive: with begin 1000 and end 2000,
        // a time of 999 gives false, 1000 and 1999 give true, and 2000 gives false.
        if (info.OpenBeginTime > 0 && now < info.OpenBeginTime)
        {
            return false;
        }
        if (info.OpenEndTime > 0 && now >= info.OpenEndTime)
        {
            return false;
        }
        return true;
    }

    #region 商店信息

    public static void RequestAllShopData()
    {
        // The request body is only the role ID, for example "12345".
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_GETALLSHOPINFO);
    }

    /// <summary>
    /// 所有商店的信息: 保存, 通知监听者
    /// </summary>
    public static void RespondAllShopData(MUSocketConnectEventArgs e)
    {
        AllShopInfoData data = DataHelperEx.BytesToObject<AllShopInfoData>(e.bytesData, 0, e.bytesData.Length);
        // A null decode, or a null list, is replaced with an empty one, so once a reply has
        // arrived neither AllShopInfo nor its list is ever null; an empty list makes HasStoreOpen
        // false.
        if (null == data)
        {
            data = new AllShopInfoData();
        }
        if (null == data.ShopInfoList)
        {
            data.ShopInfoList = new List<ShopInfoData>();
        }
        instance.AllShopInfo = data;
        // Listeners run only after the new data is stored, so anything they read is already
        // current.
        instance.NotifyShopInfoChange();
    }

    public static void RequestFrequentlyUsedGoods()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_GETFREQUENTLYUSEDGOODS);
    }

    /// <summary>
    /// 常用物品: 每个字段一个物品ID
    /// </summary>
    public static void RespondFrequentlyUsedGoods(MUSocketConnectEventArgs e)
    {
        // The list is cleared first, so a reply with no fields leaves it empty. Fields that are
        // not numbers, or are 0 or less, are skipped: "101","abc","0","205" gives [101, 205].
        instance.FrequentlyUsedGoodsIDs.Clear();
        if (null == e.fields)
        {
            return;
        }
        for (int i = 0; i < e.fields.Length; i++)
        {
            int goodsID;
            if (int.TryParse(e.fields[i], out goodsID) && goodsID > 0)
            {
                instance.FrequentlyUsedGoodsIDs.Add(goodsID);
            }
        }
    }

    public void AddShopInfoChangeListener(Action listener)
    {
        // Null and duplicate listeners are ignored, so each listener runs at most once per
        // notification.
        if (null != listener && !m_ShopInfoChangeListeners.Contains(listener))
        {
            m_ShopInfoChangeListeners.Add(listener);
        }
    }

    public void RemoveShopInfoChangeListener(Action listener)
    {
        m_ShopInfoChangeListeners.Remove(listener);
    }

    private void NotifyShopInfoChange()
    {
        // A listener may remove itself (its window closes), so the list is copied first.
        List<Action> listeners = new List<Action>(m_ShopInfoChangeListeners);
        for (int i = 0; i < listeners.Count; i++)
        {
            // An exception thrown by one listener is logged and does not stop the listeners after
            // it.
            try
            {
                listeners[i]();
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
    }

    public ShopInfoData GetShopInfoData(int shopID)
    {
        if (null == AllShopInfo || null == AllShopInfo.ShopInfoList)
        {
            return null;
        }
        // Returns the first entry whose Id matches, or null if there is none or no data has
        // arrived yet.
        for (int i = 0; i < AllShopInfo.ShopInfoList.Count; i++)
        {
            if (null != AllShopInfo.ShopInfoList[i] && AllShopInfo.ShopInfoList[i].Id == shopID)
            {
                return AllShopInfo.ShopInfoList[i];
            }
        }
        return null;
    }

    #endregion

    #region 商店商品

    /// <summary>
    /// 查询一个商店的商品 (CHAXUNSHANGCHENGINFO)
    /// </summary>
    public void RequestStoreDataList(StoreType storeType)
    {
        Super.ShowNetWaiting();
        // The wait indicator is shown before sending. The body is "roleID:storeType": role 12345
        // asking for Bind sends "12345:2".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.roleData.RoleID, (int)storeType), CMD_CHAXUNSHANGCHENGINFO);
    }

    /// <summary>
    /// 商店商品到了 (查询或刷新): 交给商城窗口
    /// </summary>
    public void GetStoreDataListBack(RespondFreshShopItemsData data)
    {
        // The data is stored even when the window is closed; only an open window is refreshed.
        storeData = data;
        GameStoreBaseUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
        if (null != logic && logic.isOpen())
        {
            logic.InitStorePanel(data);
        }
    }

    /// <summary>
    /// 购买成功: 提示, 重新查询这个商店(剩余购买次数会变), 通知商城窗口
    /// </summary>
    public void BuyGoodsBack(ResponseShopBuy data)
    {
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        // The query is repeated for the shop type of the last items received; if nothing has been
        // received, no query is sent.
        if (null != storeData)
        {
            RequestStoreDataList((StoreType)storeData.nShopType);
        }
        GameStoreBaseUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
        if (null != logic && logic.isOpen())
        {
            logic.BuySuccessCallBack();
        }
    }

    #endregion

    #region 跨服商店

    public void RequestKuaFuStoreDataList()
    {
        Super.ShowNetWaiting();
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_QUERY_SECRETSTORE_ITEMS);
    }

    public void GetStoreDataListBack(RespondKFSecretStoreData data)
    {
        kuaFuStoreData = data;
        KuaFuStoreUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KuaFuStore) as KuaFuStoreUILogic;
        if (null != logic && logic.isOpen())
        {
            logic.InitStorePanel(data);
        }
    }

    /// <summary>
    /// 跨服商店购买成功: 提示, 重新查询商品
    /// </summary>
    public void BuyGoodsBack(RespondKFSecretStoreBuy data)
    {
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        // Unlike the regular store, the cross-server list is always queried again, and the
        // refreshed list reaches the window through GetStoreDataListBack.
        RequestKuaFuStoreDataList();
    }

    public KFSecretStoreData GetKuaFuStoreDataByMallID(int mallID)
    {
        if (null == kuaFuStoreData || null == kuaFuStoreData.commoditys)
        {
            return null;
        }
        // Matches on NewMallID and returns the first hit, or null if there is no cached list or no
        // match.
        for (int i = 0; i < kuaFuStoreData.commoditys.Count; i++)
        {
            if (null != kuaFuStoreData.commoditys[i] && kuaFuStoreData.commoditys[i].NewMallID == mallID)
            {
                return kuaFuStoreData.commoditys[i];
            }
        }
        return null;
    }

    #endregion

    #region 直购

    public void RequestZhiGouHuoDongDataList()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_ZHIGOUHUODONGLIST);
    }

    /// <summary>
    /// 问服务器这个直购能否购买 (CANBUYZHIGOU)
    /// </summary>
    public void RequestCanBuyZhiGouItem(int zhiGouID)
    {
        // The body is "roleID:zhiGouID", for example "12345:8".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.roleData.RoleID, zhiGouID), CMD_CANBUYZHIGOU);
    }

    /// <summary>
    /// 充值(充神石)的支付结果: 成功时提示, 并重新取直购列表
    /// </summary>
    public void PaySuccessCallBack(bool success, int zhigouID, string jsonMsg)
    {
        // A failed payment returns at once, with no hint and no refresh.
        if (!success)
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        RequestZhiGouHuoDongDataList();
    }

    #endregion
}
