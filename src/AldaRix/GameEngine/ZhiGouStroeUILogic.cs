/*
 * Runs a full-screen direct-purchase store window with a row of bottom tabs and a grid of item
 * cells. When local setup finishes, it builds one tab per enabled tab config and selects the
 * first. Each time a different tab is selected, it asks GameStore for the item list.
 * InitStorePanel takes the returned ZhiGouHuoDongList and rebuilds the cells for the current tab,
 * setting the sold-out, condition and price display. Items with time remaining feed a shared
 * one-second DispatcherTimer, which is stopped on Close. TabButtonItemStore turns a tab click into
 * a DPSelectedItem event, and ZhiGouStoreItem ties an item's data to its countdown label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using TMAudio;
using Server.Data;
using AldaRix.GameEngine;


namespace AldaRix.GameEngine
{
	public class ZhiGouStroeUILogic : TMUIBase
	{
		/// <summary>
		/// Enabled tabs in display order; each tab's Index equals its position here, which the
		/// arrow buttons and the arrow visibility check rely on.
		/// </summary>
		private ListView<TabButtonItemStore> ActivatyStoreList = new ListView<TabButtonItemStore>();
		/// <summary>
		/// Items of the current build whose remainTime was positive; emptied on every rebuild and
		/// walked by remainTimer_Tick each second.
		/// </summary>
		private ListView<ZhiGouStoreItem> RemainTimeStoreItemList = new ListView<ZhiGouStoreItem>();

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindow_ZhiGouStore;
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
		}

		/// <summary>
		/// An already open window is closed first, which also stops the countdown timer, before the
		/// base open and prefab load run again.
		/// </summary>
		public override void Open()
		{
			m_bIsFullScreenUI = true;

			if(isOpen())
			{
				Close();
			}

			base.Open();

			m_nWindowAllColse = true;
			LoadUIByPath(UIConst.ZhiGouStore_PATH);

			OpenForm();

			TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenShop");

		}
		

		/// <summary>
		/// The timer's Tick is cleared before Dispose so no countdown callback reaches a window
		/// that has been closed.
		/// </summary>
		public override void Close()
		{
			if(timer != null)
			{
				timer.Stop();
				timer.Tick = null;
				timer.Dispose();
			}

			DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI, false);

			base.Close();
		}


		/// <summary>
		/// Names of child objects looked up in the loaded prefab; some differ from their field
		/// names, e.g. NPCTexture looks up "LaoRen" and Grid looks up "BottomGrid".
		/// </summary>
		const string RefreshBtn = "RefreshBtn";
		const string RefreshCostType = "RefreshCostType";
		const string NextRefreshTime = "NextRefreshTime";
		const string NextRefreshLabel = "NextRefreshLabel";
		const string RefreshPointLable = "RefreshPointLable";
		const string RefreshCostType_Label = "RefreshCostType_Label";

		const string StoreItem = "StoreItem";
		const string FenYeButton = "FenYeButton";
		const string RefreshObj = "RefreshObj";
		const string Table = "Table";
		const string StoreScrollView = "StoreScrollView";
		const string FenYeGrid = "FenYeGrid";
		const string RefreshLabelObj = "RefreshLabelObj";
		protected const string PingZhiColorPic = "PingZhiColorPic";
		const string NPCTexture = "LaoRen";
		const string ButtonObj = "ButtonObj";
		const string Button_Label = "Button_Label";
		const string Grid = "BottomGrid";

		const string GoLeft = "GoLeft";
		const string GoRight = "GoRight";

		const string NPCEffect = "NPCEffect";

		const string VipZiDong = "VipZiDong";

		const string FenYe = "FenYe";

		const string ObjNoItems = "ObjNoItems";

		TMButton m_RefreshBtn = null;
		protected UISprite m_RefreshCostType = null;
		private UILabel m_NextRefreshTime = null;
		private UILabel m_NextRefreshLabel = null;
		protected UILabel m_RefreshCostType_Label = null;
		private UILabel m_Button_Label = null;

		protected UILabel m_RefreshPointLable = null;

		GameObject m_StoreItem = null;
		GameObject m_FenYeButton = null;
		protected GameObject m_RefreshObj = null;
		protected GameObject m_StoreType = null;
		protected GameObject m_RefreshLabelObj = null;
		GameObject m_ButtonObj = null;
		GameObject m_NPCEffect = null;
		GameObject m_FenYe;
		GameObject m_ObjNoItems;
		protected UIGrid m_Table = null;
		UIGrid m_FenYeGrid = null;
		protected UIGrid m_Grid = null;
		protected ShowNetImage m_NPCTexture = null;

		protected UIScrollView m_StoreScrollView = null;

		TMButton m_GoLeft = null;
		TMButton m_GoRight = null;

		int link_index = 1; //1号伙伴，2号史诗，3号至尊

		/// <summary>
		/// 有这个代表需要手动刷新了
		/// </summary>
		protected bool isRefresh = false;

		/// <summary>
		/// When true, selecting a tab also calls PlaySound with that tab's ID.
		/// </summary>
		public bool isNeedPlayAudio;

		/// <summary>
		/// 底部的页签
		/// </summary>
		TabButtonItemStore curBottomTab = null;

		//与服务器请求的数据
		Server.Data.ZhiGouHuoDongList huoDongData;

		/// <summary>
		/// Countdown timer created by StartTimer and replaced on each start; stopped on Close or as
		/// soon as any item's time runs out.
		/// </summary>
		private DispatcherTimer timer;

		/// <summary>
		/// On a failed load the window closes. Otherwise widgets are cached and the arrow buttons
		/// move the selection one step in ActivatyStoreList; the Index checks keep this in range,
		/// e.g. with 3 tabs a right click at Index 2 does nothing. OnInitLocalFinish builds the
		/// tabs and selects the first. For Taiwan, a "Label" child is repositioned and its
		/// UILocalize disabled so it cannot reapply its own key over the assigned text.
		/// </summary>
		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				this.Close();
				return;
			}

			m_RefreshBtn = GetTMButton(RefreshBtn);
			m_RefreshCostType = GetSprite(RefreshCostType);
			m_NextRefreshTime = GetLabel(NextRefreshTime);
			m_NextRefreshLabel = GetLabel(NextRefreshLabel);
			m_RefreshCostType_Label = GetLabel(RefreshCostType_Label);
			m_RefreshPointLable = GetLabel(RefreshPointLable);
			m_StoreItem = (GameObject)GetGameObject(StoreItem);
			m_FenYeButton = GetGameObject(FenYeButton);
			m_RefreshObj = GetGameObject(RefreshObj) as GameObject;
			m_Table = GetGrid(Table);
			m_StoreScrollView = GetUIScrollView(StoreScrollView);
			m_FenYeGrid = GetGrid(FenYeGrid);
			m_RefreshLabelObj = GetGameObject(RefreshLabelObj);
			m_NPCEffect = GetGameObject(NPCEffect);
			m_FenYe = GetGameObject(FenYe);
			m_ObjNoItems = GetGameObject(ObjNoItems);

			m_ButtonObj = GetGameObject(ButtonObj);
			m_Button_Label = GetLabel(Button_Label);
			m_Grid = GetGrid(Grid);
			m_NPCTexture = GetNetImage(NPCTexture);

			m_RefreshBtn.MouseLeftButtonUp += (s) =>
			{
			}
			;

			m_GoLeft = GetTMButton(GoLeft);
			m_GoLeft.MouseLeftButtonUp += (s) =>
			{
				if (curBottomTab != null && curBottomTab.Index > 0)
				{
					SetZhiGouBottomTabType(ActivatyStoreList[curBottomTab.Index - 1]);
				}
			};
			
			m_GoRight = GetTMButton(GoRight);
			m_GoRight.MouseLeftButtonUp += (s) =>
			{
				if (curBottomTab != null && curBottomTab.Index < ActivatyStoreList.Count-1)
				{
					SetZhiGouBottomTabType(ActivatyStoreList[curBottomTab.Index + 1]);
				}
			};

			
			OnInitLocalFinish = () =>
			{
				InitStoreBottomTabType();
				
				//默认点第一个
				if (ActivatyStoreList != null && ActivatyStoreList.Count > 0)
				{
					SetZhiGouBottomTabType(ActivatyStoreList[0]);
				}
			};

			m_RefreshPointLable.gameObject.SetActive(false);

			m_FenYe.gameObject.SetActive(false);
			m_RefreshObj.SetActive(false);
			m_RefreshLabelObj.SetActive(false);
			m_ObjNoItems.SetActive(false);

			if (Context.IsTaiWan)
			{
				Transform nologinImage = m_NPCEffect.transform.parent.FindChild("Label");
				if (nologinImage != null)
				{
					nologinImage.localPosition = new Vector3(-539, -239, 0);
					UILabel label = nologinImage.gameObject.GetComponent<UILabel>();
					if (label != null)
					{
						if (label.GetComponent<UILocalize>())
						{
							label.GetComponent<UILocalize>().enabled = false;
						}
						
						label.text = TMLocalization.Get("STR_Falv3");
						label.color = Color.white;
						label.fontSize = 20;
					}
				}
			}

			GetLabel("TipsLab").text = TMLocalization.Get("STR_GOUMAIZHIGOULIBAO81");
		}

		/// <summary>
		/// A null param keeps the default of 1; a boxed value that is not an int throws
		/// InvalidCastException on unboxing.
		/// </summary>
		public override void SetParam (object param)
		{
			if(param == null)
				return;
			
			link_index = (int)param; //1号伙伴，2号史诗，3号至尊
		}

		/// <summary>
		/// Resizes the templates before they are cloned, so every tab and item cell made later
		/// inherits these sizes. A missing grid or template returns early and skips every
		/// adjustment after it.
		/// </summary>
		protected override void InitializeComponent_Local ()
		{
			//设置翻页00位置
			if (m_FenYeGrid == null)
			{
				return;
			}
			// A cell width of 190 with 180-wide buttons leaves a gap of 10 between page buttons.
			m_FenYeGrid.cellWidth = 190;
			
			if (m_FenYeButton == null)
			{
				return;
			}
			
			UISprite FenYeButton_Sprite = m_FenYeButton.GetComponent<UISprite>();
			if (FenYeButton_Sprite != null)
			{
				FenYeButton_Sprite.type = UIBasicSprite.Type.Sliced;
				// Keeps 30 units unstretched at the left and right edges, so the caps hold their
				// shape when the sprite is widened to 180.
				FenYeButton_Sprite.border = new Vector4(30, 0, 30, 0);
				FenYeButton_Sprite.width = 180;
				
				BoxCollider collider = FenYeButton_Sprite.gameObject.GetComponent<BoxCollider>();
				if (collider != null)
				{
					// The collider width is matched to the new sprite width so clicks register
					// across the whole widened button.
					collider.size = new Vector3(180,
					                            collider.size.y, collider.size.z);
				}

				// The "JiHuo" child is made 200 wide, 20 wider than the button it sits on.
				for(int i = 0; i < m_FenYeButton.transform.childCount; i++)
				{
					GameObject subGameObject = m_FenYeButton.transform.GetChild(i).gameObject;
					if(subGameObject.name == "JiHuo")
					{
						UISprite JiHuo_Sprite = subGameObject.GetComponent<UISprite>();
						if (JiHuo_Sprite != null)
						{
							JiHuo_Sprite.width = 200;
						}
					}
				}
			}
			
			//设置底部页签的00位置和大小
			if (m_Grid == null)
			{
				return;
			}
			
			// A 200 cell width with 200-wide tabs places the tabs edge to edge with no gap.
			m_Grid.cellWidth = 200;
			
			if (m_ButtonObj == null)
			{
				return;
			}
			
			FenYeButton_Sprite = m_ButtonObj.GetComponent<UISprite>();
			if (FenYeButton_Sprite != null)
			{
				FenYeButton_Sprite.type = UIBasicSprite.Type.Sliced;
				FenYeButton_Sprite.border = new Vector4(30, 0, 30, 0);
				FenYeButton_Sprite.width = 200;
				
				BoxCollider collider = FenYeButton_Sprite.gameObject.GetComponent<BoxCollider>();
				if (collider != null)
				{
					collider.size = new Vector3(200,
					                            collider.size.y, collider.size.z);
				}
			}
			
			//刷新条目的位置
			if(m_StoreItem != null)
			{
				UISprite item_DaZhe = GetGameObject("DaZhe", m_StoreItem).GetComponent<UISprite>();
				item_DaZhe.height = 75;
			}

			// The collider of 260 by 193 is shifted 30 right, following the background that is
			// moved 36 right below.
			m_StoreItem.GetComponent<BoxCollider>().size = new Vector3(260, 193, 1);
			m_StoreItem.GetComponent<BoxCollider>().center = new Vector3(30, 0, 0);

			m_StoreItem.transform.Find("Bg").GetComponent<UITexture>().width = 300;
			m_StoreItem.transform.Find("Bg").transform.localPosition = new Vector3(36, 0, 0);
			m_StoreItem.transform.Find("NameLabel/NameBg").GetComponent<UISprite>().width = 320;
			m_StoreItem.transform.Find("NameLabel/NameBg").transform.localPosition = new Vector3(5, -2, 0);
			
			GetGameObject("GoodsIcon", m_StoreItem).transform.localPosition = new Vector3(35, 23, 0);
			GetGameObject("GoodsIcon", m_StoreItem).GetComponent<BoxCollider>().size = new Vector3(300, 283, 0);

			GetSprite("CostType", m_StoreItem).transform.localPosition = new Vector3(13, -100, 0);

			//刷新后有打折的
			UISprite item_DaZheLarge = GetGameObject("DaZhe", m_StoreItem).GetComponent<UISprite>();
			// Replaces the 75 set above, so cloned cells get a discount badge 120 high.
			item_DaZheLarge.height = 120;
			GetGameObject("DaZhe", m_StoreItem).transform.localPosition = new Vector3(-90, 85, 0);
			
			GetGameObject("ShouQing", m_StoreItem).transform.localPosition = new Vector3(35, 23, 0);

			// Cells are 320 wide with at most 3 per row, so the fourth item starts a second row.
			m_Table.GetComponent<UIGrid>().cellWidth = 320;
			m_Table.GetComponent<UIGrid>().maxPerLine = 3;
		}
		protected override void OnUILoadFinish(bool bSuccess) {}
	
		/// <summary>
		/// Rebuilds the tabs from ZhiGouTabVO.GetAllStoreData, adding a button only for entries
		/// with Open greater than 0. The index passed is the current list count, so indices stay
		/// contiguous from 0: Open values 1, 0, 1 produce tabs with Index 0 and 1.
		/// </summary>
		public void InitStoreBottomTabType()
		{
			ListView<ZhiGouTabVO> storeBottomData = ZhiGouTabVO.GetAllStoreData();
			TabButtonItemStore tabItem = null;
			ActivatyStoreList.Clear();
			// The list is emptied before the loop so indices restart at 0 on every rebuild.
			m_Grid.Clear();
			
			for (int i = 0, iLenght = storeBottomData.Count; i < iLenght; i++)
			{
				//开启和关闭
				if (storeBottomData[i].Open > 0)
				{
					// A clone copies the template's active state, so it is activated explicitly.
					GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_ButtonObj);
					obj.SetActive(true);
					tabItem = new TabButtonItemStore();
					tabItem.InitObj(obj, storeBottomData[i], ActivatyStoreList.Count);
					ActivatyStoreList.Add(tabItem);
					InitTabBottomTypeItem(tabItem, storeBottomData[i]);
				}
			}
			m_aTMPanel.GetComponent<UIPlayAnimation>().Play(true, false);
			m_Grid.Reposition();
		}

		/// <summary>
		/// Each call clones a fresh cell from m_StoreItem under m_Table; nothing is reused.
		/// </summary>
		protected GameObject StoreItemPool()
		{
			GameObject item = NGUITools.AddChild(m_Table.gameObject, m_StoreItem);
			item.SetActive(true);
			return item;
		}


		/// <summary>
		/// 初始化底层商店页签的数据，刷新数据统一放到SetZhiGouBottomTabType函数中
		/// </summary>
		void InitTabBottomTypeItem(TabButtonItemStore tabButton, ZhiGouTabVO zhiGouTabVO)
		{
			if (tabButton == null)
				return;
			
			//显示和更新页签数据，其它项都不改变
			tabButton.SourceObj.SetActive(true);
			tabButton.Label.text = zhiGouTabVO.Name;
			tabButton.EffectObj.SetActive(false);
			
			// Tabs are new objects on each build, so each tab gets one handler. Only events with
			// ID 1 are handled, which is the ID TabButtonItemStore raises on a click.
			tabButton.DPSelectedItem += (object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e) =>
			{
				if (e.ID == 1)
				{
					SetZhiGouBottomTabType(e.Data as TabButtonItemStore);
				}
			};
		}
		
		/// <summary>
		/// 设置底层商店页签选中状态，传入的参数是页签数据结构
		/// </summary>
		public void SetZhiGouBottomTabType(TabButtonItemStore tabItem)
		{
			// Clicking the selected tab again sends no new request; a null tab leaves the
			// selection unchanged.
			if (tabItem == curBottomTab)
			{
				//如果还是重复点击原来的按钮，不需要重新刷新页面
				return;
			}
			
			if (tabItem != null)
			{
				if (curBottomTab != null)
				{
					curBottomTab.IsSelected = false;
				}
				
				TMAudioManager.Instance.PlaySound("INTERFACE_Button_Clickcommon");
				
				// curBottomTab must be set before any list is applied, because InitStoreRefresh
				// reads curBottomTab.TabVO and filters items by its ID.
				curBottomTab = tabItem;
				curBottomTab.IsSelected = true;
				
				// An arrow shows only when a neighbour exists. With 3 tabs, Index 0 shows only the
				// right arrow and Index 2 only the left; with one tab both are hidden.
				m_GoRight.gameObject.SetActive((curBottomTab.Index < ActivatyStoreList.Count - 1));
				m_GoLeft.gameObject.SetActive((curBottomTab.Index > 0));

				
				m_NPCTexture.URL = curBottomTab.TabVO.Picture;
				
				SetNpcEffect(curBottomTab.TabVO.ID);
				
				if(isNeedPlayAudio)
				{
					PlaySound(curBottomTab.TabVO.ID);
				}
				
				//刷新商品信息
				GameStore.instance.RequestZhiGouHuoDongDataList();
			}
		}


		/// <summary>
		/// Keeps the list and redraws the current tab; a tab must already be selected.
		/// </summary>
		public void InitStorePanel(Server.Data.ZhiGouHuoDongList data)
		{
			huoDongData = data;
			InitStoreRefresh();
		}

		/// <summary>
		/// Only reveals the empty-state object; existing cells and the timer are left unchanged.
		/// </summary>
		public void InitStorePanelForNull()
		{
			if (m_ObjNoItems)
			{
				m_ObjNoItems.SetActive(true);
			}
		}

		/// <summary>
		/// Builds nine entries with ids 5001 to 5009 and buyTimes 2. The first five have state 1,
		/// the sixth state 3 and the last three state 2; only id 5009 has a remainTime, of 120.
		/// </summary>
		public Server.Data.ZhiGouHuoDongList TestData()
		{
			Server.Data.ZhiGouHuoDongList data = new Server.Data.ZhiGouHuoDongList();
			List<Server.Data.ZhiGouHuoDongData> list = new List<Server.Data.ZhiGouHuoDongData>(10);
			data.zhiGouList = list;

			Server.Data.ZhiGouHuoDongData obj1 = new Server.Data.ZhiGouHuoDongData();
			obj1.id = 5001;
			obj1.state = 1;
			obj1.buyTimes = 2;
			list.Add(obj1);

			Server.Data.ZhiGouHuoDongData obj2 = new Server.Data.ZhiGouHuoDongData();
			obj2.id = 5002;
			obj2.state = 1;
			obj2.buyTimes = 2;
			list.Add(obj2);

			Server.Data.ZhiGouHuoDongData obj3 = new Server.Data.ZhiGouHuoDongData();
			obj3.id = 5003;
			obj3.state = 1;
			obj3.buyTimes = 2;
			list.Add(obj3);

			Server.Data.ZhiGouHuoDongData obj4 = new Server.Data.ZhiGouHuoDongData();
			obj4.id = 5004;
			obj4.state = 1;
			obj4.buyTimes = 2;
			list.Add(obj4);

			Server.Data.ZhiGouHuoDongData obj5 = new Server.Data.ZhiGouHuoDongData();
			obj5.id = 5005;
			obj5.state = 1;
			obj5.buyTimes = 2;
			list.Add(obj5);

			Server.Data.ZhiGouHuoDongData obj6 = new Server.Data.ZhiGouHuoDongData();
			obj6.id = 5006;
			obj6.state = 3;
			obj6.buyTimes = 2;
			list.Add(obj6);

			Server.Data.ZhiGouHuoDongData obj7 = new Server.Data.ZhiGouHuoDongData();
			obj7.id = 5007;
			obj7.state = 2;
			obj7.buyTimes = 2;
			list.Add(obj7);

			Server.Data.ZhiGouHuoDongData obj8 = new Server.Data.ZhiGouHuoDongData();
			obj8.id = 5008;
			obj8.state = 2;
			obj8.buyTimes = 2;
			list.Add(obj8);

			Server.Data.ZhiGouHuoDongData obj9 = new Server.Data.ZhiGouHuoDongData();
			obj9.id = 5009;
			obj9.state = 2;
			obj9.buyTimes = 2;
			obj9.remainTime = 120;
			list.Add(obj9);
				
			return data;
		}

		/// <summary>
		/// Clears the cells and clones one for each entry whose yeqian equals the current tab ID.
		/// Each cell gets its name, quality frame, discount badge, remaining purchase count,
		/// condition text and price, and entries with remainTime above 0 join the countdown list.
		/// After that it starts the timer when needed, toggles the empty-state object and resets
		/// the scroll position. A null zhiGouList gives an empty grid and shows the empty-state
		/// object.
		/// </summary>
		private void InitStoreRefresh()
		{
			ZhiGouTabVO tabVO = curBottomTab.TabVO;
			List<Server.Data.ZhiGouHuoDongData> list = huoDongData.zhiGouList;

			// The countdown list is cleared along with the cells so the timer never ticks items
			// from the previous tab.
			m_Table.Clear();
			RemainTimeStoreItemList.Clear();

			bool hasData = false;
			bool hasFit = false;
			
			if(list != null)
			{	
				int length = list.Count;
				for(int i = 0; i < length; i++)
				{
					Server.Data.ZhiGouHuoDongData huodDongData = list[i];
					if (huodDongData != null)
					{
						if (huodDongData.yeqian == tabVO.ID)
						{
							GameObject itemObj = StoreItemPool();
							hasFit = true;

							// The label found under "RemainTime" is kept with the entry so each
							// tick can rewrite it.
							if (huodDongData.remainTime > 0)
							{
								hasData = true;

								//倒数
								var outStrGameObject = GetGameObject("RemainTime", itemObj);
								outStrGameObject.SetActive(true);
								var outStrLabel = outStrGameObject.GetComponentInChildren<UILabel>();
								var remainStoreItem = new ZhiGouStoreItem();
								remainStoreItem.InitObj(huodDongData, outStrLabel);
								RemainTimeStoreItemList.Add(remainStoreItem);
								outStrGameObject.SetActive(true);
								remainStoreItem.LabelRemainTimes.text = TMLocalization.Get("STR_SHENGYU389") + UIHelper.FormatSecs1(remainStoreItem.HuoDongData.remainTime, "-");	
							}

							if (huodDongData != null)
							{
								// Names take the form id_index, e.g. id 5009 at index 8 becomes
								// "5009_8", which stays distinct even if ids repeat.
								itemObj.name = huodDongData.id.ToString() + "_" + i.ToString();
							}

							if (huodDongData != null)
							{
								//名称
								UILabel nameLabel = GetLabel("NameLabel", itemObj);
								GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(huodDongData.wupinID);
								UISprite pingZhiColorSprite = GetSprite(PingZhiColorPic, itemObj);
								if(vo != null)
								{
									pingZhiColorSprite.spriteName = GameStoreBaseUILogic.GetPingZhiKuangObjName(vo.GoodsQuality);
									nameLabel.text = vo.Title;
									nameLabel.color = GameStoreBaseUILogic.GetColorFromQuality(vo.GoodsQuality);
								}

								//条件
								GameObject tiaojian = GetGameObject("TiaoJian", itemObj);
								//价格
								UISprite dinjia = GetSprite("CostType", itemObj);
								//数量
								UILabel shuliang = GetLabel("CanBuyNumValue", itemObj);
								UILabel remainTimes = GetLabel("RemainTime", itemObj);
								GameObject shouQing = GetGameObject("ShouQing", itemObj);
								GameObject daZheObj = GetGameObject("DaZhe", itemObj);

								// zhekou is a string: "-1" hides the badge, and any other value is
								// shown on it exactly as given.
								if (!huodDongData.zhekou.Equals("-1"))
								{
									daZheObj.SetActive(true);
									daZheObj.GetComponentInChildren<UILabel>().text = huodDongData.zhekou;
								}
								else
								{
									daZheObj.SetActive(false);
								}

								bool bCanBuy = true;
								string strCannotBuyInfo = string.Empty;
								//购买次数
								int cishu = 0;
								// -1 means unlimited; otherwise remaining = goumaicishu -
								// buyTimes. For example, 5 and 2 show 3, while 2 and 2 give 0, so
								// the item is marked sold out and cannot be bought.
								if (huodDongData.goumaicishu == -1)
								{
									//无限购买
									shuliang.gameObject.SetActive(false);
									shouQing.SetActive(false);
								}
								else
								{
									cishu = huodDongData.goumaicishu - (int)huodDongData.buyTimes;

									if (cishu <= 0)
									{
										shuliang.gameObject.SetActive(false);
										shouQing.SetActive(true);
										//购买剩余次数不够
										bCanBuy = false;
										strCannotBuyInfo = TMLocalization.Get("STR_ZHIGOUCISHUBUZU390");
										shuliang.text = string.Format(TMLocalization.Get("STR_KEGOUMAICISHU391"), "0");
									}
									else
									{
										shuliang.gameObject.SetActive(true);
										shuliang.text = string.Format(TMLocalization.Get("STR_KEGOUMAICISHU391"), cishu);
										shouQing.SetActive(false);
									}
								}

								// States are checked only while the item is still buyable, so the
								// sold-out message takes priority. State 1, and any state not
								// listed here such as 2, keeps it buyable.
								if (bCanBuy)
								{
									//还能购买
									if (huodDongData.state == 1)
									{
										//可购买
										tiaojian.SetActive(false);
									}
									else if (huodDongData.state == 3)
									{
										//级别不够
										bCanBuy = false;
										tiaojian.SetActive(true);
										strCannotBuyInfo = string.Format(TMLocalization.Get("STR_XUYAODENGJIDADAO392"), Global.SetLevel(huodDongData.tiaojiancanshu, true, true));
										tiaojian.GetComponentInChildren<UILabel>().text = strCannotBuyInfo;
										dinjia.gameObject.SetActive(false);
									}
									else if (huodDongData.state == 4)
									{
										//任务未完成
										bCanBuy = false;
										tiaojian.SetActive(true);
										TaskVO taskVo = null;
										taskVo = ConfigVO<TaskVO>.Instance.GetData(huodDongData.tiaojiancanshu);
										string strTask = string.Empty;
										if (taskVo != null)
										{
											strTask = taskVo.Title;
										}
										
										strCannotBuyInfo = string.Format(TMLocalization.Get("STR_XUYAOWANCHENGRENWU393"), strTask);
										tiaojian.GetComponentInChildren<UILabel>().text = strCannotBuyInfo;
										dinjia.gameObject.SetActive(false);
									}
									else if (huodDongData.state == 5)
									{
										//需要尺帮等级
										bCanBuy = false;
										tiaojian.SetActive(true);
										strCannotBuyInfo = string.Format(TMLocalization.Get("STR_XUYAOCHIBANGDADAO394"), huodDongData.tiaojiancanshu);
										tiaojian.GetComponentInChildren<UILabel>().text = strCannotBuyInfo;
										dinjia.gameObject.SetActive(false);
									}
									else if (huodDongData.state == 6)
									{
										//需要声望等级
										bCanBuy = false;
										tiaojian.SetActive(true);
										strCannotBuyInfo = string.Format(TMLocalization.Get("STR_XUYAOSHENGHUIDADAO395"), huodDongData.tiaojiancanshu);
										tiaojian.GetComponentInChildren<UILabel>().text = strCannotBuyInfo;
										dinjia.gameObject.SetActive(false);
									}

								}

								// jiage is divided by 100 as a float: 600 shows "6" and 650 shows
								// "6.5", followed by a space and huobi.
								if (bCanBuy)
								{
									//显示钻石
									dinjia.gameObject.SetActive(true);
									dinjia.GetComponentInChildren<UILabel>().text = ((float)huodDongData.jiage / 100f).ToString() + " " + huodDongData.huobi;
								}
								
								GoodsIcon icon = itemObj.GetComponentInChildren<GoodsIcon>();
								if(icon != null)
								{
									// Releases the image from the previous goods before the icon
									// is given new data and a fixed size of 128.
									icon.GoodImg.ReleaseImage();
									
									Server.Data.GoodsData goodsData = new Server.Data.GoodsData();
									goodsData.GoodsID = huodDongData.wupinID;
									goodsData.nIdentified = 1;
									icon.goodsData = goodsData;
					
									icon.GoodImg.Width = 128;
									icon.GoodImg.Height = 128;

									icon.Tag = huodDongData.id;
									icon.name = huodDongData.id.ToString() + "_" + i.ToString() + "_" + "GoodsIcon";

									// bCanBuy, strCannotBuyInfo and huodDongData are declared
									// inside the loop, so each icon's closure keeps the values for
									// its own entry. A click shows the hint when the item cannot
									// be bought. Otherwise it opens the box award window and
									// passes the entry to it if that window is open.
									icon.OnMouseButtonUp = (s) =>
									{
										//点击道具icon
										if (!bCanBuy)
										{
											//提示
											AldaRix.GameFramework.Logic.Super.HintMainText(strCannotBuyInfo, 0, MainHintLogic.HintIconType.Goods, -1, -1);
										}
										else
										{
											//领取宝箱的奖励
											DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI, true, false, true, true);
											
											//这里数据应该已经赋给奖励界面类了
											ZhiGouBoxAwardUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI) as ZhiGouBoxAwardUILogic;
											if (ui != null && ui.isOpen())
											{
												ui.SetDataList(huodDongData);
											}
										}
									};
								}
							}
						}
					}
				}
			}

			// The timer runs only when at least one cell has time remaining.
			if (hasData)
			{
				StartTimer();
			}

			if (hasFit)
			{
				m_ObjNoItems.SetActive(false);
			}
			else
			{
				m_ObjNoItems.SetActive(true);
			}

			// Resets the table to y 172, scrolls back to the top and sets the clip region to 968
			// by 633, so a newly chosen tab always starts at its beginning.
			m_Table.transform.localPosition = new Vector2(m_Table.transform.localPosition.x, 172);
			
			m_StoreScrollView.transform.localPosition = new Vector2(m_StoreScrollView.transform.localPosition.x, 0);

			m_StoreScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 968, 633);
			m_StoreScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
			m_StoreScrollView.ResetPosition();

			// Runs after every cell is added so the grid lays them all out at once.
			m_Table.Reposition();
		}

		protected void SetNpcEffect(int ShangChengID)
		{
		}

		/// <summary>
		/// 播放商店相关声音
		/// </summary>
		/// <param name="x">页签ID</param>
		public static void PlaySound(int x)
		{
		}

		//runnign timer
		void StartTimer()
		{
			// Any running timer is stopped and disposed first, so two timers never decrement the
			// same items.
			if (timer != null)
			{
				timer.Stop();
				timer.Tick = null;
				timer.Dispose();
			}

			// Ticks every second; each tick takes 1 from each listed remainTime.
			timer = new DispatcherTimer("clientHeartTimer");
			timer.Interval = TimeSpan.FromSeconds(1);
			timer.Tick = new DispatcherTimerEventHandler(remainTimer_Tick);
			timer.Start();
		}

		/// <summary>
		/// Counts each item down and rewrites its label. When any item reaches 0, the timer stops
		/// and the list is requested again, and items after it are not decremented on that tick.
		/// For example, times 1 and 50 leave the second item at 50.
		/// </summary>
		void remainTimer_Tick(object sender, EventArgs e)
		{
			int length = RemainTimeStoreItemList.Count;
			ZhiGouStoreItem remainTimer = null;

			for (int i=0; i<length; i++)
			{
				remainTimer = RemainTimeStoreItemList[i];
				remainTimer.HuoDongData.remainTime -= 1;

				if (remainTimer.HuoDongData.remainTime <= 0)
				{
					if(timer != null)
					{
						timer.Stop();
						timer.Tick = null;
						timer.Dispose();
					}

					GameStore.instance.RequestZhiGouHuoDongDataList();
					return;
				}
				
				remainTimer.LabelRemainTimes.text = TMLocalization.Get("STR_SHENGYU389") + UIHelper.FormatSecs1(remainTimer.HuoDongData.remainTime, "-");	
			}
		}
	}

	/// <summary>
	/// Pairs one timed entry with the label that shows its countdown.
	/// </summary>
	public class ZhiGouStoreItem
	{
		public UILabel LabelRemainTimes; //剩余时间
		public Server.Data.ZhiGouHuoDongData HuoDongData; //数据

		public ZhiGouStoreItem()
		{

		}

		public void InitObj(Server.Data.ZhiGouHuoDongData huoDongData, UILabel remainTimes)
		{
			HuoDongData = huoDongData;
			LabelRemainTimes = remainTimes;
		}
	}


	/// <summary>
	/// Wraps one cloned bottom tab, with its sprite, label, effect, config and position in the tab
	/// list.
	/// </summary>
	public class TabButtonItemStore
	{
		public UISprite BakSprite;
		public UILabel Label;
		public GameObject EffectObj;
		public ZhiGouTabVO TabVO;
		public TMButton Button;
		public GameObject SourceObj;

		bool m_IsSelected = false;
		/// <summary>
		/// Stays -1 until InitObj assigns the tab's position.
		/// </summary>
		public int Index = -1;

		public AldaRix.GameFramework.Logic.DPSelectedItemEventHandler DPSelectedItem;
		
		public TabButtonItemStore()
		{
			
		}
		
		/// <summary>
		/// Expects child 0 of the object to hold the label and child 1 to be the effect object. A
		/// click raises DPSelectedItem with ID 1 and this tab as Data.
		/// </summary>
		public void InitObj(GameObject obj, ZhiGouTabVO tabVO, int index)
		{
			SourceObj = obj;
			TabVO = tabVO;
			Index = index;
			
			BakSprite = obj.GetComponent<UISprite>();
			Label = obj.transform.GetChild(0).GetComponent<UILabel>();
			EffectObj = obj.transform.GetChild(1).gameObject;
			
			Button = obj.GetComponent<TMButton>();
			// Unity's bool conversion is false for a missing component, so a tab without a
			// TMButton gets no click wiring.
			if (Button)
			{
				Button.MouseLeftButtonUp += s =>
				{
					if (DPSelectedItem != null)
					{
						DPSelectedItem(this, new AldaRix.GameFramework.Logic.DPSelectedItemEventArgs { ID = 1, Data = this });
					}
				};
			}
		}
		
		/// <summary>
		/// The setter needs InitObj to have run first, because it writes to BakSprite, Label and
		/// EffectObj.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return m_IsSelected;
			}
			set
			{
				m_IsSelected = value;
				if (m_IsSelected)
				{
					BakSprite.spriteName = "ShangChengButton_Light";
					Label.applyGradient = false;
					Label.effectStyle = UILabel.Effect.None;
					EffectObj.SetActive(true);
				}
				else
				{
					BakSprite.spriteName = "ShangChengButton";
					Label.applyGradient = true;
					Label.effectStyle = UILabel.Effect.Shadow;
					EffectObj.SetActive(false);
				}
			}
		}
	}

}
