/*
 * Lists items on sale in the trade market and lets the player open a buy tip for each one. Loading
 * the layout sends a list request using the static selectIndex and selectGoodsName for PAGE_COUNT
 * entries. InitGoodItemList then rebuilds the rows with one GoodsItem clone per sale, and each
 * icon's click shows the goods tip with its diamond price. The statics can be set before opening;
 * the name is cleared once a list arrives.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 交易行购买: 在卖的物品(MARKETGOODSLIST2)的名字, 钻石售价和卖家; 点物品图标在它的提示里购买(MARKETBUYGOODS2)
/// </summary>
public class BuyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_GoodsGrid = "GoodsGrid";
    private const string n_GoodsItem = "GoodsItem";
    private const string n_IconParent = "IconParent";
    private const string n_Name = "Name";
    private const string n_Price = "Price";
    private const string n_Seller = "Seller";

    /// <summary>
    /// 一次列出的物品数
    /// </summary>
    private const int PAGE_COUNT = 50;

    private TMButton m_CloseBtn;
    private GameObject m_GoodsGrid;
    private GameObject m_GoodsItem;
    private List<GameObject> m_Items = new List<GameObject>();

    public BuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_Buy;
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
        LoadUIByPath(UIConst.UI_BUY_PATH);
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
        m_GoodsGrid = GetGameObject(n_GoodsGrid);
        m_GoodsItem = GetGameObject(n_GoodsItem);
        if (m_GoodsItem != null)
        {
            m_GoodsItem.SetActive(false);
        }
    }

    public override void Close()
    {
        // Drops the row references, so a reopened window starts with an empty list.
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 新交易行 (the new trade layouts)
    /// </summary>
    public static bool isNewJiaoYi = true;

    /// <summary>
    /// 打开时选中的分类和要搜索的物品名 (set by the guide before opening)
    /// </summary>
    public static int selectIndex = 0;
    public static string selectGoodsName = string.Empty;

    private SaleGoodsSearchResultData m_SearchResult;

    public static BuyUILogic Instance
    {
        // Null when the window instance is absent or of another type.
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_Buy) as BuyUILogic; }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        SendGoodsListRequest();
    }

    /// <summary>
    /// 请求物品列表 of the selected category (and name)
    /// </summary>
    public void SendGoodsListRequest()
    {
        // Always asks from 0 for PAGE_COUNT entries; the name filter is whatever selectGoodsName
        // holds at that moment.
        GameInstance.Game.SpriteMarketGoodsList2(selectIndex, selectGoodsName, 0, PAGE_COUNT);
    }

    /// <summary>
    /// 物品列表: 每项以物品的DbID为名
    /// </summary>
    public void InitGoodItemList(SaleGoodsSearchResultData data)
    {
        m_SearchResult = data;
        // Cleared once a list arrives, so later requests are no longer filtered by that name.
        selectGoodsName = string.Empty;
        // ClearGoodsItems runs before the null checks, so it runs even for a null reply.
        ClearGoodsItems(m_Items);
        if (data == null || data.saleGoodsDataList == null || m_GoodsGrid == null || m_GoodsItem == null)
        {
            return;
        }
        for (int i = 0; i < data.saleGoodsDataList.Count; i++)
        {
            SaleGoodsData sale = data.saleGoodsDataList[i];
            GoodsData goods = sale.SalingGoodsData;
            GameObject item = NGUITools.AddChild(m_GoodsGrid, m_GoodsItem);
            item.SetActive(true);
            // Each row is named by the goods' Id, so it can be found from that database ID.
            item.name = goods.Id.ToString();
            GetLabel(n_Name, item).text = GoodVOLogic.GetGoodsNameByID(goods.GoodsID, true);
            GetLabel(n_Price, item).text = goods.SaleYuanBao.ToString();
            GetLabel(n_Seller, item).text = sale.RoleName;
            GoodsIcon icon = GetGoodsIcon(goods);
            icon.SetIconParent(GetGameObject(n_IconParent, item).transform);
            // goods and icon are per-iteration locals, so each handler shows its own item.
            icon.OnMouseButtonUp = delegate (GameObject go)
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.JiaoYiShuo, GoodsPriceUnitTypes.Zhuanshi, goods.SaleYuanBao, goods);
            };
            m_Items.Add(item);
        }
        UIGrid grid = m_GoodsGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // repositionNow has the grid lay out on its next update rather than at once.
            grid.repositionNow = true;
        }
    }
}
