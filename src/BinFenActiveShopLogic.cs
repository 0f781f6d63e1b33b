/*
 * Lists the activation shop's goods and opens the buy box for one of them. Loading the layout asks
 * for config 2. InitStatic then builds m_Items from BinFenActiveShopData with nothing bought, and
 * RecInfoData fills each item's BuyTimes from the personal limits; both end in ShowItems, which
 * reuses or clones one row per item. InitStatic must come before RecInfoData, because counts land
 * only on items already in the list and a later InitStatic resets them to zero. After a purchase,
 * BuySuccess requests the goods info again.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 激活商城: one row per goods of the shop table the server sends (ItemGrid, rows cloned from ItemPrefab, named
/// by the goods' ID): the goods, the price and the old price, bought/limit; a row's BuyBtn opens the goods' box
/// (BoxAwardUILogic), whose buy button buys (3071).
/// </summary>
public class BinFenActiveShopLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ItemGrid = "ItemGrid";
    private const string n_ItemPrefab = "ItemPrefab";

    private TMButton m_CloseBtn;
    private UIGrid m_ItemGrid;
    private GameObject m_ItemPrefab;

    public BinFenActiveShopLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop;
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
        LoadUIByPath(UIConst.UI_BINFENACTIVESHOP_PATH);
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
        // 商店表, 到了之后要个人的购买次数
        GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(2);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private ColorfulGiftShopLimitRes m_LimitData;

    /// <summary>
    /// 商品及已买的次数 (the box's list)
    /// </summary>
    private List<ShopItemData> m_Items = new List<ShopItemData>();

    /// <summary>
    /// 商店静态内容 (after the shop table arrived): a row per goods, nothing bought until the personal limits come.
    /// </summary>
    public void InitStatic()
    {
        m_Items.Clear();
        // With no table the list stays empty and no rows are drawn.
        if (BinFenActiveShopData.colorfulShopTable == null)
        {
            return;
        }
        foreach (var kv in BinFenActiveShopData.colorfulShopTable)
        {
            ShopItemData item = new ShopItemData();
            item.ShopDataID = kv.Key;
            m_Items.Add(item);
        }
        ShowItems();
    }

    /// <summary>
    /// 个人购买次数
    /// </summary>
    public void RecInfoData(ColorfulGiftShopLimitRes data)
    {
        m_LimitData = data;
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Each count is reset first, so an item absent from Limits shows 0; if an ID appears
            // twice, the last entry wins.
            m_Items[i].BuyTimes = 0;
            // The null check sits in the loop condition, so a null Limits leaves every count at 0.
            for (int j = 0; data.Limits != null && j < data.Limits.Count; j++)
            {
                if (data.Limits[j].ID == m_Items[i].ShopDataID)
                {
                    m_Items[i].BuyTimes = data.Limits[j].Num;
                }
            }
        }
        ShowItems();
    }

    /// <summary>
    /// 购买成功: 再要个人购买次数
    /// </summary>
    public void BuySuccess(ColorfulGiftBGRes data)
    {
        Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"), 0, MainHintLogic.HintIconType.Goods);
        // Counts are not raised locally; this only requests the goods info again.
        GameInstance.Game.CMD_SPR_CG_GET_GOODS_INFO();
    }

    private void ShowItems()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            ShopItemData item = m_Items[i];
            // Items are built from this same table, so the lookup finds each entry as long as the
            // table is not replaced between InitStatic and this call.
            ColorfulShopTable vo = BinFenActiveShopData.GetShopVO(item.ShopDataID);
            // Rows are reused by their ID name, so a rerun updates rows rather than adding more.
            Transform old = m_ItemGrid.transform.Find(item.ShopDataID.ToString());
            GameObject row = old != null ? old.gameObject : NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemPrefab);
            row.name = item.ShopDataID.ToString();
            row.SetActive(true);
            GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsListText(vo.jiangli);
            GetLabel("PriceLabel", row).text = vo.useMoneyNum.ToString();
            GetLabel("OldPriceLabel", row).text = vo.oldMoneyNum.ToString();
            // The text shows bought over limit; for example, 1 bought of 3 gives "1/3".
            GetLabel("NumLabel", row).text = string.Format("{0}/{1}", item.BuyTimes, vo.goumaicishu);
            // This replaces the previous click handler. item is a per-iteration local, so each
            // button keeps its own goods.
            GetTMButton("BuyBtn", row).MouseLeftButtonUp = delegate(GameObject s)
            {
                // The box window is opened first and its instance fetched afterwards; data is
                // passed only when that instance exists and reports itself open.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BoxAwardUI, true, false, true, true, null);
                BoxAwardUILogic box = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BoxAwardUI) as BoxAwardUILogic;
                if (box != null && box.isOpen())
                {
                    // The box receives this window's own m_Items list, not a copy, together with
                    // the clicked goods' ID.
                    box.SetDataList(m_Items, item.ShopDataID);
                }
            };
        }
        m_ItemGrid.Reposition();
    }
}
