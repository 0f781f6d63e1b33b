/*
 * Shows one shop entry as a pop-up with its price, remaining purchases, quality frame and the
 * goods its box can yield, lets the player page through a list of entries, and buys the current
 * one. SetType runs on each Open and sets type from whichever of the BinFen shop or the
 * HeFuHuoDong store windows is open; type then decides which table every refresh and purchase
 * reads. SetDataList stores the list and chosen ID, finds the matching index and calls RefreshUI,
 * and the arrow handlers wrap that index and refresh again. When Context.IsTaiWan is set,
 * OnUILoadFinish builds a quantity picker whose handlers share Price, BuyNum and MaxNum with
 * RefreshUI and the buy path.
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using System.Text;
using AldaRix.Common;

/// <summary>
/// Window logic registered as the box award window at the normal-top level; its widget fields are
/// filled by name once the layout loads, so every handler assumes OnUILoadFinish has already run.
/// </summary>
public class BoxAwardUILogic: TMUIBase
{
    #region UI成员
    protected TMButton m_CloseBtn;//关闭
    protected TMButton m_BtnBuy;//购买
    protected UISprite m_bg;
    protected UISprite m_frame;
    protected UISprite m_GoLeft;
    protected UISprite m_GoRight;
    protected UISprite m_zuanshisprite;
    protected UISprite m_curIcon;//原价图标
    protected UISprite m_PingZhiColorPic;//商品品阶
    protected UILabel m_title;//物品名称
    protected UILabel m_tips;//剩余可购买次数
    /// <summary>
    /// RefreshUI wraps this text in the red markup when the player cannot afford one unit, and the
    /// quantity handlers test for that markup so they keep the colour when they rewrite the total.
    /// </summary>
    protected UILabel m_zuanshiLAb;//现价
    protected UILabel m_BtnLab;
    protected UILabel m_oldValue;//原价
    protected UILabel m_randomTitle;//随机到的内容
    /// <summary>
    /// Full-window backdrop: clicking it closes the window, and its UITexture shows the blurred
    /// background.
    /// </summary>
    protected GameObject m_CloseBak;
    protected GameObject m_NoItem;
    
    
    protected UIScrollView m_ScrollView;
    /// <summary>
    /// Award icons under this grid are reused across refreshes; surplus children are hidden, not
    /// destroyed.
    /// </summary>
    protected UIGrid m_AwardGrid;//道具
    protected ShowNetImage m_GoodImg;//物品图片
    protected UITexture mBak;
    
    /// <summary>
    /// Child object names passed to the lookup helpers in OnUILoadFinish; renaming a node in the
    /// layout needs the matching constant changed.
    /// </summary>
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_BtnBuy = "BtnBuy";
    protected const string n_bg = "bg";
    protected const string n_frame = "frame";
    protected const string n_GoLeft = "GoLeft";
    protected const string n_GoRight = "GoRight";
    /// <summary>
    /// Also used with FindChild on the cloned buy button to hide its price icon.
    /// </summary>
    protected const string n_zuanshisprite = "zuanshisprite";
    protected const string n_curIcon = "curIcon";
    protected const string n_PingZhiColorPic = "PingZhiColorPic";
    protected const string n_title = "title";
    protected const string n_tips = "tips";
    protected const string n_zuanshiLAb = "zuanshiLAb";
    protected const string n_BtnLab = "BtnLab";
    protected const string n_oldValue = "oldValue";
    protected const string n_randomTitle = "randomTitle";
    protected const string n_CloseBak = "CloseBak";
    protected const string n_NoItem = "NoItem";


    protected const string n_ScrollView = "ScrollView";
    protected const string n_AwardGrid = "AwardGrid";
    protected const string n_GoodImg = "GoodImg";

    
    #endregion

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BoxAwardUI;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    /// <summary>
    /// Drops the list and releases the blurred texture before the base close. Afterwards allDatas
    /// is null, so a refresh or arrow click needs SetDataList to supply a new list first.
    /// </summary>
    public override void Close()
    {
        allDatas = null;
        CloseBak();
        base.Close();
    }
    public override void Open()
    {
        // Reopening an open window closes it first, which clears allDatas and releases the
        // backdrop texture so AddBak can fetch a new one.
        if (isOpen())
            Close();
        m_bIsFullScreenUI = false;
        base.Open();
        // Runs on every open, so type follows whichever shop window is open at that moment.
        SetType();
        LoadUIByPath(UIConst.UI_BOXAWARDUI_PATH);
        OpenForm();
    }
    /// <summary>
    /// Binds every widget by name, wires the close, buy and arrow handlers, hides the arrows, sets
    /// up the blurred backdrop, and under IsTaiWan adds the quantity picker.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_BtnBuy = GetTMButton(n_BtnBuy);
        m_bg = GetSprite(n_bg);
        m_frame = GetSprite(n_frame);
        
        m_GoLeft = GetSprite(n_GoLeft);
        m_GoRight = GetSprite(n_GoRight);
        
        m_zuanshisprite = GetSprite(n_zuanshisprite);
        m_curIcon = GetSprite(n_curIcon);
        m_PingZhiColorPic = GetSprite(n_PingZhiColorPic);
        
        m_title = GetLabel(n_title);
        m_tips = GetLabel(n_tips);
        m_zuanshiLAb = GetLabel(n_zuanshiLAb);
        m_BtnLab = GetLabel(n_BtnLab);
        m_oldValue = GetLabel(n_oldValue);
        
        m_randomTitle = GetLabel(n_randomTitle);
        m_CloseBak = GetGameObject(n_CloseBak);
        m_NoItem = GetGameObject(n_NoItem);
        
        m_ScrollView = GetUIScrollView(n_ScrollView);
        m_AwardGrid = GetGrid(n_AwardGrid);
        m_GoodImg = GetNetImage(n_GoodImg);
        
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_BtnBuy.MouseLeftButtonUp = OnBtnBuyClick;
        
        
        // Clicking the backdrop closes the window just like the close button.
        UIEventListener.Get(m_CloseBak).onClick          = OnCloseBtnClick;
        
        
        UIEventListener.Get(m_GoLeft.gameObject).onClick = OnGoLeftBtnClick;
        UIEventListener.Get(m_GoRight.gameObject).onClick = OnGoRightBtnClick;

        // The arrows stay hidden until a refresh branch finds its data and shows them, so an entry
        // with no data leaves no way to page.
        m_GoLeft.gameObject.SetActive(false);
        m_GoRight.gameObject.SetActive(false);
        
        // AddBak reads mBak, so this lookup must come first.
        mBak = m_CloseBak.GetComponent<UITexture>();
        AddBak();
        
        if(Context.IsTaiWan)
        {
            // An empty holder under the background carries the picker: a count label cloned from
            // the tips label, a max button cloned from the buy button, and plus, minus and centre
            // controls cloned from the close button.
            GameObject seachU = NGUITools.AddChild(m_bg.gameObject, new GameObject());

            m_tips.gameObject.transform.localPosition = new Vector3(-227f, -152f, 0f);

            seachU.gameObject.transform.localPosition = new Vector3(14f, -440f, 0f);

            // The cloned label holds the chosen quantity as text, starting at 1; every handler
            // reads it back with SafeToInt32.
            GameObject goNum = NGUITools.AddChild(seachU.gameObject, m_tips.gameObject);
            if (goNum != null)
            {
                BuyNum = goNum.GetComponent<UILabel>();
                if (BuyNum != null)
                {
                    BuyNum.text = "1";
                    BuyNum.gameObject.transform.localPosition = new Vector3(-10, 44, 0);
                }
            }

            // Max button: a clone of the buy button with its price label and icon hidden and its
            // caption replaced.
            GameObject goUIBuy = NGUITools.AddChild(seachU, m_BtnBuy.gameObject);
            if (goUIBuy != null)
            {
                TMButton ui = goUIBuy.gameObject.GetComponent<TMButton>();
                if (ui != null)
                {
                    ui.normalSprite = "AnNiu03";
                    ui.hoverSprite = "AnNiu03";
                    ui.pressedSprite = "AnNiu03";
                    ui.disabledSprite = "AnNiu03";
                    ui.gameObject.transform.localPosition = new Vector3(130, 46, 0);
                    // FindChild searches only the direct children of the cloned button, so these
                    // names must match its layout.
                    Transform tu = ui.transform.FindChild(n_zuanshiLAb);
                    if (tu != null) //删除钻石Label
                    {
                        tu.gameObject.SetActive(false);
                    }
                    Transform tsp = ui.transform.FindChild(n_zuanshisprite);
                    if (tsp != null)//删除钻石Sprite
                    {
                        tsp.gameObject.SetActive(false);
                    }
                    Transform tf = ui.transform.FindChild(n_BtnLab);
                    if (tf != null)//修改按钮名字
                    {
                        UILabel label = tf.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.text = TMLocalization.Get("STR_Common_Max");
                            label.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                        }
                    }
                    UISprite uu = ui.gameObject.GetComponent<UISprite>();
                    if (uu != null)
                    {
                        uu.spriteName = "AnNiu03";
                        uu.width = 88;
                        uu.height = 40;
                    }
                    // Sets the count to MaxNum and rewrites the total as Price times that count.
                    // For example, Price 20 and MaxNum "5" give 100.
                    ui.MouseLeftButtonUp = delegate(GameObject s)
                    {
                        BuyNum.text = MaxNum;
                        // Only the markup left by the last refresh decides the colour; the new
                        // total is not compared with owned money.
                        if (m_zuanshiLAb.text.Contains(UIConst.NewUI_Str_Red)) //判断是否货币不足
                        {
                            m_zuanshiLAb.text = UIConst.NewUI_Str_Red + (Price * LibExt.SafeToInt32(BuyNum.text)) + "[-]";
                        }
                        else
                        {
                            m_zuanshiLAb.text = (Price * LibExt.SafeToInt32(BuyNum.text)) + "";
                        }
                    };

                }
            }

            // This clone shows the "+" sprite and raises the count by one while the count is below
            // MaxNum.
            GameObject goUIJian = NGUITools.AddChild(seachU.gameObject, m_CloseBtn.gameObject);
            if (goUIJian != null)
            {
                UISprite spJian = goUIJian.GetComponent<UISprite>();
                if (spJian != null)
                {
                    spJian.spriteName = "+";
                    spJian.width = 38;
                    spJian.height = 38;
                    spJian.gameObject.transform.localPosition = new Vector3(70, 45, 0);
                }
                BoxCollider BCJian = goUIJian.GetComponent<BoxCollider>();
                if (BCJian != null)
                {
                    // The collider is resized to the 38 by 38 sprite so the click area matches
                    // what is drawn.
                    BCJian.size = new Vector3(38, 38, 0);
                }
                TMButton btnJian = goUIJian.GetComponent<TMButton>();
                if (btnJian != null)
                {
                    btnJian.normalSprite = "+";
                    btnJian.hoverSprite = "+";
                    btnJian.pressedSprite = "+";
                    btnJian.disabledSprite = "+";
                    btnJian.MouseLeftButtonUp = delegate(GameObject s)
                    {
                        // With MaxNum "3", a count of "3" stays unchanged; a count of "2" becomes
                        // 3 and the total becomes Price times 3.
                        if (BuyNum != null && LibExt.SafeToInt32(MaxNum) > LibExt.SafeToInt32(BuyNum.text))
                        {
                            BuyNum.text = "" + (LibExt.SafeToInt32(BuyNum.text) + 1);
                            if (m_zuanshiLAb.text.Contains(UIConst.NewUI_Str_Red)) //判断是否货币不足
                            {
                                m_zuanshiLAb.text = UIConst.NewUI_Str_Red  + (Price * LibExt.SafeToInt32(BuyNum.text)) + "[-]";
                            }
                            else
                            {
                                m_zuanshiLAb.text = (Price * LibExt.SafeToInt32(BuyNum.text)) + "";
                            }
                        }

                    };
                }
            }
            // This clone shows the "-" sprite and lowers the count, never below 1.
            GameObject goUIJia = NGUITools.AddChild(seachU.gameObject, m_CloseBtn.gameObject);
            if (goUIJia != null)
            {
                UISprite spJia = goUIJia.GetComponent<UISprite>();
                if (spJia != null)
                {
                    spJia.spriteName = "-";
                    spJia.width = 38;
                    spJia.height = 38;
                    spJia.gameObject.transform.localPosition = new Vector3(-90, 45, 0);
                }
                BoxCollider BCJia = goUIJia.GetComponent<BoxCollider>();
                if (BCJia != null)
                {
                    BCJia.size = new Vector3(38, 38, 0);
                }
                TMButton btnJia = goUIJia.GetComponent<TMButton>();
                if (btnJia != null)
                {
                    btnJia.normalSprite = "-";
                    btnJia.hoverSprite = "-";
                    btnJia.pressedSprite = "-";
                    btnJia.disabledSprite = "-";
                    btnJia.MouseLeftButtonUp = delegate(GameObject s)
                    {
                        // A count of 1 stays 1, while a count of 4 becomes 3 and the total is
                        // rewritten for 3.
                        if (BuyNum != null && LibExt.SafeToInt32(BuyNum.text) > 1)
                        {
                            BuyNum.text = "" + (LibExt.SafeToInt32(BuyNum.text) - 1);

                            if (m_zuanshiLAb.text.Contains(UIConst.NewUI_Str_Red)) //判断是否货币不足
                            {
                                m_zuanshiLAb.text = UIConst.NewUI_Str_Red  + (Price * LibExt.SafeToInt32(BuyNum.text)) + "[-]";
                            }
                            else
                            {
                                m_zuanshiLAb.text = (Price * LibExt.SafeToInt32(BuyNum.text)) + "";
                            }
                        }

                    };
                }

            }
            // Centre field between minus and plus: clicking it opens the number keyboard bound to
            // BuyNum, with MaxNum passed as an int.
            GameObject goManJu = NGUITools.AddChild(seachU.gameObject,m_CloseBtn.gameObject);
            if (goManJu != null)
            {
                UISprite spManju = goManJu.GetComponent<UISprite>();
                if (spManju != null)
                {
                    spManju.spriteName = "BeiBaoDi";
                    spManju.width = 121;
                    spManju.height = 38;
                    spManju.gameObject.transform.localPosition = new Vector3(-10, 45, 0);
                }
                TMButton btnManju = goManJu.GetComponent<TMButton>();
                if (btnManju != null)
                {
                    btnManju.normalSprite = "BeiBaoDi";
                    btnManju.hoverSprite = "BeiBaoDi";
                    btnManju.pressedSprite = "BeiBaoDi";
                    btnManju.disabledSprite = "BeiBaoDi";
                    btnManju.MouseLeftButtonUp = delegate(GameObject s)
                    {
                        // The callback clamps the entered value to at least 1: an entry of 0
                        // becomes 1 and 7 stays 7. The total is then rewritten as in the other
                        // handlers.
                        TMTools.OpenNumberKeyBoard((object o, DPSelectedItemEventArgs e) =>
                        {
                            BuyNum.text = "" + (e.MyID < 1 ? 1 : e.MyID);


                            if (m_zuanshiLAb.text.Contains(UIConst.NewUI_Str_Red)) //判断是否货币不足
                            {
                                m_zuanshiLAb.text = UIConst.NewUI_Str_Red + (Price * LibExt.SafeToInt32(BuyNum.text)) + "[-]";
                            }
                            else
                            {
                                m_zuanshiLAb.text = (Price * LibExt.SafeToInt32(BuyNum.text)) + "";
                            }
                        }
                                                   , BuyNum, LibExt.SafeToInt32(MaxNum), null);
                    };
                }
            }
        }
    }

    protected override void InitializeComponent_Local()
    {



        // Finds the original-price icon as a sibling of the old price label under the same parent
        // and moves it to a fixed offset.
        m_oldValue.transform.parent.Find(n_curIcon).localPosition = new Vector3(-45, 72, 0);

    }
    /// <summary>
    /// 根据点击的选项判断界面类型
    /// </summary>
    private void SetType()
    {
        // If both windows are open, the BinFen shop wins. If neither is open, type keeps its
        // previous value, which starts as the game store.
        BinFenActiveShopLogic shop = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop) as BinFenActiveShopLogic;
        HeFuHuoDongStoreUILogic hefuStore = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store) as HeFuHuoDongStoreUILogic;
        if (shop != null && shop.isOpen())//品阶商城
        {
            type = (int)TYPE_BOXAWARD.BINFENSHOPBOX;
        }
        else if (hefuStore != null && hefuStore.isOpen())
        {
            type = (int)TYPE_BOXAWARD.HEFUHUODONG_STORE;
        }
    }


    #region ==============按钮点击时间==================

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Each type runs its checks in order: bag full, purchase limit reached, then for the two
    /// activity stores whether the activity is over, then money. Any failure shows a hint or guide
    /// and stops; only when all checks pass does a confirm dialog appear, whose callback sends the
    /// request and closes the window.
    /// </summary>
    private void OnBtnBuyClick(GameObject go)
    {
        if (type == (int)TYPE_BOXAWARD.GAMESTORE)//游戏商店
        {

            // Game store entries carry their own ShopGoodsInfo; a null one makes the click do
            // nothing.
            ShopGoodsInfo shopGoodsInfo = allDatas[curIndex].goodsInfo;
            if (shopGoodsInfo != null)
            {
                ShopItemData itemData = allDatas[curIndex];

                int curTImes = itemData.BuyTimes;
                int maxTimes = shopGoodsInfo.GouMaiNum;

                // companyNum is what the player owns in the entry's money type, compared with the
                // price of one unit.
                long companyNum = Global.GetRoleOwnNumByMoneyType(shopGoodsInfo.MoneyType);
                int moneyNumber = shopGoodsInfo.Price;
                if (GoodsManager.IsBagFull())
                {
                    Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0);
                    return;
                }
                // BuyTimes counts past purchases; with GouMaiNum 3 and BuyTimes 3 the click only
                // shows the limit hint.
                if (curTImes >= maxTimes)
                {
                    Super.HintMainText(TMLocalization.Get("STR_KEGOUMAICISHUBU331"), 0);
                    return;
                }
                if (companyNum < moneyNumber)
                {
                    // Money type codes 40, 1 and 50 each open their own guide window; any other
                    // type returns with no message.
                    if (shopGoodsInfo.MoneyType == 40)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                    }
                    else if (shopGoodsInfo.MoneyType == 1)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                    }
                    else if (shopGoodsInfo.MoneyType == 50)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                    }
                    return;
                }
                // The dialog shows the cost with costType fixed at 40. Under IsTaiWan both the
                // shown cost and the sent quantity use BuyNum, so price 30 with BuyNum "4" shows
                // 120 and sends 4; otherwise the cost is one unit and the quantity is 1.
                DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUGOUMAIDAOJU2698"), delegate(GameObject g)
                {
                    GameInstance.Game.BuyStoreGoods(itemData.ShopDataID, Context.IsTaiWan == false ? 1 : LibExt.SafeToInt32(BuyNum.text), itemData.SalesID, 0);
                    Close();
                }, null, MsgBoxUILogic.MsgBoxBtnType.IsBuyGoodNum, costType: 40,
                    costNumber: Context.IsTaiWan == false ? shopGoodsInfo.Price : shopGoodsInfo.Price * LibExt.SafeToInt32(BuyNum.text));
            }
        }
        else if (type == (int)TYPE_BOXAWARD.BINFENSHOPBOX)//品阶商城-礼包
        {
            // BinFen rows are looked up by curID on each click; a missing row closes the window.
            ColorfulShopTable shopTable = BinFenActiveShopData.GetShopVO(curID);
            if (shopTable == null)
            {
                Close();
                return;
            }
            // Only BuyTimes comes from the list entry; the limit and the price come from the table
            // row.
            ShopItemData itemData = allDatas[curIndex];
            int curTImes = itemData.BuyTimes;
            int maxTimes = shopTable.goumaicishu;

            long companyNum = Global.GetRoleOwnNumByMoneyType(shopTable.useMoneyType);
            int moneyNumber = (int)shopTable.useMoneyNum; ;


            if (GoodsManager.IsBagFull())
            {
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0);
                return;
            }
            //商城当前购买次数已达到上限
            if (curTImes >= maxTimes)
            {
                Super.HintMainText(TMLocalization.Get("STR_KEGOUMAICISHUBU331"), 0);
                return;
            }
            //活动是否已经结束
            if (!BinFenActivityLogic.Instance.IsInBinFenTime())
            {
                Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJIESHU521"), 0);
                return;
            }
            if (companyNum < moneyNumber)
            {
                if (shopTable.useMoneyType == 40)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                }
                else if (shopTable.useMoneyType == 1)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                }
                else if (shopTable.useMoneyType == 50)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
                }
                return;
            }
            // This request sends only curID, with no quantity.
            DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUGOUMAIDAOJU2698"),
                delegate(GameObject g)
                {
                    GameInstance.Game.CMD_SPR_CG_BUY_GOODS(curID);
                    Close();
                }, null, MsgBoxUILogic.MsgBoxBtnType.IsBuyGood, costType: 40, costNumber: moneyNumber);
            
        }
        else if (type == (int)TYPE_BOXAWARD.HEFUHUODONG_STORE)//合服庆典-商店
        {
            OnBtnBuyClick_HeFuHuoDongStoreHandle();
        }
    }
    /// <summary>
    /// Follows the same steps as the BinFen branch, but reads the HeFuHuoDong store config row for
    /// curID and checks whether that activity is open.
    /// </summary>
    private void OnBtnBuyClick_HeFuHuoDongStoreHandle()
    {
        HeFuHuoDongStoreVO HeFuHuoDongStoreData = ConfigVO<HeFuHuoDongStoreVO>.Instance.GetData(curID);
        if (HeFuHuoDongStoreData == null)
        {
            Close();
            return;
        }
        ShopItemData itemData = allDatas[curIndex];

        int curTImes = itemData.BuyTimes;
        int maxTimes = HeFuHuoDongStoreData.goumaicishu;

        long companyNum = Global.GetRoleOwnNumByMoneyType(HeFuHuoDongStoreData.useMoneyType);
        int moneyNumber = HeFuHuoDongStoreData.useMoneyNum;

        if (GoodsManager.IsBagFull())
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN2697"), 0);
            return;
        }
        //商城当前购买次数已达到上限
        if (curTImes >= maxTimes)
        {
            Super.HintMainText(TMLocalization.Get("STR_KEGOUMAICISHUBU331"), 0);
            return;
        }
        //活动是否已经结束
        if (!HeFuHuoDongDataManager.Instance.IsHeFuActivityOpen(HeFuHuoDongType.HuoDongLeiXing_HeFuStore))
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJIESHU521"), 0);
            return;
        }
        if (companyNum < moneyNumber)
        {
            if (HeFuHuoDongStoreData.useMoneyType == 40)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            }
            else if (HeFuHuoDongStoreData.useMoneyType == 1)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            }
            else if (HeFuHuoDongStoreData.useMoneyType == 50)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
            }
            return;
        }
        DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUGOUMAIDAOJU2698"),
            delegate(GameObject g)
            {
                GameInstance.Game.CMD_SPR_CG_HEFUSTORE_BUY_GOODS(curID);
                Close();
            }, null, MsgBoxUILogic.MsgBoxBtnType.IsBuyGood, costType: 40, costNumber: moneyNumber);
    }

    /// <summary>
    /// Steps back with wrap-around; for 4 entries, index 0 becomes 3. curID is reloaded from the
    /// field that matches type, because the activity branches of refresh and buy read config by
    /// curID.
    /// </summary>
    private void OnGoLeftBtnClick(GameObject go)
    {
        if(curIndex == 0)
        {
            curIndex = allDatas.Count-1;
        }
        else
        {
            curIndex--;
        }

        if (type == (int)TYPE_BOXAWARD.GAMESTORE)//游戏商店
        {
            curID = allDatas[curIndex].SalesID;
        }
        else if (type == (int)TYPE_BOXAWARD.BINFENSHOPBOX || type == (int)TYPE_BOXAWARD.HEFUHUODONG_STORE)//品阶商城-礼包
        {
            curID = allDatas[curIndex].ShopDataID;
        }

        RefreshUI();
    }
    /// <summary>
    /// Steps forward with wrap-around; for 4 entries, index 3 becomes 0. curID is then reloaded as
    /// in the left arrow handler.
    /// </summary>
    private void OnGoRightBtnClick(GameObject go)
    {
        if(curIndex == allDatas.Count-1)
        {
            curIndex = 0;
        }
        else
        {
            curIndex++;
        }

        if (type == (int)TYPE_BOXAWARD.GAMESTORE)//游戏商店
        {
            curID = allDatas[curIndex].SalesID;
        }
        else if (type == (int)TYPE_BOXAWARD.BINFENSHOPBOX || type == (int)TYPE_BOXAWARD.HEFUHUODONG_STORE)//品阶商城-礼包
        {
            curID = allDatas[curIndex].ShopDataID;
        }

        RefreshUI();
    }

    /// <summary>
    /// Linear search for the entry whose key equals id: SalesID in the game store, ShopDataID in
    /// the other two types. When nothing matches it returns 0, so the first entry is shown.
    /// </summary>
    int GetShopItemIndexByID(int id)
    {
        for(int i=0; i<allDatas.Count;i++)
        {
            ShopItemData item = allDatas[i];
            int tmpId = 0;
            if (type == (int)TYPE_BOXAWARD.GAMESTORE)//游戏商店
            {
                tmpId = item.SalesID;
            }
            else if(type == (int)TYPE_BOXAWARD.BINFENSHOPBOX || type == (int)TYPE_BOXAWARD.HEFUHUODONG_STORE)//品阶商城
            {
                tmpId = item.ShopDataID;
            }

            if(tmpId == id)
            {
                return i;
            }
        }
        return 0;
    }

    #endregion

    /// <summary>
    /// 设置数据和id
    /// </summary>
    /// <param name="shopItemDatas"></param>
    /// <param name="id"></param>
    public void SetDataList(List<ShopItemData> shopItemDatas, int id)
    {
        // Keeps the caller's list reference; a later Close sets this field to null.
        allDatas = shopItemDatas;
        curID = id;
        // The index must be found before RefreshUI, which reads allDatas[curIndex].
        curIndex = GetShopItemIndexByID(id);

       
       

        RefreshUI();
    }

	/// <summary>
	/// Fills the labels from the current entry for the current type: remaining purchases, current
	/// price, original price and its icon, then the goods through RefreshGoods. A branch that finds
	/// its data also shows the arrows.
	/// </summary>
	public void RefreshUI()
    {
        StringBuilder sb = new StringBuilder();
        if (type == (int)TYPE_BOXAWARD.GAMESTORE)//游戏商店
        {
            ShopGoodsInfo shopGoodsInfo = allDatas[curIndex].goodsInfo;
            if (shopGoodsInfo != null)
            {
                int curTImes = allDatas[curIndex].BuyTimes;
                long companyNum = Global.GetRoleOwnNumByMoneyType(shopGoodsInfo.MoneyType);
                int maxTimes = shopGoodsInfo.GouMaiNum;
                int moneyNumber = shopGoodsInfo.Price;
                // Price is stored only for the IsTaiWan quantity handlers.
                if (Context.IsTaiWan)
                {
                    Price = moneyNumber;
                }
                // The original price treats Discount as tenths: price 80 with Discount 8 gives
                // 80*10/8 = 100. A negative Discount uses price times ten, so 80 gives 800.
                int moneyNumberO = Mathf.RoundToInt(shopGoodsInfo.Price * 10f / shopGoodsInfo.Discount);
                if (shopGoodsInfo.Discount < 0)
                {
                    moneyNumberO = Mathf.RoundToInt(shopGoodsInfo.Price * 10f);
                }
                //钻石图标
                m_zuanshisprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(shopGoodsInfo.MoneyType);
                m_curIcon.spriteName = UIHelper.GetCurrencyAtlasSpriteName(shopGoodsInfo.MoneyType);

                // The tips text is the prefix followed by maxTimes minus BuyTimes; for example, 5
                // and 2 give 3. At or over the limit it shows a red 0 instead.
                sb.Append(TMLocalization.Get("STR_KEGOUMAICISHU332"));
                if (curTImes >= maxTimes)
                {
                    sb.Append(UIConst.NewUI_Str_Red);
                    sb.Append(0);
                    sb.Append("[-]");
                }
                else
                {
                    sb.Append(maxTimes - curTImes);
                }
                m_tips.text = sb.ToString();
                sb.Remove(0, sb.Length);
                // Affordability is judged on one unit's price; below it the price is shown in red.
                if (companyNum >= moneyNumber)
                {
                    sb.Append(moneyNumber);
                }
                else
                {
                    sb.Append(UIConst.NewUI_Str_Red);
                    sb.Append(moneyNumber);
                    sb.Append("[-]");
                }
                m_zuanshiLAb.text = sb.ToString();
                sb.Remove(0, sb.Length);
                m_BtnLab.text = TMLocalization.Get("STR_Tips_Buy");

                m_oldValue.text = moneyNumberO.ToString();

                // The game store previews the goods of the entry's own GoodsID.
                RefreshGoods(shopGoodsInfo.GoodsID);
                m_GoLeft.gameObject.SetActive(true);
                m_GoRight.gameObject.SetActive(true);
            }
        }
        else if (type == (int)TYPE_BOXAWARD.BINFENSHOPBOX)//品阶商城-礼包
        {

            ColorfulShopTable shopTable = BinFenActiveShopData.GetShopVO(curID);
            if (shopTable == null)
            {
                Close();
                return;
            }

            // Unlike the game store, the original price and its icon come straight from the row's
            // old money fields rather than from a discount.
            m_curIcon.spriteName = UIHelper.GetCurrencyAtlasSpriteName(shopTable.oldMoneyType);
            m_oldValue.text = shopTable.oldMoneyNum.ToString();

            int curTImes = allDatas[curIndex].BuyTimes;
            long companyNum = Global.GetRoleOwnNumByMoneyType(shopTable.useMoneyType );
            int maxTimes = shopTable.goumaicishu;
            long moneyNumber = shopTable.useMoneyNum;
            if (Context.IsTaiWan)
            {
                Price = (int)shopTable.useMoneyNum;
            }
            m_zuanshisprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(shopTable.useMoneyType);

            sb.Append(TMLocalization.Get("STR_KEGOUMAICISHU332"));
            if (curTImes >= maxTimes)
            {
                sb.Append(UIConst.NewUI_Str_Red);
                sb.Append(0);
                sb.Append("[-]");
            }
            else
            {
                sb.Append(maxTimes - curTImes);
            }
            m_tips.text = sb.ToString();
            sb.Remove(0, sb.Length);
            m_BtnLab.text = TMLocalization.Get("STR_Tips_Buy");


            if (companyNum >= moneyNumber)
            {
                sb.Append(shopTable.useMoneyNum);
            }
            else
            {
                sb.Append(UIConst.NewUI_Str_Red);
                sb.Append(shopTable.useMoneyNum);
                sb.Append("[-]");
            }

            m_zuanshiLAb.text = sb.ToString();
            sb.Remove(0, sb.Length);

            // Only the first reward in jiangli is previewed; the loop breaks after one item.
            if (shopTable.jiangli != null)
            {
                foreach (GoodsData goodData in shopTable.jiangli)
                {
                    RefreshGoods(goodData.GoodsID);
                    break;
                }
            }
            m_GoLeft.gameObject.SetActive(true);
            m_GoRight.gameObject.SetActive(true);
        }
        else if (type == (int)TYPE_BOXAWARD.HEFUHUODONG_STORE)//合服庆典-商店
        {
            RefreshUI_HeFuHuoDongHandle();
        }

        // MaxNum, read by the picker, is cut from the tips text just built: the part after its
        // first '-', with ']' removed.
        if (Context.IsTaiWan)
        {
            MaxNum = m_tips.text.Split('-')[1].Replace("]", "");
        }

        
    }
    /// <summary>
    /// Same layout as the BinFen branch, but the reward is a single string parsed by
    /// GoodsManager.Parse, and Price is left unchanged here.
    /// </summary>
    private void RefreshUI_HeFuHuoDongHandle()
    {
        HeFuHuoDongStoreVO HeFuHuoDongStoreData = ConfigVO<HeFuHuoDongStoreVO>.Instance.GetData(curID);
        if (HeFuHuoDongStoreData == null)
        {
            Close();
            return;
        }

        m_curIcon.spriteName = UIHelper.GetCurrencyAtlasSpriteName(HeFuHuoDongStoreData.oldMoneyType);
        m_oldValue.text = HeFuHuoDongStoreData.oldMoneyNum.ToString();

        int curTImes = allDatas[curIndex].BuyTimes;
        long companyNum = Global.GetRoleOwnNumByMoneyType(HeFuHuoDongStoreData.useMoneyType);
        int maxTimes = HeFuHuoDongStoreData.goumaicishu;
        long moneyNumber = HeFuHuoDongStoreData.useMoneyNum;
        m_zuanshisprite.spriteName = UIHelper.GetCurrencyAtlasSpriteName(HeFuHuoDongStoreData.useMoneyType);

        StringBuilder sb = new StringBuilder();
        sb.Append(TMLocalization.Get("STR_KEGOUMAICISHU332"));
        if (curTImes >= maxTimes)
        {
            sb.Append(UIConst.NewUI_Str_Red);
            sb.Append(0);
            sb.Append("[-]");
        }
        else
        {
            sb.Append(maxTimes - curTImes);
        }
        m_tips.text = sb.ToString();
        sb.Remove(0, sb.Length);
        m_BtnLab.text = TMLocalization.Get("STR_Tips_Buy");

        if (companyNum >= moneyNumber)
        {
            sb.Append(HeFuHuoDongStoreData.useMoneyNum);
        }
        else
        {
            sb.Append(UIConst.NewUI_Str_Red);
            sb.Append(HeFuHuoDongStoreData.useMoneyNum);
            sb.Append("[-]");
        }

        m_zuanshiLAb.text = sb.ToString();
        sb.Remove(0, sb.Length);

        GoodsData goodsData = GoodsManager.Parse(HeFuHuoDongStoreData.jiangli);
        RefreshGoods(goodsData.GoodsID);
        m_GoLeft.gameObject.SetActive(true);
        m_GoRight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows a goods item's coloured title, network icon and quality frame, then fills the award
    /// grid. A non-empty ExecMagic marks a random box whose drop list ID sits between parentheses;
    /// otherwise the goods pack row with the goods ID lists the contents.
    /// </summary>
    void RefreshGoods(int goodsID)
    {
        StringBuilder sb = new StringBuilder();
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (goodsVO != null)
        {
            // A non-empty colour wraps the title in colour markup, and an empty colour leaves the
            // title plain.
            string qualityColor = GoodsManager.GetGoodsQualityColor(goodsVO.GoodsQuality);
            if (qualityColor.Equals(string.Empty) == false)
            {
                sb.Append("[");
                sb.Append(qualityColor);
                sb.Append("]");
                sb.Append(goodsVO.Title);
                sb.Append("[-]");
            }
            else
            {
                sb.Append(goodsVO.Title);
            }
            m_title.text = sb.ToString();
            sb.Remove(0, sb.Length);

            // The icon URL is a fixed path built around the config IconCode.
            sb.AppendFormat("NetImages/GameRes/MU2Images/Goods/{0}.png", goodsVO.IconCode);
            m_GoodImg.URL = sb.ToString();
            sb.Remove(0, sb.Length);

            // Quality 1 to 5 maps to its own frame sprite, 0 maps to no sprite, and any other
            // value maps to the default frame.
            m_PingZhiColorPic.spriteName = GetPingZhiKuangObjName(goodsVO.GoodsQuality);
            StringBuilder build = new StringBuilder();

            if (qualityColor.Equals(string.Empty) == false)
            {
                build.Append("[");
                build.Append(qualityColor);
                build.Append("]");
            }
            else
            {
                build.Append(string.Empty);
            }



            int MonsterGoodsListID = 0;
            if (!string.IsNullOrEmpty(goodsVO.ExecMagic))
            {
                isRandom = true;
                m_randomTitle.text = build.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
                // Takes the text between the first '(' and the first ')'; for "X(12,34)" that text
                // is "12,34".
                int st = goodsVO.ExecMagic.IndexOf('(');
                int ed = goodsVO.ExecMagic.IndexOf(')');
                if (st >= 0 && ed >= 0 && ed > st)
                {
                    string str = goodsVO.ExecMagic.Substring(st + 1, ed - st - 1);

                    if (str != null)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            // A comma list is indexed by the role's Occupation: for "12,34",
                            // occupation 1 gets 34. If no index matches, the ID stays 0 and the
                            // goods pack row is used below.
                            if (str.Contains(","))
                            {
                                string[] ids = str.Split(',');

                                m_randomTitle.text = build.ToString() + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
                                // The heading switches back to the random text when the first two
                                // IDs are equal or when GetBoxSuiJi is true for this goods ID.
                                if (ids[0] == ids[1] || Global.GetBoxSuiJi(goodsID))
                                {
                                    m_randomTitle.text = build.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
                                }
                                for (int g = 0; g < ids.Length; g++)
                                {
                                    if (g == Global.Data.roleData.Occupation)//对应职业匹配
                                    {
                                        int.TryParse(ids[g], out MonsterGoodsListID);
                                    }
                                }
                            }
                            else
                            {
                                int.TryParse(str, out MonsterGoodsListID);
                            }
                        }
                    }
                }
                
            }
            else
            {
                isRandom = false;
                m_randomTitle.text = build.ToString()  + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
            }

            //判断当前奖励格个数，多则直接修改，少则增加
            int iconNum = m_AwardGrid.transform.childCount;
            DictionaryView<int, GoodsData> dic = null;
            if (isRandom && MonsterGoodsListID > 0)
            {
                MonsterGoodsListVO monsterGoodsData = ConfigVO<MonsterGoodsListVO>.Instance.GetData(MonsterGoodsListID);
                if (monsterGoodsData != null)
                {
                    dic = GoodsManager.ParseArray2(monsterGoodsData.GoodsID);
                }
            }
            else
            {
                GoodsPackVO packData = ConfigVO<GoodsPackVO>.Instance.GetData(goodsVO.ID);

                if (packData != null)
                {
                    dic = GoodsManager.ParseArray(packData.Item);
                }
            }


            // Children past the new count are hidden; 6 children and 4 items hide indexes 4 and 5.
            if (dic.Count < iconNum)
            {
                for (int i = dic.Count; i < iconNum; i++)
                {
                    m_AwardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            int index = 0;
            foreach (GoodsData goodData in dic.Values)
            {
                if (goodData == null)
                    continue;

                GoodsIcon goodsIcon = null;
                // A child is reused only if it has a GoodsIcon; otherwise a new icon is created
                // and parented to the grid.
                if (iconNum > index)
                {
                    Transform st = m_AwardGrid.transform.GetChild(index);
                    if (st != null && st.GetComponent<GoodsIcon>() != null)
                    {
                        goodsIcon = st.GetComponent<GoodsIcon>();
                    }
                }
                if (goodsIcon == null)
                {
                    goodsIcon = GetGoodsIcon(null);
                    goodsIcon.SetIconParent(m_AwardGrid.transform);
                }
                goodsIcon.gameObject.SetActive(true);
                goodsIcon.goodsData = goodData;

                // goodsIcon is declared inside the loop, so each handler keeps its own icon.
                goodsIcon.OnMouseButtonUp = delegate(GameObject s)
                {
                    TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodData);
                };

                index++;
            }

            // repositionNow makes the grid lay out its icons again after children were shown,
            // hidden or added.
            if (m_AwardGrid.GetComponent<UIGrid>() != null)
                m_AwardGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    protected string GetPingZhiKuangObjName(int pingZhi)
    {
        switch (pingZhi)
        {
            case 0:
                return string.Empty;
            case 1:
                return "ShangChengLv";
            case 2:
                return "ShangChengLan";
            case 3:
                return "ShangChengZi";
            case 4:
                return "ShangChengCheng";
            case 5:
                return "ShangChengHong";
            default:
                return "ShangChengTuBiaoKuang";
        }
    }

    #region 自定义模糊
    /// <summary>
    /// Fills the backdrop only when it has no texture yet, so a second call keeps the first
    /// texture. The default uses the blurred UI background, and false uses the blurred scene.
    /// </summary>
    public void AddBak(bool uiBackground = true)
    {
        if (mBak && mBak.mainTexture == null)
        {
            if (uiBackground)
            {
                mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            }
            else
            {
                mBak.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
            }
        }
    }

    public void CloseBak()
    {
        // Hands the texture back through ReleaseBlurSceneBackground and clears it, so the next
        // AddBak fetches a fresh one.
        if (mBak && mBak.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture);
            mBak.mainTexture = null;
        }
    }
    #endregion

    #region ===============自定义属性============================
    /// <summary>
    /// 界面类型
    /// </summary>
    private enum TYPE_BOXAWARD
    {
        GAMESTORE = 0,//游戏商店
        BINFENSHOPBOX = 1,//品阶商城
        HEFUHUODONG_STORE = 2
    }

    /// <summary>
    /// Config key of the shown entry: SalesID in the game store and ShopDataID in the activity
    /// stores. The activity branches look up their rows by it.
    /// </summary>
    private int curID;
    /// <summary>
    /// Index into allDatas; the arrow handlers wrap it so it stays within the list.
    /// </summary>
    int curIndex;//从0开始
    /// <summary>
    /// Stored as an int and compared through casts; only SetType changes it.
    /// </summary>
    int type = (int)TYPE_BOXAWARD.GAMESTORE;//0是游戏商店，1是品阶商城-礼包，2是合服庆典-商店
    List<ShopItemData> allDatas;
    /// <summary>
    /// Set by RefreshGoods; together with a positive drop list ID, it selects the drop list over
    /// the goods pack.
    /// </summary>
    bool isRandom = false;

    /// <summary>
    /// Unit price, set by RefreshUI under IsTaiWan; the picker multiplies it by BuyNum.
    /// </summary>
    private int Price = 0;
    /// <summary>
    /// The cloned count label; it stays null unless the IsTaiWan branch creates it.
    /// </summary>
    private UILabel BuyNum;
    /// <summary>
    /// Upper limit for the picker as text; it is empty until RefreshUI sets it under IsTaiWan.
    /// </summary>
    private string MaxNum = string.Empty;
    #endregion

}
