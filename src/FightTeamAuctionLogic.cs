/*
 * Shows one page of guild auction lots and sends the player's bids, buyouts and dividend claims to
 * the server. When the layout finishes loading, the row template is hidden, the page is reset to 0
 * and command 1469 asks for that page. The full reply comes in through setAllData, which stores
 * the lots, the dividend and the page numbers and then rebuilds the rows. Replies for a single lot
 * after a bid or buyout go through updateRankItemInfor. Prev and Next move m_PageIndex only within
 * m_PageCount, so paging does nothing until a reply has set the page count.
 */
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟拍卖: 这一页的拍品 (物品, 现价, 出价最高的人, 竞价, 一口价; 翻页), 竞拍 (1470), 一口价买 (1471); 可领的分红, 领取 (1473)
/// </summary>
public class FightTeamAuctionLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ItemGrid = "ItemGrid";
    private const string n_AuctionItem = "AuctionItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Price_Lbl = "Price_Lbl";
    private const string n_Bidder_Lbl = "Bidder_Lbl";
    private const string n_BidBtn = "BidBtn";
    private const string n_BuyBtn = "BuyBtn";
    private const string n_FenHong_Lbl = "FenHong_Lbl";
    private const string n_TakeBtn = "TakeBtn";
    private const string n_Page_Lbl = "Page_Lbl";
    private const string n_PrevBtn = "PrevBtn";
    private const string n_NextBtn = "NextBtn";

    private TMButton m_CloseBtn;

    public FightTeamAuctionLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An instance that is already open is closed first, so Open always starts from a closed
        // window.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FIGHTTEAMAUCTION_PATH);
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
        GetTMButton(n_TakeBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_PAIMAI_TAKE_FENGHONG);
        };
        GetTMButton(n_PrevBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            TurnPage(-1);
        };
        GetTMButton(n_NextBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            TurnPage(1);
        };
    }

    /// <summary>
    /// 翻到前一页或后一页 (有的话)
    /// </summary>
    private void TurnPage(int step)
    {
        // Bounds check: with 3 pages and m_PageIndex 2, a step of +1 gives 3, which is not below
        // m_PageCount, so nothing is sent. Before any reply m_PageCount is 0, so every step is
        // refused.
        if (m_PageIndex + step >= 0 && m_PageIndex + step < m_PageCount)
        {
            m_PageIndex += step;
            requestPaimaiInfoList();
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The row template stays in the layout only as the source for the copies made in
        // RefreshItems, so it is hidden.
        GetGameObject(n_AuctionItem).SetActive(false);
        m_PageIndex = 0;
        requestPaimaiInfoList();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 战盟拍卖功能是否开放
    /// </summary>
    public static bool IS_ENABLE = true;

    private const int CMD_PAIMAI_QUERY_INFO = 1469;
    private const int CMD_PAIMAI_BIDDING = 1470;
    private const int CMD_PAIMAI_BUY = 1471;
    private const int CMD_PAIMAI_TAKE_FENGHONG = 1473;

    /// <summary>
    /// 当前页的拍品
    /// </summary>
    public List<BangHuiPaiMaiItemUIInfo> m_ItemList = new List<BangHuiPaiMaiItemUIInfo>();

    /// <summary>
    /// 可领的分红
    /// </summary>
    public int m_FenHongMoney;

    public int m_PageIndex;
    public int m_PageCount;

    /// <summary>
    /// 请求当前页的拍品
    /// </summary>
    public void requestPaimaiInfoList()
    {
        // The payload is "roleID:pageIndex" with zero-based pages, e.g. "1001:2" asks for the
        // third page.
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_PageIndex), CMD_PAIMAI_QUERY_INFO);
    }

    public void setAllData(List<BangHuiPaiMaiItemUIInfo> list, int fenHongMoney, int index, int indexCount)
    {
        // A null list in the reply becomes an empty one, so RefreshItems and updateRankItemInfor
        // can iterate it without checks.
        m_ItemList = list ?? new List<BangHuiPaiMaiItemUIInfo>();
        m_FenHongMoney = fenHongMoney;
        m_PageIndex = index;
        m_PageCount = indexCount;
        RefreshItems();
        SetFenHongMoney(fenHongMoney);
        // The label shows a one-based page: index 0 of 5 reads "1/5". With no pages it reads "0/0"
        // rather than "1/0".
        GetLabel(n_Page_Lbl).text = string.Format("{0}/{1}", indexCount > 0 ? index + 1 : 0, indexCount);
    }

    public void SetFenHongMoney(int money)
    {
        m_FenHongMoney = money;
        GetLabel(n_FenHong_Lbl).text = money.ToString();
        // The take button is enabled only for a positive dividend. Its click sends just the role
        // ID with command 1473.
        GetTMButton(n_TakeBtn).isEnabled = money > 0;
    }

    /// <summary>
    /// 竞拍或购买后服务器返回的一件拍品: 替换同编号的那件, 卖出了就去掉
    /// </summary>
    public void updateRankItemInfor(BangHuiPaiMaiItemUIInfo item)
    {
        if (item == null)
        {
            return;
        }
        // The loop walks backwards so that RemoveAt does not shift indexes still to be visited. A
        // lot with state 0 is put back at the same position; any other state leaves it removed. An
        // ID that is not on this page changes nothing, but the rows are still rebuilt.
        for (int i = m_ItemList.Count - 1; i >= 0; i--)
        {
            if (m_ItemList[i].ID == item.ID)
            {
                m_ItemList.RemoveAt(i);
                if (item.State == 0)
                {
                    m_ItemList.Insert(i, item);
                }
            }
        }
        RefreshItems();
    }

    private void RefreshItems()
    {
        GameObject grid = GetGameObject(n_ItemGrid);
        // Every row is destroyed and rebuilt from m_ItemList, so the grid always mirrors the list.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            BangHuiPaiMaiItemUIInfo item = m_ItemList[i];
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_AuctionItem));
            go.name = item.ID.ToString();
            go.SetActive(true);
            // The name and count are joined directly, e.g. GoodsNum 3 shows as the goods name
            // followed by "x3".
            GetLabel(n_Name_Lbl, go).text = string.Format("{0}x{1}", GoodsManager.GetGoodsNameByID(item.GoodsID), item.GoodsNum);
            GetLabel(n_Price_Lbl, go).text = item.CurPrice.ToString();
            GetLabel(n_Bidder_Lbl, go).text = item.BidderName;
            TMButton bid = GetTMButton(n_BidBtn, go);
            // The bid button is labelled with NextPrice, while the request sends the displayed
            // CurPrice. Because item is a local inside the loop, each closure keeps its own lot.
            bid.Label.text = item.NextPrice.ToString();
            bid.MouseLeftButtonUp = delegate(GameObject btn)
            {
                // 出价时带上看到的现价, 别人先出了价时服务器回价格已变化
                GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.RoleID, item.ID, item.CurPrice), CMD_PAIMAI_BIDDING);
            };
            TMButton buy = GetTMButton(n_BuyBtn, go);
            // The buyout button is labelled with MaxPrice, and its request carries only
            // "roleID:lotID".
            buy.Label.text = item.MaxPrice.ToString();
            buy.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, item.ID), CMD_PAIMAI_BUY);
            };
        }
        // Reposition lays out the rows that were just added.
        grid.GetComponent<UIGrid>().Reposition();
    }
}
