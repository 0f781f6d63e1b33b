/*
 * Runs a full-screen cross-server store window that turns server store data into a grid of pooled
 * item tiles and routes tile clicks to tooltips, hints or purchase requests. Once the widgets
 * load, it subscribes to shop-info changes and asks for all shop data. When a change arrives,
 * ClickStorType stores the tab's ShopInfoData in tabVo and requests the store list. InitStorePanel
 * then caches the response in StoreData, sets up the refresh widgets and fills the tiles through
 * one of two builders. Tiles are named "PlacesID_index", and SetGoodsBuyNums and the click
 * handlers parse that name back, so the naming must stay in step with them.
 */
using AldaRix.GameEngine.Logic;
using Server.Data;
using System;
using System.Collections.Generic;
namespace AldaRix.GameEngine
{
    public class KuaFuStoreUILogic : AldaRix.UIEngine.TMUIBase
    {
        public KuaFuStoreUILogic()
        {

        }

        /// <summary>
        /// Node names passed to the Get* lookups in InitializeComponent; renaming a node in the
        /// prefab requires changing the matching string here.
        /// </summary>
        private const string RefreshBtn = "RefreshBtn";
        private const string RefreshCostType = "RefreshCostType";
        private const string NextRefreshTime = "NextRefreshTime";
        private const string NextRefreshLabel = "NextRefreshLabel";
        private const string RefreshPointLable = "RefreshPointLable";
        private const string RefreshCostType_Label = "RefreshCostType_Label";

        private const string StoreItem = "StoreItem";
        private const string TypeItem = "TypeItem";
        private const string RefreshObj = "RefreshObj";
        private const string StoreType = "StoreType";
        private const string Table = "Table";
        private const string StoreScrollView = "StoreScrollView";
        private const string TypeGrid = "TypeGrid";
        private const string RefreshLabelObj = "RefreshLabelObj";
        protected const string PingZhiColorPic = "PingZhiColorPic";
        /// <summary>
        /// The lookup for m_NPCTexture uses this constant's value, not its name.
        /// </summary>
        private const string NPCTexture = "LaoRen";
        private const string ButtonObj = "ButtonObj";
        private const string Button_Label = "Button_Label";
        private const string Grid = "BottomGrid";
        private const string GoLeft = "GoLeft";
        private const string GoRight = "GoRight";
        private const string NPCEffect = "NPCEffect";
        /// <summary>
        /// Last response passed to InitStorePanel. The refresh-tile click handler indexes its
        /// commoditys by tile position, and SetGoodsBuyNums overwrites buy counts in place.
        /// </summary>
        private Server.Data.RespondKFSecretStoreData StoreData;
        /// <summary>
        /// Written only by ClickStorType and set to null when the tab lookup fails. While it is
        /// null, InitStorePanel skips the refresh setup and builds no tiles.
        /// </summary>
        private Server.Data.ShopInfoData tabVo;
        /// <summary>
        /// Refresh interval in milliseconds, derived from tabVo.RefreshTime in seconds.
        /// </summary>
        protected long JianGeTime;
        /// <summary>
        /// Start of the current week in milliseconds (DateTime ticks divided by 10000).
        /// </summary>
        protected long ZhouYiTime;
        /// <summary>
        /// Milliseconds left until the next timed refresh. It is recomputed only when RefreshTime
        /// is positive and otherwise keeps its earlier value.
        /// </summary>
        protected long lastTime;
        protected bool isRefresh = false;
        /// <summary>
        /// Pool of cloned tiles. Callers hide every entry before rebuilding, and StoreItemPool then
        /// reactivates them in list order.
        /// </summary>
        protected List<UnityEngine.GameObject> storeObjList = new List<UnityEngine.GameObject>();

        private TMButton m_RefreshBtn;
        protected UISprite m_RefreshCostType;
        private UISprite m_JiBan;
        private UILabel m_NextRefreshTime;
        private UILabel m_NextRefreshLabel;

        protected UILabel m_RefreshCostType_Label;
        private UILabel m_Button_Label;
        protected UILabel m_RefreshPointLable;
        private UnityEngine.GameObject m_StoreItem;
        private UnityEngine.GameObject m_TypeItem;
        protected UnityEngine.GameObject m_RefreshObj;
        protected UnityEngine.GameObject m_StoreType;
        protected UnityEngine.GameObject m_RefreshLabelObj;
        private UnityEngine.GameObject m_ButtonObj;
        /// <summary>
        /// Overwritten by every setJingLingXiangGuan call, so it points at the marker node of the
        /// tile handled most recently.
        /// </summary>
        private UnityEngine.GameObject m_JingLing;
        private UnityEngine.GameObject m_NPCEffect;
        protected UIGrid m_Table;
        private UIGrid m_TypeGrid;
        protected UIGrid m_Grid;
        protected ShowNetImage m_NPCTexture;
        protected UIScrollView m_StoreScrollView;
        /// <summary>
        /// When loading fails, the window closes at once. Otherwise every widget reference is
        /// resolved before the listener is registered, because the change callback works through
        /// m_NPCTexture, m_NPCEffect and the grids.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                this.Close();
                return;
            }
            this.m_RefreshBtn = this.GetTMButton(RefreshBtn);
            this.m_RefreshCostType = this.GetSprite(RefreshCostType);
            this.m_NextRefreshTime = this.GetLabel(NextRefreshTime);
            this.m_NextRefreshLabel = this.GetLabel(NextRefreshLabel);
            this.m_RefreshCostType_Label = this.GetLabel(RefreshCostType_Label);
            this.m_RefreshPointLable = this.GetLabel(RefreshPointLable);

            this.m_StoreItem = this.GetGameObject(StoreItem);
            this.m_TypeItem = this.GetGameObject(TypeItem);
            this.m_RefreshObj = this.GetGameObject(RefreshObj);
            this.m_StoreType = this.GetGameObject(StoreType);
            this.m_Table = this.GetGrid(Table);
            this.m_StoreScrollView = this.GetUIScrollView(StoreScrollView);
            this.m_TypeGrid = this.GetGrid(TypeGrid);
            this.m_RefreshLabelObj = this.GetGameObject(RefreshLabelObj);
            this.m_NPCEffect = this.GetGameObject(NPCEffect);
            this.m_ButtonObj = this.GetGameObject(ButtonObj);
            this.m_Button_Label = this.GetLabel(Button_Label);
            this.m_Grid = this.GetGrid(Grid);
            this.m_NPCTexture = this.GetNetImage(NPCTexture);

            GameStore.instance.AddShopInfoChangeListener(OnShopInfoDataChange);
            GameStore.RequestAllShopData();

            this.GetLabel("TipsLab").text = TMLocalization.Get("STR_ZUOQIHECHENGHAOJIN99");
        }

        /// <summary>
        /// Resizes the tile template, not the live tiles. StoreItemPool clones m_StoreItem, so only
        /// clones made after these edits get the wider 300-pixel layout. With a cell width of 320
        /// and at most 3 per line, each row holds three such tiles.
        /// </summary>
        protected override void InitializeComponent_Local()
        {
            m_StoreItem.GetComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(260, 193, 1);
            m_StoreItem.GetComponent<UnityEngine.BoxCollider>().center = new UnityEngine.Vector3(30, 0, 0);

            //底板
            m_StoreItem.transform.Find("Bg").GetComponent<UITexture>().width = 300;
            m_StoreItem.transform.Find("Bg").transform.localPosition = new UnityEngine.Vector3(36, 0, 0);
            m_StoreItem.transform.Find("NameLabel/NameBg").GetComponent<UISprite>().width = 320;
            m_StoreItem.transform.Find("NameLabel/NameBg").transform.localPosition = new UnityEngine.Vector3(5, -2, 0);

            //物品
            GetGameObject("GoodsIcon", m_StoreItem).transform.localPosition = new UnityEngine.Vector3(35, 23, 0);
            // The icon's collider is enlarged to 300x283 so a click anywhere on the widened card
            // reaches the GoodsIcon handlers.
            GetGameObject("GoodsIcon", m_StoreItem).GetComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(300, 283, 0);
            GetSprite("CostType", m_StoreItem).transform.localPosition = new UnityEngine.Vector3(13, -100, 0);

            //打折
            GetGameObject("DaZhe", m_StoreItem).GetComponent<UISprite>().height = 120;
            GetGameObject("DaZhe", m_StoreItem).transform.localPosition = new UnityEngine.Vector3(-90, 85, 0);

            //售罄
            GetGameObject("ShouQing", m_StoreItem).transform.localPosition = new UnityEngine.Vector3(35, 23, 0);

            m_Table.GetComponent<UIGrid>().cellWidth = 320;
            m_Table.GetComponent<UIGrid>().maxPerLine = 3;
        }

        /// <summary>
        /// Closes the window when the store is no longer open. Otherwise the view is rebuilt from
        /// the fixed starting tab through InitStoreType.
        /// </summary>
        void OnShopInfoDataChange()
        {
            if (!GameStore.instance.HasStoreOpen)
            {
                this.Close();
                return;
            }
            InitStoreType();
        }

        /// <summary>
        /// Removes the change listener before the base close. Open calls Close on an already open
        /// window, so this keeps one listener per load.
        /// </summary>
        public override void Close()
        {
            GameStore.instance.RemoveShopInfoChangeListener(OnShopInfoDataChange);
            base.Close();
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
        }

        public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
        {
            return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_KuaFuStore;
        }

        public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
        {
            return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
        }

        //完成打开逻辑
        public override void Open()
        {
            m_bIsFullScreenUI = true;
            if (this.isOpen())
            {
                this.Close();
            }
            _Open();
            m_bIsNeedRunStar = GameUIFrameLogic.GetInstance().GetUIIsResident(this.UIWinowsType());
            m_nWindowAllColse = true;
            LoadUIByPath(UIConst.KUAFUSTORE_PATH);
            OpenForm();
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenShop", 1);
        }

        /// <summary>
        /// Forwards the purchase to the network layer, in this argument order: mall id parsed from
        /// the tile Tag, quantity, sales id.
        /// </summary>
        void BuyGoodsFun(int newmallId, int num, int salesId)
        {
            AldaRix.GameEngine.Network.GameInstance.Game.BuyKuaFuStoreGoods(newmallId, num, salesId);
        }
        /// <summary>
        /// 货币圆形图片Name
        /// </summary>
        /// <param name="moneyType"></param>
        /// <returns></returns>
        private string GetMoneyTypeSpriteName(int moneyType)
        {
            switch ((AldaRix.GameEngine.Logic.MoneyTypes)moneyType)
            {
                case Logic.MoneyTypes.BindYuanBao:
                    return "Bangzuan";
                case Logic.MoneyTypes.YuanBao:
                    return "Zuanshi";
                case Logic.MoneyTypes.TongQian:
                case Logic.MoneyTypes.YinLiang:
                    return "Gold";
                case Logic.MoneyTypes.JunGongZhi:
                    return string.Empty;
                case Logic.MoneyTypes.ZhanGong:
                    return "Zhangong";
                case Logic.MoneyTypes.ChengJiu:
                    return "Chengjiuyinji";
                case Logic.MoneyTypes.ShengWang:
                    return "JingJiChangBI";
                case Logic.MoneyTypes.ZhanHunMoney:
                    return "HuoBi_ZhanHunDaiBi";
                case Logic.MoneyTypes.SpriteMoney:
                    return "HuoBi_JingLingDaiBi";
                case Logic.MoneyTypes.BaraveMoney:
                    return "YongZheBi";
                case Logic.MoneyTypes.ZhanChangMoney:
                    return "ZhangChangBi";
                case Logic.MoneyTypes.HunJing:
                    return "HuoBi_HunJing";
                case Logic.MoneyTypes.DigMoney:
                    return "JuLongYB";
                case Logic.MoneyTypes.LuckMoney:
                    return "XingYunXing";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first hidden tile in the pool after reactivating it, or clones the template
        /// under m_Table and appends it. Because callers hide all tiles first, five pooled tiles
        /// and three items reuse the first three, and the last two stay hidden.
        /// </summary>
        private UnityEngine.GameObject StoreItemPool()
        {
            UnityEngine.GameObject newStoreItem = null;
            for (int i = 0; i < storeObjList.Count; i++)
            {
                if (!storeObjList[i].activeSelf)
                {
                    storeObjList[i].SetActive(true);
                    return storeObjList[i];
                }
            }
            newStoreItem = NGUITools.AddChild(m_Table.gameObject, m_StoreItem);
            newStoreItem.SetActive(true);
            storeObjList.Add(newStoreItem);
            return newStoreItem;
        }

        /// <summary>
        /// Builds tiles for the non-refresh layout from the mall list. This path sets no
        /// remaining-count or sold-out display, and the tooltip gets a buy limit of 0.
        /// </summary>
        private void InitStoreNORefresh(List<Server.Data.KFSecretStoreData> mallList)
        {
            for (int i = 0; i < storeObjList.Count; i++)
            {
                storeObjList[i].SetActive(false);
            }

            for (int i = 0; i < mallList.Count; i++)
            {
                UnityEngine.GameObject newStoreItem = StoreItemPool();
                newStoreItem.name = mallList[i].PlacesID + "_" + i;
                // For a base occupation of 0 or one of the three listed classes, the first
                // comma-separated entry of that class's mall field is parsed with int.Parse, which
                // throws on non-numeric text. Any other occupation leaves mallId at 0.
                int mallId = 0;
                if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == 0)
                {
                     mallId = int.Parse(mallList[i].JSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == AldaRix.GameEngine.Logic.Occupation.Archer)
                {
                     mallId = int.Parse(mallList[i].GSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == AldaRix.GameEngine.Logic.Occupation.Magician)
                {
                     mallId = int.Parse(mallList[i].FSMall.Split(',')[0]);
                }
                else if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == AldaRix.GameEngine.Logic.Occupation.Wizzard)
                {
                     mallId = int.Parse(mallList[i].SDMall.Split(',')[0]);
                }

                // When goodsInfo is null or the goods id has no config entry, the tile is still
                // taken from the pool and renamed, but none of its widgets or handlers are
                // updated.
                Server.Data.ShopGoodsInfo shangPinVo = mallList[i].goodsInfo;
                GoodVO goodVo = null;

                if (shangPinVo != null)
                {
                    goodVo = ConfigGoods.GetGoodsXmlNodeByID(shangPinVo.GoodsID);
                }

                if (goodVo != null)
                {
                    UILabel nameLabel = GetLabel("NameLabel", newStoreItem);
                    setJingLingXiangGuan(newStoreItem, shangPinVo.GoodsID);
                    UISprite bgSprite = GetSprite(PingZhiColorPic, newStoreItem);

                    // The quality frame is optional in the tile prefab, so it is set only when the
                    // sprite exists.
                    if (bgSprite)
                    {
                        bgSprite.spriteName = GetPingZhiKuangObjName(goodVo.GoodsQuality);
                    }
                    nameLabel.text = goodVo.Title;
                    nameLabel.color=GameStoreBaseUILogic.GetColorFromQuality(goodVo.GoodsQuality);

                    UnityEngine.GameObject condition = GetGameObject("TiaoJian", newStoreItem);
                    UISprite costIcon = GetSprite("CostType", newStoreItem);
                    UILabel hasBuyNum = GetLabel("CanBuyNumValue", newStoreItem);
                    // ShouQing and SellOut look up the same node. It is hidden here and nothing in
                    // this method shows it again, so the sold-out branch of this click handler
                    // does not fire for these tiles.
                    UnityEngine.GameObject ShouQing = GetGameObject("ShouQing", newStoreItem);
                    hasBuyNum.gameObject.SetActive(false);
                    ShouQing.gameObject.SetActive(false);

                    bool zhanMengXianZhi = false;
                    UnityEngine.GameObject SellOut = GetGameObject("ShouQing", newStoreItem);
                    SellOut.SetActive(false);

                    UnityEngine.GameObject DaZhe = GetGameObject("DaZhe", newStoreItem);
                    // The discount badge shows the raw Discount value and is hidden for zero or
                    // negative values.
                    if (shangPinVo.Discount > 0)
                    {
                        DaZhe.SetActive(true);
                        DaZhe.GetComponentInChildren<UILabel>().text = shangPinVo.Discount.ToString();
                    }
                    else
                    {
                        DaZhe.SetActive(false);
                    }

                    // A guild level of -1 means only the item's ToLevel from the goods config is
                    // checked. Failing that check shows the formatted level requirement in place
                    // of the price.
                    if (shangPinVo.ZhanMengLv == -1)
                    {
                        if (goodVo.ToLevel > Global.Data.roleData.Level)
                        {
                            condition.SetActive(true);
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), AldaRix.GameEngine.Logic.Global.SetLevel(goodVo.ToLevel));
                            costIcon.gameObject.SetActive(false);
                        }
                        else
                        {
                            condition.SetActive(false);
                            costIcon.gameObject.SetActive(true);
                            costIcon.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            // The price label is tinted red when the balance GetMoneyCount gives
                            // for this currency is below the price, and white otherwise.
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 0, 0);
                            }
                            else
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 255, 255);
                            }
                            costIcon.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }
                    else
                    {
                        //无帮派或帮派等级不够的情况
                        if (Global.Data.roleData.Faction == 0 || (Global.Data.roleData.Faction != 0 && Global.Data.roleData.ZhanMengLevel < shangPinVo.ZhanMengLv))
                        {
                            zhanMengXianZhi = true;
                            condition.SetActive(true);
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOZHANMENGJI6074"), shangPinVo.ZhanMengLv);
                            costIcon.gameObject.SetActive(false);
                        }
                        // 等级不够的情况
                        else if (goodVo.ToLevel > Global.Data.roleData.Level)
                        {
                            condition.SetActive(true);
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), AldaRix.GameEngine.Logic.Global.SetLevel(goodVo.ToLevel));
                            costIcon.gameObject.SetActive(false);
                        }
                        else // 满足购买条件的情况
                        {
                            condition.SetActive(false);
                            costIcon.gameObject.SetActive(true);
                            costIcon.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 0, 0);
                            }
                            else
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 255, 255);
                            }
                            costIcon.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }

                    // The GoodsData built here, with nIdentified 1, is handed to the tooltip in
                    // the click handler.
                    GoodsIcon item = newStoreItem.GetComponentInChildren<GoodsIcon>();
                    Server.Data.GoodsData gd = new Server.Data.GoodsData();
                    gd.GoodsID = shangPinVo.GoodsID;
                    gd.nIdentified = 1;
                    item.goodsData = gd;

                    item.GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", goodVo.IconCode.ToString());
                    item.GoodImg.GetComponent<UITexture>().enabled = false;
                    item.GoodImg.GetComponent<UITexture>().enabled = true;
                    // Tag carries NewMallID. The purchase callback parses it back with
                    // int.Parse(Tag.ToString()).
                    item.Tag = mallList[i].NewMallID;
                    item.name = mallList[i].PlacesID + "_" + i + "_GoodsIcon";
                    // Declared inside the loop body, so each tile's lambdas capture their own
                    // SalesID and not the last one.
                    int goodsID = mallList[i].SalesID;
                    // A purchase is sent only for a selection event of type 8 with a positive ID,
                    // which is used as the quantity.
                    item.DPSelectedItem = (s, ev) =>
                    {
                        if (ev.IDType == 8)
                        {//是购买物品ID
                            if (ev.ID > 0)//购买数量 > 0
                            {
                                BuyGoodsFun(int.Parse(item.Tag.ToString()), ev.ID, goodsID);
                            }
                        }
                    };
                    // Check order on click: the lucky-star check for tab 1200, then the guild
                    // restriction, then sold out, then the tooltip. The first check that fails
                    // shows a hint and stops.
                    item.OnMouseButtonUp = (s) =>
                    {
                        AldaRix.GameFramework.Logic.GoodsPriceUnitTypes priceType = AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.None;
                        priceType = GetGoodsPriceUnitTypes(shangPinVo.MoneyType);
                        // tabVo is read when the click happens, so this check uses whichever tab
                        // is selected then, not the tab that was active when the tile was built.
                        if (tabVo.Id == 1200)
                        {
                            //幸运星仙丹购买时验证buff
                            bool hasLuckyBuff = false;
                            // Scans every buff on the role and compares it with the id from the
                            // "LuckyBuff" system parameter. Any single match allows the purchase
                            // flow to continue.
                            for (int j = 0; j < Global.Data.roleData.BuffDataList.Count; j++)
                            {
                                if (Global.Data.roleData.BuffDataList[j].BuffID == Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("LuckyBuff")))
                                {
                                    hasLuckyBuff = true;
                                }
                            }
                            if (!hasLuckyBuff)
                            {
                                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINBINGFEIXINGYUNXING6075"), 0, MainHintLogic.HintIconType.Goods);
                                return;
                            }
                        }

                        if (zhanMengXianZhi)
                        {
                            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHANMENGDENGJIBUZU6076"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else if (ShouQing.activeSelf)
                        {
                            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_GAIWUPINYISHOUWAN6077"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            // The tooltip gets a buy limit of 0 on this path and marks the goods
                            // as bound when BangDing is 1.
                            TMTools.ShowTip(item, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.mallSale, priceType, shangPinVo.Price, gd, 0, true, shangPinVo.BangDing == 1);
                        }
                    };
                }
            }
            // Lays out the grid once, after all tiles have been shown or hidden.
            this.m_Table.Reposition();
        }

        /// <summary>
        /// Maps a currency id to the price unit the tooltip uses. Unlike the sprite mapping,
        /// JunGongZhi and EquipPower have entries here. Unlisted ids such as DigMoney fall back to
        /// BindZhuanshi.
        /// </summary>
        AldaRix.GameFramework.Logic.GoodsPriceUnitTypes GetGoodsPriceUnitTypes(int MoneyType)
        {
            switch ((Logic.MoneyTypes)MoneyType)
            {
                case Logic.MoneyTypes.BindYuanBao:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.BindZhuanshi;
                case Logic.MoneyTypes.YuanBao:
                        return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.Zhuanshi;
                case Logic.MoneyTypes.TongQian:
                case Logic.MoneyTypes.YinLiang:
                        return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.BindJinBi;
                case Logic.MoneyTypes.JunGongZhi:
                        return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.JunGong;
                case Logic.MoneyTypes.ZhanGong:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.ZhanGong;
                case Logic.MoneyTypes.EquipPower:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.EquipPower;
                case Logic.MoneyTypes.ChengJiu:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.ChengJiuZhi;
                case Logic.MoneyTypes.ShengWang:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.ShengWang;
                case Logic.MoneyTypes.ZhanHunMoney:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.ZhanHunBi;
                case Logic.MoneyTypes.SpriteMoney:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.JingLingBi;
                case Logic.MoneyTypes.BaraveMoney:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.YongZheJiFen;
                case Logic.MoneyTypes.ZhanChangMoney:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.ZhanChangBi;
                case Logic.MoneyTypes.HunJing:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.HunJing;
                case Logic.MoneyTypes.LuckMoney:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.LuckMoney;
                default:
                    return AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.BindZhuanshi;
            }
        }

        /// <summary>
        /// Maps goods quality to a frame sprite. Quality 0 gives an empty name, qualities 1 to 4
        /// each have their own frame, and any other value, including negatives, gets the generic
        /// frame.
        /// </summary>
        private string GetPingZhiKuangObjName(int pingZhi)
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
                default:
                    return "ShangChengTuBiaoKuang";
            }
        }

        /// <summary>
        /// Resets the tile's four companion markers and then turns on at most one status marker,
        /// with the fragment counter as a possible extra. For category 33, goodsId is replaced by
        /// the pet id before the later checks. Other categories pass the raw goods id to the same
        /// checks.
        /// </summary>
        private void setJingLingXiangGuan(UnityEngine.GameObject obj, int goodsId)
        {
            GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsId);
            m_JingLing = GetGameObject("JingLing", obj);
            m_JingLing.transform.FindChild("ShangZhen").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("YongYou").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("JiBan").gameObject.SetActive(false);
            m_JingLing.transform.FindChild("HasSuiPian").gameObject.SetActive(false);
            if (goodsVo.Categoriy == 33)
            {
                goodsId = PetStarVO.GetPetIDByGoodID(goodsId);
                // For a pet that is not yet active, shows owned and maximum fragments, for example
                // 3 of 10 as "3/10".
                if (!PetDataController.IsAvivate(Global.Data.allPet, goodsId))
                {
                    m_JingLing.transform.FindChild("HasSuiPian").gameObject.SetActive(true);
                    int suiPian = 0;
                    int suiPianMax = 0;
                    int suiPianPer = 0;
                    PetDataController.GetPetSuiPian(goodsId, out suiPian, out suiPianPer, out suiPianMax);
                    m_JingLing.transform.FindChild("HasSuiPian").GetComponent<UILabel>().text = suiPian + "/" + suiPianMax;
                }
            }
            // Status markers go by priority: equipped first, then JiBan when IsExistsJiBan holds,
            // then owned when the pet is active.
            if (PetDataController.IsEquipPet(goodsId) != null)
            {
                m_JingLing.transform.FindChild("ShangZhen").gameObject.SetActive(true);
            }
            else
            {
                if (PetDataController.IsExistsJiBan(goodsId))//id是极品时判断是否拥有过另外两个同系列
                {
                    m_JingLing.transform.FindChild("JiBan").gameObject.SetActive(true);
                }
                else
                {
                    if (PetDataController.IsAvivate(Global.Data.allPet, goodsId))
                    {
                        m_JingLing.transform.FindChild("YongYou").gameObject.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Builds tiles for refreshable stores. Each entry is resolved again through GameStore by
        /// NewMallID, while buy counts come from the passed list. When that lookup fails, the tile
        /// is shown with its previous name and content left unchanged.
        /// </summary>
        private void InitStoreRefresh(List<Server.Data.KFSecretStoreData> shopItemDatas)
        {
            for (int i = 0; i < storeObjList.Count; i++)
            {
                storeObjList[i].SetActive(false);
            }

            for (int i = 0; i < shopItemDatas.Count; i++)
            {
                UnityEngine.GameObject newStoreItem = StoreItemPool();
                Server.Data.KFSecretStoreData vo = GameStore.instance.GetKuaFuStoreDataByMallID(shopItemDatas[i].NewMallID);
                if (vo != null)
                {
                    newStoreItem.name = vo.PlacesID + "_" + i;
                }
                Server.Data.ShopGoodsInfo shangPinVo = vo != null ? vo.goodsInfo : null;
                if (shangPinVo != null)
                {

                    UILabel nameLabel = GetLabel("NameLabel", newStoreItem);
                    GoodVO goodVo = ConfigGoods.GetGoodsXmlNodeByID(shangPinVo.GoodsID);
                    setJingLingXiangGuan(newStoreItem, shangPinVo.GoodsID);
                    UISprite bgSprite = GetSprite(PingZhiColorPic, newStoreItem);
                    if (goodVo != null)
                    {
                        // The sprite is used without a null check here, unlike the non-refresh
                        // builder, so this path expects the tile prefab to contain
                        // PingZhiColorPic.
                        bgSprite.spriteName = GetPingZhiKuangObjName(goodVo.GoodsQuality);
                        nameLabel.text = goodVo.Title;
                        nameLabel.color = GameStoreBaseUILogic.GetColorFromQuality(goodVo.GoodsQuality);
                    }
                    UnityEngine.GameObject condition = GetGameObject("TiaoJian", newStoreItem);
                    UISprite costIcon = GetSprite("CostType", newStoreItem);
                    UILabel hasBuyNum = GetLabel("CanBuyNumValue", newStoreItem);

                    // The server-total label is optional in the prefab and is updated only when
                    // present.
                    UILabel leiJiShu = GetLabel("TotalNumValue", newStoreItem);

                    UnityEngine.GameObject ShouQing = GetGameObject("ShouQing", newStoreItem);
                    int canBuyNum = 0;
                    bool zhanMengXianZhi = false;
					if (leiJiShu != null)
					{
						// Server-wide remaining stock is clamped at zero. For example, a maximum
						// of 100 with 120 already bought shows 0 over 100.
						int total = Math.Max(0, shangPinVo.ServerBuyMaxNum - shopItemDatas[i].TotalBuyTimes);
						leiJiShu.text = TMLocalization.Get("STR_SHANGPINZONGSHU6079") + total + "/" + shangPinVo.ServerBuyMaxNum;
					}

                    // The sold-out marker is tied to a personal limit. With GouMaiNum -1 the tile
                    // never shows sold out, even when server stock has run out.
                    if (shangPinVo.GouMaiNum == -1)//购买上限限制 如果是-1，则不显示剩余次数和售罄
                    {
                        hasBuyNum.gameObject.SetActive(false);
                        ShouQing.SetActive(false);
                    }
                    else
                    {
                        hasBuyNum.gameObject.SetActive(true);
                        // Shows the remaining personal purchases, clamped at zero. A limit of 5
                        // with 2 bought shows "3".
                        hasBuyNum.text = Math.Max(0,shangPinVo.GouMaiNum - shopItemDatas[i].RoleBuyTimes).ToString();
						// Sold out is decided by server-wide stock, not by the personal count.
						// This value is later recomputed in the click handler as the tooltip
						// limit.
						canBuyNum = shangPinVo.ServerBuyMaxNum - shopItemDatas[i].TotalBuyTimes;
                        if (canBuyNum <= 0)
                        {
                            ShouQing.SetActive(true);
                        }
                        else
                        {
                            ShouQing.SetActive(false);
                        }
                    }

                    //打折
                    UnityEngine.GameObject DaZhe = GetGameObject("DaZhe", newStoreItem);

                    if (shangPinVo.Discount > 0)
                    {
                        DaZhe.SetActive(true);
                        DaZhe.GetComponentInChildren<UILabel>().text = shangPinVo.Discount.ToString();
                    }
                    else
                    {
                        DaZhe.SetActive(false);
                    }

                    // A null config entry skips the level check, so the price is shown.
                    if (shangPinVo.ZhanMengLv == -1)//战盟等级要求=-1，则取物品策划表中的等级要求
                    {
                        if (goodVo!=null&&goodVo.ToLevel > Global.Data.roleData.Level)//等级不够显示购买条件
                        {
                            condition.SetActive(true);//购买条件
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), AldaRix.GameEngine.Logic.Global.SetLevel(goodVo.ToLevel));//等级不够显示购买条件
                            costIcon.gameObject.SetActive(false);
                        }
                        else//满足显示价格
                        {
                            condition.SetActive(false);
                            costIcon.gameObject.SetActive(true);
                            costIcon.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 0, 0);
                            }
                            else
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 255, 255);
                            }
                            costIcon.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }
                    else
                    {
                        //无帮派或帮派等级不够的情况
                        if (Global.Data.roleData.Faction == 0 || (Global.Data.roleData.Faction != 0 && Global.Data.roleData.ZhanMengLevel < shangPinVo.ZhanMengLv))
                        {
                            zhanMengXianZhi = true;
                            condition.SetActive(true);
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOZHANMENGJI6074"), shangPinVo.ZhanMengLv);
                            costIcon.gameObject.SetActive(false);
                        }
                        // 等级不够的情况
                        else if (goodVo != null && goodVo.ToLevel > Global.Data.roleData.Level)
                        {
                            condition.SetActive(true);
                            condition.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_XUYAOCAIKESHIYONG361"), AldaRix.GameEngine.Logic.Global.SetLevel(goodVo.ToLevel));
                            costIcon.gameObject.SetActive(false);
                        }
                        else // 满足购买条件的情况
                        {
                            condition.SetActive(false);
                            costIcon.gameObject.SetActive(true);
                            costIcon.spriteName = GetMoneyTypeSpriteName(shangPinVo.MoneyType);
                            if (GetMoneyCount(shangPinVo.MoneyType) < shangPinVo.Price)
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 0, 0);
                            }
                            else
                            {
                                costIcon.GetComponentInChildren<UILabel>().color = new UnityEngine.Color(255, 255, 255);
                            }
                            costIcon.GetComponentInChildren<UILabel>().text = shangPinVo.Price.ToString();
                        }
                    }

                    GoodsIcon item = newStoreItem.GetComponentInChildren<GoodsIcon>();
                    Server.Data.GoodsData gd = new Server.Data.GoodsData();
                    gd.GoodsID = shangPinVo.GoodsID;
                    gd.nIdentified = 1;
                    item.goodsData = gd;

                    if (goodVo != null)
                    {
                        item.GoodImg.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", goodVo.IconCode.ToString());
                    }
                    item.GoodImg.GetComponent<UITexture>().enabled = false;
                    item.GoodImg.GetComponent<UITexture>().enabled = true;
                    if (vo != null)
                    {
                        item.Tag = vo.NewMallID;
                        item.name = vo.PlacesID + "_" + i + "_GoodsIcon";
                    }
                    // Uses vo.SalesID from the GameStore lookup, which is captured per tile.
                    item.DPSelectedItem = (s, ev) =>
                    {
                        if (ev.IDType == 8)
                        {//是购买物品ID
                            if (ev.ID > 0)//购买数量 > 0
                            {
                                BuyGoodsFun(int.Parse(item.Tag.ToString()), ev.ID, vo.SalesID);
                            }
                        }
                    };
                    // Check order on click: guild restriction, sold out, personal limit reached,
                    // then the tooltip with the smaller of the personal and server remaining
                    // counts.
                    item.OnMouseButtonUp = (s) =>
                    {
                        AldaRix.GameFramework.Logic.GoodsPriceUnitTypes priceType = AldaRix.GameFramework.Logic.GoodsPriceUnitTypes.None;
                        priceType = GetGoodsPriceUnitTypes(shangPinVo.MoneyType);
                        if (zhanMengXianZhi)
                        {
                            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHANMENGDENGJIBUZU6076"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else if (ShouQing.activeSelf)
                        {
                            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_GAIWUPINYISHOUKONG6080"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else if (StoreData != null && StoreData.commoditys != null
							&& shangPinVo.GouMaiNum - StoreData.commoditys[System.Convert.ToInt32(s.transform.parent.name.Split('_')[1])].RoleBuyTimes <= 0)
                        {
                            //当前购买次数大于剩余可购买次数后
                            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINDEGOUMAICISHU6081"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            if (StoreData != null && StoreData.commoditys != null)
                            {
                                // Personal remaining versus server remaining. With 3 personal and
                                // 1 server left, the tooltip limit is 1. Negative results become
                                // 0.
                                int color11 = shangPinVo.GouMaiNum - StoreData.commoditys[System.Convert.ToInt32(s.transform.parent.name.Split('_')[1])].RoleBuyTimes;
                                int total = shangPinVo.ServerBuyMaxNum - StoreData.commoditys[System.Convert.ToInt32(s.transform.parent.name.Split('_')[1])].TotalBuyTimes;
                                canBuyNum = Math.Min(color11, total);
								canBuyNum = Math.Max (0, canBuyNum);
                            }
                            TMTools.ShowTip(item, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.mallSale, priceType, shangPinVo.Price, gd, canBuyNum, true, shangPinVo.BangDing == 1);
                        }
                    };
                }
            }
            this.m_Table.Reposition();
        }

        /// <summary>
        /// Returns the role's balance for a currency id. Currencies not listed, such as LuckMoney,
        /// fall back to the Gold balance, which is the same value used for BindYuanBao.
        /// </summary>
        private long GetMoneyCount(long moneyType)
        {
            switch ((AldaRix.GameEngine.Logic.MoneyTypes)moneyType)
            {
                case AldaRix.GameEngine.Logic.MoneyTypes.TongQian:
                case AldaRix.GameEngine.Logic.MoneyTypes.YinLiang:
                    return Global.Data.roleData.Money1;
                case  AldaRix.GameEngine.Logic.MoneyTypes.YuanBao:
                    return Global.Data.roleData.UserMoney;
                case AldaRix.GameEngine.Logic.MoneyTypes.BindYuanBao:
                    return Global.Data.roleData.Gold;
                case AldaRix.GameEngine.Logic.MoneyTypes.ZhanGong:
                    return Global.Data.roleData.BangGong;
                case AldaRix.GameEngine.Logic.MoneyTypes.BaraveMoney:
                    return Global.Data.roleData.BraveMoney;
                case AldaRix.GameEngine.Logic.MoneyTypes.ZhanChangMoney:
                    return Global.Data.roleData.BattleMoney;
                case AldaRix.GameEngine.Logic.MoneyTypes.HunJing:
                    return Global.Data.roleData.HunJingMoney;
                case AldaRix.GameEngine.Logic.MoneyTypes.EquipPower:
                    return Global.Data.roleData.EquipPower;
                default:
                    return Global.Data.roleData.Gold;
            }
        }

        /// <summary>
        /// In refresh mode the caller's list is used. Otherwise the argument is ignored, and the
        /// tiles are built from the commodity list cached in GameStore.kuaFuStoreData.
        /// </summary>
        private void InitStoreListData(List<Server.Data.KFSecretStoreData> shopItemDatas, bool refresh)
        {
            if (refresh)//刷新
            {
                InitStoreRefresh(shopItemDatas);
            }
            else
            {
                Server.Data.ShopInfoData vo = GameStore.instance.GetShopInfoData(GameStore.instance.storeData.nShopType);
                List<Server.Data.KFSecretStoreData> mallList = GameStore.instance.kuaFuStoreData.commoditys;
                InitStoreNORefresh(mallList);
            }
        }

        /// <summary>
        /// Always opens tab 1000, plays the panel animation forward and re-lays out the bottom
        /// grid.
        /// </summary>
        void InitStoreType()
        {
            ClickStorType(1000);
            m_aTMPanel.GetComponent<UIPlayAnimation>().Play(true);
            this.m_Grid.Reposition();
        }

        /// <summary>
        /// tabVo is assigned before the null check, so an unknown tab clears it. That leaves
        /// InitStorePanel with nothing to build.
        /// </summary>
        private void ClickStorType(int tab)
        {
            Server.Data.ShopInfoData vo = GameStore.instance.GetShopInfoData(tab);
            this.tabVo = vo;
            if (vo == null)
            {
                return;
            }
            this.m_NPCTexture.URL = vo.Picture;//NPC
            SetNpcEffect(vo.Id);
            // The list request comes after tabVo is set, because InitStorePanel reads tabVo to lay
            // out the refresh widgets.
            GameStore.instance.RequestKuaFuStoreDataList();
            m_StoreScrollView.ResetPosition();
            PublicTopUILogic publicUI = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (publicUI != null && publicUI.isOpen())
            {
                // Cost values 1, 40 and 50 hide the currency display in the top bar. Any other
                // value is cast straight to CostType.
                if (vo.Cost == 1 || vo.Cost == 40 || vo.Cost == 50)
                {
                    publicUI.CostType = CostType.None;
                }
                else
                {
                    publicUI.CostType = (CostType)vo.Cost;
                }
            }
        }

        /// <summary>
        /// Hides every child of m_NPCEffect and then enables one effect for the store id. Ids 100
        /// and 200 share an effect, and unknown ids use the same effect as 300.
        /// </summary>
        private void SetNpcEffect(int ShangChengID)
        {
            for (int i = 0; i < m_NPCEffect.transform.childCount; i++)
            {
                m_NPCEffect.transform.GetChild(i).gameObject.SetActive(false);
            }
            switch (ShangChengID)
            {
                case 300:
                    m_NPCEffect.transform.FindChild("JinBiShangCheng_effect").gameObject.SetActive(true);
                    break;
                case 200:
                    m_NPCEffect.transform.FindChild("ZuanShiShangCheng_effect").gameObject.SetActive(true);
                    break;
                case 100:
                    m_NPCEffect.transform.FindChild("ZuanShiShangCheng_effect").gameObject.SetActive(true);
                    break;
                case 800:
                    // Ids 800 and 900 look up their effect under the refresh button's target, not
                    // under m_NPCEffect, so none of the NPC effects stays on for them.
                    m_RefreshBtn.target.transform.FindChild("YongZheShangCheng_effect").gameObject.SetActive(true);
                    break;
                case 600:
                    m_NPCEffect.transform.FindChild("ZhanMengShangCheng_effect").gameObject.SetActive(true);
                    break;
                case 900:
                    m_RefreshBtn.target.transform.FindChild("HunJingShangCheng_effect").gameObject.SetActive(true);
                    break;
                default:
                    m_NPCEffect.transform.FindChild("JinBiShangCheng_effect").gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Applies updated buy counts after a purchase. The first cached commodity with the same
        /// SalesID is updated, then the first pooled tile whose name starts with the store entry's
        /// PlacesID gets its labels and sold-out marker refreshed.
        /// </summary>
        public void SetGoodsBuyNums(Server.Data.KFSecretStoreData goodsData)
        {
            if (StoreData != null && StoreData.commoditys != null)
            {
                for (int i = 0; i < StoreData.commoditys.Count; i++)
                {
                    if (StoreData.commoditys[i].SalesID == goodsData.SalesID)
                    {
                        StoreData.commoditys[i].RoleBuyTimes = goodsData.RoleBuyTimes;
                        StoreData.commoditys[i].TotalBuyTimes = goodsData.TotalBuyTimes;
                        break;
                    }
                }
            }
            
            Server.Data.KFSecretStoreData kuafuShopData = GameStore.instance.GetKuaFuStoreDataByMallID(goodsData.NewMallID);
            Server.Data.ShopGoodsInfo shangPinVo = kuafuShopData != null ? kuafuShopData.goodsInfo : null;
            for (int i = 0; i < storeObjList.Count; i++)
            {
                // The loop goes through all pooled tiles, hidden ones included. It parses the part
                // of each name before the first underscore with int.Parse.
                if (shangPinVo != null && kuafuShopData!=null && int.Parse(this.storeObjList[i].name.Split('_')[0]) == kuafuShopData.PlacesID)
                {
                    UILabel hasBuyNum = GetLabel("CanBuyNumValue", this.storeObjList[i]);
                    // The personal remaining count is not clamped here. A limit of 5 with 2 bought
                    // shows "3".
                    hasBuyNum.text = (shangPinVo.GouMaiNum - goodsData.RoleBuyTimes).ToString();

                    UILabel leiJiShu = GetLabel("TotalNumValue", this.storeObjList[i]);
                    if (leiJiShu != null)
                    {
						int total=Math.Max(0,shangPinVo.ServerBuyMaxNum - goodsData.TotalBuyTimes);
						leiJiShu.text = TMLocalization.Get("STR_SHANGPINZONGSHU6079") +total+"/"
						+ shangPinVo.ServerBuyMaxNum;
                    }

                    UnityEngine.GameObject ShouQing = GetGameObject("ShouQing", this.storeObjList[i]);
                    // Same sold-out rule as the builder: the marker shows once server-wide
                    // purchases reach ServerBuyMaxNum.
                    if (shangPinVo.ServerBuyMaxNum - goodsData.TotalBuyTimes <= 0)
                    {
                        ShouQing.SetActive(true);
                    }
                    else
                    {
                        ShouQing.SetActive(false);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Entry point for a store list response. It caches the data, hides the daily-refresh label
        /// and sets up the refresh widgets and tiles from tabVo. Nothing is built until
        /// ClickStorType has set tabVo.
        /// </summary>
        public void InitStorePanel(Server.Data.RespondKFSecretStoreData data)
        {
            m_RefreshPointLable.gameObject.SetActive(false);
            this.StoreData = data;
            if (tabVo != null)
            {
                //刷新时间间隔
                JianGeTime = tabVo.RefreshTime * 1000L;

                // DateTime ticks are 100-nanosecond units, so dividing by 10000 gives
                // milliseconds.
                ZhouYiTime = AldaRix.GameEngine.Logic.Global.MakeWeekStartTime(AldaRix.GameEngine.Logic.Global.GetCorrectDateTime()).Ticks / 10000;
                if (tabVo.RefreshTime > 0)
                {
                    // Time left in the current refresh cycle, counted from the start of the week.
                    // With a 7200-second interval (7,200,000 ms) and 10,000,000 ms since week
                    // start, the remainder is 2,800,000, so lastTime is 4,400,000. The RefreshTime
                    // guard keeps the modulo away from a zero divisor.
                    lastTime = tabVo.RefreshTime * 1000L - ((AldaRix.GameEngine.Logic.Global.GetCorrectLocalTime() - AldaRix.GameEngine.Logic.Global.MakeWeekStartTime(AldaRix.GameEngine.Logic.Global.GetCorrectDateTime()).Ticks / 10000) % (tabVo.RefreshTime * 1000L));
                }
                
                // A positive Style shows the store-type panel and hides all refresh widgets.
                if (tabVo.Style > 0)
                {
                    this.m_StoreType.SetActive(true);
                    this.m_RefreshObj.SetActive(false);
                    this.m_RefreshLabelObj.SetActive(false);
                }
                else
                {
                    this.m_StoreType.SetActive(false);
                    // A timed refresh shows the countdown row and the refresh cost. A daily time
                    // point with a positive cost shows the daily label in place of the countdown.
                    // Any other case hides the refresh widgets.
                    if (tabVo.RefreshTime > 0)
                    {
                        this.m_RefreshObj.SetActive(true);
                        this.m_RefreshLabelObj.SetActive(true);
                        m_RefreshCostType.spriteName = GetMoneyTypeSpriteName(tabVo.Cost);
                        m_RefreshCostType_Label.text = tabVo.RefreshCost.ToString();
                    }
                    else if (tabVo.RefreshCost > 0 && !String.IsNullOrEmpty(tabVo.RefreshTimePointStr))
                    {
                        m_RefreshPointLable.gameObject.SetActive(true);
                        m_RefreshPointLable.text = string.Format(TMLocalization.Get("STR_MEIRISHUAXINYICI1287"), tabVo.RefreshTimePointStr);
                        this.m_RefreshObj.SetActive(true);
                        this.m_RefreshLabelObj.SetActive(false);
                        m_RefreshCostType.spriteName = GetMoneyTypeSpriteName(tabVo.Cost);
                        m_RefreshCostType_Label.text = tabVo.RefreshCost.ToString();
                    }
                    else
                    {
                        this.m_RefreshObj.SetActive(false);
                        this.m_RefreshLabelObj.SetActive(false);
                    }
                }
            }
            if (tabVo != null)
            {
                // Refresh mode is chosen when the tab has an interval or a daily time point, even
                // one with zero cost. For example, RefreshTime 0 with a non-empty point string
                // still uses InitStoreRefresh.
                InitStoreListData(data.commoditys, (tabVo.RefreshTime > 0 || !String.IsNullOrEmpty(tabVo.RefreshTimePointStr)) ? true : false);
            }
        }
    }
}
