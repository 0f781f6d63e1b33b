/*
 * Shows the merge-store goods together with how many times each was bought. After the load it asks
 * for the store's open time and sends the role ID on 3301. ReturnGetItemInfo pairs the bought
 * counts in the reply with every store-table row, and builds or reuses one row per goods. A row's
 * buy button opens BoxAwardUILogic with the whole list and that goods' ID. BuySuccessRefresh then
 * hints the result and, if the window is still open, asks for the counts again so the rows redraw.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 合服活动-商店: one row per goods of HeFuHuoDongStore.xml (ItemGrid, rows cloned from ItemPrefab, named by
/// the goods' ID): the goods, the price and the old price, bought/limit; a row's BuyBtn opens the goods' box
/// (BoxAwardUILogic), whose buy button buys (3300).
/// </summary>
public class HeFuHuoDongStoreUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ItemGrid = "ItemGrid";
    private const string n_ItemPrefab = "ItemPrefab";

    // 合服商店各物品已买的次数(HeFuHuoDongStoreItemBuyInfo), 回复 ColorfulGiftShopLimitRes
    private const int CMD_HEFUSTORE_ITEM_BUY_INFO = 3301;

    private TMButton m_CloseBtn;
    private UIGrid m_ItemGrid;
    private GameObject m_ItemPrefab;

    public HeFuHuoDongStoreUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_HEFUHUODONGSTORE_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_ItemGrid = GetGrid(n_ItemGrid);
        m_ItemPrefab = GetGameObject(n_ItemPrefab);
        m_ItemPrefab.SetActive(false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // 商店的开放时间(买的时候要看活动是否结束)和已买的次数
        HeFuHuoDongDataManager.RequestHeFuHuodongOpenTime(HeFuHuoDongType.HuoDongLeiXing_HeFuStore);
        // The counts reply drives all drawing, so the grid stays empty until it arrives.
        RequestItemBuyInfo();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private void RequestItemBuyInfo()
    {
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_HEFUSTORE_ITEM_BUY_INFO);
    }

    /// <summary>
    /// 合服商店的购买结果和限购信息
    /// </summary>
    public ColorfulGiftBGRes m_BuyResult;
    public ColorfulGiftShopLimitRes m_LimitInfo;

    /// <summary>
    /// 购买结果: 0 成功(再要已买的次数), 负数提示错误
    /// </summary>
    public void BuySuccessRefresh(ColorfulGiftBGRes res)
    {
        m_BuyResult = res;
        // Any negative Res is shown as a MergeActivityErrorCode; zero and positive values both
        // count as a purchase.
        if (res.Res < 0)
        {
            HeFuRecordUpManager.Instance.ShowErrorCodeMsg((MergeActivityErrorCode)res.Res);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        // The recount is skipped when the window is closed, since ReturnGetItemInfo would draw
        // nothing then.
        if (isOpen())
        {
            RequestItemBuyInfo();
        }
    }

    public void ReturnGetItemInfo(ColorfulGiftShopLimitRes res)
    {
        // The reply is stored before the open check, so the last one is kept even while the window
        // is closed.
        m_LimitInfo = res;
        if (res == null || !isOpen())
        {
            return;
        }
        Dictionary<int, int> bought = new Dictionary<int, int>();
        // A goods missing from Limits counts as bought 0 times, and a repeated ID keeps its last
        // Num.
        for (int i = 0; res.Limits != null && i < res.Limits.Count; i++)
        {
            bought[res.Limits[i].ID] = res.Limits[i].Num;
        }
        List<ShopItemData> items = new List<ShopItemData>();
        foreach (var kv in ConfigVO<HeFuHuoDongStoreVO>.Instance.GetData())
        {
            ShopItemData item = new ShopItemData();
            item.ShopDataID = kv.Key;
            bought.TryGetValue(kv.Key, out item.BuyTimes);
            items.Add(item);
        }
        for (int i = 0; i < items.Count; i++)
        {
            // Every row gets the full list, so the box it opens receives all goods, not just its
            // own.
            ShowItem(items, items[i]);
        }
        m_ItemGrid.Reposition();
    }

    /// <summary>
    /// 一件商品的行
    /// </summary>
    private void ShowItem(List<ShopItemData> items, ShopItemData item)
    {
        HeFuHuoDongStoreVO vo = ConfigVO<HeFuHuoDongStoreVO>.Instance.GetData(item.ShopDataID);
        // Rows are named by goods ID and found again by that name, so a redraw reuses rows instead
        // of cloning new ones. For example, goods 12 lives in child "12".
        Transform old = m_ItemGrid.transform.Find(item.ShopDataID.ToString());
        GameObject row = old != null ? old.gameObject : NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemPrefab);
        row.name = item.ShopDataID.ToString();
        row.SetActive(true);
        GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsListText(UIHelper.ParseRewardGoodsList(vo.jiangli));
        GetLabel("PriceLabel", row).text = vo.useMoneyNum.ToString();
        GetLabel("OldPriceLabel", row).text = vo.oldMoneyNum.ToString();
        // For example, 2 bought against a limit of 5 shows 2/5.
        GetLabel("NumLabel", row).text = string.Format("{0}/{1}", item.BuyTimes, vo.goumaicishu);
        // Assigning the handler replaces the one from the last redraw, so a reused row does not
        // stack clicks.
        GetTMButton("BuyBtn", row).MouseLeftButtonUp = delegate(GameObject s)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BoxAwardUI, true, false, true, true, null);
            BoxAwardUILogic box = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BoxAwardUI) as BoxAwardUILogic;
            // The list is handed over only if the box came up open.
            if (box != null && box.isOpen())
            {
                box.SetDataList(items, item.ShopDataID);
            }
        };
    }
}
