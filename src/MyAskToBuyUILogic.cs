/*
 * Shows the player's own buy requests and lets them add or withdraw one. Once the layout loads,
 * the row template is hidden and opcode 1904 is sent with the role ID. Server replies come in
 * through InitAskGoodList, AddAskGoodResponse and RemoveAskGoodResponse, which change
 * m_AskGoodList and rebuild the grid from it. Adding sends role ID, goods ID, count and price,
 * joined by colons, as 1901. Each row's remove button sends role ID and that row's nDBID as 1903.
 * Instance lets reply handlers reach the open window, and Close sets it back to null.
 */
using Server.Data;
using AldaRix.Common;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 我的求购: 自己的求购 (物品, 已收到/要的数量, 每个出的钻石, 1904), 撤掉一个 (1903); 按物品名、数量和价钱加一个求购 (1901)
/// </summary>
public class MyAskToBuyUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MyAskToBuyUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_AskGrid = "AskGrid";
    private const string n_AskItem = "AskItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Num_Lbl = "Num_Lbl";
    private const string n_Price_Lbl = "Price_Lbl";
    private const string n_RemoveBtn = "RemoveBtn";
    private const string n_GoodsInput = "GoodsInput";
    private const string n_NumInput = "NumInput";
    private const string n_PriceInput = "PriceInput";
    private const string n_AddBtn = "AddBtn";

    private const int CMD_REQUESTBUY_ADDGOOD = 1901;
    private const int CMD_REQUESTBUY_REMOVE = 1903;
    private const int CMD_REQUESTBUY_MYGOODLIST = 1904;

    private TMButton m_CloseBtn;
    private UIInput m_GoodsInput;
    private UIInput m_NumInput;
    private UIInput m_PriceInput;

    public MyAskToBuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Reopening while already open closes first, so the window starts fresh.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Set before the list request goes out, so the handlers for its replies can find this
        // window through Instance.
        Instance = this;
        LoadUIByPath(UIConst.UI_MYASKTOBUY_PATH);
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
        m_GoodsInput = GetUIInput(n_GoodsInput);
        m_NumInput = GetUIInput(n_NumInput);
        m_PriceInput = GetUIInput(n_PriceInput);
        GetTMButton(n_AddBtn).MouseLeftButtonUp = OnAddBtnClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The row template stays hidden; RefreshList clones it once for each request.
        GetGameObject(n_AskItem).SetActive(false);
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_REQUESTBUY_MYGOODLIST);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 加一个求购: 名字是输入的那件物品, 数量和每个的钻石都要大于0
    /// </summary>
    private void OnAddBtnClick(GameObject go)
    {
        // A goodsID of 0 means not found. The loop stops at the first goods whose Title equals the
        // trimmed input exactly, so input " Sword " matches the Title "Sword".
        int goodsID = 0;
        string name = m_GoodsInput.value.Trim();
        ListView<GoodVO> goods = ConfigVO<GoodVO>.Instance.GetDataList();
        for (int i = 0; i < goods.Count && goodsID == 0; i++)
        {
            if (goods[i].Title == name)
            {
                goodsID = goods[i].ID;
            }
        }
        // Whatever SafeConvertToInt32 returns for count and price is checked below, and zero or
        // negative values are refused.
        int num = Global.SafeConvertToInt32(m_NumInput.value);
        int price = Global.SafeConvertToInt32(m_PriceInput.value);
        // An unknown name, or a count or price below 1, shows the hint stored under key -1 and
        // sends nothing.
        if (goodsID <= 0 || num <= 0 || price <= 0)
        {
            Super.HintMainText(RequestBuyError_Code.error_str[-1]);
            return;
        }
        // For role 7 asking for 5 of goods 1001 at 20 diamonds each, the payload is "7:1001:5:20".
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", Global.Data.RoleID, goodsID, num, price), CMD_REQUESTBUY_ADDGOOD);
    }

    /// <summary>
    /// 自己的求购
    /// </summary>
    public List<RequestBuyGood> m_AskGoodList = new List<RequestBuyGood>();

    public void InitAskGoodList(List<RequestBuyGood> list)
    {
        // A null reply becomes an empty list, so the later Add, RemoveAt and Count calls have a
        // list to work on.
        m_AskGoodList = list ?? new List<RequestBuyGood>();
        RefreshList();
    }

    /// <summary>
    /// 新加了一条求购
    /// </summary>
    public void AddAskGoodResponse(RequestBuyGood good)
    {
        if (good != null)
        {
            // A null reply only triggers a redraw.
            m_AskGoodList.Add(good);
        }
        RefreshList();
    }

    /// <summary>
    /// 撤掉了求购 dbID
    /// </summary>
    public void RemoveAskGoodResponse(long dbID)
    {
        // Walks backwards so RemoveAt does not skip the next entry; every entry with that nDBID is
        // removed, not just the first.
        for (int i = m_AskGoodList.Count - 1; i >= 0; i--)
        {
            if (m_AskGoodList[i].nDBID == dbID)
            {
                m_AskGoodList.RemoveAt(i);
            }
        }
        RefreshList();
    }

    private void RefreshList()
    {
        GameObject grid = GetGameObject(n_AskGrid);
        // Rows are rebuilt from scratch each time, so the grid always matches m_AskGoodList.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_AskGoodList.Count; i++)
        {
            RequestBuyGood ask = m_AskGoodList[i];
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_AskItem));
            // Row objects are named by their request's database ID.
            go.name = ask.nDBID.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = GoodsManager.GetGoodsNameByID(ask.nGoodID);
            // Received over wanted: 3 received of 10 asked shows "3/10".
            GetLabel(n_Num_Lbl, go).text = string.Format("{0}/{1}", ask.nCurNumBuy, ask.nNumBuy);
            GetLabel(n_Price_Lbl, go).text = ask.nPrice.ToString();
            // ask is declared inside the loop, so each button captures its own request. The row
            // only disappears when RemoveAskGoodResponse is later called with that ID.
            GetTMButton(n_RemoveBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, ask.nDBID), CMD_REQUESTBUY_REMOVE);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
