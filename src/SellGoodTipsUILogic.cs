using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 出售物品提示
/// </summary>
public class SellGoodTipsUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static SellGoodTipsUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SellGoodTipsUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_SELLGOODTIPS_PATH);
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
        Close();
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 要卖的物品
    /// </summary>
    public GoodsData m_Goods;

    /// <summary>
    /// 卖给的求购(为 null 时只按 m_Goods 显示)
    /// </summary>
    public RequestBuyGood m_RequestBuyGood;

    /// <summary>
    /// 把物品卖进求购 request；request 为 null 时清空
    /// </summary>
    public void InitSellDlg(RequestBuyGood request)
    {
        m_RequestBuyGood = request;
        if (request == null)
        {
            return;
        }
        m_Goods = GoodsManager.GetGoodsDataByDbID(request.nDBID);
        UILabel num = GetLabel("Num_Lbl");
        if (num != null)
        {
            num.text = string.Format("{0}/{1}", request.nCurNumBuy, request.nNumBuy);
        }
    }
}
