/*
 * Fills two grids from one hidden template item. The first holds sellable bag goods, where a click
 * opens the listing window, and the second holds the player's own goods on sale, where a click
 * shows a tip. OnUILoadFinish draws from the data already held, then asks the server for the
 * self-sale list again. ShowSellingList can be called at any time to redraw both grids and the
 * on-sale count.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 交易行出售: 背包里能卖的物品(点一个打开上架), 自己在卖的物品(SELFSALEGOODSLIST2, 点一个看它的售价)
/// </summary>
public class SellUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static SellUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_BagGrid = "BagGrid";
    private const string n_SellingGrid = "SellingGrid";
    private const string n_GoodsItem = "GoodsItem";
    private const string n_SellingNum = "SellingNum";

    private TMButton m_CloseBtn;
    private GameObject m_BagGrid;
    private GameObject m_SellingGrid;
    private GameObject m_GoodsItem;
    private UILabel m_SellingNum;
    private List<GameObject> m_BagItems = new List<GameObject>();
    private List<GameObject> m_SellingItems = new List<GameObject>();

    public SellUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_Sell;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_SELL_PATH);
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
        m_BagGrid = GetGameObject(n_BagGrid);
        m_SellingGrid = GetGameObject(n_SellingGrid);
        m_GoodsItem = GetGameObject(n_GoodsItem);
        if (m_GoodsItem != null)
        {
            m_GoodsItem.SetActive(false);
        }
        m_SellingNum = GetLabel(n_SellingNum);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowSellingList();
        // The redraw above uses the data already held; this call asks the server for a fresh
        // self-sale list.
        GameInstance.Game.SpriteGetSelfSaleGoodsList2();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        // Emptied so that a later open does not start with the row references from this one.
        m_BagItems.Clear();
        m_SellingItems.Clear();
        base.Close();
    }

    /// <summary>
    /// 显示自己在卖的物品
    /// </summary>
    public bool m_IsShowSelling = false;

    /// <summary>
    /// 背包里能卖的物品(没穿着, 没绑定)和自己在卖的物品
    /// </summary>
    public void ShowSellingList()
    {
        m_IsShowSelling = true;
        List<GoodsData> bagGoods = new List<GoodsData>();
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        for (int i = 0; goodsList != null && i < goodsList.Count; i++)
        {
            // Only goods with Using and Binding both 0 or less are offered, so worn or bound goods
            // are left out.
            if (goodsList[i].Using <= 0 && goodsList[i].Binding <= 0)
            {
                bagGoods.Add(goodsList[i]);
            }
        }
        ShowGoods(m_BagGrid, m_BagItems, bagGoods, delegate (GoodsIcon icon, GoodsData goods)
        {
            PlayZone.GetInstance().OpenWuPinShangJiaWindow(goods);
        });
        // A null sale list counts as empty, so the on-sale count reads 0.
        List<GoodsData> selling = Global.Data.SaleGoodsDataList ?? new List<GoodsData>();
        ShowGoods(m_SellingGrid, m_SellingItems, selling, delegate (GoodsIcon icon, GoodsData goods)
        {
            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SelfOnSale, goods);
        });
        if (m_SellingNum != null)
        {
            m_SellingNum.text = selling.Count.ToString();
        }
    }

    /// <summary>
    /// 列表的每一项: 以物品的DbID为名, 里面是物品图标
    /// </summary>
    private void ShowGoods(GameObject grid, List<GameObject> items, List<GoodsData> goodsList, System.Action<GoodsIcon, GoodsData> onClick)
    {
        ClearGoodsItems(items);
        if (grid == null || m_GoodsItem == null)
        {
            return;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            GoodsData goods = goodsList[i];
            // Each goods item clones the template m_GoodsItem, which itself stays hidden.
            GameObject item = NGUITools.AddChild(grid, m_GoodsItem);
            item.SetActive(true);
            // Rows are named after the goods Id.
            item.name = goods.Id.ToString();
            GoodsIcon icon = GetGoodsIcon(goods);
            icon.SetIconParent(item.transform);
            // goods and icon are declared inside each iteration, so every handler gets its own
            // pair.
            icon.OnMouseButtonUp = delegate (GameObject go) { onClick(icon, goods); };
            items.Add(item);
        }
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        if (uiGrid != null)
        {
            // Lays the rows out on the grid's next update rather than at once.
            uiGrid.repositionNow = true;
        }
    }
}
