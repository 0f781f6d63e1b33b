/*
 * Shows a purchase dialog for a configured two-goods gift, where the player picks a quantity from
 * 1 to 99 before buying. SetParam picks the gift kind from a string, and Open then runs
 * LoadStaticInfo to parse a config entry into goods1, goods2 and giftPrice before loading the
 * layout. When loading finishes, RefreshStaticUI clones one grid cell per configured goods and
 * records each cell in itemDir; UpdateItems reuses those cells whenever CurBuyNum changes. The buy
 * button checks the role's money, asks for confirmation and sends one of two server requests
 * chosen by type. HandleBuyGift and HandleThearchyBuyGift take the replies, close the window and
 * queue an award tip.
 */
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using System.Text;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Registers as the GiftDragon window at the NormalTop level and opens as a non-fullscreen dialog
/// over a blurred backdrop.
/// </summary>
public class LiBaoDetailUILogic : AldaRix.UIEngine.TMUIBase
{
    private UISprite m_icon1;
    private UISprite m_icon2;

    /// <summary>
    /// Child node names that GetComponent looks up in the loaded layout; renaming a node in the
    /// layout breaks its lookup here.
    /// </summary>
    protected const string n_RaiseBtn = "RaiseBtn";
    protected const string n_AddBtn = "AddBtn";
    protected const string n_MaxBtn = "MaxBtn";
    protected const string n_BuyBtn = "BuyBtn";
    protected const string n_LiBaoText = "LiBaoText";
    protected const string n_NumCount = "NumCount";
    protected const string n_CoinCount = "CoinCount";
    protected const string n_bak = "bak";
    protected const string n_Item = "Item";
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_Center = "Center";
    protected const string n_ItemGrid = "ItemGrid";
    private const string icon1 = "icon1";
    private const string icon2 = "icon2";
    private const string numCountBg = "NumCountBg";


    protected TMButton m_CloseBtn;
    protected TMButton m_RaiseBtn;
    protected TMButton m_AddBtn;
    protected TMButton m_MaxBtn;
    protected TMButton m_BuyBtn;


    protected UILabel m_LiBaoText;
    protected UILabel m_NumCount;
    protected UILabel m_CoinCount;
    protected UITexture m_bak;
    protected GameObject m_Item;
    protected GameObject m_Center;
    protected UIGrid m_ItemGrid;
    private GameObject m_numCountBg;

    //0为龙币礼包，1为神谕礼包
    private int type;
    /// <summary>
    /// A value of -1 means not configured yet. LoadStaticInfo fills these fields, and
    /// RefreshStaticUI and both reply handlers skip a goods whose id is below zero. They are not
    /// reset between openings, so a config entry that fails to parse leaves the previous values in
    /// place.
    /// </summary>
    private int goods1 = -1;
    private int goods1Count = -1;
    private int goods2 = -1;
    private int goods2Count = -1;
    private int giftPrice = -1;

    /// <summary>
    /// Scratch builder that StringClear empties; it is cleared around the text setup in
    /// RefreshStaticUI.
    /// </summary>
    private StringBuilder stringBuilder = new StringBuilder();
    private void StringClear()
    {
        // The length check skips the Remove call when the builder is already empty.
        if (stringBuilder.Length > 0)
            stringBuilder.Remove(0, stringBuilder.Length);
    }

    /// <summary>
    /// Maps each shown goods id to its cloned cell so UpdateItems can rewrite the labels without
    /// rebuilding the grid; RefreshStaticUI clears and refills it.
    /// </summary>
    private DictionaryView<int, GameObject> itemDir = new DictionaryView<int, GameObject>();

    /// <summary>
    /// The count lives only in the m_NumCount label text, not in a field. The setter clamps to
    /// 1..99 (0 or -3 becomes 1, 150 becomes 99) and then refreshes every cell through UpdateItems.
    /// The getter returns 0 for empty text and parses the label otherwise.
    /// </summary>
    public int CurBuyNum
    {
        set
        {
            if (value <= 0)
                value = 1;
            if (value > 99)
                value = 99;
            m_NumCount.text = value.ToString();

            UpdateItems();
        }
        get
        {
            if (string.IsNullOrEmpty(m_NumCount.text))
                return 0;
            else
                return int.Parse(m_NumCount.text);
        }
    }

    /// <summary>
    /// The total also lives only in the m_CoinCount label, and a negative value is shown as 0.
    /// Every caller derives it as giftPrice * goods1Count * CurBuyNum.
    /// </summary>
    public int TotalBuyMoney
    {
        set
        {
            if (value < 0)
                value = 0;
            m_CoinCount.text = value.ToString();
        }
        get
        {
            if (string.IsNullOrEmpty(m_CoinCount.text))
                return 0;
            else
                return int.Parse(m_CoinCount.text);
        }
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GiftDragon;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Only string parameters are handled. A name matching TYPE_GIFT_BUY.DragonMoney or GodKey sets
    /// type; any other string leaves type unchanged but is still passed to the base. A non-string
    /// parameter is ignored without calling the base.
    /// </summary>
    public override void SetParam(object param)
    {
        if (param != null && param is string)
        {
            string giftType = param as string;
            if (giftType == TYPE_GIFT_BUY.DragonMoney.ToString())
                type = 0;
            else if (giftType == TYPE_GIFT_BUY.GodKey.ToString())
                type = 1;

            base.SetParam(param);
        }
    }


    /// <summary>
    /// Closes the window first if it is already open, so each Open rebuilds it. LoadStaticInfo runs
    /// before the layout load because RefreshStaticUI, called from OnUILoadFinish, reads the goods
    /// fields it sets.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
            Close();

        m_bIsFullScreenUI = false;

        base.Open();

        LoadStaticInfo();
        LoadUIByPath(UIConst.UI_BAOZANGGIFT_PATH);

        OpenForm();
    }

    /// <summary>
    /// After the widgets are bound, the gift badge image is applied to the m_Item template so that
    /// the cells RefreshStaticUI clones from it carry the badge node.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        GetComponent();

        NetAtlasManagerEx.SetPng(GetGameObject("ZengSpr", m_Item), @"NetImages/GameRes/MU2ImagesFromAtlas/DragonUI_Atlas/ZengSong_JL.png", 3);
    }

    /// <summary>
    /// Widens the buy button to 260 with pixel snapping off, and moves its coin icon to x = -80 to
    /// fit the wider button.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BuyBtn.pixelSnap = false;
        m_BuyBtn.target.width = 260;
        m_BuyBtn.transform.Find("coinIcon").transform.localPosition = new Vector3(-80, 0, 0);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }

    /// <summary>
    /// Removes the blur backdrop added by RefreshStaticUI before the base close.
    /// </summary>
    public override void Close()
    {
        Reset();

        base.Close();
    }

    /// <summary>
    /// Dragon coin gift request: a text message that joins the current role id and the count with
    /// ':' as separator. It returns silently when not in game or when there is no network object.
    /// </summary>
    void RequestBuy(int buyNum)
    {
        if (!Global.Data.PlayGame)
            return;
        if (GameUIFrameLogic.GetInstance().Net == null)
            return;
        string param = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(), buyNum);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_DIG_BUY_GIFT, param);
    }

    /// <summary>
    /// Oracle gift request: sends only the count, serialized as bytes by
    /// DataHelperEx.ObjectToBytes. It has the same silent early returns as RequestBuy.
    /// </summary>
    void RequestThearchyBuy(int buyNum)
    {
        if (!Global.Data.PlayGame)
            return;
        if (GameUIFrameLogic.GetInstance().Net == null)
            return;
        MsgGodTreasureBuyGiftReq reqData = new MsgGodTreasureBuyGiftReq();
        reqData.m_count = buyNum;
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_GODTREASURE_BUYGIFT, DataHelperEx.ObjectToBytes(reqData));
    }

    /// <summary>
    /// Rebuilds the dialog from the parsed config. The description is set only when both goods ids
    /// are configured and found in GoodVO; otherwise it is left empty. The count resets to 1 and
    /// the total to giftPrice * goods1Count; for example, a price of 10 and goods1Count of 5 gives
    /// 50.
    /// </summary>
    void RefreshStaticUI()
    {
        itemDir.Clear();
        UIManage.AddBlurBak(m_bak);

        StringClear();

        string text = string.Empty;
        if (goods1 >= 0 && goods2 >= 0)
        {
            GoodVO goodTip1 = ConfigVO<GoodVO>.Instance.GetData(goods1);
            GoodVO goodTip2 = ConfigVO<GoodVO>.Instance.GetData(goods2);
            if (goodTip1 != null && goodTip2 != null)
            {
                if (type == 0)
                    text = string.Format(TMLocalization.Get("STR_GOUMAIKEHUOZENGJU5681"), goodTip1.Title, goodTip2.Title);
                else if (type == 1)
                    text = string.Format(TMLocalization.Get("STR_GOUMAIKEHUOZENGSHEN0"), goodTip1.Title, goodTip2.Title);
            }
        }
        m_LiBaoText.text = text;

        StringClear();

        // Setting the count here calls UpdateItems while itemDir is still empty, so it only resets
        // the label; the cells built below take their count text from CurBuyNum directly.
        CurBuyNum = 1;

        TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;

        List<GoodsData> showItemData = new List<GoodsData>();

        if (goods1 >= 0)
        {
            var goodsData = new GoodsData();
            goodsData.GoodsID = goods1;
            goodsData.GCount = goods1Count;
            showItemData.Add(goodsData);
        }

        if (goods2 >= 0)
        {
            var goodsData = new GoodsData();
            goodsData.GoodsID = goods2;
            goodsData.GCount = goods2Count;
            showItemData.Add(goodsData);
        }

        UILabel textTitle = null;
        UISprite moneySprite = null;
        UISprite coinSprite = null;
        UILabel coinNumText = null;
        UILabel goodCountText = null;
        GameObject zengImg = null;
        GoodsData goodsData1 = null;

        if (showItemData != null && showItemData.Count > 0)
        {
            for (int i = 0; i < showItemData.Count; i++)
            {
                goodsData1 = showItemData[i];

                // Clones the hidden template cell under the grid; a failed clone is skipped.
                var obj = NGUITools.AddChild(m_ItemGrid.gameObject, m_Item);
                if (obj == null)
                    continue;

                obj.SetActive(true);
                textTitle = GetLabel("title", obj);
                moneySprite = GetSprite("MoneySprite", obj);
                NetAtlasManagerEx.SetPng(moneySprite.gameObject, string.Empty, 2);
                coinSprite = GetSprite("CoinSprite", obj);
                coinNumText = GetLabel("CoinNum", obj);
                goodCountText = GetLabel("GoodsCount", obj);
                zengImg = GetGameObject("ZengSpr", obj);
                var _goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData1.GoodsID);
                // A goods id missing from GoodVO stops the loop. The clone just added stays in the
                // grid but gets no itemDir entry, and no later goods is built.
                if (_goodVO == null) break;
                itemDir.Add(goodsData1.GoodsID, obj);
                var icon = GetGoodsIcon(goodsData1);
                if (icon != null)
                {
                    icon.SetPartent(obj.transform);
                    icon.transform.localPosition = new Vector3(62, 33, 0);
                    // Hides every child of the goods icon except GoodImg, so only the picture
                    // shows inside the cell.
                    for (int index = 0; index < icon.transform.childCount; index++)
                    {
                        Transform child = icon.transform.GetChild(index);

                        if (child != null && !child.name.Equals("GoodImg"))
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                    // UIDragScrollView forwards drags on the icon to the enclosing scroll view,
                    // and a tap opens the goods tip.
                    icon.gameObject.AddComponent<UIDragScrollView>();
                    icon.OnMouseButtonUp = s =>
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.None, icon.goodsData, true, null, false, true);
                    };
                }
                // The cell index, not the goods id, picks the look. If goods1 is not configured,
                // goods2 becomes cell 0 and is styled as the gold cell. Cell 1 shows the currency
                // for the current type and, from the line below the switch, the gift badge.
                if (i == 0)
                {
                    textTitle.text = TMLocalization.Get("STR_GOUMAIHOUKEHUODE5682");
                    coinSprite.spriteName = "Gold";
                    moneySprite.gameObject.GetComponent<ShowNetImage>().URL = @"NetImages/GameRes/MU2ImagesFromAtlas/DragonUI_Atlas/JinBiBao_JL.png";
                }
                else if (i == 1)
                {
                    textTitle.text = TMLocalization.Get("STR_SUIJINBIBAOZENGSONG315");
                    if (type == 0)
                    {
                        coinSprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(CostType.DragonMoney);
                        moneySprite.gameObject.GetComponent<ShowNetImage>().URL = @"NetImages/GameRes/MU2ImagesFromAtlas/DragonUI_Atlas/JuLongBi_JL.png";
                    }
                    else if (type == 1)
                    {
                        coinSprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(CostType.GodTreasureKey);
                        moneySprite.gameObject.GetComponent<ShowNetImage>().URL = @"NetImages/GameRes/MU2ImagesFromAtlas/DragonUI_Atlas/ShiLuoZhiCheng_ShenYao_Title.png";
                    }
                }
                // The count label shows the purchase quantity, not the configured goods count.
                goodCountText.text = "x" + CurBuyNum;

                zengImg.SetActive(i == 1);
                // Takes the text between the first '(' and the first ')' of ExecMagic; for
                // example, "X(500)" yields "500". Here the coin label only shows the buy count
                // when it is above 1. UpdateItems later writes the parsed value times the count
                // into the same label.
                if (!string.IsNullOrEmpty(_goodVO.ExecMagic))
                {
                    int start = _goodVO.ExecMagic.IndexOf('(');
                    int end = _goodVO.ExecMagic.IndexOf(')');
                    if (start >= 0 && end >= 0 && end > start)
                    {
                        string param = _goodVO.ExecMagic.Substring(start + 1, end - start - 1);
                        if (!string.IsNullOrEmpty(param))
                        {
                            // int.Parse throws if the bracketed text is not a plain integer.
                            int temp = int.Parse(param);
                            coinNumText.text = (CurBuyNum <= 1 ? string.Empty : CurBuyNum.ToString());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each recorded cell, sets the count label to "x" plus the quantity and the coin label to
    /// the bracketed ExecMagic number times the quantity; for example, 500 with a quantity of 3
    /// shows 1500. A cell whose goods has no GoodVO, or no usable brackets, keeps its previous coin
    /// text.
    /// </summary>
    void UpdateItems()
    {
        if (itemDir != null && itemDir.Count > 0)
        {
            UILabel coinNumText = null;
            UILabel goodCountText = null;
            foreach (var item in itemDir)
            {
                var obj = item.Value;
                coinNumText = GetLabel("CoinNum", obj);
                goodCountText = GetLabel("GoodsCount", obj);

                goodCountText.text = "x" + CurBuyNum;
                var _goodVO = ConfigVO<GoodVO>.Instance.GetData(item.Key);
                if (_goodVO == null) continue;
                if (!string.IsNullOrEmpty(_goodVO.ExecMagic))
                {
                    int start = _goodVO.ExecMagic.IndexOf('(');
                    int end = _goodVO.ExecMagic.IndexOf(')');
                    if (start >= 0 && end >= 0 && end > start)
                    {
                        string param = _goodVO.ExecMagic.Substring(start + 1, end - start - 1);
                        if (!string.IsNullOrEmpty(param))
                        {
                            int temp = int.Parse(param);
                            coinNumText.text = (temp * CurBuyNum) + string.Empty;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used by the number keypad. The value passes through the 1..99 clamp before the total is
    /// computed, so 120 gives a total based on 99.
    /// </summary>
    public void SetCurCount(int count)
    {
        CurBuyNum = count;
        TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;
    }

    private void Reset()
    {
        UIManage.CloseBlurBak(m_bak);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false);
    }

    /// <summary>
    /// At a count of 1 this yields 0, which the setter clamps back to 1.
    /// </summary>
    void OnRaiseBtnClick(GameObject go)
    {
        CurBuyNum--;
        TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;
    }
    /// <summary>
    /// At 99 the setter clamps the increment back to 99.
    /// </summary>
    void OnAddBtnClick(GameObject go)
    {
        CurBuyNum++;
        TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;
    }
    void OnMaxBtnClick(GameObject go)
    {
        CurBuyNum = 99;
        TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;
    }

    /// <summary>
    /// Compares UserMoney with the displayed total for both gift kinds. When money is short, the
    /// dialog closes and the top-up guide opens. Otherwise a confirmation box shows the total, and
    /// its callback reads CurBuyNum at the moment the player confirms.
    /// </summary>
    void OnBuyBtnClick(GameObject go)
    {
        if (Global.Data.roleData.UserMoney < TotalBuyMoney)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false);
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else
        {
            DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_XUYAOXIAOHAOZUANSHI363"), TotalBuyMoney),
                (s1) =>
                {
                    if (type == 0)
                        RequestBuy(CurBuyNum);
                    else if (type == 1)
                        RequestThearchyBuy(CurBuyNum);

                    TotalBuyMoney = giftPrice * goods1Count * CurBuyNum;
                });
        }
    }

    /// <summary>
    /// Result codes: 0 closes the window and queues an award tip listing both goods with CurBuyNum
    /// each, then hides the tip window's text if that window is open. Any negative code also closes
    /// the window, and -1, -3, -4 and -5 add a specific hint or guide; other negative codes only
    /// close it. Positive codes show nothing.
    /// </summary>
    public void HandleBuyGift(int ret)
    {
        if (ret < 0)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false);
        }
        if (ret == 0)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false);
            Server.Data.NotifyMsgWithGoodsData dailyGiftMsg = new Server.Data.NotifyMsgWithGoodsData();
            List<Server.Data.GoodsData> awardItemList = new List<Server.Data.GoodsData>();
            if (goods1 >= 0)
            {
                var goodsData = new GoodsData();
                goodsData.GoodsID = goods1;
                goodsData.GCount = CurBuyNum;
                awardItemList.Add(goodsData);
            }

            if (goods2 >= 0)
            {
                var goodsData = new GoodsData();
                goodsData.GoodsID = goods2;
                goodsData.GCount = CurBuyNum;
                awardItemList.Add(goodsData);
            }
            dailyGiftMsg.goodsDataList = awardItemList;
            PlayZone.GetInstance().AwardTipsDatas.Add(dailyGiftMsg);
            PlayZone.GetInstance().OpenAwardTipsWindow();
            AwardGoodsTipsUILogic dailyUnit = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic) as AwardGoodsTipsUILogic;
            if (dailyUnit != null && dailyUnit.isOpen())
            {
                dailyUnit.HideText();
            }

        }
        else if (ret == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAIDESHULIANGBU5683"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (ret == -3)
        {
            // 钻石不足
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else if (ret == -4)
        {
            // 背包已满
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANGOUMAI5684"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (ret == -5)
        {
            //请先登录游戏！您领取龙币需要先消耗钻石！
            Super.HintMainText(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

        // Runs for every result code and also refreshes any recorded cells through the CurBuyNum
        // setter.
        CurBuyNum = 1;
    }

    /// <summary>
    /// The response value is not inspected. The window always closes and an award tip is queued
    /// with CurBuyNum of each configured goods. If the Thearchy window is open, its money display
    /// is refreshed with the role's current ThearchyKey.
    /// </summary>
    public void HandleThearchyBuyGift(int rsp)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false);
        Server.Data.NotifyMsgWithGoodsData dailyGiftMsg = new Server.Data.NotifyMsgWithGoodsData();
        List<Server.Data.GoodsData> awardItemList = new List<Server.Data.GoodsData>();
        if (goods1 >= 0)
        {
            var goodsData = new GoodsData();
            goodsData.GoodsID = goods1;
            goodsData.GCount = CurBuyNum;
            awardItemList.Add(goodsData);
        }

        if (goods2 >= 0)
        {
            var goodsData = new GoodsData();
            goodsData.GoodsID = goods2;
            goodsData.GCount = CurBuyNum;
            awardItemList.Add(goodsData);
        }

        dailyGiftMsg.goodsDataList = awardItemList;
        PlayZone.GetInstance().AwardTipsDatas.Add(dailyGiftMsg);
        PlayZone.GetInstance().OpenAwardTipsWindow();
        AwardGoodsTipsUILogic dailyUnit = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic) as AwardGoodsTipsUILogic;
        if (dailyUnit != null && dailyUnit.isOpen())
        {
            dailyUnit.HideText();
        }

        ThearchyUILogic thearchyLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        if (thearchyLogic != null && thearchyLogic.isOpen())
        {
            thearchyLogic.RefreshMoney(334, Global.Data.roleData.ThearchyKey);
        }
    }

    /// <summary>
    /// Opens the numeric keypad bound to m_NumCount with a maximum of 99; the chosen value comes
    /// back through OnNumUpdateCallBack.
    /// </summary>
    void OnOpenNumberKeyBoardClick(GameObject go)
    {
        TMTools.OpenNumberKeyBoard(OnNumUpdateCallBack, m_NumCount, 99, null);
    }

    /// <summary>
    /// The keypad reports its value in args.MyID, which is cast to int and sent through SetCurCount
    /// so that the clamp and the total both apply.
    /// </summary>
    void OnNumUpdateCallBack(object sender, DPSelectedItemEventArgs args)
    {
        int num = (int)args.MyID;
        SetCurCount(num);
    }

    /// <summary>
    /// Binds the widgets by child name and wires the button handlers. This must run before anything
    /// uses CurBuyNum or TotalBuyMoney, because both read and write the label widgets bound here.
    /// The count background acts as the keypad trigger.
    /// </summary>
    void GetComponent()
    {
        m_icon1 = GetSprite(icon1);
        m_icon2 = GetSprite(icon2);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_RaiseBtn = GetTMButton(n_RaiseBtn);
        m_AddBtn = GetTMButton(n_AddBtn);
        m_MaxBtn = GetTMButton(n_MaxBtn);
        m_BuyBtn = GetTMButton(n_BuyBtn);
        m_LiBaoText = GetLabel(n_LiBaoText);
        m_NumCount = GetLabel(n_NumCount);
        m_CoinCount = GetLabel(n_CoinCount);
        m_bak = GetUITexture(n_bak);
        m_Item = GetGameObject(n_Item);
        m_Center = GetGameObject(n_Center);
        m_ItemGrid = GetGrid(n_ItemGrid);

        m_numCountBg = GetGameObject(numCountBg);

        m_CloseBtn.MouseLeftButtonUp = this.OnCloseBtnClick;
        m_RaiseBtn.MouseLeftButtonUp = this.OnRaiseBtnClick;
        m_AddBtn.MouseLeftButtonUp = this.OnAddBtnClick;
        m_MaxBtn.MouseLeftButtonUp = this.OnMaxBtnClick;
        m_BuyBtn.MouseLeftButtonUp = this.OnBuyBtnClick;

        UIEventListener.Get(m_numCountBg).onClick = this.OnOpenNumberKeyBoardClick;
    }

    /// <summary>
    /// Reads "id,count|id,count|price" from the parameter table chosen by type; for example,
    /// "1001,5|1002,2|10" sets goods1 1001 ×5, goods2 1002 ×2 and giftPrice 10. Exactly three '|'
    /// parts are required. Each goods pair needs exactly two comma parts, and the price takes the
    /// first comma part of the third section. int.Parse throws on non-numeric parts.
    /// </summary>
    private void LoadStaticInfo()
    {
        string info = string.Empty;
        if (type == 0)
        {
            info = ConfigSystemParam.GetSystemParamByName("DragonBuyingPage");
        }
        else if (type == 1)
        {
            info = ConfigThearchyParam.GetSystemParamByName("ZhongShenBuy");
        }

        if (!string.IsNullOrEmpty(info))
        {
            string[] arr1 = info.Split('|');
            if (arr1 != null && arr1.Length == 3)
            {
                string[] arr2 = arr1[0].Split(',');
                if (arr2 != null && arr2.Length == 2)
                {
                    goods1 = int.Parse(arr2[0]);
                    goods1Count = int.Parse(arr2[1]);
                }

                arr2 = arr1[1].Split(',');
                if (arr2 != null && arr2.Length == 2)
                {
                    goods2 = int.Parse(arr2[0]);
                    goods2Count = int.Parse(arr2[1]);
                }

                arr2 = arr1[2].Split(',');
                if (arr2 != null && arr2.Length >= 1)
                {
                    giftPrice = int.Parse(arr2[0]);
                }
            }
        }
    }
}
