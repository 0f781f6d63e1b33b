/*
 * Lets the player put one goods item up for sale at a diamond price. ShowSellDlg sets the item and
 * clears the reference prices, and InitOtherSaleFormServer takes the prices other sellers ask. The
 * static Instance gives callers the open window until Close clears it. OnUILoadFinish redraws both
 * in case the data came before the controls loaded, and the confirm button sends the sale with the
 * typed price and closes the window.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 物品上架: 要卖的物品, 别人卖同样物品的最低价(参考价), 输入的钻石售价; 确定时上架(SALEGOODS2)
/// </summary>
public class PutonSaleTipsUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static PutonSaleTipsUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_IconParent = "IconParent";
    private const string n_GoodsName = "GoodsName";
    private const string n_CanKaoPrice = "CanKaoPrice";
    private const string n_PriceInput = "PriceInput";
    private const string n_SureBtn = "SureBtn";

    /// <summary>
    /// 上架时物品的位置
    /// </summary>
    private const int SALE_SITE = -1;

    private TMButton m_CloseBtn;
    private GameObject m_IconParent;
    private UILabel m_GoodsName;
    private UILabel m_CanKaoPrice;
    private UIInput m_PriceInput;
    private TMButton m_SureBtn;
    private GoodsIcon m_GoodsIcon;

    public PutonSaleTipsUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PutOnSale;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Set here so that data can be passed to the window while it is still loading.
        Instance = this;
        LoadUIByPath(UIConst.UI_PUTONSALETIPS_PATH);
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
        m_IconParent = GetGameObject(n_IconParent);
        m_GoodsName = GetLabel(n_GoodsName);
        m_CanKaoPrice = GetLabel(n_CanKaoPrice);
        m_PriceInput = GetUIInput(n_PriceInput);
        m_SureBtn = GetTMButton(n_SureBtn);
        if (m_SureBtn != null)
        {
            m_SureBtn.MouseLeftButtonUp = OnSureBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshGoods();
        RefreshCanKaoPrice();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    public override void Close()
    {
        Instance = null;
        // Dropped so that the next open builds a new icon in the freshly loaded prefab.
        m_GoodsIcon = null;
        base.Close();
    }

    /// <summary>
    /// 上架: 售价(钻石)要大于0
    /// </summary>
    private void OnSureBtnClick(GameObject go)
    {
        // With no input control the price counts as 0, which the check below rejects with a hint.
        int price = m_PriceInput != null ? ConvertExt.SafeConvertToInt32(m_PriceInput.value) : 0;
        if (m_SaleGoods == null)
        {
            return;
        }
        if (price <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGSHURUSHOUJIA"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // Sends the item's Id and its whole GCount, with SALE_SITE as the position; the zeros are
        // passed as they stand.
        GameInstance.Game.SpriteSaleGoods(m_SaleGoods.Id, SALE_SITE, 0, price, 0, m_SaleGoods.GCount);
        Close();
    }

    private void RefreshGoods()
    {
        if (m_SaleGoods == null || m_GoodsName == null)
        {
            return;
        }
        m_GoodsName.text = GoodVOLogic.GetGoodsNameByID(m_SaleGoods.GoodsID, true);
        // The icon is created once per open, and later calls only point it at the new goods.
        if (m_GoodsIcon == null && m_IconParent != null)
        {
            m_GoodsIcon = GetGoodsIcon(null);
            m_GoodsIcon.SetIconParent(m_IconParent.transform);
        }
        if (m_GoodsIcon != null)
        {
            m_GoodsIcon.goodsData = m_SaleGoods;
        }
    }

    /// <summary>
    /// 参考价: 别人卖的最低价, 没有人卖时为"-"
    /// </summary>
    private void RefreshCanKaoPrice()
    {
        if (m_CanKaoPrice == null)
        {
            return;
        }
        // -1 means no price seen yet; for prices 30, 12, 20 the result is 12, and an empty list
        // shows "-".
        int lowest = -1;
        for (int i = 0; i < m_OtherSalePrices.Count; i++)
        {
            if (lowest < 0 || m_OtherSalePrices[i] < lowest)
            {
                lowest = m_OtherSalePrices[i];
            }
        }
        m_CanKaoPrice.text = lowest >= 0 ? lowest.ToString() : "-";
    }

    /// <summary>
    /// 别人在卖的同类物品价格, 和要上架的物品
    /// </summary>
    public List<int> m_OtherSalePrices = new List<int>();
    public GoodsData m_SaleGoods;

    public void InitOtherSaleFormServer(List<int> prices)
    {
        // A null list becomes an empty one, so RefreshCanKaoPrice never loops over null.
        m_OtherSalePrices = prices ?? new List<int>();
        RefreshCanKaoPrice();
    }

    public void ShowSellDlg(GoodsData goods)
    {
        m_SaleGoods = goods;
        // Prices from the previous item are dropped until InitOtherSaleFormServer supplies new
        // ones.
        m_OtherSalePrices = new List<int>();
        RefreshGoods();
        RefreshCanKaoPrice();
    }
}
