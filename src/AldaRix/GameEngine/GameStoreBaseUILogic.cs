/*
 * Runs a full-screen store window. It loads its prefab, asks GameStore for all shop data, and on
 * each GameStore change rebuilds a row of store tab buttons and selects a store. Selecting a tab
 * asks GameStore for that store's items. The public InitStorePanel takes the reply, updates the
 * tab highlight, NPC art and refresh labels, optionally builds sub-tab buttons, and fills the item
 * grid. Buttons and item cells come from pools that reuse hidden objects. Update counts down the
 * refresh interval and re-requests the store after it expires. ClickStoreType reads m_CurShopInfo,
 * so InitStorePanel must run first.
 */
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using System;
using System.Collections.Generic;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using TMAudio;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// Inherits from TMUIBase and overrides its Open, Close, Update and initialization hooks; the
    /// fields below carry state between the network-driven steps, so most methods depend on which
    /// earlier step last ran.
    /// </summary>
    public class GameStoreBaseUILogic : TMUIBase
    {
        /// <summary>
        /// Node names passed to GetTMButton, GetLabel, GetGrid and the other lookups in
        /// InitializeComponent. Each must match a child name in the prefab loaded from
        /// UIConst.GameStore_PATH, or the matching field is not resolved.
        /// </summary>
        private const string RefreshBtn = "RefreshBtn";
        private const string RefreshCostType = "RefreshCostType";
        private const string NextRefreshTime = "NextRefreshTime";
        private const string NextRefreshLabel = "NextRefreshLabel";

        private const string RefreshPointLable = "RefreshPointLable";
        private const string RefreshCostType_Label = "RefreshCostType_Label";

        private const string StoreItem = "StoreItem";
        private const string FenYeButton = "FenYeButton";
        private const string RefreshObj = "RefreshObj";

        private const string Table = "Table";
        private const string StoreScrollView = "StoreScrollView";

        private const string FenYeGrid = "FenYeGrid";
        private const string RefreshLabelObj = "RefreshLabelObj";
        protected const string PingZhiColorPic = "PingZhiColorPic";

        /// <summary>
        /// The field is m_NPCTexture, but the node looked up is named LaoRen. It is resolved with
        /// GetNetImage so that InitStorePanel can set its URL from the shop's Picture.
        /// </summary>
        private const string NPCTexture = "LaoRen";

        private const string ButtonObj = "ButtonObj";
        private const string Button_Label = "Button_Label";
        /// <summary>
        /// The constant is called Grid but names the BottomGrid node, which holds the store tab
        /// buttons that GameStoreTypeItemPool creates.
        /// </summary>
        private const string Grid = "BottomGrid";
        private const string GoLeft = "GoLeft";
        private const string GoRight = "GoRight";
        private const string NPCEffect = "NPCEffect";

        private const string ChongZhiBtn = "ChongZhiBtn";

        private const string VipZiDong = "VipZiDong";


        private const string FenYe = "FenYe";
        /// <summary>
        /// Resolved as the scroll view that SetStore shifts sideways so that a store tab far to the
        /// right comes into view.
        /// </summary>
        protected const string n_BottomStoreStye = "BottomStoreStye";

        /// <summary>
        /// Timestamp from Global.GetCorrectLocalTime, taken when the refresh countdown reaches
        /// zero. Update waits until at least 1000 more has passed before it re-requests the store.
        /// </summary>
        long addSelf = 0;

        private TMButton m_RefreshBtn;
        private TMButton m_ChongZhiBtn;
        protected UISprite m_RefreshCostType;
        private UISprite m_JiBan;

        private UILabel m_NextRefreshTime;
        private UILabel m_NextRefreshLabel;
        protected UILabel m_RefreshCostType_Label;

        private UILabel m_Button_Label;
        protected UILabel m_RefreshPointLable;

        private GameObject m_StoreItem;
        private GameObject m_FenYeButton;

        protected GameObject m_RefreshObj;
        protected GameObject m_StoreType;
        protected GameObject m_RefreshLabelObj;
        private GameObject m_ButtonObj;
        private GameObject m_JingLing;
        private GameObject m_NPCEffect;


        private GameObject m_FenYe;

        protected UIGrid m_Table;
        private UIGrid m_FenYeGrid;
        protected UIGrid m_Grid;
        protected ShowNetImage m_NPCTexture;
        protected UIScrollView m_StoreScrollView;
        protected UIScrollView m_BottomStoreStye;

        /// <summary>
        /// Pool of item cells cloned from m_StoreItem under m_Table. StoreItemPool hands out the
        /// first hidden one, so both grid fill methods hide every cell before refilling. Cell names
        /// take the form PlacesID_index and are parsed by the click and buy-count handlers.
        /// </summary>
        protected List<GameObject> storeObjList = new List<GameObject>();
        /// <summary>
        /// Pool of sub-tab buttons cloned from m_FenYeButton under m_FenYeGrid and handed out by
        /// ShoreTypePool; each active one is named after its FenYeID.
        /// </summary>
        private List<GameObject> storeTypeList = new List<GameObject>();
        /// <summary>
        /// Pool of store tab buttons cloned from m_ButtonObj under m_Grid. Each active one is named
        /// after its shop Id, which ClickStorType and SetStore parse or compare.
        /// </summary>
        private List<GameObject> storeList = new List<GameObject>();
        /// <summary>
        /// Store tabs that take part in the left/right arrow navigation, in the order they were
        /// added. InitStorePanel looks up a tab's neighbours here. Tabs shown greyed as locked are
        /// not added.
        /// </summary>
        private List<GameObject> ActivatyStoreList = new List<GameObject>();
        /// <summary>
        /// Selected sub-tab button. Its name is the FenYeID used to filter the item data.
        /// </summary>
        private GameObject currtype;
        private TMButton m_GoLeft;
        private TMButton m_GoRight;
        /// <summary>
        /// Neighbours of the current store tab, set in InitStorePanel. A null value hides the
        /// matching arrow button.
        /// </summary>
        private GameObject m_BtnLast;
        private GameObject m_BtnNext;
        /// <summary>
        /// Highlighted store tab. When the refresh interval expires, Update passes it to
        /// ClickStorType to fetch fresh items.
        /// </summary>
        public GameObject currStoreType;
        private UIToggle m_VipZiDong;

        /// <summary>
        /// Copy of Global.Data.AutoFightData made when the VIP store is shown. The VIP toggle edits
        /// this copy and SaveSettings writes it back.
        /// </summary>
        private LocalAutoFightData CopyAutoFightData;
        /// <summary>
        /// Set when the countdown expires and cleared by Update once the delayed re-request has
        /// been sent.
        /// </summary>
        private bool refreshPending;

        /// <summary>
        /// Refresh interval in milliseconds (RefreshTime * 1000); 0 means the store has no timed
        /// refresh.
        /// </summary>
        protected long JianGeTime = 0;
        /// <summary>
        /// Start of the current week in milliseconds (DateTime ticks / 10000). This is the origin
        /// from which refresh intervals are counted.
        /// </summary>
        protected long ZhouYiTime = 0;
        /// <summary>
        /// Milliseconds left in the current interval at the moment InitStorePanel ran.
        /// </summary>
        protected long lastTime = 0;

        /// <summary>
        /// Latch that makes the expiry branch in Update run only once per expiry. It is cleared
        /// when the countdown becomes positive again.
        /// </summary>
        protected bool isRefresh;

        /// <summary>
        /// Maps GoodsID to the 1-based position of the first cell showing that goods. It is rebuilt
        /// on every grid fill, and RefreshScrollViewPos uses it to scroll to linkGoodId.
        /// </summary>
        private DictionaryView<int, int> goodItemIndexDic = new DictionaryView<int, int>();
        private int linkGoodId = -1; //要链接商品的Id

        /// <summary>
        /// Item data last passed to InitStorePanel. ClickStoreType filters it per sub-tab, and
        /// SetGoodsBuyNums updates its BuyTimes after a purchase.
        /// </summary>
        private RespondFreshShopItemsData StoreData = new RespondFreshShopItemsData();

        /// <summary>
        /// When true, InitStorePanel plays the store's NPC voice. SetStore sets it to true, and
        /// InitStoreType() resets it from whether SetParam received a value.
        /// </summary>
        public bool isNeedPlayAudio = false;

        /// <summary>
        /// Config of the store being shown. InitStorePanel sets it, and InitStoreNORefresh sets it
        /// again from GameStore's current store.
        /// </summary>
        private ShopInfoData m_CurShopInfo;

        /// <summary>
        /// Lets Update write the countdown text. It is cleared on expiry and set again by
        /// RefreStore or by InitStorePanel for a timed store, so the label stays at 00:00 until
        /// that happens.
        /// </summary>
        protected bool upDate = true;

        /// <summary>
        /// Read in Open from the StoreIsEnableOldUpdateTime system parameter. When true, Update
        /// runs the countdown for any interval other than 0 and -1000; otherwise it runs only for
        /// positive intervals.
        /// </summary>
        private bool isEnableStoreOldUpdateTime = false;

        private object _param;
        /// <summary>
        /// Sub-tab id taken from ShangChengFenYeVO in SetStore. ClickStoreType resets it to 0.
        /// </summary>
        private int _fenYeID;
        /// <summary>
        /// Store requested by SetUIData or SetStore. A value of -1 makes OnShopInfoDataChange open
        /// the first shop in GameStore's list.
        /// </summary>
        private int _openStoreValue = -1;


        /// <summary>
        /// Pairs a cell's price label with its goods info, so prices can be recoloured after a
        /// purchase without rebuilding the grid. Instances live in storeItemDatas.
        /// </summary>
        private class StoreItemData
        {
            public UILabel showLabelTxt;
            public ShopGoodsInfo shangPinVo;

            public StoreItemData(UILabel label, ShopGoodsInfo info)
            {
                showLabelTxt = label;
                shangPinVo = info;
            }

            /// <summary>
            /// Repeats the affordability check done when the cell was built: the price is red when
            /// GetMoneyCount for the goods' money type is below Price and white otherwise, and the
            /// price text is rewritten. Cells whose level or ZhanMengLv requirement is unmet return
            /// early, because those cells hide the price and show requirement text instead.
            /// </summary>
            public void RefreshLabelColor()
            {
                if (null == showLabelTxt || null == shangPinVo) return;
                GoodVO obj = ConfigGoods.GetGoodsXmlNodeByID(shangPinVo.GoodsID);
                if (obj == null) return;
                // A ZhanMengLv of -1 means no ZhanMengLevel requirement, so only the role level is
                // compared with ToLevel.
                if (shangPinVo.ZhanMengLv == -1)
                {
                    if (obj.ToLevel > Global.Data.roleData.Level) return;
                    if (GameStoreBaseUILogic.GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                    {
                        //money red color
                        showLabelTxt.color = new Color(255, 0, 0);
                    }
                    else
                    {
                        //money normal color
                        showLabelTxt.color = new Color(255, 255, 255);
                    }

                    showLabelTxt.text = shangPinVo.Price.ToString();
                    return;
                }
                else
                {
                    // Returns when roleData.Faction is 0, when ZhanMengLevel is below the goods'
                    // ZhanMengLv, or when the role level is below ToLevel. For example, ZhanMengLv
                    // 3 with ZhanMengLevel 2 returns here.
                    if ((Global.Data.roleData.Faction == 0 ||
                         (Global.Data.roleData.Faction != 0 &&
                          Global.Data.roleData.ZhanMengLevel < shangPinVo.ZhanMengLv) ||
                         Global.Data.roleData.Level < obj.ToLevel))
                    {
                        return;
                    }

                    if (GameStoreBaseUILogic.GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                    {
                        //money red color
                        showLabelTxt.color = new Color(255, 0, 0);
                    }
                    else
                    {
                        //money normal color
                        showLabelTxt.color = new Color(255, 255, 255);
                    }

                    showLabelTxt.text = shangPinVo.Price.ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// Cleared at the start of each grid fill and in Close, so it only holds the cells
        /// currently shown.
        /// </summary>
        private List<StoreItemData> storeItemDatas = new List<StoreItemData>();

        #region UI窗体扩展接口

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindow_BaseStore;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }

        #endregion

        #region 打开/隐藏/关闭界面

        /// <summary>
        /// Opening while already open closes first, so each Open starts with a fresh prefab load
        /// and listener registration.
        /// </summary>
        public override void Open()
        {
            m_bIsFullScreenUI = true;
            if (isOpen())
            {
                Close();
            }

            base.Open();

            m_nWindowAllColse = true;
            LoadUIByPath(UIConst.GameStore_PATH);

            OpenForm();
            TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenShop");//打开商城界面背景音效
            // Read after OpenForm. Update checks this flag every frame to choose its countdown
            // condition.
            isEnableStoreOldUpdateTime = ConfigSystemParam.GetSystemParamIntNumByName("StoreIsEnableOldUpdateTime") > 0;
        }

        /// <summary>
        /// Removing the listener stops GameStore change events from reaching a closed window. The
        /// BoxAwardUI window, opened from week-refresh stores, is closed along with it.
        /// </summary>
        public override void Close()
        {
            GameStore.instance.RemoveShopInfoChangeListener(OnShopInfoDataChange);
            storeItemDatas.Clear();

            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BoxAwardUI, false, false, true, true, null);

            base.Close();
        }

        #region 组件初始化逻辑函数

        /// <summary>
        /// Shop data id read from the BraveFirst system parameter: the second comma-separated value
        /// of its first '|' segment, so "1,205|..." gives 205. Items with this ShopDataID are
        /// treated specially, and SetGoodsBuyNums updates the first cell for them.
        /// </summary>
        int specialTaskGoods;

        /// <summary>
        /// Parses specialTaskGoods before the bSuccess check, so the parse runs on both paths. It
        /// then resolves every widget by node name and wires the buttons; the arrows call
        /// ClickStorType with the neighbours InitStorePanel chose. OnInitLocalFinish runs
        /// SetUIData(None), which registers for shop data changes and requests all shop data.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            specialTaskGoods = Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("BraveFirst", true).Split('|')[0].Split(',')[1]);

            if (!bSuccess)
            {
                Close();
                return;
            }

            m_RefreshBtn = GetTMButton(RefreshBtn);
            m_ChongZhiBtn = GetTMButton(ChongZhiBtn);
            m_RefreshCostType = GetSprite(RefreshCostType);
            m_NextRefreshTime = GetLabel(NextRefreshTime);
            m_NextRefreshLabel = GetLabel(NextRefreshLabel);
            m_RefreshCostType_Label = GetLabel(RefreshCostType_Label);
            m_RefreshPointLable = GetLabel(RefreshPointLable);
            m_StoreItem = GetGameObject(StoreItem);
            m_FenYeButton = GetGameObject(FenYeButton);
            m_RefreshObj = GetGameObject(RefreshObj);
            m_Table = GetGrid(Table);
            m_StoreScrollView = GetUIScrollView(StoreScrollView);
            m_BottomStoreStye = GetUIScrollView(n_BottomStoreStye);
            m_FenYeGrid = GetGrid(FenYeGrid);
            m_RefreshLabelObj = GetGameObject(RefreshLabelObj);

            m_NPCEffect = GetGameObject(NPCEffect);
            m_FenYe = GetGameObject(FenYe);
            m_ButtonObj = GetGameObject(ButtonObj);
            m_Button_Label = GetLabel(Button_Label);
            m_Grid = GetGrid(Grid);
            m_NPCTexture = GetNetImage(NPCTexture);
            m_VipZiDong = GetToggle(VipZiDong);
            UIEventListener.Get(m_VipZiDong.gameObject).onClick = VipZiDong_Click;
            m_RefreshBtn.MouseLeftButtonUp = s => RefreStore();

            m_GoLeft = GetTMButton(GoLeft);
            m_GoLeft.MouseLeftButtonUp = s =>
            {
                if (m_BtnLast != null)
                {
                    ClickStorType(m_BtnLast);
                }
            };

            m_ChongZhiBtn.MouseLeftButtonUp = s =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, false, true, true, null);
            };


            m_GoRight = GetTMButton(GoRight);
            m_GoRight.MouseLeftButtonUp = s =>
            {
                if (m_BtnNext != null)
                {
                    ClickStorType(m_BtnNext);
                }
            };
            OnInitLocalFinish = () =>
            {
                SetUIData(GameStore.StoreType.None);
            };
        }

        /// <summary>
        /// Adjusts the prefab layout in code. It widens the sub-tab and store tab buttons as sliced
        /// sprites with 30-pixel side borders, so they stretch without distorting, and matches
        /// their BoxCollider widths so the clickable area follows. It also enlarges parts of the
        /// item cell and sets the item grid to 320-wide cells. Each null check returns early and
        /// skips every adjustment after it.
        /// </summary>
        protected override void InitializeComponent_Local()
        {
            if (null == m_FenYeGrid)
            {
                return;
            }
            //调整分页标签间距和大小
            m_FenYeGrid.cellWidth = 190f;
            if (null == m_FenYeButton)
            {
                return;
            }

            UISprite _sprite = m_FenYeButton.GetComponent<UISprite>();
            if (null != _sprite)
            {
                _sprite.type = UIBasicSprite.Type.Sliced;
                _sprite.border = new Vector4(30f, 0f, 30f, 0f);
                _sprite.width = 180;
                BoxCollider box = _sprite.gameObject.GetComponent<BoxCollider>();
                if (null != box)
                {
                    box.size = new Vector3(180f, box.size.y, box.size.z);
                }

                // Only the child named JiHuo, the selected-state background, is widened, to 200,
                // which is 20 wider than the 180 button.
                for (int i = 0; i < m_FenYeButton.transform.childCount; i++)
                {
                    GameObject _goChild = m_FenYeButton.transform.GetChild(i).gameObject;
                    //处理选中的背景
                    if (_goChild.name == "JiHuo")
                    {
                        UISprite _spriteBg = _goChild.GetComponent<UISprite>();
                        if (null != _spriteBg)
                        {
                            _spriteBg.width = 200;

                        }
                    }
                }
            }




            //拉升右侧部分，调整商品布局
            if (null == m_Grid)
            {
                return;
            }

            // Store tab spacing of 200 matches the 200-wide tab sprite set just below.
            m_Grid.cellWidth = 200f;
            //处理右侧的分页按钮
            if (null == m_ButtonObj)
            {
                return;
            }
            _sprite = m_ButtonObj.GetComponent<UISprite>();
            if (null != _sprite)
            {
                _sprite.type = UIBasicSprite.Type.Sliced;
                _sprite.border = new Vector4(30f, 0f, 30f, 0f);
                _sprite.width = 200;
                BoxCollider box = _sprite.gameObject.GetComponent<BoxCollider>();
                if (null != box)
                {
                    box.size = new Vector3(200f, box.size.y, box.size.z);
                }
            }
            //拉伸商品UI
            if (m_StoreItem != null)
            {
                // DaZhe's height is assigned again further down; the later value, 120, is the one
                // that stays.
                GetGameObject("DaZhe", m_StoreItem).GetComponent<UISprite>().height = 75;
            }

            // Places the VIP toggle; InitStorePanel shows it only for the VIP store.
            m_VipZiDong.transform.localPosition = new Vector3(-622, -210, -300);




            // The collider is 260x193 and centred 30 to the right, in line with the 300-wide
            // background that is moved 36 to the right below.
            m_StoreItem.GetComponent<BoxCollider>().size = new Vector3(260, 193, 1);
            m_StoreItem.GetComponent<BoxCollider>().center = new Vector3(30, 0, 0);
            m_StoreItem.transform.Find("Bg").GetComponent<UITexture>().width = 300;

            m_StoreItem.transform.Find("Bg").transform.localPosition = new Vector3(36f, 0, 0);

            m_StoreItem.transform.Find("NameLabel/NameBg").GetComponent<UISprite>().width = 320;
            m_StoreItem.transform.Find("NameLabel/NameBg").transform.localPosition = new Vector3(5f, -2f, 0);

            GetGameObject("GoodsIcon", m_StoreItem).transform.localPosition = new Vector3(35f, 23f, 0);
            // The icon's collider, 300x283, covers most of the cell, so a click almost anywhere on
            // it reaches the icon's click handler.
            GetGameObject("GoodsIcon", m_StoreItem).GetComponent<BoxCollider>().size = new Vector3(300, 283, 0);

            GetSprite("CostType", m_StoreItem).transform.localPosition = new Vector3(13f, -100f, 0);
            GetGameObject("DaZhe", m_StoreItem).GetComponent<UISprite>().height = 120;
            GetGameObject("DaZhe", m_StoreItem).transform.localPosition = new Vector3(-90, 85, 0);

            GetGameObject("ShouQing", m_StoreItem).transform.localPosition = new Vector3(35f, 23f, 0);

            //调整grid的位置和大小
            m_Table.GetComponent<UIGrid>().cellWidth = 320;
            // Three cells per row.
            m_Table.GetComponent<UIGrid>().maxPerLine = 3;
        }

        #endregion

        #region 设置数据

        /// <summary>
        /// Only records the requested store and asks for data. The tabs and items are built in
        /// OnShopInfoDataChange once GameStore reports the data. The listener is added before the
        /// request is sent.
        /// </summary>
        public void SetUIData(GameStore.StoreType storeType = GameStore.StoreType.None)
        {
            _openStoreValue = (int)storeType;
            GameStore.instance.AddShopInfoChangeListener(OnShopInfoDataChange);
            GameStore.RequestAllShopData();
        }

        /// <summary>
        /// Runs on each GameStore shop info change. It closes the window when no store is open.
        /// Otherwise it rebuilds the store tabs and opens _openStoreValue, or the first entry of
        /// AllShopInfo.ShopInfoList when that value is -1. linkGoodId is passed through so a linked
        /// goods can be scrolled to.
        /// </summary>
        private void OnShopInfoDataChange()
        {
            if (!GameStore.instance.HasStoreOpen)
            {
                Close();
                return;
            }

            InitStoreType();
            if (_openStoreValue == -1)
            {
                // Indexes entry 0, so an empty ShopInfoList throws here when no store was
                // requested.
                SetStore(GameStore.instance.AllShopInfo.ShopInfoList[0].Id, linkGoodId);
            }
            else
            {
                SetStore(_openStoreValue, linkGoodId);
            }
        }

        /// <summary>
        /// Rebuilds the store tab row from GameStore's shop list. Every pooled tab button is hidden
        /// first so GameStoreTypeItemPool can reuse it. Limit shops are skipped, and a tab appears
        /// only when OpenVal is above 0 and IsStoreInTime accepts the shop.
        /// </summary>
        protected virtual void InitStoreType()
        {

            for (int i = 0; i < storeList.Count; i++)
            {
                storeList[i].SetActive(false);
            }

            List<ShopInfoData> shopInfoList = GameStore.instance.AllShopInfo.ShopInfoList;
            for (var i = 0; i < shopInfoList.Count; i++)
            {
                if (shopInfoList[i].Id == (int) GameStore.StoreType.Limit)
                {
                    continue;
                }

                if (shopInfoList[i].OpenVal > 0 &&GameStore.IsStoreInTime(shopInfoList[i]))
                {
                    GameObject go = null;
                    bool isStoreOpen = true;

                    // The Faction tab is always created, but it counts as open only when the
                    // BangHuiSystem feature is open and roleData.Faction is not 0. When closed it
                    // is shown greyed and left out of ActivatyStoreList, so the arrows skip it.
                    if (shopInfoList[i].Id == (int)GameStore.StoreType.Faction)
                    {
                        go = GameStoreTypeItemPool();
                        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem, _isPlayCondNotEnoPrompt:false) &&
                            Global.Data.roleData.Faction != 0)
                        {
                            ActivatyStoreList.Add(go);
                        }
                        else
                        {
                            isStoreOpen = false;
                        }
                       
                    }
                    else if (shopInfoList[i].Id == (int) GameStore.StoreType.TiyanPack)
                    {
                        // The TiyanPack tab exists only while the role has a buff whose id equals
                        // the LuckyBuff system parameter. Without such a buff, go stays null and
                        // SetStoreTypeItem does nothing for this shop.
                        isStoreOpen = false;
                        if (null != Global.Data.roleData.BuffDataList)
                        {
                            for (int j = 0; j < Global.Data.roleData.BuffDataList.Count; j++)
                            {
                                if (Global.Data.roleData.BuffDataList[j].BuffID ==
                                    Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("LuckyBuff", true)))
                                {
                                    go = GameStoreTypeItemPool();
                                    ActivatyStoreList.Add(go);
                                    isStoreOpen = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other shop in time gets an open, navigable tab.
                        go = GameStoreTypeItemPool();
                        ActivatyStoreList.Add(go);
                    }

                    SetStoreTypeItem(go, shopInfoList[i], isStoreOpen);
                }
            }

            // Follows whether SetParam gave a value; SetStore later sets the flag to true anyway.
            isNeedPlayAudio = _param != null;
            m_aTMPanel.GetComponent<UIPlayAnimation>().Play(true);
            // Repositioning after the loop closes the gaps left by hidden pooled buttons.
            m_Grid.Reposition();
        }

        /// <summary>
        /// Names the button after the shop Id, which ClickStorType parses back and InitStorePanel
        /// compares against. It puts the localized name on child 0 and hides the selected marker on
        /// child 1. Locked tabs get grey label and button colours.
        /// </summary>
        private void SetStoreTypeItem(GameObject obj, ShopInfoData shopInfoData, bool isStoreOpen)
        {
            if (obj != null)
            {
                obj.name = shopInfoData.Id.ToString();
                obj.SetActive(true);
                obj.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get(shopInfoData.Name);
                if (!isStoreOpen)
                {
                    obj.transform.GetChild(0).GetComponent<UILabel>().color = NGUIText.ParseColor24("ADBAC8", 0);
                    obj.GetComponent<TMButton>().target.color = NGUIText.ParseColor32("838990B9", 0);
                }

                obj.transform.GetChild(1).gameObject.SetActive(false);
				
                // A locked Faction or TiyanPack tab only shows a hint. Any other click switches
                // store, unless the button is already currStoreType.
                obj.GetComponent<TMButton>().MouseLeftButtonUp = s =>
                {
                    if (!isStoreOpen)
                    {
                        switch (shopInfoData.Id)
                        {
                            case (int)GameStore.StoreType.Faction:
                                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGGONGNENGZANWEI6066"));
                                return;
                            case (int)GameStore.StoreType.TiyanPack:
                                Super.HintMainText(TMLocalization.Get("STR_NINMEIYOUXINGYUNXING6067"));
                                return;
                        }
                    }

                    if (currStoreType != s)
                    {
                        ClickStorType(s);
                    }
                };
            }
        }

        /// <summary>
        /// Looks up the shop from the button name, asks GameStore for its item list, scrolls the
        /// item list back to the top and sets the top currency bar. A button name that is not an
        /// integer makes int.Parse throw.
        /// </summary>
        private void ClickStorType(GameObject go)
        {
            ShopInfoData shopInfoData = GameStore.instance.GetShopInfoData(int.Parse(go.name));
            if (shopInfoData != null)
            {
                GameStore.instance.RequestStoreDataList((GameStore.StoreType)shopInfoData.Id);
                m_StoreScrollView.ResetPosition();
                PublicTopUILogic publicTopUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                if (publicTopUILogic != null && publicTopUILogic.isOpen())
                {
                    // These three currencies map to CostType.None. Any other Cost is cast directly
                    // to CostType and keeps its numeric value.
                    if (shopInfoData.Cost == (int)MoneyTypes.YuanBao || shopInfoData.Cost == (int)MoneyTypes.JuLongYB || shopInfoData.Cost == (int)MoneyTypes.GlobCoin)
                    {
                        publicTopUILogic.CostType = CostType.None;
                    }
                    else
                    {
                        publicTopUILogic.CostType = (CostType)shopInfoData.Cost;
                    }

                    publicTopUILogic.m_HuoBiTable.Reposition();
                }
            }
        }

        /// <summary>
        /// Applies a store's item reply. The old tab gets its plain look back before currStoreType
        /// moves. The new tab then gets the light sprite, a plain label and the visible marker on
        /// child 1.
        /// </summary>
        public void InitStorePanel(RespondFreshShopItemsData data)
        {
            if (currStoreType != null)
            {
                currStoreType.GetComponent<UISprite>().spriteName = "ShangChengButton";
                currStoreType.transform.GetChild(0).GetComponent<UILabel>().applyGradient = true;
                currStoreType.transform.GetChild(0).GetComponent<UILabel>().effectStyle = UILabel.Effect.Shadow;
                currStoreType.transform.GetChild(1).gameObject.SetActive(false);
            }

            // Finds the replied shop among the navigable tabs and sets its neighbours. With tabs
            // A, B and C and a reply for A, m_BtnLast is null, so the left arrow hides, and
            // m_BtnNext is B. If no tab matches, the previous neighbours and currStoreType stay.
            for (int i = 0; i < ActivatyStoreList.Count; i++)
            {
                if (ActivatyStoreList[i].name == data.nShopType.ToString())
                {
                    m_BtnLast = i == 0 ? null : ActivatyStoreList[i - 1];
                    m_BtnNext = i == ActivatyStoreList.Count - 1 ? null : ActivatyStoreList[i + 1];
                    currStoreType = ActivatyStoreList[i];
                }
            }

            m_GoRight.gameObject.SetActive(m_BtnNext != null);
            m_GoLeft.gameObject.SetActive(m_BtnLast != null);

            //播放商城按钮音效
            TMAudioManager.Instance.PlaySound("INTERFACE_Button_Clickcommon");

            if (currStoreType != null)
            {
                currStoreType.GetComponent<UISprite>().spriteName = "ShangChengButton_Light";
                currStoreType.transform.GetChild(0).GetComponent<UILabel>().applyGradient = false;
                currStoreType.transform.GetChild(0).GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
                currStoreType.transform.GetChild(1).gameObject.SetActive(true);
            }

            m_StoreScrollView.ResetPosition();

            // All refresh widgets are hidden here; the branches below show only the ones this
            // store needs.
            m_RefreshPointLable.gameObject.SetActive(false);

            m_VipZiDong.gameObject.SetActive(false);
            m_RefreshObj.SetActive(false);
            m_RefreshLabelObj.SetActive(false);
            //刷新店铺
            StoreData = data;

            // When the reply's nShopType has no config, only the tab highlight and the scroll
            // reset take effect; RefreshScrollViewPos still runs.
            m_CurShopInfo = GameStore.instance.GetShopInfoData(data.nShopType);
            if (m_CurShopInfo != null)
            {
                m_NPCTexture.URL = m_CurShopInfo.Picture;
                SetNpcEffect(m_CurShopInfo.Id);
                // The voice plays only when isNeedPlayAudio was set by SetStore or by a non-null
                // SetParam.
                if (isNeedPlayAudio)
                {
                    PlaySound(m_CurShopInfo.Id);
                }

                // RefreshTime is treated as seconds. A value of 0 skips lastTime and leaves
                // Update's countdown off.
                JianGeTime = m_CurShopInfo.RefreshTime * 1000;
                ZhouYiTime = Global.MakeWeekStartTime(Global.GetCorrectDateTime()).Ticks / 10000;
                if (JianGeTime != 0)
                {
                    // Time left in the current interval, counted from the week start. With
                    // RefreshTime 3600 and 5,000,000 ms since the week start, 5,000,000 %
                    // 3,600,000 = 1,400,000, so lastTime is 2,200,000 ms.
                    lastTime = (m_CurShopInfo.RefreshTime * 1000) -
                               ((Global.GetCorrectLocalTime() - (Global.MakeWeekStartTime(Global.GetCorrectDateTime()).Ticks / 10000)) % (m_CurShopInfo.RefreshTime * 1000));
                }

                // Default caption; some branches below replace it.
                m_NextRefreshLabel.text = TMLocalization.Get("STR_XIACIKESHUAXINSHI1283"); //"下次可刷新时间";

                //是否显示分页
                if (m_CurShopInfo.Style > 0)
                {
                    // Stores with a Style above 0 show the sub-tab row. InitStoreType(tabId)
                    // builds that row and fills the grid through ClickStoreType.
                    m_FenYe.gameObject.SetActive(true);
                    InitStoreType(data.nShopType);
                } //不显示分页
                else
                {
                    // Without sub-tabs, the scroll view and item table move up and the clip region
                    // grows to 633 high, against 565 in ClickStoreType's layout.
                    m_FenYe.gameObject.SetActive(false);
                    m_StoreScrollView.transform.localPosition = new Vector2(m_StoreScrollView.transform.localPosition.x, 10);
                    m_StoreScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 968, 633);
                    m_StoreScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);

                    m_Table.transform.localPosition = new Vector2(m_Table.transform.localPosition.x, 172);
                }

                // The branches below are exclusive and checked in order, so a TiyanPack store, or
                // one with a timed interval, never reaches the weekly or VIP cases.
                if (m_CurShopInfo.Id == (int) GameStore.StoreType.TiyanPack) //幸运商城特殊处理
                {
                    m_RefreshObj.SetActive(false);
                    m_RefreshLabelObj.SetActive(false);

                    m_RefreshPointLable.gameObject.SetActive(true);

                    m_RefreshPointLable.text = string.Format(TMLocalization.Get("STR_XINGYUNBIJIANGZAIXING6068"));
                }
                else if (m_CurShopInfo.RefreshTime > 0)
                {
                    // Timed store: the refresh button and its cost are shown, and Update fills
                    // m_NextRefreshTime with the countdown. Setting upDate lets that countdown
                    // write again after an earlier expiry.
                    upDate = true;
                    m_RefreshObj.SetActive(true);
                    m_RefreshLabelObj.SetActive(true);

                    m_RefreshCostType.spriteName = GetMoneyTypeSpriteName(m_CurShopInfo.Cost);
                    m_RefreshCostType_Label.text = m_CurShopInfo.RefreshCost.ToString();
                }
                else if (m_CurShopInfo.RefreshCost > 0 && !string.IsNullOrEmpty(m_CurShopInfo.RefreshTimePointStr))
                {
                    // Daily time point with a refresh cost: the point text and a refresh button
                    // with its cost are shown.
                    m_NextRefreshTime.text = string.Format(TMLocalization.Get("STR_MEIRI6069"), m_CurShopInfo.RefreshTimePointStr); //每日{0}                   
                    m_NextRefreshLabel.text = TMLocalization.Get("STR_SHUAXINYICI6070");
                    m_RefreshObj.SetActive(true);
                    m_RefreshLabelObj.SetActive(true);

                    m_RefreshCostType.spriteName = GetMoneyTypeSpriteName(m_CurShopInfo.Cost);
                    m_RefreshCostType_Label.text = m_CurShopInfo.RefreshCost.ToString();
                }
                else if (!string.IsNullOrEmpty(m_CurShopInfo.RefreshTimePointStr) &&
                         string.IsNullOrEmpty(m_CurShopInfo.RefreshWeekPointStr))
                {
                    // Daily time point without a weekly point: the time and cost are shown, but
                    // the refresh button stays hidden.
                    m_NextRefreshTime.text = string.Format(TMLocalization.Get("STR_MEIRI6069"), m_CurShopInfo.RefreshTimePointStr); //每日{0}
                    m_NextRefreshLabel.text = TMLocalization.Get("STR_SHUAXINYICI6070");
                    m_RefreshLabelObj.SetActive(true);
                    m_RefreshCostType.spriteName = GetMoneyTypeSpriteName(m_CurShopInfo.Cost);
                    m_RefreshCostType_Label.text = m_CurShopInfo.RefreshCost.ToString();
                }
                else if (!string.IsNullOrEmpty(m_CurShopInfo.RefreshWeekPointStr))
                {
                    // Weekly point: the day name comes from GetFzhWeek outside the zh language and
                    // from GetWeek in zh, and there is no refresh button.
                    m_RefreshObj.SetActive(false);
                    m_RefreshLabelObj.SetActive(true);
                    if (TMLocalization.CurLanguage != "zh")
                    {
                        m_NextRefreshTime.text = TMLocalization.Get("STR_MEI50") + GetFzhWeek(m_CurShopInfo.RefreshWeekPointStr) + m_CurShopInfo.RefreshTimePointStr;
                    }
                    else
                    {
                        m_NextRefreshTime.text = string.Format(TMLocalization.Get("STR_MEIZHOU6071"), GetWeek(m_CurShopInfo.RefreshWeekPointStr),
                            m_CurShopInfo.RefreshTimePointStr); // 每{0}{1}}";
                    }
                    m_NextRefreshLabel.text = TMLocalization.Get("STR_SHUAXINYICI6070");
                }
                else if (m_CurShopInfo.Id == (int)GameStore.StoreType.VIP)
                {
                    // The VIP store shows the auto toggle, backed by a new copy of the auto-fight
                    // data, so toggle changes reach the global data only through SaveSettings.
                    m_VipZiDong.gameObject.SetActive(true);
                    CopyAutoFightData = Global.CopyAutoFight(Global.Data.AutoFightData);
                    m_VipZiDong.value = CopyAutoFightData.MagicLessThanXDoByVIP;
                }
                else if (m_CurShopInfo.OpenBeginTime <= 0)
                {
                    m_RefreshObj.SetActive(false);
                    m_RefreshLabelObj.SetActive(false);
                }
                // True for stores with a timed interval or a daily time point. InitStoreListData
                // uses it to choose between the two grid fill methods.
                bool isRefersh = m_CurShopInfo.RefreshTime > 0 || !string.IsNullOrEmpty(m_CurShopInfo.RefreshTimePointStr);
                InitStoreListData(data, isRefersh, m_CurShopInfo.Style); //true 固定类型   false随机类型
            }

            // Runs after the grid fill, because goodItemIndexDic is rebuilt by that fill.
            RefreshScrollViewPos();
        }

        /// <summary>
        /// Scrolls the item list to the linked goods. Positions 1 to 4 need no scroll; otherwise
        /// rows = ceil(index / 4) - 1, so index 9 gives 2. The view then moves up 2 * 290 = 580
        /// while the panel clip offset moves down 580, so the clipped window stays put on screen as
        /// the content moves up.
        /// </summary>
        private void RefreshScrollViewPos()
        {
            if (linkGoodId > 0 && goodItemIndexDic.ContainsKey(linkGoodId))
            {
                var index = goodItemIndexDic[linkGoodId];
                if (index <= 4) return;
                var offsetIndex = (int)Math.Ceiling(((double)index) / 4) - 1;
                var grid = m_StoreScrollView.transform.localPosition;
                var clipOffset = m_StoreScrollView.GetComponent<UIPanel>().clipOffset.y;

                m_StoreScrollView.transform.localPosition = new Vector3(grid.x, grid.y + offsetIndex * 290);
                m_StoreScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, clipOffset - offsetIndex * 290);
            }
        }

        /// <summary>
        /// Recolours each shown price against the current balances after a purchase.
        /// </summary>
        public void BuySuccessCallBack()
        {
            if (storeItemDatas != null && storeItemDatas.Count > 0)
            {
                for (int i = 0; i < storeItemDatas.Count; i++)
                {
                    storeItemDatas[i].RefreshLabelColor();
                }
            }
        }

        /// <summary>
        /// Fixed stores (refresh true) are filled here only when Style is 0, because with sub-tabs
        /// ClickStoreType has already filled the grid. Other stores get the selected sub-tab's
        /// items when GameStore's current shop has a Style above 0 and a sub-tab is selected, and
        /// all items otherwise.
        /// </summary>
        private void InitStoreListData(RespondFreshShopItemsData data, bool refresh, int Style)
        {
            if (refresh) //true固定类型
            {
                if (Style == 0)
                {
                    InitStoreRefresh(data.shopItemDatas);
                }
            }
            else //false 随机类型
            {
                // Reads GameStore's current shop rather than the data argument's nShopType.
                ShopInfoData shopInfo = GameStore.instance.GetShopInfoData(GameStore.instance.storeData.nShopType);
                List<ShopItemData> shopitems = new List<ShopItemData>();
                if (shopInfo != null && shopInfo.Style > 0 && currtype != null)
                {
                    shopitems = data.GetFenYeItemDataList(int.Parse(currtype.name));
                }
                else
                {
                    shopitems = data.shopItemDatas;
                }
                InitStoreNORefresh(shopitems);
            }
        }

        public override void SetParam(object param)
        {
            _param = param;
        }

        /// <summary>
        /// Switches to a store by value. A value listed in ShangChengFenYeVO is translated to its
        /// TabID, and its FenYeID is kept in _fenYeID. For the Faction store, the window closes
        /// with a hint when the feature is not open or roleData.Faction is 0.
        /// </summary>
        public void SetStore(int value, int goodId = -1)
        {
            _openStoreValue = value;
            _fenYeID = 0;
            linkGoodId = goodId;

            ShangChengFenYeVO shopFenYeVo = ShangChengFenYeVO.GetFenYeVoByValue(value);
            if (shopFenYeVo != null)
            {
                value = shopFenYeVo.TabID;
                _fenYeID = shopFenYeVo.FenYeID;
            }

            // Switching store through this method always plays the NPC voice on the next
            // InitStorePanel.
            isNeedPlayAudio = true;

            if (value == (int)GameStore.StoreType.Faction)
            {
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem, _isPlayCondNotEnoPrompt:false) ||
                    Global.Data.roleData.Faction == 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WEIJIARUZHANMENGWU6072"));
                    Close();
                    return;
                }
            }

            // Clicks the matching store tab in the pool. If the pool is still empty, only the
            // fields above change, and OnShopInfoDataChange later reads _openStoreValue.
            if (storeList.Count > 0)
            {
                int index = -1;
                for (int i = 0; i < storeList.Count; i++)
                {
                    if (storeList[i].name.Equals(value.ToString()))
                    {
                        ClickStorType(storeList[i]);
                        index = i;

                        break;
                    }
                }
                int startIndex = 7; //一屏最多可以容纳多少个商品分页按钮(包含这个数量...)
                // Tabs beyond the seventh scroll the bottom row. For index 9, the tenth tab, the
                // shift is 167 * (10 - 7) - 42 = 459, so the scroll view moves 459 left and its
                // clip offset 459 right.
                if (index != -1 && index + 1 - startIndex > 0)
                {
                    //显示滚动条
                    float Scrollvalue = 167 * (index + 1 - startIndex) - 42; //42是往列最右侧还应该移动的距离
                    Vector3 grid = m_BottomStoreStye.transform.localPosition;
                    float clipOffset = m_BottomStoreStye.GetComponent<UIPanel>().clipOffset.x;
                    m_BottomStoreStye.transform.localPosition = new Vector3(grid.x - Scrollvalue, grid.y, 0f);
                    m_BottomStoreStye.GetComponent<UIPanel>().clipOffset = new Vector2(clipOffset + Scrollvalue, 0f);
                }
            }
        }

        #endregion

        protected override void OnUILoadFinish(bool bSuccess)
        {
        }

        /// <summary>
        /// Runs the refresh countdown each frame, then sends the delayed re-request once the
        /// interval has expired.
        /// </summary>
        public override void Update(float deltaTime)
        {
            //商城商品刷新倒计时
            bool needUpdateRefreshTimer = false;
            if (isEnableStoreOldUpdateTime)
            {
                // Old mode runs for any interval except 0 and -1000, which are RefreshTime 0 or
                // -1. The new mode runs only for positive intervals.
                needUpdateRefreshTimer = JianGeTime != 0 && JianGeTime != -1000;
            }
            else
            {
                needUpdateRefreshTimer = JianGeTime > 0;
            }

            if (needUpdateRefreshTimer)
            {
                // Whole seconds left in the current interval. With JianGeTime 3,600,000 and
                // 5,000,000 ms since the week start, (3,600,000 - 1,400,000) / 1000 = 2200.
                long temp = (JianGeTime - (Global.GetCorrectLocalTime() - ZhouYiTime) % JianGeTime) / 1000;

                // temp drops to 0 during the last second of an interval because of integer
                // division, which triggers the expiry branch.
                if (temp > 0 && upDate == true)
                {
                    isRefresh = false;
                    // Under an hour the label uses FormatSecsMS; 2200 takes this path, and 3600 or
                    // more uses FormatSecs2.
                    if (temp < 3600L)
                    {
                        m_NextRefreshTime.text = UIHelper.FormatSecsMS(temp, "00:00");
                    }
                    else
                    {
                        m_NextRefreshTime.text = UIHelper.FormatSecs2(temp, "01:00:00");
                    }
                }
                else if (!isRefresh)
                {
                    // Expiry. The latch stops this branch repeating, upDate false keeps the
                    // positive branch from rewriting the label, and the time is recorded for the
                    // one-second delay below.
                    isRefresh = true;
                    upDate = false;
                    m_NextRefreshTime.text = "00:00";
                    addSelf = Global.GetCorrectLocalTime();
                    refreshPending = true;
                }
            }

            if (refreshPending)
            {
                // One second after expiry, the current store is requested again through
                // ClickStorType. The reply then refreshes the panel.
                if (Global.GetCorrectLocalTime() - addSelf >= 1000)
                {
                    ClickStorType(currStoreType);
                    refreshPending = false;
                }
            }
        }

        #endregion

        #region 其他处理方法

        /// <summary>
        /// Returns the GoodsIcon already under the cell. Otherwise it takes one from GetGoodsIcon,
        /// parents it to the cell, hides its background and effect, and adds UIDragScrollView so
        /// dragging on the icon still scrolls the list.
        /// </summary>
        GoodsIcon getGoodsIcon(GameObject parent)
        {
            GoodsIcon pIcon = parent.GetComponentInChildren<GoodsIcon>();
            if (!pIcon)
            {
                pIcon = GetGoodsIcon(null);
                pIcon.SetPartent(parent.transform);
                pIcon.SetBackgroundSprite(false);

                pIcon.effectRoot.gameObject.SetActive(false);
                pIcon.transform.localPosition = new Vector3(0f, 23f, 0f);
                NGUITools.AddMissingComponent<UIDragScrollView>(pIcon.gameObject);
            }
            return pIcon;
        }

        /// <summary>
        /// Turns the effect root and background back on before the base releases the icons, undoing
        /// what getGoodsIcon turned off for this window.
        /// </summary>
        protected override void ReleaseGoodIcons()
        {
            if (ManagerGoodsIcon)
            {
                for (int i = 0; i < ManagerIcons.Count; i++)
                {
                    if (ManagerIcons[i] != null)
                    {
                        ManagerIcons[i].effectRoot.gameObject.SetActive(true);
                        ManagerIcons[i].SetBackgroundSprite(true);
                    }
                }
            }

            base.ReleaseGoodIcons();
        }

        /// <summary>
        /// 刷新商店
        /// </summary>
        /// <param name="shopItemDatas"></param>
        public void InitStoreRefresh(List<ShopItemData> shopItemDatas)
        {
            // Fills the grid for fixed stores. All pooled cells are hidden and the price trackers
            // cleared first, because StoreItemPool only reuses hidden cells.
            goodItemIndexDic.Clear();
            for (int i = 0; i < storeObjList.Count; i++)
            {
                storeObjList[i].SetActive(false);
            }

            storeItemDatas.Clear();
            for (int i = 0; i < shopItemDatas.Count; i++)
            {
                GameObject go = StoreItemPool();
                ShopItemData vo = shopItemDatas[i];
                if (vo != null)
                {
                    // The name PlacesID_index lets the click handler find BuyTimes by index and
                    // lets SetGoodsBuyNums find the cell by PlacesID. For example, "12_3" is
                    // PlacesID 12 at position 3.
                    go.name = vo.PlacesID + "_" + i;
                }
                ShopGoodsInfo shangPinVo = shopItemDatas[i].goodsInfo; //商品详细信息
                if (shangPinVo != null)
                {
                    // Only the first cell for a given goods is recorded, with a 1-based position.
                    if(!goodItemIndexDic.ContainsKey(shangPinVo.GoodsID))
                    {
                        goodItemIndexDic.Add(shangPinVo.GoodsID, i + 1);
                    }
                    UILabel namelabel = GetLabel("NameLabel", go);
                    GoodVO obj = ConfigGoods.GetGoodsXmlNodeByID(shangPinVo.GoodsID);
                    setJingLingXiangGuan(go, shangPinVo.GoodsID);
                    
                    UISprite petitem = GetSprite(PingZhiColorPic, go);
                    if(null != obj)
                    {
                        petitem.spriteName = GetPingZhiKuangObjName(obj.GoodsQuality);
                        namelabel.text = obj.Title;
                        namelabel.color = GetColorFromQuality(obj.GoodsQuality);
                    }
                   
                    GameObject tiaojian = GetGameObject("TiaoJian", go);
                    UISprite costType = GetSprite("CostType", go);
                    UILabel canBuyNumValue = GetLabel("CanBuyNumValue", go);
                    GameObject ShouQing = GetGameObject("ShouQing", go);
                    GameObject YiJiHuo = GetGameObject("YiJiHuo", go);
 

                    // YiJiHuo shows when the goods' skill is active, or when the goods maps to a
                    // skill and the role already owns at least one of it.
                    bool IsSkillGoods = false;
                    if (SkillActVO.GetSkillIDByGoods(shangPinVo.GoodsID) != 0)
                    {
                        if (GoodsManager.GetTotalGoodsCountByID(shangPinVo.GoodsID) > 0)
                            IsSkillGoods = true;
                    }
                   
                    // Only cells whose cost sprite has a child label get a tracker, so
                    // BuySuccessCallBack can recolour their price later.
                    UILabel _costLabel = costType.GetComponentInChildren<UILabel>();
                    if (_costLabel != null)
                    {
                        var itemData = new StoreItemData(_costLabel, shangPinVo);
                        storeItemDatas.Add(itemData);
                    }

                    YiJiHuo.SetActive(SkillActVO.IsActiveSkill(shangPinVo.GoodsID) ? true : IsSkillGoods);

                    int canBuyNum = 0;
                    bool zhanMengXianZhi = false;
                    // A GouMaiNum of -1 means no purchase limit, so the count and the ShouQing
                    // mark are hidden. Otherwise remaining = GouMaiNum - BuyTimes, and 5 - 5 = 0
                    // shows ShouQing.
                    if (shangPinVo.GouMaiNum == -1)
                    {
                        canBuyNumValue.gameObject.SetActive(false);
                        ShouQing.SetActive(false);
                    }
                    else
                    {
                        canBuyNumValue.gameObject.SetActive(true);
                        canBuyNumValue.text = (shangPinVo.GouMaiNum - shopItemDatas[i].BuyTimes).ToString();
                        canBuyNum = shangPinVo.GouMaiNum - shopItemDatas[i].BuyTimes;
                        if (canBuyNum == 0)
                        {
                            ShouQing.SetActive(true);
                        }
                        else
                        {
                            ShouQing.SetActive(false);
                        }
                    }

                    GameObject DaZhe = GetGameObject("DaZhe", go);
                    
                    if (shangPinVo.Discount > 0)
                    {
                        DaZhe.SetActive(true);
                        // Outside zh when Context.IsDNY is set, the value goes to the DeZheValue
                        // child. The block below then hides that child and shrinks and moves the
                        // Zhe label.
                        if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
                        {
                            DaZhe.transform.Find("DeZheValue").GetComponent<UILabel>().text = shangPinVo.Discount.ToString();
                        }
                        else
                        {
                            DaZhe.GetComponentInChildren<UILabel>().text = shangPinVo.Discount.ToString();
                        }
                    }
                    else
                    {
                        DaZhe.SetActive(false);
                    }

                    if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
                    {
                        DaZhe.transform.Find("DeZheValue").gameObject.SetActive(false);
                        DaZhe.transform.Find("Zhe").localPosition = new Vector3(-1, 3, 0);
                        DaZhe.transform.Find("Zhe").gameObject.GetComponent<UILabel>().fontSize = 20;
                    }
                    // These checks choose between requirement text (TiaoJian) and the price
                    // (CostType). The hidden price is what lets StoreItemData skip these cells.
                    // The price is red when the balance from GetMoneyCount is below Price.
                    if (shangPinVo.ZhanMengLv == -1)
                    {
                        if (obj != null && obj.ToLevel > Global.Data.roleData.Level)
                        {
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), Global.SetLevel(obj.ToLevel)); //{0}级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaojian.SetActive(false);
                            costType.gameObject.SetActive(true);
                            costType.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 0, 0);
                                costType.GetComponentInChildren<UILabel>().applyGradient = false;
                            }
                            else
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 255, 255);
                                costType.GetComponentInChildren<UILabel>().applyGradient = true;
                            }

                            costType.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }
                    else
                    {
                        // roleData.Faction 0, or a ZhanMengLevel below ZhanMengLv, sets
                        // zhanMengXianZhi. The click handler turns that flag into a hint instead
                        // of opening a tip.
                        if (Global.Data.roleData.Faction == 0 || (Global.Data.roleData.Faction != 0 &&
                                                                  Global.Data.roleData.ZhanMengLevel < shangPinVo.ZhanMengLv))
                        {
                            zhanMengXianZhi = true;
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOZHANMENGJI6074"),
                                    shangPinVo.ZhanMengLv);
                            // {0}级战盟及等级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else if (obj != null && obj.ToLevel > Global.Data.roleData.Level)
                        {
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), Global.SetLevel(obj.ToLevel)); //{0}级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaojian.SetActive(false);
                            costType.gameObject.SetActive(true);
                            costType.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 0, 0);
                            }
                            else
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 255, 255);
                            }

                            costType.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }
                    //物品超链接
                    GoodsIcon item = getGoodsIcon(go);
                    if (item != null)
                    {
                        // The previous image is released because pooled icons are reused across
                        // fills.
                        item.GoodImg.ReleaseImage();
                        GoodsData gd = new GoodsData();
                        gd.GoodsID = shangPinVo.GoodsID;
                        gd.nIdentified = 1;

                        item.goodsData = gd;
                        // Icons in the FuManyQuick store are 128 square; all others are 82.
                        if (m_CurShopInfo.Id == (int)GameStore.StoreType.FuManyQuick)
                        {
                            item.GoodImg.Width = 128;
                            item.GoodImg.Height = 128;
                        }
                        else
                        {
                            item.GoodImg.Width = 82;
                            item.GoodImg.Height = 82;
                        }

                        
                        if (shopItemDatas[i].ShopDataID == specialTaskGoods)
                        {
                            item.Tag = specialTaskGoods;
                        }
                        else if (vo != null)
                        {
                            item.Tag = vo.ShopDataID;
                        }

                        // When vo is set, Tag ends up as vo.ShopDataID whatever the branch above
                        // chose. BuyGoodsFun later receives it parsed back to an int.
                        if (vo != null)
                        {
                            item.Tag = vo.ShopDataID;
                            item.name = vo.PlacesID + "_" + i + "_GoodsIcon";
                        }
                        // Called from the goods tip. ev.ID is forwarded as BuyGoodsFun's num
                        // argument, and SalesID comes from the vo captured for this cell.
                        item.DPSelectedItem = (s, ev) =>
                        {
                            if (ev.IDType == (int)ItemIDType.GoodsIDs && ev.ID > 0)
                            {
                                //商城：玩家购买商城物品
                                BuyGoodsFun(int.Parse(item.Tag.ToString()), ev.ID, vo.SalesID);
                            }
                        };
                        // Checks run at click time, in this order: the LuckyBuff buff for
                        // TiyanPack, then zhanMengXianZhi, then the ShouQing mark. Only after all
                        // three pass does the tip or the box list open.
                        item.OnMouseButtonUp = (s) =>
                        {
                            GoodsPriceUnitTypes priceUnitType = GoodsPriceUnitTypes.None;
                            priceUnitType = GetGoodsPriceUnitTypes(shangPinVo.MoneyType);
                            if (m_CurShopInfo.Id == (int)GameStore.StoreType.TiyanPack)
                            {
                                bool flag = false;
                                for (int j = 0; j < Global.Data.roleData.BuffDataList.Count; j++)
                                {
                                    if (Global.Data.roleData.BuffDataList[j].BuffID == Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("LuckyBuff", true)))
                                    {
                                        flag = true;
                                    }
                                }
                                if (!flag)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_NINBINGFEIXINGYUNXING6075"));
                                    return;
                                }
                            }

                            if (zhanMengXianZhi)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGDENGJIBUZU6076"));
                            }
                            else if (ShouQing.activeSelf)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_GAIWUPINYISHOUWAN6077"));
                            }
                            else
                            {
                                if (shopItemDatas != null)
                                {
                                    if (shangPinVo.GouMaiNum == -1)
                                    {
                                        canBuyNum = 0;
                                    }
                                    else
                                    {
                                        // The index comes from the cell name, not the loop
                                        // variable, because a for-loop counter is shared by every
                                        // lambda made in the loop and would equal the list length
                                        // by click time. For a cell named "12_3", BuyTimes comes
                                        // from shopItemDatas[3]; buy counts above GouMaiNum give
                                        // 0.
                                        int buyTimes =
                                            shopItemDatas[
                                                    Convert.ToInt32(s.transform.parent.gameObject.name.Split('_')[1])]
                                                .BuyTimes;
                                        if (buyTimes <= shangPinVo.GouMaiNum)
                                        {
                                            canBuyNum = shangPinVo.GouMaiNum - buyTimes;
                                        }
                                        else
                                        {
                                            canBuyNum = 0;
                                        }
                                    }
                                }

                                int bangDing = shangPinVo.BangDing;
                                // Stores with a weekly refresh point open BoxAwardUI with the
                                // whole item list and this cell's SalesID, instead of a single
                                // tip.
                                if (!String.IsNullOrEmpty(m_CurShopInfo.RefreshWeekPointStr))
                                {
                                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BoxAwardUI, true, false, true, true, null);


                                    BoxAwardUILogic boxAwardUILogic =
                                        GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type
                                            .E_UIWindows_BoxAwardUI) as BoxAwardUILogic;
                                    if (boxAwardUILogic != null && boxAwardUILogic.isOpen())
                                    {
                                        boxAwardUILogic.SetDataList(shopItemDatas, vo.SalesID);
                                    }
                                }
                                else
                                {
                                    // A BangDing of 1 is passed as true; the tip receives the
                                    // computed remaining count.
                                    TMTools.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.mallSale, priceUnitType,
                                        shangPinVo.Price, gd, canBuyNum, true, bangDing == 1 ? true : false);
                                }
                            }
                        };
                    }
                }
            }
            m_Table.Reposition();
        }

        /// <summary>
        /// Same layout as InitStoreRefresh, used for non-fixed stores. Here the purchase count
        /// appears only for shops with an opening window, YiJiHuo is always hidden, and the tip
        /// always gets a count of 0.
        /// </summary>
        public void InitStoreNORefresh(List<ShopItemData> mallList)
        {
            goodItemIndexDic.Clear();
            for (int i = 0; i < storeObjList.Count; i++)
            {
                storeObjList[i].SetActive(false);
            }

            storeItemDatas.Clear();
            for (int i = 0; i < mallList.Count; i++)
            {
                GameObject go = StoreItemPool();
                // The XianGou child's sprite is set from local_Atlas on every fill.
                NetAtlasManagerEx.SetAtlasAndSprite(go.transform.Find("XianGou").gameObject, "local_Atlas", "XianGou");
                go.name = mallList[i].PlacesID + "_" + i;
                int goodsId = 0;
                // Reads the first comma-separated entry of the mall field that matches the role's
                // base occupation; any other occupation leaves goodsId at 0. A non-numeric entry
                // makes Int32.Parse throw.
                if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == 0)
                {
                    goodsId = Int32.Parse(mallList[i].JSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == Occupation.Archer)
                {
                    goodsId = Int32.Parse(mallList[i].GSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) ==
                         Occupation.Magician)
                {
                    goodsId = Int32.Parse(mallList[i].FSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == Occupation.Wizzard)
                {
                    goodsId = Int32.Parse(mallList[i].SDMall.Split(',')[0]);
                }
                ShopGoodsInfo shangPinVo = mallList[i].goodsInfo; //商品详细信息
                GoodVO obj = null;
                if (shangPinVo != null)
                {
                    obj = ConfigGoods.GetGoodsXmlNodeByID(shangPinVo.GoodsID);
                }
                // Only items that have both a goodsInfo and a goods config are filled in.
                if (obj != null)
                {
                    if(!goodItemIndexDic.ContainsKey(shangPinVo.GoodsID))
                    {
                        goodItemIndexDic.Add(shangPinVo.GoodsID, i + 1);
                    }

                    UILabel namelabel = GetLabel("NameLabel", go);
                    setJingLingXiangGuan(go,shangPinVo.GoodsID);
                    
                    UISprite petitem = GetSprite(PingZhiColorPic, go);
                    if (petitem)
                    {
                        petitem.spriteName = GetPingZhiKuangObjName(obj.GoodsQuality);
                    }

                    namelabel.text = obj.Title;
                    namelabel.color = GetColorFromQuality(obj.GoodsQuality);
                    GameObject tiaojian = GetGameObject("TiaoJian", go);
                    UISprite costType = GetSprite("CostType", go);
                    UILabel canBuyNumValue = GetLabel("CanBuyNumValue", go);
                    GameObject ShouQing = GetGameObject("ShouQing", go);
                    GameObject YiJiHuo = GetGameObject("YiJiHuo", go);
                    YiJiHuo.SetActive(false);
                    ShouQing.SetActive(false);
                    UILabel _costLabel = costType.GetComponentInChildren<UILabel>();
                    if (_costLabel != null)
                    {
                        var itemData = new StoreItemData(_costLabel, shangPinVo);
                        storeItemDatas.Add(itemData);
                    }

                    // Reassigned from GameStore's current shop for every item, so from here on
                    // m_CurShopInfo follows GameStore rather than the last InitStorePanel call.
                    m_CurShopInfo = GameStore.instance.GetShopInfoData(GameStore.instance.storeData.nShopType);

                    // Shops with an opening window show remaining = GouMaiNum minus the BuyTimes
                    // at the same index in GameStore.instance.storeData. A value of 0 or less
                    // shows the ShouQing mark.
                    if (m_CurShopInfo != null && (m_CurShopInfo.OpenBeginTime > 0 || m_CurShopInfo.OpenEndTime > 0))
                    {
                        canBuyNumValue.gameObject.SetActive(true);
                        int num =
                            shangPinVo.GouMaiNum - GameStore.instance.storeData.shopItemDatas[i].BuyTimes;
                        canBuyNumValue.text = num.ToString();
                        if (num <= 0)
                        {
                            ShouQing.SetActive(true);
                        }
                        else
                        {
                            ShouQing.SetActive(false);
                        }
                    }
                    else
                        canBuyNumValue.gameObject.SetActive(false);

                    bool zhanMengXianZhi = false;

                    GameObject DaZhe = GetGameObject("DaZhe", go);
                    
                    if (shangPinVo.Discount > 0)
                    {
                        DaZhe.SetActive(true);
                        DaZhe.GetComponentInChildren<UILabel>().text = shangPinVo.Discount.ToString();
                    }
                    else
                    {
                        DaZhe.SetActive(false);
                    }

                    if (shangPinVo.ZhanMengLv == -1)
                    {
                        if (obj.ToLevel > Global.Data.roleData.Level)
                        {
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), Global.SetLevel(obj.ToLevel)); //{0}级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaojian.SetActive(false);
                            costType.gameObject.SetActive(true);
                            costType.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 0, 0);
                            }
                            else
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 255, 255);
                            }

                            costType.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }
                    else
                    {
                        if (Global.Data.roleData.Faction == 0 || (Global.Data.roleData.Faction != 0 &&
                                                                  Global.Data.roleData.ZhanMengLevel < shangPinVo.ZhanMengLv))
                        {
                            zhanMengXianZhi = true;
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOZHANMENGJI6074"),
                                    shangPinVo.ZhanMengLv); //{0}级战盟及等级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else if (obj.ToLevel > Global.Data.roleData.Level)
                        {
                            tiaojian.SetActive(true);
                            tiaojian.GetComponentInChildren<UILabel>().text =
                                String.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), Global.SetLevel(obj.ToLevel)); //{0}级或提升转生等级才可使用
                            costType.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaojian.SetActive(false);
                            costType.gameObject.SetActive(true);
                            costType.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 0, 0);
                            }
                            else
                            {
                                costType.GetComponentInChildren<UILabel>().color = new Color(255, 255, 255);
                            }

                            costType.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }

                    //物品超链接
                    GoodsIcon item = getGoodsIcon(go);
                    if (item != null)
                    {
                        item.GoodImg.GetComponent<UITexture>().enabled = true; //解决商店闪烁问题
                        item.GoodImg.ReleaseImage();
                        GoodsData gd = new GoodsData();
                        gd.GoodsID = shangPinVo.GoodsID;
                        gd.nIdentified = 1;

                        item.goodsData = gd;
                        // Tag is the ShopDataID that the purchase callback parses back to an int.
                        item.Tag = mallList[i].ShopDataID;
                        if (m_CurShopInfo != null && m_CurShopInfo.Id == (int)GameStore.StoreType.FuManyQuick)
                        {
                            item.GoodImg.Width = 128;
                            item.GoodImg.Height = 128;
                        }
                        else
                        {
                            item.GoodImg.Width = 82;
                            item.GoodImg.Height = 82;
                        }
                        item.name = mallList[i].PlacesID + "_" + i + "_GoodsIcon";
                        // Copied to a local so that each lambda keeps its own cell's SalesID.
                        // Reading mallList[i] inside the lambda would use the shared loop counter.
                        int goodsID = mallList[i].SalesID;
                        item.DPSelectedItem = (s, ev) =>
                        {
                            if (ev.IDType == (int)ItemIDType.GoodsIDs && ev.ID > 0)
                            {
                                //商城：玩家购买商城物品
                                BuyGoodsFun(int.Parse(item.Tag.ToString()), ev.ID, goodsID);
                            }
                        };

                        item.OnMouseButtonUp = (s) =>
                        {
                            GoodsPriceUnitTypes priceUnitType = GoodsPriceUnitTypes.None;
                            priceUnitType = GetGoodsPriceUnitTypes(shangPinVo.MoneyType);

                            // Unlike InitStoreRefresh, m_CurShopInfo is null-checked here, because
                            // it was just reassigned from GameStore.
                            if (m_CurShopInfo != null && m_CurShopInfo.Id == (int) GameStore.StoreType.TiyanPack)
                            {
                                bool flag = false;
                                for (int j = 0; j < Global.Data.roleData.BuffDataList.Count; j++)
                                {
                                    if (Global.Data.roleData.BuffDataList[j].BuffID == Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("LuckyBuff", true)))
                                    {
                                        flag = true;
                                    }
                                }
                                if (!flag)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_NINBINGFEIXINGYUNXING6075"));
                                    return;
                                }
                            }
                            if (zhanMengXianZhi)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGDENGJIBUZU6076"));
                            }
                            else if (ShouQing.activeSelf)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_GAIWUPINYISHOUWAN6077"));
                            }
                            else
                            {
                                int bangDing = shangPinVo.BangDing;
                                TMTools.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.mallSale, priceUnitType,
                                    shangPinVo.Price, gd, 0, true, bangDing == 1);
                            }
                        };
                    }
                }
            }

            m_Table.Reposition();
        }


        /// <summary>
        /// Sends a purchase through GameInstance.Game. This window's count and price displays are
        /// updated separately, by SetGoodsBuyNums and BuySuccessCallBack.
        /// </summary>
        public void BuyGoodsFun(int newmallId, int num, int salesId)
        {
            GameInstance.Game.BuyStoreGoods(newmallId, num, salesId);
        }


        /// <summary>
        /// 初始化分页
        /// </summary>
        public void InitStoreType(int tabId, int FenYeID = -1)
        {
            //先回收所有的icon引用
            for (int i = 0; i < storeTypeList.Count; i++)
            {
                // Hidden buttons become free for ShoreTypePool to hand out again.
                storeTypeList[i].SetActive(false);
            }
            bool fenyeFlag = false;
            ListView<ShangChengFenYeVO> fenyeList = ShangChengFenYeVO.GetAllFenYeData();
            // Creates one button per ShangChengFenYeVO row whose TabID matches, named by FenYeID.
            // The first becomes currtype unless a later row's FenYeID equals the argument: rows 3,
            // 5 and 7 with FenYeID 5 select 5, and with the default -1 the first stays selected.
            for (int i = 0; i < fenyeList.Count; i++)
            {
                if (tabId == fenyeList[i].TabID)
                {
                    GameObject go = ShoreTypePool();
                    if (go != null)
                    {
                        go.name = fenyeList[i].FenYeID.ToString();
                        // Both the listener and the label are reset because the button may be a
                        // reused one.
                        UIEventListener.Get(go).onClick = ClickStoreType;
                        go.GetComponentInChildren<UILabel>().text = fenyeList[i].Name;
                        if (!fenyeFlag)
                        {
                            currtype = go;
                            fenyeFlag = true;
                        }
                        else if (fenyeList[i].FenYeID == FenYeID)
                        {
                            currtype = go;
                        }
                    }
                }
            }

            m_FenYeGrid.Reposition();
            // Selection runs immediately and fills the grid with the chosen sub-tab's items.
            ClickStoreType(currtype);
        }

        /// <summary>
        /// Handles a sub-tab click. It applies the sub-tab layout (clip region 565 high, table at
        /// 139), shows JiHuo only on the chosen button, and fills the grid from StoreData filtered
        /// by the button's FenYeID. It dereferences m_CurShopInfo, so it needs a prior
        /// InitStorePanel.
        /// </summary>
        private void ClickStoreType(GameObject obj)
        {
            _fenYeID = 0;
            m_StoreScrollView.ResetPosition();
            m_StoreScrollView.transform.localPosition = new Vector2(m_StoreScrollView.transform.localPosition.x, -17);
            m_StoreScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 968, 565);
            m_StoreScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);

            m_Table.transform.localPosition = new Vector2(m_Table.transform.localPosition.x, 139);

            for (int i = 0; i < m_FenYeGrid.transform.childCount; i++)
            {
                if (m_FenYeGrid.transform.GetChild(i).gameObject == obj)
                {
                    m_FenYeGrid.transform.GetChild(i).FindChild("JiHuo").gameObject.SetActive(true);
                }
                else
                {
                    m_FenYeGrid.transform.GetChild(i).FindChild("JiHuo").gameObject.SetActive(false);
                }
            }
            int MoneyType = -1;
            // Same fixed/other split as InitStorePanel, except that the fixed path here always
            // filters by sub-tab.
            if (m_CurShopInfo.RefreshTime > 0 || !string.IsNullOrEmpty(m_CurShopInfo.RefreshTimePointStr)) //固定类型
            {
                List<ShopItemData> shopitems = StoreData.GetFenYeItemDataList(int.Parse(obj.name));
                InitStoreRefresh(shopitems);
                if (shopitems != null && shopitems.Count > 0 && shopitems[0].goodsInfo != null)
                {
                    MoneyType = shopitems[0].goodsInfo.MoneyType;
                }
            }
            else //获取 当前标签的数据
            {
                ShopInfoData shopInfo = GameStore.instance.GetShopInfoData(GameStore.instance.storeData.nShopType);
                List<ShopItemData> shopitems = new List<ShopItemData>();
                if (shopInfo != null && shopInfo.Style > 0 && currtype != null)
                {
                    shopitems = StoreData.GetFenYeItemDataList(int.Parse(obj.name));
                }
                else
                {
                    shopitems = StoreData.shopItemDatas;
                }
                
                InitStoreNORefresh(shopitems);
                if (shopitems != null && shopitems.Count > 0 && shopitems[0].goodsInfo != null)
                {
                    MoneyType = shopitems[0].goodsInfo.MoneyType;
                }
            }

            // The top currency bar follows the first item's money type, with the same three
            // currencies mapped to None as in ClickStorType. The bar is repositioned only when the
            // type actually changes.
            if (MoneyType >= 0)
            {
                PublicTopUILogic publicTopUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                if (publicTopUILogic != null && publicTopUILogic.isOpen())
                {
                    CostType _costType;
                    switch (MoneyType)
                    {
                        case (int)MoneyTypes.YuanBao:
                        case (int)MoneyTypes.JuLongYB:
                        case (int)MoneyTypes.GlobCoin:
                            _costType = CostType.None;
                            break;
                        default:
                            _costType = (CostType)MoneyType;
                            break;
                    }

                    if (publicTopUILogic.CostType != _costType)
                    {
                        publicTopUILogic.CostType = _costType;
                        publicTopUILogic.m_HuoBiTable.Reposition();
                    }
                }
            }

        }

        #region 刷新商城物品消耗条件检查
        //无条件刷新商城物品
        public void InitStoreRefreshState(ShopInfoData tabvo)
        {
            // Refresh request with a balance check. When the role's balance in the store's Cost
            // currency is at least RefreshCost, GameStoreRefreshData is sent; otherwise the guide
            // window for that currency opens. A Cost of 0 or less does nothing.
            if (tabvo.Cost > 0)
            {
                MoneyTypes _type = (MoneyTypes)tabvo.Cost;
                switch (_type)
                {
                    case MoneyTypes.ChengJiu:
                    {
                        if (Global.GetRoleCommonUseParamsValue(0) >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedChengJiu);
                        }
                    }
                        break;
                    case MoneyTypes.ShengWang:
                    {
                        if (Global.GetRoleCommonUseParamsValue(18) >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedShengWang);
                        }
                    }
                        break;
                    case MoneyTypes.ZhanHunMoney:
                    {
                        if (Global.Data.roleData.ZhanHunMoney >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedZhanHunBi);
                        }
                    }
                        break;
                    case MoneyTypes.SpriteMoney:
                    {
                        if (Global.Data.roleData.SpriteMoney >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJingLingBi);
                        }
                    }
                        break;
                   case MoneyTypes.BaraveMoney:
                        if (Global.Data.roleData.BraveMoney >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYongZheJiFen);
                        }
                        break;
                    case MoneyTypes.HunJing:
                    {
                        if (Global.Data.roleData.HunJingMoney >= tabvo.RefreshCost)
                        {
                            GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                        }
                        else
                        {
                            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedHunJing);
                        }
                    }
                        break;
                    // The default case holds a second switch for the remaining currencies. A
                    // currency found in neither switch does nothing.
                    default:
                        switch (_type)
                        {
                            case MoneyTypes.BindYuanBao:
                            {
                                if (Global.Data.roleData.Gold >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                                }
                            }
                                break;
                            case MoneyTypes.YuanBao:
                            {
                                if (Global.Data.roleData.UserMoney >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                                }
                            }
                                break;
                            case MoneyTypes.TongQian:
                            {
                                if (Global.Data.roleData.Money1 >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                                }
                            }
                                break;
                            case MoneyTypes.JunGongZhi:
                            {
                                if (Global.GetRoleCommonUseParamsValue(11) >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJunGong);
                                }
                            }
                                break;
                            case MoneyTypes.ZhanGong:
                            {
                                if (Global.Data.roleData.BangGong >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedZhanGong);
                                }
                            }
                                break;
                            case MoneyTypes.EquipPower:
                            {
                                if (Global.Data.roleData.EquipPower >= tabvo.RefreshCost)
                                {
                                    GameInstance.Game.GameStoreRefreshData(tabvo.Id);
                                }
                                else
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedEquipPower);
                                }
                            }
                                break;
                        }

                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Refresh button handler. Setting upDate lets the countdown label resume after an expiry,
        /// and the balance check uses GameStore's current shop.
        /// </summary>
        private void RefreStore()
        {
            upDate = true;
            ShopInfoData tabvo = GameStore.instance.GetShopInfoData(GameStore.instance.storeData.nShopType);
            if (tabvo != null)
            {
                //判断刷新货币是否够
                InitStoreRefreshState(tabvo);
            }
        }

        /// <summary>
        /// Returns the first hidden pooled store tab, activated, or clones m_ButtonObj under m_Grid
        /// when all are in use. Callers hide the pool before a rebuild; otherwise it only grows.
        /// </summary>
        private GameObject GameStoreTypeItemPool()
        {
            GameObject needItem = null;
            for (int i = 0; i < storeList.Count; i++)
            {
                if (!storeList[i].activeSelf)
                {
                    storeList[i].SetActive(true);
                    return storeList[i];
                }
            }

            needItem = NGUITools.AddChild(m_Grid.gameObject, m_ButtonObj);
            needItem.SetActive(true);
            storeList.Add(needItem);
            return needItem;
        }

        /// <summary>
        /// Same reuse rule for item cells: the first hidden cell is reactivated, otherwise
        /// m_StoreItem is cloned under m_Table.
        /// </summary>
        protected GameObject StoreItemPool()
        {
            GameObject needItem = null;
            for (int i = 0; i < storeObjList.Count; i++)
            {
                if (!storeObjList[i].activeSelf)
                {
                    storeObjList[i].SetActive(true);
                    return storeObjList[i];
                }
            }

            needItem = NGUITools.AddChild(m_Table.gameObject, m_StoreItem);
            needItem.SetActive(true);
            storeObjList.Add(needItem);
            return needItem;
        }

        /// <summary>
        /// Same reuse rule for sub-tab buttons under m_FenYeGrid.
        /// </summary>
        private GameObject ShoreTypePool()
        {
            GameObject needItem = null;
            for (int i = 0; i < storeTypeList.Count; i++)
            {
                if (!storeTypeList[i].activeSelf)
                {
                    storeTypeList[i].SetActive(true);
                    return storeTypeList[i];
                }
            }

            needItem = NGUITools.AddChild(m_FenYeGrid.gameObject, m_FenYeButton);
            needItem.SetActive(true);
            storeTypeList.Add(needItem);
            return needItem;
        }

        //设置购买次数
        public void SetGoodsBuyNums(ShopItemData goodsData)
        {
            // Keeps StoreData in step with a purchase by copying BuyTimes into the first entry
            // with the same SalesID, so a later sub-tab switch rebuilds with the new count.
            if (StoreData != null && StoreData.shopItemDatas != null)
            {
                for (int j = 0; j < StoreData.shopItemDatas.Count; j++)
                {
                    if (StoreData.shopItemDatas[j].SalesID == goodsData.SalesID)
                    {
                        StoreData.shopItemDatas[j].BuyTimes = goodsData.BuyTimes;
                        break;
                    }
                }
            }

            ShopItemData vo = goodsData;
            ShopGoodsInfo shangPinVo = goodsData.goodsInfo;
            // The specialTaskGoods item is expected in the first cell. Other items are found by
            // the PlacesID before '_' in the cell name. The ShouQing mark is shown when the
            // remaining count reaches 0 and is never hidden here.
            if (goodsData.ShopDataID == specialTaskGoods)
            {
                UILabel canBuyNumValue = GetLabel("CanBuyNumValue", storeObjList[0]);
                if (shangPinVo != null)
                {
                    canBuyNumValue.text = (shangPinVo.GouMaiNum - goodsData.BuyTimes).ToString();
                }

                // If shangPinVo is null, the label's existing text is what gets parsed.
                if (Int32.Parse(canBuyNumValue.text) == 0)
                {
                    GameObject ShouQing = GetGameObject("ShouQing", storeObjList[0]);
                    ShouQing.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < storeObjList.Count; i++)
                {
                    //购买物品所在Place与商品list物品所在place一致

                    if (vo != null && Int32.Parse(storeObjList[i].name.Split('_')[0]) == vo.PlacesID)
                    {
                        UILabel canBuyNumValue = GetLabel("CanBuyNumValue", storeObjList[i]);
                        if (shangPinVo != null)
                        {
                            canBuyNumValue.text = (shangPinVo.GouMaiNum - goodsData.BuyTimes).ToString();
                        }

                        if (Int32.Parse(canBuyNumValue.text) == 0)
                        {
                            GameObject ShouQing = GetGameObject("ShouQing", storeObjList[i]);
                            ShouQing.SetActive(true);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// vip勾选类
        /// </summary>
        /// <param name="go"></param>
        private void VipZiDong_Click(GameObject go)
        {
            // Turning the toggle on: VIPZiDongMaiYao gives two VIP levels, and VIPLevelMax holds
            // the lower one. With [4, 6], VIP 5 passes, enables LifeLessThanXDoByVIP (5 >= 4) and
            // clears MagicLessThanXDoByVIP (5 < 6). VIP 3, or fewer than two values, turns the
            // toggle off, clears both flags and opens the ChongZhi window.
            if (m_VipZiDong.value)
            {
                int[] IntArr = ConfigSystemParam.GetSystemParamIntArrayByName("VIPZiDongMaiYao", ',');
                int VIPLevelMax = 0;
                if (IntArr.Length > 1)
                {
                    VIPLevelMax = IntArr[0];
                    if (IntArr[1] < VIPLevelMax)
                    {
                        VIPLevelMax = IntArr[1];
                    }
                }

                if (IntArr.Length > 1 && Global.Data.roleData.VIPLevel >= VIPLevelMax)
                {
                    if (Global.Data.roleData.VIPLevel >= IntArr[0])
                    {
                        CopyAutoFightData.LifeLessThanXDoByVIP = m_VipZiDong.value;
                    }
                    else
                    {
                        CopyAutoFightData.LifeLessThanXDoByVIP = false;
                    }

                    if (Global.Data.roleData.VIPLevel >= IntArr[1])
                    {
                        CopyAutoFightData.MagicLessThanXDoByVIP = m_VipZiDong.value;
                    }
                    else
                    {
                        CopyAutoFightData.MagicLessThanXDoByVIP = false;
                    }
                }
                else
                {
                    m_VipZiDong.value = false;
                    CopyAutoFightData.LifeLessThanXDoByVIP = m_VipZiDong.value;
                    CopyAutoFightData.MagicLessThanXDoByVIP = m_VipZiDong.value;
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true, null);
                }
            }
            else
            {
                CopyAutoFightData.LifeLessThanXDoByVIP = m_VipZiDong.value;
                CopyAutoFightData.MagicLessThanXDoByVIP = m_VipZiDong.value;
            }

            // Settings are saved on every click, whether the toggle ends on or off.
            SaveSettings();
        }

        /// <summary>
        /// Applies the edited copy. If auto-fight is running and the new FightRadius is smaller,
        /// the fight point first moves to the leader's current coordinate. The copy is then
        /// assigned by reference, so later toggle edits change Global.Data.AutoFightData directly.
        /// After saving, SpriteModAutoDrink receives the life and magic thresholds.
        /// </summary>
        public void SaveSettings()
        {
            if (CopyAutoFightData == null)
            {
                Global.GameDebugError(TMLocalization.Get("STR_WEILIAOJIEJUETEJIA6078"));
                return;
            }

            if (Global.Data.AutoFightData.FightRadius > CopyAutoFightData.FightRadius && Global.IsAutoFighting())
            {
                Global.Data.AutoFightData.FightPoint = new Point(Global.Data.GameScene.Leader.Coordinate.X,
                    Global.Data.GameScene.Leader.Coordinate.Y);
            }

            Global.Data.AutoFightData = CopyAutoFightData;
            Global.GameDebugError("为了解决JIRA 特加日志跟踪  http://jira.example/browse/MUII-3137  SystemSettingUIlogic Global.Data.AutoFightData = CopyAutoFightData;  内部变量CopyAutoFightData赋值给全局变量");
            Global.SaveAutoFightSettings();
            Global.SaveSystemSettings();
            GameInstance.Game.SpriteModAutoDrink(CopyAutoFightData.LifeLessThanX,
                CopyAutoFightData.MagicLessThanX);
        }

        /// <summary>
        /// Frame sprite for a goods quality. Quality1 gets string.Empty, and unknown qualities get
        /// the generic frame.
        /// </summary>
        public static string GetPingZhiKuangObjName(int pingZhi)
        {
            switch (pingZhi)
            {
                case (int) E_GoodsQualityTypes.Quality1:
                    return string.Empty;
                case (int) E_GoodsQualityTypes.Quality2:
                    return "ShangChengLv";
                case (int) E_GoodsQualityTypes.Quality3:
                    return "ShangChengLan";
                case (int)E_GoodsQualityTypes.Quality4:
                    return "ShangChengZi";
                case (int) E_GoodsQualityTypes.Quality5:
                    return "ShangChengCheng";
                case (int) E_GoodsQualityTypes.Quality6:
                    return "ShangChengHong";
                default:
                    return "ShangChengTuBiaoKuang";
            }
        }

        /// <summary>
        /// Currency icon sprite name. JunGongZhi and unlisted currencies get an empty name.
        /// </summary>
        public static string GetMoneyTypeSpriteName(int moneyType)
        {
            MoneyTypes _moneyType = (MoneyTypes) moneyType;
            switch (_moneyType)
            {
                case MoneyTypes.ChengJiu:
                    return "Chengjiuyinji";
                case MoneyTypes.ShengWang:
                    return "JingJiChangBI"; //声望
                case MoneyTypes.ZhanHunMoney:
                    return "HuoBi_ZhanHunDaiBi";
                case MoneyTypes.SpriteMoney:
                    return "HuoBi_JingLingDaiBi";
                 case MoneyTypes.BaraveMoney:
                    return "YongZheBi";
                case MoneyTypes.ZhanChangMoney:
                    return "ZhangChangBi";
                case MoneyTypes.HunJing:
                    return "HuoBi_HunJing";
                case MoneyTypes.LuckMoney:
                    return "XingYunXing";
                case MoneyTypes.DigMoney:
                    return "JuLongYB";
                case MoneyTypes.BindYuanBao:
                    return "Bangzuan";
                case MoneyTypes.YuanBao:
                    return "Zuanshi";
                case MoneyTypes.TongQian:
                    return "Gold";
                case MoneyTypes.JunGongZhi:
                    return "";
                case MoneyTypes.ZhanGong:
                    return "Zhangong";
                case MoneyTypes.EquipPower:
                    return "Yuanli";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Price unit for the goods tip; unlisted currencies fall back to BindZhuanshi.
        /// </summary>
        public static GoodsPriceUnitTypes GetGoodsPriceUnitTypes(int MoneyType)
        {
            MoneyTypes _moneyType = (MoneyTypes)MoneyType;
            switch (_moneyType)
            {
                case MoneyTypes.ChengJiu:
                    return GoodsPriceUnitTypes.ChengJiuZhi;
                case MoneyTypes.ShengWang:
                    return GoodsPriceUnitTypes.ShengWang;
                case MoneyTypes.ZhanHunMoney:
                    return GoodsPriceUnitTypes.ZhanHunBi;
                case MoneyTypes.SpriteMoney:
                    return GoodsPriceUnitTypes.JingLingBi;
                case MoneyTypes.BaraveMoney:
                    return GoodsPriceUnitTypes.YongZheJiFen;
                case MoneyTypes.ZhanChangMoney:
                    return GoodsPriceUnitTypes.ZhanChangBi;
                case MoneyTypes.HunJing:
                    return GoodsPriceUnitTypes.HunJing;
                case MoneyTypes.LuckMoney:
                    return GoodsPriceUnitTypes.LuckMoney;
                case MoneyTypes.GodTreasureKey:
                    return GoodsPriceUnitTypes.GodTreasureKey;
                case MoneyTypes.GodTreasureElite:
                    return GoodsPriceUnitTypes.GodTreasureElite;
                case MoneyTypes.BindYuanBao:
                    return GoodsPriceUnitTypes.BindZhuanshi;
                case MoneyTypes.YuanBao:
                    return GoodsPriceUnitTypes.Zhuanshi;
                case MoneyTypes.TongQian:
                    return GoodsPriceUnitTypes.BindJinBi;
                case MoneyTypes.JunGongZhi:
                    return GoodsPriceUnitTypes.JunGong;
                case MoneyTypes.ZhanGong:
                    return GoodsPriceUnitTypes.ZhanGong;
                case MoneyTypes.EquipPower:
                    return GoodsPriceUnitTypes.EquipPower;
                default:
                    return GoodsPriceUnitTypes.BindZhuanshi;
            }
        }

        /// <summary>
        /// Channels are divided by 255 to turn 0-255 values into Unity's 0-1 range. Unknown
        /// qualities are white.
        /// </summary>
        public static Color GetColorFromQuality(int i)
        {
            switch (i)
            {
                case (int) E_GoodsQualityTypes.Quality1:
                    return new Color(210f / 255, 218f / 255, 241f / 255); //本白
                case (int) E_GoodsQualityTypes.Quality2:
                    return new Color(136f / 255, 242f / 255, 166f / 255); //绿
                case (int) E_GoodsQualityTypes.Quality3:
                    return new Color(137f / 255, 193f / 255, 245f / 255); //蓝
                case (int) E_GoodsQualityTypes.Quality4:
                    return new Color(201f / 255, 130f / 255, 248f / 255); //紫
                case (int) E_GoodsQualityTypes.Quality5:
                    return new Color(1,194f / 255, 89f / 255); //橙
                case (int) E_GoodsQualityTypes.Quality6:
                    return new Color(1, 119f / 255, 172f / 255); //红
                default:
                    return new Color(1,1,1,1);
            }
        }

        /// <summary>
        /// Sets the pet markers on a cell. All four markers are hidden first because cells are
        /// reused. For pet goods the id is converted to a pet id, and an unactivated pet shows
        /// HasSuiPian as HasNum/currNum, for example "3/10". Then at most one of ShangZhen, JiBan
        /// and YongYou is shown, checked in that order. Non-pet goods keep their goods id for those
        /// checks.
        /// </summary>
        protected void setJingLingXiangGuan(GameObject obj,int goodsId)
        {
           GoodVO goodVo=ConfigVO<GoodVO>.Instance.GetData(goodsId);
           
            // m_JingLing ends up pointing at the last cell processed.
            m_JingLing = GetGameObject("JingLing", obj);
            m_JingLing.transform.FindChild("ShangZhen").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("YongYou").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("JiBan").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("HasSuiPian").gameObject.SetActive(false);
             //显示精灵碎片数量
            if(goodVo.Categoriy == (int)ItemCategory.Pet)
            {
                goodsId =PetStarVO.GetPetIDByGoodID(goodsId);
                if( !PetDataController.IsAvivate(Global.Data.allPet,goodsId)){//激活
                    m_JingLing.transform.FindChild("HasSuiPian").gameObject.SetActive(true);
                    int HasNum=0;int currNum=0;int needNum=0;
                    PetDataController.GetPetSuiPian(goodsId,out HasNum,out needNum,out currNum);
                    m_JingLing.transform.FindChild("HasSuiPian").GetComponent<UILabel>().text=HasNum+"/"+currNum;
                }
            }
            if(PetDataController.IsEquipPet(goodsId) != null){
                m_JingLing.transform.FindChild("ShangZhen").gameObject.SetActive(true);
            }else if(PetDataController.IsExistsJiBan(goodsId)){
                m_JingLing.transform.FindChild("JiBan").gameObject.SetActive(true);
            }else if(PetDataController.IsAvivate(Global.Data.allPet,goodsId)){
                m_JingLing.transform.FindChild("YongYou").gameObject.SetActive(true);
            }
            
        }

        /// <summary>
        /// Balance for a money type. Unlisted types return roleData.Gold, the same as BindYuanBao,
        /// so their prices are compared against that balance.
        /// </summary>
        protected static long GetMoneyCount(long moneyType)
        {
            switch ((MoneyTypes)(int)moneyType)
            {
                case MoneyTypes.BaraveMoney:
                    return Global.Data.roleData.BraveMoney;
                case MoneyTypes.ZhanChangMoney:
                    return Global.Data.roleData.BattleMoney;
                case MoneyTypes.HunJing:
                    return Global.Data.roleData.HunJingMoney;
                case MoneyTypes.TongQian:
                    return Global.Data.roleData.Money1;
                case MoneyTypes.YuanBao:
                    return Global.Data.roleData.UserMoney;
                case MoneyTypes.BindYuanBao:
                    return Global.Data.roleData.Gold;
                case MoneyTypes.ZhanGong:
                    return Global.Data.roleData.BangGong;
                case MoneyTypes.EquipPower:
                    return Global.Data.roleData.EquipPower;
                default:
                    return Global.Data.roleData.Gold;
            }
        }

        #region 其他功能相关的

        //设置npc特效
        protected void SetNpcEffect(int ShangChengID)
        {
            // Hides every NPC effect, then shows the one for this store; unlisted stores get the
            // JinBiShangCheng effect. The Brave and HunJing effects are found under the refresh
            // button's target rather than m_NPCEffect.
            for (int i = 0; i < m_NPCEffect.transform.childCount; i++)
            {
                m_NPCEffect.transform.GetChild(i).gameObject.SetActive(false);
            }
            
            switch (ShangChengID)
            {
                case (int)GameStore.StoreType.VIP:
                   m_NPCEffect.transform.FindChild("JinBiShangCheng_effect").gameObject.SetActive( true);
                    break;
                case (int)GameStore.StoreType.Money:
                    m_NPCEffect.transform.FindChild("ZuanShiShangCheng_effect").gameObject.SetActive(true);
                    break;
                case (int)GameStore.StoreType.Bind:
                    m_NPCEffect.transform.FindChild("ZuanShiShangCheng_effect").gameObject.SetActive(true);
                    break;
                case (int)GameStore.StoreType.Brave:
                    m_RefreshBtn.target.transform.FindChild("YongZheShangCheng_effect").gameObject.SetActive(true);
                    break;
                case (int)GameStore.StoreType.Faction:
                    m_NPCEffect.transform.FindChild("ZhanMengShangCheng_effect").gameObject.SetActive(true);
                    break;
                case (int)GameStore.StoreType.HunJing:
                    m_RefreshBtn.target.transform.FindChild("HunJingShangCheng_effect").gameObject.SetActive(true);
                    break;
                default:
                    m_NPCEffect.transform.FindChild("JinBiShangCheng_effect").gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// 星期转换成字符串
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static string GetWeek(string x)
        {
            // Maps "1" to "7" to localized day names for the zh weekly text. Any other value gives
            // the same name as "7".
            switch (x)
            {
                case "1":
                    return TMLocalization.Get("STR_YI1988");
                case "2":
                    return TMLocalization.Get("STR_ER1989");
                case "3":
                    return TMLocalization.Get("STR_SAN1990");
                case "4":
                    return TMLocalization.Get("STR_SI1991");
                case "5":
                    return TMLocalization.Get("STR_WU1992");
                case "6":
                    return TMLocalization.Get("STR_LIU1993");
                case "7":
                    return TMLocalization.Get("STR_RI1966");
                default:
                    return TMLocalization.Get("STR_RI1966");
            }
        }

        public static string GetFzhWeek(string x)
        {
            // Day names for the non-zh weekly text. Values outside "1" to "7" fall back to the
            // STR_RI1966 key that GetWeek uses.
            switch (x)
            {
                case "1":
                    return TMLocalization.Get("STR_ZHOUYI51");
                case "2":
                    return TMLocalization.Get("STR_ZHOUER52");
                case "3":
                    return TMLocalization.Get("STR_ZHOUSAN53");
                case "4":
                    return TMLocalization.Get("STR_ZHOUSI54");
                case "5":
                    return TMLocalization.Get("STR_ZHOUWU55");
                case "6":
                    return TMLocalization.Get("STR_ZHOULIU56");
                case "7":
                    return TMLocalization.Get("STR_ZHOURI57");
                default:
                    return TMLocalization.Get("STR_RI1966");
            }
        }

        public static void PlaySound(int x)
        {
            // Plays the NPC voice clip for each store. Money and FuManyQuick share one clip, and
            // stores not listed play nothing.
            switch (x)
            {
                case (int)GameStore.StoreType.Bind:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_001_1");
                    break;      
                case (int)GameStore.StoreType.Money:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_001_2");
                    break;               
                case (int)GameStore.StoreType.VIP:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_002_1");
                    break;               
                case (int)GameStore.StoreType.Faction:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_003_1");                     
                    break;         
                case (int)GameStore.StoreType.Brave:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_004_1");                     
                    break;          
                case (int)GameStore.StoreType.HunJing:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_005_1");                     
                    break;

                case (int)GameStore.StoreType.FuManyQuick:
                    TMAudioManager.Instance.PlayNPCTalkSound("014_001_2");
                    break;    
          }
        }
        #endregion
        #endregion
    }
}
