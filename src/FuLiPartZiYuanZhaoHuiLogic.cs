/*
 * Drives a full-screen panel with two currency tabs. It lists server-supplied entries, each
 * showing a remaining count, a cost and reward icons, and lets the player pay to reclaim one. Open
 * only goes ahead when the parent FuLiPartLogic window is already open; otherwise it records this
 * window type as the parent's default and opens the parent instead. After loading,
 * InitializeComponent wires the widgets and sends the server query, OnUILoadFinish selects the
 * Diamond tab, and RefreshByServerData rebuilds pooled rows from the stored list with costs for
 * the current tab. A row click checks funds and OnSubmit sends GetOldResource; NotifyServerResult
 * then shows the rewards, drops the entry and rebuilds, and Close clears all cached state.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class FuLiPartZiYuanZhaoHuiLogic : TMUIBase
{
    #region define

	#region 常量
    public enum TYPE_RES_MODEL
    {
        /// <summary>
        /// 单个找回 （已过期，即在资源找回中领取时的的ActionType，目前不使用了）
        /// </summary>
        Single = 0,
        /// <summary>
        /// 全部找回 （已过期，即在资源找回中领取时的的ActionType，目前不使用了）
        /// </summary>
        TotalByGold = 1,
        /// <summary>
        /// 全部找回（已过期，即在资源找回中领取时的的ActionType，目前不使用了）
        /// </summary>
        TotalByDiamond = 2
    }

    /// <summary>
    /// Tab state for the panel; its int value is passed both to FuLiPartZiYuanItemData.InitData and
    /// to GetOldResource. Only Gold and Diamond are ever assigned in this class, so OnSubmit does
    /// nothing in the other two states.
    /// </summary>
    public enum TYPE_RES_TYPE
    {
        Gold = 0,
        Diamond = 1,
        Free = 2,
        Vip = 3
    }
	#endregion

    #region UI物体定义
    /// <summary>
    /// Child object names looked up through the Get* helpers; the item and btn groups are resolved
    /// inside each row or tab object rather than from the window root.
    /// </summary>
    protected const string n_huobiIcon = "huobiIcon";
    protected const string n_huobiTexture = "huobiTexture";
    protected const string n_huobiCount = "huobiCount";
    protected const string n_BindingSprite = "BindingSprite";
    protected const string n_zuanshibutton = "zuanshibutton";
    protected const string n_jinbibutton = "jinbibutton";
    protected const string n_FuLiPartZiYuanZhaoHuiItem = "FuLiPartZiYuanZhaoHuiItem";
    protected const string n_huobi = "huobi";
    protected const string n_ZuanShiPart = "ZuanShiPart";
    protected const string n_JinBiPart = "JinBiPart";
    protected const string n_panel = "panel";
    protected const string n_Award = "Award";
    protected const string n_Noren = "noren";
    // item
    protected const string n_BtnGet = "BtnGet";
    protected const string n_renwu = "renwu";
    protected const string n_cishu = "cishu";
    protected const string n_BtnGetSprite = "BtnGetSprite";
    protected const string n_BtnGetCount = "BtnGetCount";
    protected const string n_grid = "grid";
    // btn
    protected const string n_icon = "icon";
    protected const string n_button = "btn";
    protected const string n_select = "select";
    protected const string n_labName = "labName";

    /// <summary>
    /// Widgets resolved once in InitializeComponent; m_FuLiPartZiYuanZhaoHuiItem is the row
    /// template cloned under m_Award, and m_Noren is shown only when the list is empty.
    /// </summary>
    protected TMButton m_zuanshibutton;
    protected TMButton m_jinbibutton;
    protected GameObject m_FuLiPartZiYuanZhaoHuiItem;
    protected GameObject m_huobi;
    protected GameObject m_ZuanShiPart;
    protected GameObject m_JinBiPart;
    protected GameObject m_Noren;
    protected UIScrollView m_panel;
    protected UIGrid m_Award;
    // btn
    protected UISprite m_icon;
    protected UISprite m_button;
    protected UISprite m_select;
    protected UILabel m_labName;
    #endregion

	#region UI业务逻辑
    /// <summary>
    /// Starts at Gold as the enum's zero value, which is why the first SelectTab on the Diamond tab
    /// gets past its early return and refreshes.
    /// </summary>
    private TYPE_RES_TYPE currentState;
    /// <summary>
    /// Last list handed to RefreshByServerData; null before that and again after Close, and while
    /// null a refresh does nothing.
    /// </summary>
    private List<ResourceGetInfo> dataList;
    /// <summary>
    /// Row pool indexed by list position: rows are reused by index and only created when a longer
    /// list arrives, never removed while the window is open.
    /// </summary>
    private List<GameObject> itemDic = new List<GameObject>();
    /// <summary>
    /// Row data keyed by ID, upserted on every refresh and consulted by NotifyServerResult to find
    /// the rewards of the reclaimed entry.
    /// </summary>
    private DictionaryView<int, FuLiPartZiYuanItemData> itemData = new DictionaryView<int, FuLiPartZiYuanItemData>();
    #endregion

    #endregion

    #region Open And Close
    public FuLiPartZiYuanZhaoHuiLogic()
        : base()
    {
    }
	
    public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemZiYuan;
    }

	public override void Open()
	{
        // When the parent window is missing or closed, this records the window type as the
        // parent's default page and opens the parent; returning here keeps this UI from loading on
        // its own.
        FuLiPartLogic fuLiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
        if (fuLiLogic == null || !fuLiLogic.isOpen())
        {
            FuLiBaseLogic.DefaultEnum = (int)UIWinowsType();
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true, true, null);
            return;
        }
        m_bIsFullScreenUI = true;
        // Reopening while already open goes through Close first, which wipes the cached list, item
        // data and pool before the UI is loaded again.
        if (isOpen()) { Close(); }
        base.Open();
        LoadUIByPath(UIConst.UI_FULI_ItemZiYuan);
        OpenForm();
	}
	
	protected override void OnUILoadFinish(bool bSuccess)
	{
        // Diamond is the starting tab; if dataList is still null at this point, the refresh does
        // nothing until RefreshByServerData is called with data.
        SelectTab(m_zuanshibutton.gameObject);
	}

    /// <summary>
    /// Inits the UI data and logic-控件赋值及控件监听
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        #region Component
        m_zuanshibutton = GetTMButton(n_zuanshibutton);
        m_jinbibutton = GetTMButton(n_jinbibutton);
        m_FuLiPartZiYuanZhaoHuiItem = GetGameObject(n_FuLiPartZiYuanZhaoHuiItem);
        m_huobi = GetGameObject(n_huobi);
        m_ZuanShiPart = GetGameObject(n_ZuanShiPart);
        m_JinBiPart = GetGameObject(n_JinBiPart);
        m_Noren = GetGameObject(n_Noren);
        m_panel = GetUIScrollView(n_panel);
        m_Award = GetGrid(n_Award);
        #endregion

        if (m_zuanshibutton != null)
        {
            m_zuanshibutton.MouseLeftButtonUp = OnZhuanShiPartClick;
        }
        if (m_jinbibutton != null)
        {
            m_jinbibutton.MouseLeftButtonUp = OnJinBiPartClick;
        }

        string setting = ConfigSystemParam.GetSystemParamByName("ZiYuanZhaoHuiPer", true);
        if (!setting.Equals(string.Empty) && setting.Contains(","))
        {
            string[] tmp = setting.Split(',');
            if (tmp != null && tmp.Length == 2)
            {
                //0：金币，1：钻石
                if (m_zuanshibutton != null && m_zuanshibutton.Label != null)
                {
                    m_zuanshibutton.Label.text = string.Format(TMLocalization.Get("STR_FENZUANZHAOHUI6059"), tmp[1]);
                }
                if (m_jinbibutton != null && m_jinbibutton.Label != null)
                {
                    m_jinbibutton.Label.text = string.Format(TMLocalization.Get("STR_JINBIZHAOHUI6060"), tmp[0]);
                }
            }
        }
        // 资源找回的主界面红点提示需要刷新
        AldaRix.GameEngine.Logic.ActivityTipManager.RegActivityTipItem(AldaRix.GameEngine.Logic.ActivityTipManager.ActivityTipType.ResourceGet, (arg1, arg2) =>
        {
            HintQueueUILogic hintLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (hintLogic != null && hintLogic.isOpen())
            {
                if (arg2.IsActive)
                {
                    hintLogic.AddNewHint(HintQueueUILogic.HintTypes.ZiYuanZhaoHui);
                }
                else
                {
                    hintLogic.RemoveHint(HintQueueUILogic.HintTypes.ZiYuanZhaoHui, false);
                }
            }
        });

        AldaRix.GameEngine.Network.GameInstance.Game.QueryGetOldResourceInfo();
    }
    /// <summary>
    /// Adjusts the row template itself: its get button is widened to 250 with pixel snapping off
    /// and the currency sprite is moved left. Rows later cloned from the template by
    /// RefreshByServerData carry the same layout.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // Btn
        GetTMButton(n_BtnGet, m_FuLiPartZiYuanZhaoHuiItem).pixelSnap = false;
        GetTMButton(n_BtnGet, m_FuLiPartZiYuanZhaoHuiItem).target.width = 250;
        GetSprite(n_BtnGetSprite, m_FuLiPartZiYuanZhaoHuiItem).transform.localPosition = new Vector3(-85, 0, 0);
    }

    /// <summary>
    /// 钻石页签
    /// </summary>
    /// <param name="go"></param>
    private void OnZhuanShiPartClick(GameObject go)
    {
        SelectTab(go);
    }

    /// <summary>
    /// 金币页签
    /// </summary>
    /// <param name="go"></param>
    private void OnJinBiPartClick(GameObject go)
    {
        SelectTab(go);
    }

    /// <summary>
    /// 页签切换
    /// </summary>
    /// <param name="go"></param>
    private void SelectTab(GameObject go)
    {
        // Picking the tab that is already current returns before any refresh. An object that is
        // neither tab button skips the restyle but still falls through to the refresh.
        if (go == m_jinbibutton.gameObject)
        {
            if (currentState == TYPE_RES_TYPE.Gold) { return; }
            currentState = TYPE_RES_TYPE.Gold;
            SetSelectState(m_JinBiPart, true);
            SetSelectState(m_ZuanShiPart, false);
        }
        else if (go == m_zuanshibutton.gameObject)
        {
            if (currentState == TYPE_RES_TYPE.Diamond) { return; }
            currentState = TYPE_RES_TYPE.Diamond;
            SetSelectState(m_JinBiPart, false);
            SetSelectState(m_ZuanShiPart, true);
        }
        // Rebinds with the stored list so that every row's cost and button icon switch to the new
        // tab's currency.
        RefreshByServerData(dataList);
    }

    /// <summary>
    /// Selected styling shows the 01 icon and the select sprite, with a white label and no effect.
    /// Unselected styling shows the 02 icon and the normal button sprite, with a 0x8DACC8 label and
    /// a shadow. Only JinBiPart and ZuanShiPart get an icon change.
    /// </summary>
    private void SetSelectState(GameObject obj,bool isSelect)
    {
        m_icon = GetSprite(n_icon, obj);
        m_button = GetSprite(n_button, obj);
        m_select = GetSprite(n_select, obj);
        m_labName = GetLabel(n_labName, obj);
        
        if (obj == m_JinBiPart)
        {
            m_icon.spriteName = isSelect ? "FuLi_JinBi01" : "FuLi_JinBi02";
        }
        else if (obj == m_ZuanShiPart)
        {
            m_icon.spriteName = isSelect ? "FuLi_ZuanShi01" : "FuLi_ZuanShi02";
        }
        m_button.gameObject.SetActive(!isSelect);
        m_select.gameObject.SetActive(isSelect);
        m_labName.color = isSelect ? DalbeNo.HexToColorEx(UIConst.NewUI_UInt_White) : DalbeNo.HexToColorEx(0x8DACC8);
        m_labName.effectStyle = isSelect ? UILabel.Effect.None : UILabel.Effect.Shadow;
    }

    /// <summary>
    /// Binds one row: it wires the get button, fills the name, remaining count, cost and currency
    /// icon for the current tab, and rebuilds the reward icons. It runs again on each refresh,
    /// replacing the row's previous click handler.
    /// </summary>
    private void InitItemPanel(GameObject obj,FuLiPartZiYuanItemData data)
    {
        TMButton button = GetTMButton(n_BtnGet, obj);            //按钮
        UILabel labName = GetLabel(n_renwu, obj);                    //资源找回名称
        UILabel labLeftCount = GetLabel(n_cishu, obj);           //资源找回的剩余
        UIGrid grid = GetGrid(n_grid, obj);                          //item
        UISprite btnIcon = GetSprite(n_BtnGetSprite, obj);       //按钮中的图标
        UILabel btnCount = GetLabel(n_BtnGetCount, obj);         //按钮中的数量
        // The handler reads currentState at click time. On Gold it compares Money1 with
        // needCountGold; otherwise it compares UserMoney + Gold with needCountDiamond, because
        // OnSubmit lets the part Gold cannot cover come from UserMoney. For example, need 100 with
        // Gold 30 and UserMoney 80 passes, since 110 ≥ 100.
        button.MouseLeftButtonUp = (go =>
        {
            if (currentState == TYPE_RES_TYPE.Gold)
            {
                if (AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 < data.needCountGold)
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 
                                                                    0, 
                                                                    MainHintLogic.HintIconType.Goods, 
                                                                    -1, 
                                                                    -1);
                }
                else
                {
                    OnSubmit(data);
                }
            }
            else
            {
                if ((AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney + AldaRix.GameEngine.Logic.Global.Data.roleData.Gold) < data.needCountDiamond)
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_BUZU2689"), UIHelper.getBindYuanBaoName()),
                                                                    0,
                                                                    MainHintLogic.HintIconType.Goods,
                                                                    -1,
                                                                    -1);
                }
                else
                {
                    OnSubmit(data);
                }
            }
        });
        // A null data leaves the row's texts and icons from its last binding, although the click
        // handler above is already replaced.
        if (data != null)
        {
            labName.text = data.GetResName();
            labLeftCount.text = string.Format(TMLocalization.Get("STR_ZUORIWEIWANCHENGCI6061"), data.leftCount);

            btnIcon.spriteName = currentState == TYPE_RES_TYPE.Gold ? UIHelper.GetCurrencyAtlasSpriteName(AldaRix.GameEngine.CostType.JinBi) : UIHelper.GetCurrencyAtlasSpriteName(AldaRix.GameEngine.CostType.BYuanBao);

            btnCount.text = currentState == TYPE_RES_TYPE.Gold ? data.needCountGold.ToString() : data.needCountDiamond.ToString();
            
            if (grid != null && data.res != null)
            {
                // Every existing icon is hidden first; the loop below reactivates only the slots
                // it fills, so leftovers from a longer previous reward list stay hidden.
                int grid_length = grid.transform.childCount;
                for (int j = 0; j < grid_length; j++)
                {
                    grid.transform.GetChild(j).gameObject.SetActive(false);
                }
                // InitI advances for every reward string, including ones that fail to parse, so a
                // failed string leaves its matching reused child hidden and uses up that slot.
                // Once InitI reaches the original child count, new icons come from GetGoodsIcon
                // and are parented to the grid.
                int InitI = 0;
                for (int i = 0; i < data.res.Count; i++)
                {
                    string temp = data.res[i];
                    // Any '^' is stripped before the string goes to GoodsManager.Parse; the icon's
                    // jianDing child is hidden whether or not the marker was present.
                    bool isJianDing = temp.Contains("^");
                    if (isJianDing)
                    {
                        temp = temp.Replace("^", string.Empty);
                    }
                    GoodsData goodsData = GoodsManager.Parse(temp);
                    if (goodsData != null)
                    {
                        GoodsIcon icon = null;
                        if (InitI < grid_length)
                        {
                            icon = grid.transform.GetChild(InitI).GetComponent<GoodsIcon>();
                        }
                        else
                        {
                            icon = GetGoodsIcon();
                        }
                        icon.transform.parent = grid.transform;
                        icon.transform.localScale = Vector3.one;
                        icon.goodsData = goodsData;
                        icon.GoodImg.ReleaseImage();
                        icon.GoodImg.gameObject.SetActive(true);
                        icon.BackgroundSprite.gameObject.SetActive(true);
                        icon.GoodsNum.gameObject.SetActive(true);
                        icon.jianDing.gameObject.SetActive(false);
                        // With NGUI's UIDragScrollView on the icon, a drag that starts on the icon
                        // still scrolls the surrounding scroll view.
                        UIDragScrollView dragScrollView = icon.gameObject.GetComponent<UIDragScrollView>();
                        if (dragScrollView == null)
                        {
                            dragScrollView = icon.gameObject.AddComponent<UIDragScrollView>();
                        }
                        icon.OnMouseButtonUp = (s =>
                        {
                            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true, null, true, true);
                        });
                        // Turning the object off and on again runs its OnDisable and OnEnable
                        // handlers after the new goods data is set.
                        icon.gameObject.SetActive(false);
                        icon.gameObject.SetActive(true);
                    }
                    InitI++;
                }
                grid.repositionNow = true;
                grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                // Clipping depends on the grid's total child count, hidden children included:
                // under 5 the panel constrains without clipping, and 5 or more uses soft clipping.
                // For example, 3 rewards in a grid that once held 6 icons still counts as 6 and
                // clips.
                grid.transform.parent.GetComponent<UIPanel>().clipping = (grid.transform.childCount < 5) ? UIDrawCall.Clipping.ConstrainButDontClip : UIDrawCall.Clipping.SoftClip;
            }
        }
    }

    /// <summary>
    /// 根据服务器发来的数据刷新界面
    /// </summary>
    /// <param name="data">服务器发来的数据</param>
    public void RefreshByServerData(List<ResourceGetInfo> data)
    {
        // The reference is stored, not copied, so the RemoveAt in NotifyServerResult and the Clear
        // in Close act on this same list object.
        dataList = data;
        if (dataList != null)
        {
            // The pool size is captured before the loop, so rows added during it are not treated
            // as reusable. With 3 pooled rows and 5 entries, indexes 0 to 2 reuse rows and indexes
            // 3 and 4 clone the template under m_Award.
            int initIndex = itemDic.Count;
            for (int i = 0; i < itemDic.Count; i++)
            {
                itemDic[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < dataList.Count; i++)
            {
                GameObject findness = null;
                if (initIndex > i)
                {
                    findness = itemDic[i];
                }
                else
                {
                    findness = NGUITools.AddChild(m_Award.gameObject, m_FuLiPartZiYuanZhaoHuiItem);
                    itemDic.Add(findness);
                }
                findness.SetActive(true);
                // Each refresh builds fresh item data for the current tab, and the ID-keyed upsert
                // below replaces the copy built for the previous tab. IDs dropped from the list
                // stay in itemData until they are reclaimed or Close runs.
                FuLiPartZiYuanItemData temp = new FuLiPartZiYuanItemData();
                temp.InitData(dataList[i], (int)currentState);
                //更新itemData
                if (itemData.ContainsKey(temp.ID))
                {
                    itemData[temp.ID] = temp;
                }else{
                    itemData.Add(temp.ID,temp);
                }
                InitItemPanel(findness,temp);
            }
            m_Award.repositionNow = true;
            // The placeholder shows only for an empty list; a null list skips this whole block and
            // leaves the placeholder as it was.
            m_Noren.SetActive(dataList.Count == 0);
        }
    }

    /// <summary>
    /// Sends the reclaim request once funds suffice for the current tab. Gold needs Money1 ≥
    /// needCountGold, else it opens the gold guide and a hint. Diamond sends directly when Gold
    /// alone covers the cost, opens a guide and hint when Gold plus UserMoney falls short, and
    /// otherwise asks for confirmation first.
    /// </summary>
    private void OnSubmit(FuLiPartZiYuanItemData data)
    {
        if (currentState == TYPE_RES_TYPE.Gold)
        {
            if (data.needCountGold > AldaRix.GameEngine.Logic.Global.Data.roleData.Money1)
            {
                AldaRix.GameFramework.Logic.Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"),
                                                                    0,
                                                                    MainHintLogic.HintIconType.Goods,
                                                                    -1,
                                                                    -1);
            }
            else
            {
                //根据金币或钻石及item.ID 
                AldaRix.GameEngine.Network.GameInstance.Game.GetOldResource(data.ID, (int)currentState);
            }
        }
        else
        {
            if (currentState == TYPE_RES_TYPE.Diamond)
            {
                if (data.needCountDiamond > AldaRix.GameEngine.Logic.Global.Data.roleData.Gold)
                {
                    if (data.needCountDiamond > AldaRix.GameEngine.Logic.Global.Data.roleData.Gold + AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney)
                    {
                        AldaRix.GameFramework.Logic.Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi, null, string.Empty, string.Empty);
                        AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_FENZUANBUZU5381"), UIHelper.getBindYuanBaoName()),
                                                                    0,
                                                                    MainHintLogic.HintIconType.Goods,
                                                                    -1,
                                                                    -1);
                    }
                    else
                    {
                        // Both branches pass needCountDiamond minus Gold to the dialog, because
                        // with Gold at 0 that is the full cost. For example, need 100 with Gold 30
                        // passes 70. Confirming sends the same request as the direct path.
                        if (AldaRix.GameEngine.Logic.Global.Data.roleData.Gold == 0)
                        {
                            DalbeNo.MessageBoxCanSelect(AldaRix.GameEngine.Logic.Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"),UIHelper.getBindYuanBaoName())), delegate(GameObject g)
                            {
                                AldaRix.GameEngine.Network.GameInstance.Game.GetOldResource(data.ID, (int)currentState);
                            }, null, MsgBoxUILogic.MsgBoxBtnType.All, 40, data.needCountDiamond, string.Empty, string.Empty, -1, -1, -1);
                        }
                        else
                        {
                            DalbeNo.MessageBoxCanSelect(AldaRix.GameEngine.Logic.Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"),UIHelper.getBindYuanBaoName())), delegate(GameObject g)
                            {
                                AldaRix.GameEngine.Network.GameInstance.Game.GetOldResource(data.ID, (int)currentState);
                            }, null, MsgBoxUILogic.MsgBoxBtnType.All, 40, data.needCountDiamond - AldaRix.GameEngine.Logic.Global.Data.roleData.Gold, string.Empty, string.Empty, -1, -1, -1);
                        }
                    }
                }
                else
                {
                    AldaRix.GameEngine.Network.GameInstance.Game.GetOldResource(data.ID, (int)currentState);
                }
            }
        }
    }

    /// <summary>
    /// 服务器返回资源找回是否成功
    /// </summary>
    /// <param name="id">处理资源找回的ID</param>
    public void NotifyServerResult(int id)
    {
        // 选中的id 处理
        if (itemData.ContainsKey(id))
        {
            // The reclaimed entry's reward strings are parsed as in InitItemPanel, with '^'
            // stripped and unparsable strings skipped. They are then queued into PlayZone's award
            // tips before that window is opened.
            NotifyMsgWithGoodsData datas = new NotifyMsgWithGoodsData();
            datas.goodsDataList = new List<GoodsData>();
            FuLiPartZiYuanItemData temp = itemData[id];
            for (int i = 0; i < temp.res.Count; i++)
            {
                string j = temp.res[i];
                bool isJianDing = j.Contains("^");
                if (isJianDing)
                {
                    j = j.Replace("^", string.Empty);
                }
                GoodsData item = GoodsManager.Parse(j);
                if (item != null)
                {
                    datas.goodsDataList.Add(item);
                }
            }
            PlayZone.GetInstance().AwardTipsDatas.Add(datas);
            PlayZone.GetInstance().OpenAwardTipsWindow();
            // Removing the ID means a second notification for the same id shows no rewards; the
            // list removal below still runs either way.
            itemData.Remove(id);
        }

        // 对已完成事项的处理
        for (int i = 0; i < dataList.Count; i++)
        {
            // Only the first entry whose type equals the id is removed, matching on type rather
            // than on the item data ID. This loop expects dataList to have been set by an earlier
            // refresh.
            if (dataList[i].type == id)
            {
                dataList.RemoveAt(i);
                break;
            }
        }
        // Rebinding the shortened list hides the last pooled row and moves each later entry up one
        // row.
        RefreshByServerData(dataList);
    }

    /// <summary>
    /// Clears the list contents, which is the same object passed to RefreshByServerData, along with
    /// the item data and the pool references. It then reactivates ManagerIcons before
    /// ReleaseGoodIcons, and registers null for ResourceGet in place of the callback set in
    /// InitializeComponent.
    /// </summary>
    public override void Close()
    {
        if (dataList != null)
        {
            dataList.Clear();
        }
        if (itemData != null)
        {
            itemData.Clear();
        }
        if (itemDic != null)
        {
            itemDic.Clear();
        }
        // The list is dropped after clearing; the next Open gets it again through the server query.
        dataList = null;
        for (int i = 0; i < ManagerIcons.Count; i++)
        {
            ManagerIcons[i].gameObject.SetActive(true);
        }
        ReleaseGoodIcons();
        AldaRix.GameEngine.Logic.ActivityTipManager.RegActivityTipItem(AldaRix.GameEngine.Logic.ActivityTipManager.ActivityTipType.ResourceGet, null);
        base.Close();
    }
    #endregion
}
