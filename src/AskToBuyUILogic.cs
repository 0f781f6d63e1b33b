/*
 * Full-screen list of buy requests. When the prefab loads, it hides the AskItem template and sends
 * command 1900 with the role ID. The reply reaches InitAskItemList through Instance. Each row's
 * SellBtn sends 1905 with the role ID and the request's DBID. After a successful sale,
 * ProccessSellCallBack shows a hint and sends 1900 again, which rebuilds the grid.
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
/// 求购: 大家求购的物品 (求购的人, 物品, 已收到/要的数量, 每个出的钻石, 1900); 卖给一个求购在出售物品提示里 (1905, 1902)
/// </summary>
public class AskToBuyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_AskGrid = "AskGrid";
    private const string n_AskItem = "AskItem";
    private const string n_Role_Lbl = "Role_Lbl";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Num_Lbl = "Num_Lbl";
    private const string n_Price_Lbl = "Price_Lbl";
    private const string n_SellBtn = "SellBtn";

    /// <summary>
    /// Command numbers sent to the server with SendData.
    /// </summary>
    private const int CMD_REQUESTBUY_GOODLIST = 1900;
    private const int CMD_REQUESTBUY_GET_SALEGOODS = 1905;

    private TMButton m_CloseBtn;

    public AskToBuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_AskToBuy;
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
        LoadUIByPath(UIConst.UI_ASKTOBUY_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_AskItem).SetActive(false);
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_REQUESTBUY_GOODLIST);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private CMD_SPR_REQUESTBUY_GOODLIST_S2C m_AskGoodList;

    /// <summary>
    /// 打开的求购界面
    /// </summary>
    public static AskToBuyUILogic Instance
    {
        // The as cast gives null when no window of this type is found or it is not an
        // AskToBuyUILogic.
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_AskToBuy) as AskToBuyUILogic; }
    }

    /// <summary>
    /// 求购列表 (the server's list of asked-for goods)
    /// </summary>
    public void InitAskItemList(CMD_SPR_REQUESTBUY_GOODLIST_S2C resp)
    {
        m_AskGoodList = resp;
        // A null list from the server counts as empty, which still clears the grid.
        List<RequestBuyGood> list = resp.requestBuyGoodList ?? new List<RequestBuyGood>();
        GameObject grid = GetGameObject(n_AskGrid);
        // Old rows are removed first, so a refresh after a sale does not duplicate entries.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < list.Count; i++)
        {
            RequestBuyGood ask = list[i];
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_AskItem));
            // Rows are named by the request's DBID, the same value Sell sends.
            go.name = ask.nDBID.ToString();
            go.SetActive(true);
            GetLabel(n_Role_Lbl, go).text = ask.strRoleName;
            GetLabel(n_Name_Lbl, go).text = GoodsManager.GetGoodsNameByID(ask.nGoodID);
            // Example: 3 received of 10 wanted shows "3/10".
            GetLabel(n_Num_Lbl, go).text = string.Format("{0}/{1}", ask.nCurNumBuy, ask.nNumBuy);
            GetLabel(n_Price_Lbl, go).text = ask.nPrice.ToString();
            // ask is declared inside the loop, so each button sells its own row's request.
            GetTMButton(n_SellBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                Sell(ask);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 卖给这个求购: 先取这个求购 (1905), 回来的打开出售物品提示
    /// </summary>
    private void Sell(RequestBuyGood ask)
    {
        // Example: role 1001 selling to request 77 sends "1001:77".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, ask.nDBID), CMD_REQUESTBUY_GET_SALEGOODS);
    }

    /// <summary>
    /// 出售给求购者成功: 列表再取一次
    /// </summary>
    public void ProccessSellCallBack()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_REQUESTBUY_GOODLIST);
    }
}
