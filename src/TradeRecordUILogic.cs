/*
 * Shows the player's trade records ten entries per page, along with the total profit waiting to be
 * collected. InitializeComponent binds the widgets, asks the server for the log and wires the
 * claim and page buttons. LogList is public, and InitLogElement renders whatever it holds for the
 * current page. RefreshValue updates the profit display and claim button and then redraws the
 * page, while RemoveNew marks every entry fetched so the new-record markers are hidden on the next
 * render. The page and maxPage fields are shared by the page handlers and InitLogElement.
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
public class TradeRecordUILogic : TMUIBase
{
    protected const string n_BtnGet = "BtnGet";
    protected const string n_AddPage = "AddPage";
    protected const string n_MinusPage = "MinusPage";
    protected const string n_MoneyTotalSprite = "MoneyTotalSprite";
    protected const string n_pageNum = "pageNum";
    protected const string n_TextTotalPirce = "TextTotalPirce";
    protected const string n_tradeItem = "tradeItem";
    protected const string n_HuoDongTipIcon = "HuoDongTipIcon";
    protected const string n_tradeScrollView = "tradeScrollView";
    protected const string n_tradeListTable = "tradeListTable";

    protected TMButton m_BtnGet;
    protected UISprite m_AddPage;
    protected UISprite m_MinusPage;
    protected UISprite m_MoneyTotalSprite;
    protected UILabel m_pageNum;
    protected UILabel m_TextTotalPirce;
    protected GameObject m_tradeItem;
    protected GameObject m_HuoDongTipIcon;
    protected UIScrollView m_tradeScrollView;
    protected UIGrid m_tradeListTable;

    /// <summary>
    /// Looks up the window registered for this type; the cast yields null if that window is not
    /// this class.
    /// </summary>
    public static TradeRecordUILogic Instance
    {
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_Record) as TradeRecordUILogic; }
    }

    private int page = 1;//page数
    private int maxPage = 1;//最大Page数
    public List<BaiTanLogItemData> LogList = new List<BaiTanLogItemData>();
    private static ButtonUpEventHandler diu;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_Record;
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
    }
    /// <summary>
    /// Binds the widgets and sets the newRrcord sprite on the template row so its clones carry it.
    /// It then requests the log with argument 0, wires the events and turns off activity tip 17001.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        m_BtnGet = GetTMButton(n_BtnGet);
        m_AddPage = GetSprite(n_AddPage);
        m_MinusPage = GetSprite(n_MinusPage);
        m_MoneyTotalSprite = GetSprite(n_MoneyTotalSprite);
        m_pageNum = GetLabel(n_pageNum);
        m_TextTotalPirce = GetLabel(n_TextTotalPirce);
        m_tradeItem = GetGameObject(n_tradeItem);

        m_HuoDongTipIcon = GetGameObject(n_HuoDongTipIcon);
        m_tradeScrollView = GetUIScrollView(n_tradeScrollView);
        m_tradeListTable = GetGrid(n_tradeListTable);

        NetAtlasManagerEx.SetAtlasAndSprite(m_tradeItem.transform.FindChild("newRrcord").gameObject, "local_Atlas", "New");

        GameInstance.Game.SpriteGetBaiTanLogCmd(0);
        InitEvent();
        ActivityTipManager.SetActivityTipItemActive(17001, false);
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }

        base.Open();
        // The layout path depends on BuyUILogic.isNewJiaoYi.
        LoadUIByPath(BuyUILogic.isNewJiaoYi ? UIConst.UI_TRADE_RECORD_PATHNew : UIConst.UI_TRADE_RECORD_PATH);
        OpenForm();
    }
    private void InitEvent()
    {
        // RefreshValue runs before the handlers are wired, so the first page is drawn from
        // whatever LogList holds at that point.
        RefreshValue() ;
        m_BtnGet.MouseLeftButtonUp = delegate(GameObject e) {
            GameInstance.Game.SpriteGetAwardCmd();
        };
        UIEventListener.Get(m_AddPage.gameObject).onClick = delegate(GameObject obj) {

            // The page is moved first and then pulled back with a hint if it leaves 1..maxPage, so
            // it never stays out of range. On page 3 of 3, another click returns to 3 and shows
            // the maximum-page hint.
            page++;

            if (page > maxPage)
            {
                page = maxPage;
                MainHintLogic.HintIconType t = MainHintLogic.HintIconType.Goods;
                Super.HintMainText(TMLocalization.Get("STR_YIDAODAZUIDAYE6142"), 0, t, -1, -1);
                return;
            }

            InitLogElement(page);
        };

        UIEventListener.Get(m_MinusPage.gameObject).onClick = delegate(GameObject obj) {

            page--;

            if (page < 1)
            {
                page = 1;
                MainHintLogic.HintIconType t = MainHintLogic.HintIconType.Goods;
                Super.HintMainText(TMLocalization.Get("STR_YIDAODAZUIXIAOYE6143"), 0, t, -1, -1);
                return;
            }

            InitLogElement(page);
        };

    }
    /// <summary>
    /// Only the default argument 1000 resets to page 1 and recomputes maxPage as Count divided by
    /// 10, rounded up; for example, 23 entries give 2 + 1 = 3 pages. Any other value leaves page
    /// and maxPage unchanged and draws the current page. A null or empty list only shows 0/0.
    /// </summary>
    public void InitLogElement(int mpage = 1000)
    {
        if (LogList == null || LogList.Count == 0)
        {
            m_pageNum.text = "0/0";
            return;
        }

        if(mpage == 1000)
        {
            page = 1;
            maxPage = LogList.Count / 10;
            int temp = LogList.Count % 10;
            if (temp != 0)
            {
                maxPage++;
            }
        }
        NGUITools.DestroyGameObjectChild(this.m_tradeListTable.gameObject);

        m_pageNum.text = page + "/" + maxPage;

        // The last page runs to the end of the list and other pages run to 10 * page, so page 3 of
        // 23 entries covers indices 20 to 22.
        int forMax = 0;
        if(page == maxPage)
        {
            forMax = LogList.Count;
        }
        else
        {
            forMax = 10 * page;
        }
        if (Global.Data == null || Global.Data.roleData == null)
            return;
        for (int index = 0 + (10 * (page - 1)); index < forMax; index++)
        {
            if (index >= LogList.Count)
                break;
            // Entries with record_type 2 that belong to another role are skipped, so a page can
            // show fewer than ten rows.
            if (LogList[index].record_type == 2 && LogList[index].rid != Global.Data.roleData.RoleID)
                continue;

            GameObject tradeObj = NGUITools.AddChild(m_tradeListTable.gameObject, m_tradeItem);
            tradeObj.SetActive(true);
            GoodsData data = GoodsManager.GetDummyGoodsData(LogList[index].GoodsID);
            if(data != null)
            {
                data.GCount = LogList[index].GoodsNum;
                data.Forge_level = LogList[index].ForgeLevel;
                data.ExcellenceInfo = LogList[index].Excellenceinfo;
                data.ExcellenceDic = LogList[index].ExcellenceDic;
                // When the entry's rid is this role, Tax is subtracted from both amounts: YinLiang
                // 1000 with Tax 50 gives SaleMoney1 950.
                if (LogList[index].rid == Global.Data.RoleID)
                {
                    data.SaleMoney1 = LogList[index].YinLiang - LogList[index].Tax;//已交律金银两
                    data.SaleYuanBao = LogList[index].TotalPrice - LogList[index].Tax;//已交律金元宝
                }
                else
                {
                    data.SaleMoney1 = LogList[index].YinLiang;//银两
                    data.SaleYuanBao = LogList[index].TotalPrice;//元宝
                }
            }
            if(index ==0)
            {
                tradeObj.transform.Find("newRrcord").gameObject.SetActive(true);
            }
            GoodsIcon goodsIcon = GetGoodsIcon(null);
            if (data != null)
            {
                goodsIcon.goodsData = data;
            }
            goodsIcon.SetIconParent(tradeObj.transform.Find("iconTrans"));
            UILabel tradebehaviour = tradeObj.transform.Find("tradebehaviour").GetComponent<UILabel>();
            // The player is the buyer when their role ID matches the entry's OtherRoleID. This
            // choice picks the label, its NGUI color tag, the background sprite and which name is
            // shown.
            bool isBuy = Global.Data.roleData.RoleID == LogList[index].OtherRoleID;
            if(LogList[index].record_type ==2)
            {
                tradebehaviour.text = "[e0a11a]"+TMLocalization.Get("STR_QIUGOUCHENGGONG6144") +"[-]";
            }
            else
            {
                tradebehaviour.text = isBuy ? "[9e2d1e]" + TMLocalization.Get("STR_MAIRU6145") + "[-]" : "[3eb431]" + TMLocalization.Get("STR_MAICHU603") + "[-]";
                GetSprite("behaviourBack", tradeObj).spriteName = Global.Data.roleData.RoleID != LogList[index].OtherRoleID ? "HuangSeDi" : "LanSeDi";
            }
         
            // A buyer sees the owner's name, and a seller sees the other party's name.
            tradeObj.transform.Find("tradePlayerName").GetComponent<UILabel>().text = isBuy ? LogList[index].OwerRName : LogList[index].OtherRName;
            tradeObj.transform.Find("tradeTime").GetComponent<UILabel>().text = LogList[index].BuyTime;
            // Only sales whose IsFetched is 0 keep the newRrcord marker; RemoveNew sets IsFetched
            // to 1 on every entry.
            if(isBuy)
            {
                tradeObj.transform.Find("newRrcord").gameObject.SetActive(false);
            }
            else
            {
                tradeObj.transform.Find("newRrcord").gameObject.SetActive(LogList[index].IsFetched == 0);
            }

            var goodsName = tradeObj.transform.Find("goodsName").GetComponent<UILabel>();
            if (null != goodsName)
            {
                GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(LogList[index].GoodsID);
                goodsName.text = "[" + GoodsManager.GetGoodsQualityColor(goodVo.GoodsQuality) + "]" + goodVo.Title + "[-]";
            }

            // SaleMoney1 with the Gold sprite takes priority over SaleYuanBao with the Zuanshi
            // sprite. If neither is positive or data is null, the price from the template stays.
            if (data != null && 0 < data.SaleMoney1)
            {
                tradeObj.transform.Find("MoneySprite").GetComponent<UISprite>().spriteName = "Gold";
                tradeObj.transform.Find("TextPirce").GetComponent<UILabel>().text = data.SaleMoney1.ToString();
            }
            else if (data != null && 0 < data.SaleYuanBao)
            {
                tradeObj.transform.Find("MoneySprite").GetComponent<UISprite>().spriteName = "Zuanshi";
                tradeObj.transform.Find("TextPirce").GetComponent<UILabel>().text = data.SaleYuanBao.ToString();
            }
        }
        // The layout and scroll position are reset after all rows are added.
        m_tradeListTable.Reposition();
        m_tradeScrollView.ResetPosition();
    }
    /// <summary>
    /// 刷新收益值
    /// </summary>
    public void RefreshValue()
    {
        // A positive profit shows the amount and enables the claim button and the tip icon; zero
        // or less shows 0 and turns both off. The current page is redrawn afterwards.
        long getTotalPrice = Global.Data.roleData.MarketProfitMoney;//获得的总收益,取名为getTotalPrice,标记为表明是获得的总收入
        if (getTotalPrice > 0)
        {
            m_TextTotalPirce.text = getTotalPrice.ToString();
            m_BtnGet.isEnabled = true;
            m_HuoDongTipIcon.SetActive(true);
        }
        else
        {
            m_TextTotalPirce.text = "0";
            m_BtnGet.isEnabled = false;
            m_HuoDongTipIcon.SetActive(false);
        }
        InitLogElement(page);
    }
     /// <summary>
     /// 将所有记录标记为已领取
     /// </summary>
    public void RemoveNew()
    {
        // Null entries are skipped, and the display changes only when InitLogElement runs again.
        if (LogList == null || LogList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < LogList.Count;i++ )
        {
            if (LogList[i] != null)
            {
                LogList[i].IsFetched = 1;   
            }
        }
    }
    
}
