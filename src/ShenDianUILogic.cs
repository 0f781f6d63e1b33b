/*
 * Shows a full-screen shop: on load it shows the role's ThearchyElite and sends the role ID with
 * 10234, and InitData later fills one grid row per goods from the MsgGodTreasureShopRsp. Rows are
 * looked up by the goods' shop ID, so the same rows are reused when data arrives again.
 * AddItemBuyTimes keeps BuyTimesDic and the row's count label in step and refreshes the elite
 * label on every call.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神殿: the god treasure's shop, goods exchanged for the elite the draws give (EliteLabel); one row per goods
/// (ItemGrid, rows cloned from ItemPrefab, named by the goods' shop ID): the goods, its elite price,
/// exchanged/limit (BuyTimes), and ExchangeBtn exchanging (10230)
/// </summary>
public class ShenDianUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    // 神装商店数据(GODTREASURE_SHOP_INFO) "RoleID", 兑换(GODTREASURE_EXCHANGE_ITEM) "RoleID:ID": 请求与回复同一命令号
    private const int CMD_GODTREASURE_SHOP_INFO = 10234;
    private const int CMD_GODTREASURE_EXCHANGE_ITEM = 10230;

    private TMButton m_CloseBtn;

    public ShenDianUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenDian;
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
        LoadUIByPath(UIConst.UI_SHENDIAN_PATH);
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
        GetGameObject("ItemPrefab").SetActive(false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetLabel("EliteLabel").text = Global.Data.roleData.ThearchyElite.ToString();
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_GODTREASURE_SHOP_INFO);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 神装商店数据
    /// </summary>
    public MsgGodTreasureShopRsp ShopData;

    /// <summary>
    /// 一件商品的购买次数
    /// </summary>
    public class ItemBuyTimes
    {
        public int ID;
        public int BuyTimes;
        public int MaxBuyTimes;
        public int GoodsID;
    }

    /// <summary>
    /// 商品ID -> 购买次数
    /// </summary>
    public Dictionary<int, ItemBuyTimes> BuyTimesDic = new Dictionary<int, ItemBuyTimes>();

    /// <summary>
    /// 商店数据到了
    /// </summary>
    public void InitData(MsgGodTreasureShopRsp data)
    {
        ShopData = data;
        UIGrid grid = GetGrid("ItemGrid");
        // The loop condition guards against a null reply or null item list itself, so such a reply
        // sets ShopData to null, adds no rows and only repositions the grid.
        for (int i = 0; data != null && data.m_items != null && i < data.m_items.Count; i++)
        {
            MsgGodTreasureShopItem item = data.m_items[i];
            // Finding the row by its name, which is set to the shop ID just below, lets a later
            // reply update existing rows instead of cloning duplicates.
            Transform old = grid.transform.Find(item.m_id.ToString());
            GameObject row = old != null ? old.gameObject : NGUITools.AddChild(grid.gameObject, GetGameObject("ItemPrefab"));
            row.name = item.m_id.ToString();
            row.SetActive(true);
            GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsNameByID(item.m_goodsId);
            GetLabel("PriceLabel", row).text = item.m_price.ToString();
            // item is declared inside the loop body, so each lambda captures its own row's item
            // and sends that shop ID, not the last one.
            GetTMButton("ExchangeBtn", row).MouseLeftButtonUp = (GameObject go) =>
            {
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, item.m_id), CMD_GODTREASURE_EXCHANGE_ITEM);
            };
            AddItemBuyTimes(item.m_id, item.m_buyTimes, item.m_maxBuyTimes, item.m_goodsId);
        }
        // Re-arranges the grid's children once all rows have been added or updated.
        grid.Reposition();
    }

    /// <summary>
    /// 兑换成功：这件商品已买的次数和上限
    /// </summary>
    public void AddItemBuyTimes(int id, int buyTimes, int maxBuyTimes, int goodsID)
    {
        ItemBuyTimes item = null;
        // Creates the entry the first time an ID is seen, then overwrites counts and goods ID on
        // every call, so repeated calls leave one entry per shop ID.
        if (!BuyTimesDic.TryGetValue(id, out item))
        {
            item = new ItemBuyTimes();
            item.ID = id;
            BuyTimesDic.Add(id, item);
        }
        item.BuyTimes = buyTimes;
        item.MaxBuyTimes = maxBuyTimes;
        item.GoodsID = goodsID;
        // When the row does not exist yet only the dictionary and the elite label change;
        // otherwise e.g. buyTimes 2 and maxBuyTimes 5 show 2/5.
        Transform row = GetGrid("ItemGrid").transform.Find(id.ToString());
        if (row != null)
        {
            GetLabel("BuyTimes", row.gameObject).text = string.Format("{0}/{1}", buyTimes, maxBuyTimes);
        }
        GetLabel("EliteLabel").text = Global.Data.roleData.ThearchyElite.ToString();
    }
}
