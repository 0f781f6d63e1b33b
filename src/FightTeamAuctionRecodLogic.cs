/*
 * Shows the fight team auction records in a popup with two tabs: the team's auction history and
 * the player's own bids. Open loads the UI asset. InitializeComponent looks up the widgets and
 * wires the events, and OnUILoadFinish then selects the team tab. A tab toggle calls showRecord,
 * which sets the title and column headers and sends the matching server query. setFightTeamAllData
 * or setMyAllData later rebuild the grid from the records they are given. Row objects are recycled
 * through a private pool. Empty rows go back to the pool, and rows are taken from it again or
 * copied from the template.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRix.UIEngine;

public class FightTeamAuctionRecodLogic : TMUIBase
{
    /// <summary>
    /// Child object names passed to the base class lookups (GetGameObject, GetGrid, GetTMButton and
    /// so on), so each must match a node name in the loaded UI asset.
    /// </summary>
    private const string    n_RecordItemPrefab  = "RecordItem";
    private const string    n_BtnClose          = "BtnClose";
    private const string    n_Mask              = "mask";
    private const string    n_RecordRankGrid    = "RecordRankGrid";
    private const string    n_ItemGoodIconParent = "GoodIconParent";
    private const string    n_NoRecordText = "NoRecordText";
    private const string    n_NoRecordBg = "NoRecordBg";

    protected const string n_btnFighteTeamRecord = "btnFightTeamRecord";
    protected const string n_btnCurrentPlayer = "btnCurrentPlayerRecord";
    protected const string n_LblTitle = "LblTitle";
    /// <summary>
    /// Five header label names joined with '|'; InitializeComponent splits them in this order, and
    /// showRecord only fills them when its text array has the same length, so both must stay five
    /// long and in matching column order.
    /// </summary>
    protected const string n_listItemKey = "itemkey|namekey|auctionTimeKey|auctionHeroNameKey|pricekey";

    /// <summary>
    /// Tab identifiers for showRecord; each picks one title, one header set and one server query.
    /// </summary>
    private const byte RECORD_TYPE_FIGHT_TEAM = 1;//战盟记录
    private const byte RECORD_TYPE_CURRENT_PLAYER = 2;//个人出价记录

    /// <summary>
    /// Template row; InitializeComponent attaches a goods icon under it, so every row copied from
    /// it already carries a GoodsIcon.
    /// </summary>
    private GameObject      rankItemPrefab;
    private GameObject      goMask;
    private GameObject goNoRecordText;
    private GameObject goNoRecordBg;
    private UIGrid          gridRocerd;
    private TMButton        butClose;

    protected UIToggle m_btnFightTeamRerord;
    protected UIToggle m_btnCurrentPlayerRecord;

    private UILabel labelTitle;

    /// <summary>
    /// Column header labels, indexed in the order of n_listItemKey.
    /// </summary>
    private UILabel[] labelListItemkey;

    private GameObject goMyPrice;
    UIScrollView scrollView;
    /// <summary>
    /// Tab most recently passed to showRecord.
    /// </summary>
    private byte recordType;

    /// <summary>
    /// Hidden row objects kept for reuse, used as a stack; created lazily by getCachePoolRecordGo
    /// or AddCachePoolRecordGo and dropped in Close.
    /// </summary>
    List<GameObject> listCachePoolRecordGo;

    public FightTeamAuctionRecodLogic()
        : base()
    {
    }
    // 界面类型    
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override E_UIWindows_Type UIWinowsType()
    { 
        return E_UIWindows_Type.E_UIWindows_FightTeamAuctionRecordUI;
    } 
   

    //--------------------------------------------------------------------------------------------
    // 打开
    //--------------------------------------------------------------------------------------------
    public override void Open()
    {
        //对全屏UI重新做了处理，但是为了保险如果你确定一个界面不需要显示#战斗界面上的控件#，
        //请把该属性设置为false,如果不设置将默认为全屏UI，会有销毁界面上其他UI的风险
        m_bIsFullScreenUI = false;
        // An already open window is closed first, so Close releases the old references before the
        // asset is loaded again.
        if (isOpen())
        {
            Close();
        }

        base.Open();
        
        LoadUIByPath(UIConst.UI_FightTeamAuctionRecordUI_PATH);

        OpenForm();
    }

    /// <summary>
    /// On a failed load the window closes at once. Otherwise it looks up the widgets and places one
    /// goods icon under the template's GoodIconParent. It takes the scroll view from the grid's
    /// parent, and leaves scrollView null if there is none. The mask and close button share one
    /// handler. The header labels are fetched by the split names, and one onChange handler is
    /// registered per tab toggle.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        rankItemPrefab              = GetGameObject(n_RecordItemPrefab);
        butClose                    = GetTMButton(n_BtnClose);
        goMask                      = GetGameObject(n_Mask);

        goNoRecordText = GetGameObject(n_NoRecordText);
        goNoRecordBg = GetGameObject(n_NoRecordBg);

        GoodsIcon itemIcon = GetGoodsIcon(null);//排行榜记录的物品icon
        itemIcon.SetIconParent(rankItemPrefab.transform.FindChild(n_ItemGoodIconParent));
        gridRocerd = GetGrid(n_RecordRankGrid);
        Transform parentTrans = gridRocerd.transform.parent;
        if (parentTrans != null)
        {
            scrollView = parentTrans.GetComponent<UIScrollView>();
        }

        UIEventListener.Get(goMask).onClick         = runOnCloseEvent;
        butClose.MouseLeftButtonUp                  = runOnCloseEvent;

        labelTitle = GetLabel(n_LblTitle);

        string[] st = n_listItemKey.Split('|');
        labelListItemkey = new UILabel[st.Length];
        for (int i = 0;i < labelListItemkey.Length;i ++)
        {
            labelListItemkey[i] = GetLabel(st[i]);
        }

        m_btnFightTeamRerord = GetToggle(n_btnFighteTeamRecord);
        m_btnCurrentPlayerRecord = GetToggle(n_btnCurrentPlayer);

        EventDelegate.Add(m_btnFightTeamRerord.onChange, OnFIghtTeamRecordToggleValueChange);
        EventDelegate.Add(m_btnCurrentPlayerRecord.onChange, OnCurrentPlayerRecordToggleValueChange);
    }

    /// <summary>
    /// onChange fires when a toggle turns off as well as on, so only the tab that became selected
    /// sends a query; without this check a tab switch would send both queries.
    /// </summary>
    void OnFIghtTeamRecordToggleValueChange()
    {
        if (m_btnFightTeamRerord.value)
        {
            showRecord(RECORD_TYPE_FIGHT_TEAM);
        }
    }

    void OnCurrentPlayerRecordToggleValueChange()
    {
        if (m_btnCurrentPlayerRecord.value)
        {
            showRecord(RECORD_TYPE_CURRENT_PLAYER);
        }
    }

    /// <summary>
    /// Shared by the mask click and the close button, so tapping outside the panel also closes the
    /// window.
    /// </summary>
    void runOnCloseEvent(GameObject go)
    {
        Close();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Setting the toggle value runs the onChange delegate registered in InitializeComponent,
        // which opens the team tab and sends its query.
        m_btnFightTeamRerord.value = true;
    }

    /// <summary>
    /// Sets the tab title and the five header texts, then sends the tab's query with an empty
    /// argument. The rows are not touched here; they change only when setFightTeamAllData or
    /// setMyAllData is called.
    /// </summary>
    void showRecord(byte recordType)
    {
        this.recordType = recordType;
        string[] listItemText = null;
        switch (recordType)
        {
            case RECORD_TYPE_FIGHT_TEAM:
                labelTitle.text = TMLocalization.Get("STR_PAIMAIJILU385");

                listItemText = new string[] { 
                    TMLocalization.Get("STR_WUPIN391"),
                    TMLocalization.Get("STR_MINGCHENG392"), 
                    TMLocalization.Get("STR_JIAOYISHIJIAN393"), 
                    TMLocalization.Get("STR_JIAOYIRENYUAN394"),
                    TMLocalization.Get("STR_CHENGJIAOJIA395")
                };

                AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_RECORD, string.Empty);

                break;
            case RECORD_TYPE_CURRENT_PLAYER:
                labelTitle.text = TMLocalization.Get("STR_WODEJINGPAI386");

                listItemText = new string[] { 
                    TMLocalization.Get("STR_WUPIN391"),
                    TMLocalization.Get("STR_MINGCHENG392"), 
                    TMLocalization.Get("STR_JIAOYISHIJIAN393"), 
                    TMLocalization.Get("STR_WODEJINGJIA5759"),
                    TMLocalization.Get("STR_DANGQIANJINGJIA404")
                };

                AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_BANGHUI_PAIMAI_QUERY_MY_RECORD, string.Empty);

                break;
        }
        // If the header count and the label count differ, or the type matches no case and the
        // array stays null, every header shows the same fallback text instead of misaligned
        // columns.
        if (listItemText != null && listItemText.Length == labelListItemkey.Length)
        {
            for (int i = 0; i < labelListItemkey.Length; i ++)
            {
                labelListItemkey[i].text = listItemText[i];
            }
        }
        else
        {
            for (int i = 0; i < labelListItemkey.Length; i++)
            {
                labelListItemkey[i].text = TMLocalization.Get("STR_WEIZHI1987");
            }
        }
    }
    /// <summary>
    /// 战盟记录
    /// </summary>
    /// <param name="data"></param>
    public void setFightTeamAllData(List<Server.Data.FightTeamAuctionRecordItemInforData> data)
    {
        //清空之前的记录
        if (gridRocerd != null && gridRocerd.transform.childCount > 0)
        {
            // AddCachePoolRecordGo reparents each child away from the grid, so childCount drops by
            // one per pass; the loop ends only because of that reparenting.
            while (gridRocerd.transform.childCount > 0)
            {
                AddCachePoolRecordGo(gridRocerd.transform.GetChild(0).gameObject);
            }
        }
        // A null or empty list shows the no-record text and background, with their fade tweens
        // rewound and replayed so the fade runs again on each refresh.
        if (data == null || data.Count <= 0)
        {
            //显示没有记录
            TweenAlpha noRecordTweenAlphaBg = goNoRecordBg.GetComponent<TweenAlpha>();
            if (noRecordTweenAlphaBg != null)
            {
                noRecordTweenAlphaBg.ResetToBeginning();
                noRecordTweenAlphaBg.PlayForward();
            }
            TweenAlpha noRecordTweenAlpha = goNoRecordText.GetComponent<TweenAlpha>();
            if (noRecordTweenAlpha != null)
            {
                noRecordTweenAlpha.ResetToBeginning();
                noRecordTweenAlpha.PlayForward();
            }
            goNoRecordText.GetComponent<UILabel>().text = TMLocalization.Get("STR_ZANWUPAIMAIJILU396");
            goNoRecordText.SetActive(true);
            goNoRecordBg.SetActive(true);
        }
        else
        {
            goNoRecordText.SetActive(false);
            goNoRecordBg.SetActive(false);
            if (gridRocerd != null)
            {
                // One row per record, in list order; the index goes to the row update to pick the
                // alternating background.
                for (int i = 0; i < data.Count; i ++)
                {
                    GameObject goGrid = gridRocerd.gameObject;
                    // The pool hands back hidden rows, so a row may still hold text and state from
                    // an earlier fill of either tab.
                    GameObject goItem = getCachePoolRecordGo();//把grid作为parent

                    if (goItem != null && goGrid != null)
                    {
                        Transform transItem = goItem.transform;

                        // Local position, rotation and scale are reset because pooled rows were
                        // parked at an offset position outside the grid; the grid sets the final
                        // positions in Reposition.
                        transItem.parent = goGrid.transform;
                        transItem.localPosition = Vector3.zero;
                        transItem.localRotation = Quaternion.identity;
                        transItem.localScale = Vector3.one;
                        goItem.layer = goGrid.layer;
                    }

                    goItem.SetActive(true);

                    updateFightTeamItemInfor(goItem, data[i], i);
                }
            } 
        }

        // Reposition lays out the active children again, and ResetPosition scrolls back to the
        // start, so a new list does not keep the old scroll offset.
        if (gridRocerd != null)
        {
            gridRocerd.Reposition();
        }

        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Takes the most recently parked row from the end of the list, so RemoveAt shifts nothing.
    /// When the pool is empty it copies the template, which stays inactive until the caller
    /// activates it.
    /// </summary>
    GameObject getCachePoolRecordGo() 
    {
        if (listCachePoolRecordGo == null)
        {
            listCachePoolRecordGo = new List<GameObject>();
        }
        GameObject go = null;
        if (listCachePoolRecordGo.Count > 0)
        {
            int index = listCachePoolRecordGo.Count - 1;
            go = listCachePoolRecordGo[index];
            listCachePoolRecordGo.RemoveAt(index);
        }
        else
        {
            go = Object.Instantiate(rankItemPrefab);
            go.SetActive(false);
        }

        return go;
    }

    /// <summary>
    /// Deactivates the row and moves it out of the grid under the scroll view's parent, so the grid
    /// no longer counts or lays it out, then adds it to the pool for getCachePoolRecordGo.
    /// </summary>
    public void AddCachePoolRecordGo(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        if (listCachePoolRecordGo == null)
        {
            listCachePoolRecordGo = new List<GameObject>();
        }

        go.SetActive(false);
        go.transform.parent = scrollView.transform.parent;
        // A far offset keeps the parked row out of the visible area even while it is reparented.
        go.transform.localPosition = new Vector3(2000, -2000, 0);

        listCachePoolRecordGo.Add(go);
    }

    /// <summary>
    /// 战盟记录单条信息
    /// </summary>
    /// <param name="goItem"></param>
    /// <param name="data"></param>
    void updateFightTeamItemInfor(GameObject goItem,Server.Data.FightTeamAuctionRecordItemInforData data, int index)
    {
        // Fills a team record row. Every toggled element (myprice, HeroName, price, loseAuction)
        // is set explicitly, because a pooled row may last have been filled by updateMyItemInfor.
        if (goItem == null || data == null)
        {
            return;
        }
        // Rows are only filled when the goods string yields goods data.
        Server.Data.GoodsData goodsData = GoodsManager.GetDummyGoodsData(data.GoodsStr);
        if (goodsData != null)
        {
            //物品icon
            GameObject goGood = GetGameObject(n_ItemGoodIconParent, goItem);
            GoodsIcon goodsIcon = goGood.GetComponentInChildren<GoodsIcon>();
            goodsIcon.goodsData = goodsData;
            // The closure captures this row's goodsData, so a tap on the icon shows the tip for
            // this row's item.
            goodsIcon.OnMouseButtonUp = (GameObject ev) =>
            {
                TMTools.ShowTip(null, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, goodsData, true, null, true);
                return;
            };

            //背景
            bool isBgBlue = (index % 2 == 0);
            // Even indexes use the blue background and odd ones the red, so rows 0, 2, 4 are blue
            // and rows 1, 3 are red.
            GameObject goBgBlue = GetGameObject("BgBlue", goItem);
            GameObject goBgRed = GetGameObject("BgRed", goItem);
            goBgBlue.SetActive(isBgBlue);
            goBgRed.SetActive(!isBgBlue);

            //name
            int goodsID = goodsData.GoodsID;//物品dataId
            // With no config entry the name stays empty and quality 0 is passed to
            // GetColorByQuality; the trailing "[-]" closes the NGUI color tag that the quality
            // color opens.
            GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
            string goodsName = string.Empty;
            int goodsQuality = 0;
            if (goodVO != null)
            {
                goodsName = goodVO.Title;
                goodsQuality = goodVO.GoodsQuality;
            }
            UILabel lableGoodsName = GetLabel("IconName", goItem);
            lableGoodsName.text = GoodsManager.GetColorByQuality(goodsQuality) + goodsName + "[-]";

            //时间
            UILabel lableDateTime = GetLabel("time", goItem);
            // The value is multiplied by 10000 to make DateTime ticks (100 ns each), so it is read
            // as milliseconds from year 1; 1000 becomes 10,000,000 ticks, which is one second.
            lableDateTime.text = AS3Ext.toString(new System.DateTime(data.AuctionTime * 10000), TMLocalization.Get("STR_YUERI5760"));

            //我的报价
            GameObject goMyPriceBg = GetGameObject("myprice", goItem);
            // The personal bid block is hidden in this tab; updateMyItemInfor turns it on.
            goMyPriceBg.SetActive(false);
            //英雄名字
            UILabel lableHeroName = GetLabel("HeroName", goItem);
            lableHeroName.gameObject.SetActive(true);
            lableHeroName.text = data.AuctionHeroName;

            //价格
            //竞拍者信息
            GameObject gopriceBg = GetGameObject("price", goItem);
            GameObject gopriceTextBg = GetGameObject("loseAuction", goItem);//流拍文字
            // An auction with no sale shows the loseAuction marker instead of the price block.
            bool bLoseAuction = data.isLoseAuction;
            gopriceBg.SetActive(!bLoseAuction);
            gopriceTextBg.SetActive(bLoseAuction);

            //成交价
            if (!bLoseAuction)
            {
                //价格
                UILabel lablePrice = GetLabel("TextEachPrice", goItem);
                lablePrice.text = data.price.ToString();
                //价格类型
                UISprite moneyIcon = GetSprite("MoneyEachSprite", goItem);
                // The currency type number is cast to CostType to choose the currency sprite.
                moneyIcon.spriteName = UIHelper.GetCurrencyAtlasSpriteName((AldaRix.GameEngine.CostType)data.moneyType); ;
            }
            else
            {
                // With no sale there is no buyer, so the hero name set above is replaced by the
                // localized none text.
                lableHeroName.text = TMLocalization.Get("STR_Common_None");
            }
        }
    }

    /// <summary>
    /// 我的出价记录
    /// </summary>
    /// <param name="data"></param>
    public void setMyAllData(List<Server.Data.MyAuctionRecordItemInforData> data)
    {
        //清空之前的记录
        if (gridRocerd != null && gridRocerd.transform.childCount > 0)
        {
            // Same rebuild as setFightTeamAllData but for the player's own bids: pooled rows are
            // filled through updateMyItemInfor, and the no-record text uses a different localized
            // string.
            while (gridRocerd.transform.childCount > 0)
            {
                AddCachePoolRecordGo(gridRocerd.transform.GetChild(0).gameObject);
            }
        }
        if (data == null || data.Count <= 0)
        {
            //显示没有记录
            goNoRecordText.GetComponent<UILabel>().text = TMLocalization.Get("STR_ZANWUJINGPAIJILU5761");
            goNoRecordText.SetActive(true);
            goNoRecordBg.SetActive(true);
            TweenAlpha noRecordTweenAlphaBg = goNoRecordBg.GetComponent<TweenAlpha>();
            if (noRecordTweenAlphaBg != null)
            {
                noRecordTweenAlphaBg.ResetToBeginning();
                noRecordTweenAlphaBg.PlayForward();
            }
            TweenAlpha noRecordTweenAlpha = goNoRecordText.GetComponent<TweenAlpha>();
            if (noRecordTweenAlpha != null)
            {
                noRecordTweenAlpha.ResetToBeginning();
                noRecordTweenAlpha.PlayForward();
            }
        }
        else
        {
            goNoRecordText.SetActive(false);
            goNoRecordBg.SetActive(false);
            if (gridRocerd != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    GameObject goGrid = gridRocerd.gameObject;
                    GameObject goItem = getCachePoolRecordGo();//把grid作为parent

                    if (goItem != null && goGrid != null)
                    {
                        Transform transItem = goItem.transform;

                        transItem.parent = goGrid.transform;
                        transItem.localPosition = Vector3.zero;
                        transItem.localRotation = Quaternion.identity;
                        transItem.localScale = Vector3.one;
                        goItem.layer = goGrid.layer;
                    }

                    goItem.SetActive(true);

                    updateMyItemInfor(goItem, data[i], i);
                }
            }
        }

        if (gridRocerd != null)
        {
            gridRocerd.Reposition();
        }

        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Fills a personal bid row. It hides the hero name and the loseAuction marker, and shows both
    /// the player's bid and the current price in the same currency.
    /// </summary>
    void updateMyItemInfor(GameObject goItem, Server.Data.MyAuctionRecordItemInforData data, int index)
    {
        if (goItem == null || data == null)
        {
            return;
        }
        Server.Data.GoodsData goodsData = GoodsManager.GetDummyGoodsData(data.GoodsStr);
        if (goodsData != null)
        {
            //物品icon
            GameObject goGood = GetGameObject(n_ItemGoodIconParent, goItem);
            GoodsIcon goodsIcon = goGood.GetComponentInChildren<GoodsIcon>();
            goodsIcon.goodsData = goodsData;
            goodsIcon.OnMouseButtonUp = (GameObject ev) =>
            {
                TMTools.ShowTip(null, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, goodsData, true, null, true);
                return;
            };

           
            //背景
            bool isBgBlue = (index % 2 == 0);
            GameObject goBgBlue = GetGameObject("BgBlue", goItem);
            GameObject goBgRed = GetGameObject("BgRed", goItem);
            goBgBlue.SetActive(isBgBlue);
            goBgRed.SetActive(!isBgBlue);

            //name
            int goodsID = goodsData.GoodsID;//物品dataId
            GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
            string goodsName = string.Empty;
            int goodsQuality = 0;
            if (goodVO != null)
            {
                goodsName = goodVO.Title;
                goodsQuality = goodVO.GoodsQuality;
            }
            UILabel lableGoodsName = GetLabel("IconName", goItem);
            lableGoodsName.text = GoodsManager.GetColorByQuality(goodsQuality) + goodsName + "[-]";

            //时间
            UILabel lableDateTime = GetLabel("time", goItem);
            lableDateTime.text = AS3Ext.toString(new System.DateTime(data.AuctionTime * 10000), TMLocalization.Get("STR_YUERI5760"));

            //竞拍者
            UILabel lableHeroName = GetLabel("HeroName", goItem);
            // Hidden here but turned on again by updateFightTeamItemInfor, since both tabs share
            // the pooled rows.
            lableHeroName.gameObject.SetActive(false);

            //我的报价
            GameObject goMyPriceBg = GetGameObject("myprice", goItem);
            goMyPriceBg.SetActive(true);
            //价格
            UILabel lablemyPrice = GetLabel("myTextEachPrice", goItem);
            lablemyPrice.text = data.myPrice.ToString();
            //价格类型
            UISprite moneyIcon = GetSprite("myMoneyEachSprite", goItem);
            moneyIcon.spriteName = UIHelper.GetCurrencyAtlasSpriteName((AldaRix.GameEngine.CostType)data.moneyType);

            //价格
            //竞拍者信息
            GameObject gopriceTextBg = GetGameObject("loseAuction", goItem);//流拍文字
            // Reset explicitly because the row may come from a team record with no sale.
            gopriceTextBg.SetActive(false);
            GameObject gopriceBg = GetGameObject("price", goItem);
            gopriceBg.SetActive(true);

            //当前价
            UILabel lablePrice = GetLabel("TextEachPrice", goItem);
            lablePrice.text = data.currentPrice.ToString();
            //价格类型
            UISprite moneyIconCurrent = GetSprite("MoneyEachSprite", goItem);
            moneyIconCurrent.spriteName = UIHelper.GetCurrencyAtlasSpriteName((AldaRix.GameEngine.CostType)data.moneyType); ;
        }
    }

    /// <summary>
    /// A second call returns early because of the m_bIsOpen check. After the base close it drops
    /// the pool list and every cached widget reference, so the next Open must look them up again.
    /// </summary>
    public override void Close()
    {
        if (!m_bIsOpen)
        {
            return;
        }

        base.Close();
        if (listCachePoolRecordGo != null)
        {
            listCachePoolRecordGo.Clear();
            listCachePoolRecordGo = null;
        }

        rankItemPrefab              = null;
        goMask = null;
        goNoRecordText = null;
        goNoRecordBg = null;
        gridRocerd                  = null;
        butClose                    = null;

        m_btnFightTeamRerord = null;
        m_btnCurrentPlayerRecord = null;
        labelTitle = null;
        if (labelListItemkey != null)
        {
            for (int i = 0; i < labelListItemkey.Length; i++)
            {
                labelListItemkey[i] = null;
            }
            labelListItemkey = null;
        }
        

        goMyPrice = null;
        scrollView = null;
    }
}
