/*
 * Shows one buy request's goods name, received and wanted counts, and price, and sells the
 * player's matching goods into it. InitSellDlg fills the labels and stores m_RequestBuyGood, which
 * the sell button reads later. Instance lets other code reach the open window and is cleared on
 * Close.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 出售物品提示: 卖给一个求购 (1905 回来的求购: 物品, 已收到/要的数量, 每个出的钻石); 出售按钮卖背包里的 (1902)
/// </summary>
public class SellGoodTipsUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static SellGoodTipsUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_SellBtn = "SellBtn";

    private const int CMD_REQUESTBUY_SALEGOOD = 1902;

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
        // Set in Open and cleared in Close, so it is non-null only while the window is open.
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
        GetTMButton(n_SellBtn).MouseLeftButtonUp = OnSellBtnClick;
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
    /// 卖给的求购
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
            // A null request leaves the labels showing the previous request, but the sell button
            // then does nothing.
            return;
        }
        GetLabel("Name_Lbl").text = GoodsManager.GetGoodsNameByID(request.nGoodID);
        UILabel num = GetLabel("Num_Lbl");
        if (num != null)
        {
            // For example, 3 of 10 received shows 3/10.
            num.text = string.Format("{0}/{1}", request.nCurNumBuy, request.nNumBuy);
        }
        GetLabel("Price_Lbl").text = request.nPrice.ToString();
    }

    /// <summary>
    /// 卖给这个求购: 背包里有的, 最多到它还要的数量
    /// </summary>
    private void OnSellBtnClick(GameObject go)
    {
        if (m_RequestBuyGood == null)
        {
            return;
        }
        // Sells what the bag holds, capped at what the request still wants. With 7 in the bag, 10
        // wanted and 3 received, min(7, 7) = 7; with 2 in the bag it sells 2; a filled request
        // gives 0 and only shows the hint.
        int count = Mathf.Min(GoodsManager.GetTotalGoodsCountByID(m_RequestBuyGood.nGoodID), m_RequestBuyGood.nNumBuy - m_RequestBuyGood.nCurNumBuy);
        if (count <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_SUOXUWUPINSHULIANG4635"));
            return;
        }
        // Sent as roleID:requestDBID:count under 1902, and the window closes without waiting for
        // the reply.
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.RoleID, m_RequestBuyGood.nDBID, count), CMD_REQUESTBUY_SALEGOOD);
        Close();
    }
}
