using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神殿
/// </summary>
public class ShenDianUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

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
    }

    /// <summary>
    /// 兑换成功：这件商品已买的次数和上限
    /// </summary>
    public void AddItemBuyTimes(int id, int buyTimes, int maxBuyTimes, int goodsID)
    {
        ItemBuyTimes item = null;
        if (!BuyTimesDic.TryGetValue(id, out item))
        {
            item = new ItemBuyTimes();
            item.ID = id;
            BuyTimesDic.Add(id, item);
        }
        item.BuyTimes = buyTimes;
        item.MaxBuyTimes = maxBuyTimes;
        item.GoodsID = goodsID;
        UILabel lbl = GetLabel("BuyTimes_" + id);
        if (lbl != null)
        {
            lbl.text = string.Format("{0}/{1}", buyTimes, maxBuyTimes);
        }
    }
}
