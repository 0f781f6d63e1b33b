/*
 * Runs a two-slot item screen: the player puts one item in slot 0 and another in slot 1, picks one
 * of four modes with toggles 0 to 3, and submits the pair. Placing or removing an item goes
 * through AddEquipGoodsIcon, which updates the costs and the refining-attribute grids and rebuilds
 * the candidate list. RefreshEquipAndCailiaoList then lists only items that can pair with what is
 * already placed. StartChuancheng checks levels and funds, ChuanChenHandle and SetChuanChen add
 * confirmation dialogs, and SpriteDoEquipInherit sends both item ids with the mode.
 * OnEquipInheritCompleted puts the returned items back into the slots, while equipIcon, curSelect,
 * nowZhuiJiaType, NeedMoney, isYiChu and IsSucess carry state between these steps.
 */
using AldaRix.UIEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using System.Linq;
using Server;
using Server.Data;
using AldaRix.GameFramework;
using TMAudio;
using AldaRix.GameEngine.Network;

//装备传承
public class ChuanChenLogic : TMUIBase
{
	#region 变量
	/// <summary>
	/// Child-object names that GetComponenet passes to the base class lookups (GetGameObject,
	/// GetLabel, GetToggle and so on). Renaming a node in the loaded UI without changing the
	/// matching constant leaves that field unbound.
	/// </summary>
	private const string n_equipList = "equipList";
	private const string n_SubmitBtn = "BtnChuanCheng";
	private const string n_ClearSubIcon = "BtnQuChu_01";
	private const string n_ClearAddIcon = "BtnQuChu";
	private const string n_RadioTongqian = "toggleJinBi";
	private const string n_RadioYuanbao = "toggleZuanShi";
	private const string n_ChuanDaiBtn = "ChuanDaiBtn";
	private const string n_BeiBaoBtn = "BeiBaoBtn";
	private const string zhuKuang = "zhuKuang";
	private const string fuKuang = "fuKuang";
	private const string ChuanChengUI_Left = "ChuanChengUI_Left";
	private const string xiaohaojinbiNum = "xiaohaojinbiNum";
	private const string xiaohaozuanshiNum = "xiaohaozuanshiNum";
	private const string effect = "effect";
	private const string equipPanel = "Panel";
	private const string select = "select";
	private const string ChuanCheng_ChangZhu_effect = "ChuanCheng_ChangZhu_effect";
	private const string ChuanCheng_FangRu_effect = "ChuanCheng_FangRu_effect";
	private const string ChuanCheng_GuoCheng_effect = "ChuanCheng_GuoCheng_effect";
	private const string HelpPanel = "HelpPanel";
	private const string AboutTip = "AboutTip";
	private const string Collider = "Collider";
	private const string HuoBiIcon = "HuoBiIcon";
	private const string HuoBiNum = "HuoBiNum";
	private const string n_1_Toggle = "1_Toggle";
	private const string n_0_Toggle = "0_Toggle";
	private const string n_QieHuan = "QieHuan";

	protected const string n_2_Toggle = "2_Toggle";
	protected const string n_3_Toggle = "3_Toggle";
	protected const string n_JingLianPropPanel = "JingLianPropPanel";
	protected const string n_JingLianPropLeftGrid = "JingLianPropLeftGrid";
	protected const string n_JingLianPropRightGrid = "JingLianPropRightGrid";
	protected const string n_PropItem = "PropItem";
	protected const string n_LeftZhanLi = "LeftZhanLi";
	protected const string n_RightZhanLi = "RightZhanLi";

	protected const string n_HelpLb = "HelpLb";

	private UISprite m_HuoBiIcon;
	private UILabel m_HuoBiNum;
	private TMButton m_Collider;
	private TMButton m_AboutTip;
	private GameObject m_HelpPanel;
	private GameObject m_ChuanCheng_ChangZhu_effect;
	private GameObject m_ChuanCheng_FangRu_effect;
	private GameObject m_ChuanCheng_GuoCheng_effect;
	private GameObject m_select;
	private UIPanel m_equipPanel;
	private GameObject m_effect;
	private UILabel m_xiaohaojinbiNum;
	private UILabel m_xiaohaozuanshiNum;
	private Animator m_ChuanChengUI_Left;
	private	GameObject m_ChuanDaiBtn;
	private GameObject m_BeiBaoBtn;

	/// <summary>
	/// Scrolling candidate list; its ItemsSource is shared as ItemCollection, and both are cleared
	/// before each rebuild.
	/// </summary>
	private ListBox equipList;
	private TMButton SubmitBtn;
	private SpriteSL[] equipIcon; // 0-zhu, 1-fu
	private SpriteSL m_zhuKuang;
	private SpriteSL m_fuKuang;
	private TMButton[] clearIcon; // 0-clearSubIcon, 1-clearAddIcon
	public TMButton ClearSubIcon;
	public TMButton ClearAddIcon;
	private UIToggle RadioTongqian;
	public UIToggle RadioYuanbao;
	private UIToggle m_0_Toggle;
	private UIToggle m_1_Toggle;
	private UIToggle m_2_Toggle;
	private UIToggle m_3_Toggle;
	private TMButton m_QieHuan;
	/// <summary>
	/// Read by StartChuancheng, ChuanChenHandle and SetMoney to choose between the two currency
	/// paths; only value 1 reaches the confirmation dialogs.
	/// </summary>
	private int RadioIndex = 1; // 0-TongQian, 1-YuanBao
	//按钮添加
	private UIToggle[] _radioIcon;
	public UIToggle[] radioIcon { get { return _radioIcon; } set { _radioIcon = value; } }

	/// <summary>
	/// Scratch list refilled on every LoadEquipList call, then sorted by category rank before rows
	/// are built from it.
	/// </summary>
	private List<Server.Data.GoodsData> equipGoodsList = new List<Server.Data.GoodsData>();
	/// <summary>
	/// Every row created by AddIcon. RefreshEquipAndCailiaoList destroys all of them before
	/// building a new list, and the selection-highlight helpers scan this list.
	/// </summary>
	private List<LianluEquipItem> ItemsList = new List<LianluEquipItem>();
	/// <summary>
	/// Which tab is showing: 1 for the first tab (ChuanDaiBtn), 0 for the second (BeiBaoBtn), -1
	/// before RefreshStaticInfo runs. It is passed as isUsing and compared with GoodsData.Using, so
	/// tab 1 lists items whose Using is 1.
	/// </summary>
	private int curSelect = -1;

	private ObservableCollection _ItemCollection;
	public ObservableCollection ItemCollection { get { return _ItemCollection; } set { _ItemCollection = value; } }

	/// <summary>
	/// Last slot pair passed to RefreshEquipAndCailiaoList, so SelectTab can rebuild the same
	/// filtered list after a tab switch.
	/// </summary>
	private	Server.Data.GoodsData zhuZhuangbeiData;
	private	Server.Data.GoodsData fuZhuangbeiData;
	private	int NeedMoneyType; // 金币0 钻石1 绑定钻石-1
	/// <summary>
	/// Premium-currency cost for the current slot-0 item and mode, set only by SetMoney and read by
	/// the submit path.
	/// </summary>
	private int NeedMoney;
	/// <summary>
	/// Set when any refining attribute of the paired items is above its upper limit; when set, the
	/// submit path shows an extra warning dialog before sending.
	/// </summary>
	private bool isYiChu;

	// 心得传承
	protected GameObject m_JingLianPropPanel;
	protected UIGrid m_JingLianPropLeftGrid;
	protected UIGrid m_JingLianPropRightGrid;
	protected GameObject m_PropItem;
	protected GameObject m_LeftZhanLi;
	protected GameObject m_RightZhanLi;
	/// <summary>
	/// Set after a completed request that returned result 1 or 2; the next AddEquip empties both
	/// slots first, so values from that result do not mix with a new placement. AddEquipGoodsIcon
	/// clears it.
	/// </summary>
	private bool IsSucess;
	protected UILabel m_HelpLb;

	//筛选，追加传承
	private	int nowZhuiJiaType = 0;

	private float beginAnimTime = -1f;
	bool plaAnim = false;
	#endregion

	#region Open Close
	/// <summary>
	/// Marks the window full screen and closes an instance that is already open, so opening it
	/// twice rebuilds it from scratch. It then loads the UI prefab, opens the form and plays the
	/// open sound.
	/// </summary>
	public override void Open()
	{
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadStaticInfo();
		LoadUIByPath(UIConst.UI_LIANLUCHUANCHEN_PATH);
		OpenForm();
		TMAudioManager.Instance.PlaySound("HUD_Game_OpenInherit", 1f);
	}

	/// <summary>
	/// Reset has an empty body, so closing only runs the base close.
	/// </summary>
	public override void Close()
	{
		Reset();
		base.Close();
	}

	/// <summary>
	/// Row most recently selected in the candidate list. Click handlers return early when the same
	/// row is clicked again, so an item is not added twice by repeated clicks.
	/// </summary>
	LianluEquipItem temp;
	#endregion

	#region
	/// <summary>
	/// Binds every child widget and wires the handlers once the base component is initialised.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
		GetComponenet();
	}

	/// <summary>
	/// Sets fixed sizes and positions for the help panel, the two refining grids with their power
	/// labels, and the four mode toggles, which sit 140 units apart on one row.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		m_HelpPanel.transform.Find("Sprite").GetComponent<UISprite>().width = 700;
		m_HelpPanel.transform.Find("Sprite").GetComponent<UISprite>().height = 480;
		m_HelpPanel.transform.Find("Sprite").localPosition = new Vector3(0f, -55f, 0f);
		//进炼
		m_JingLianPropLeftGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
		m_JingLianPropRightGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
		m_LeftZhanLi.transform.parent.GetComponent<UISprite>().width = 265;
		m_LeftZhanLi.transform.parent.localPosition = new Vector3(-220f, 87f, 0f);
		m_LeftZhanLi.transform.localPosition = new Vector3(-14f, -51f, 0f);
		m_JingLianPropLeftGrid.transform.parent.transform.localPosition = new Vector3(-14f, -162f, 0f);
		m_JingLianPropLeftGrid.transform.localPosition = new Vector3(-20f, 84f, 0f);
		m_RightZhanLi.transform.parent.GetComponent<UISprite>().width = 265;
		m_RightZhanLi.transform.parent.localPosition = new Vector3(220f, 87f, 0f);
		m_RightZhanLi.transform.localPosition = new Vector3(-14f, -51f, 0f);
		m_JingLianPropRightGrid.transform.parent.transform.localPosition = new Vector3(-14f, -162f, 0f);
		m_JingLianPropRightGrid.transform.localPosition = new Vector3(-20f, 84f, 0f);
		m_1_Toggle.GetComponent<UISprite>().width = 130;
		m_1_Toggle.transform.Find("Checkmark").GetComponent<UISprite>().width = 150;
		m_1_Toggle.transform.localPosition = new Vector3(-368f, 190f, 0f);
		m_0_Toggle.GetComponent<UISprite>().width = 130;
		m_0_Toggle.transform.Find("Checkmark").GetComponent<UISprite>().width = 150;
		m_0_Toggle.transform.localPosition = new Vector3(-228f, 190f, 0f);
		m_2_Toggle.GetComponent<UISprite>().width = 130;
		m_2_Toggle.transform.Find("Checkmark").GetComponent<UISprite>().width = 150;
		m_2_Toggle.transform.localPosition = new Vector3(-88f, 190f, 0f);
		m_3_Toggle.GetComponent<UISprite>().width = 130;
		m_3_Toggle.transform.Find("Checkmark").GetComponent<UISprite>().width = 150;
		m_3_Toggle.transform.localPosition = new Vector3(52f, 190f, 0f);
	}

	/// <summary>
	/// Puts the screen in its starting state, then starts a coroutine that stops the left-side
	/// Animator only when the panel exists.
	/// </summary>
	override protected void OnUILoadFinish(bool bSuccess)
	{
		RefreshStaticInfo();
		if (aTmUIPanel != null)
		{
			StartCoroutine(DelayDisableAnim(), "ChuanChenLogic.DelayDisableAnim");
		}
	}

	/// <summary>
	/// Waits 1.5 s for the opening animation before disabling the Animator, so it stops overriding
	/// layout changes made afterwards.
	/// </summary>
	private IEnumerator DelayDisableAnim()
	{
		yield return new WaitForSeconds(1.5f);
		m_ChuanChengUI_Left.enabled = false;
	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindow_ChuanChen;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}
	#endregion

	#region
	/// <summary>
	/// Starting state: first effect only, cost labels at "0", clear buttons hidden, the first tab
	/// selected with curSelect 1, and the list built through SelectTab. SelectTab replays
	/// zhuZhuangbeiData and fuZhuangbeiData, which are null on first open, so the full list loads.
	/// Last, the submit button is refreshed; it stays disabled while a slot is empty.
	/// </summary>
	void RefreshStaticInfo()
	{
		SwitchEffect(0);
		SetSelectKuang(0);
		m_xiaohaozuanshiNum.text = "0";
		m_xiaohaojinbiNum.text = "0";
		m_HuoBiNum.text = "0";
		ClearSubIcon.gameObject.SetActive(false);
		ClearAddIcon.gameObject.SetActive(false);
		m_ChuanDaiBtn.GetComponent<UIToggle>().value = true;
		curSelect = 1;
		SelectTab(1);
		m_effect.transform.localPosition = new Vector3(-68f, 294f, 0f);
		RefreshChuanChengBtn();
	}
	
	/// <summary>
	/// Ignores its index and always hides the selection frame.
	/// </summary>
	private void SetSelectKuang(int index = 0)
	{
		m_select.SetActive(false);
	}
	#endregion

	#region AddEquip
	/// <summary>
	/// Chooses the target slot from the current occupancy. If both slots are filled, slot 1 is
	/// replaced. If both are empty, the item goes to slot 0. If only slot 1 is filled, the item
	/// goes to slot 0. If only slot 0 is filled, the item goes to slot 1.
	/// </summary>
	private void AddEquip(Server.Data.GoodsData gd)
	{
		if (gd != null)
		{
			// A completed request leaves its result items in both slots, so they are removed
			// before the new item is placed.
			if (IsSucess) //传承成功后，界面的物品就会更新，这时再放入新的物品时去掉心得属性值。
			{
				InitAllValue();
			}

			if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
			{
				AddEquipGoodsIcon(gd, 1);
				SwitchEffect(1);
			}
			else if (equipIcon[0].Length() <= 0 && equipIcon[1].Length() <= 0)
			{
				// AddEquipGoodsIcon already refreshed the list with slot 0 filled. The RefreshView
				// call below runs the same filter a second time with only slot 0 set.
				AddEquipGoodsIcon(gd, 0);
				var dargs = new DPSelectedItemEventArgs();
				dargs.ID = 1;
				dargs.FilterType = 1;
				dargs.ZhuZhuangBei = gd;
				dargs.FuZhuangBei = null;
				RefreshView(dargs);
				SetSelectKuang(1);
			}
			else if (equipIcon[0].Length() <= 0 && equipIcon[1].Length() > 0)
			{
				AddEquipGoodsIcon(gd, 0);
				SetSelectKuang(2);
			}
			else if (equipIcon[1].Length() <= 0 && equipIcon[0].Length() > 0)
			{
				// Slot 0 is already filled, so this placement completes the pair. The prepare
				// sound and effect 1 mark that both slots are ready.
				TMAudioManager.Instance.PlaySound("HUD_Inherit_Prepare", 1f);
				SwitchEffect(1);
				AddEquipGoodsIcon(gd, 1);
				SetSelectKuang(2);
				// Index 2 is outside 0..1, so ClearEquip empties no slot here. It only scrolls the
				// list back to the top and refreshes the submit button.
				ClearEquip(2);
			}
		}
	}

	/// <summary>
	/// Shows exactly one effect object for index 0, 1 or 2 and hides all three for any other value.
	/// Index 1 is used once both slots are filled, and index 2 once a request has been sent.
	/// </summary>
	public void SwitchEffect(int index = 0)
	{
		m_ChuanCheng_ChangZhu_effect.SetActive(index == 0);
		m_ChuanCheng_FangRu_effect.SetActive(index == 1);
		m_ChuanCheng_GuoCheng_effect.SetActive(index == 2);
	}

	#endregion
	/// <summary>
	/// Looks up every widget by name and wires all click and toggle handlers. Feature checks decide
	/// whether toggles 2 and 3 can be used; otherwise they are greyed out, with their colliders
	/// off, and toggle 3 is also hidden. The slot, clear-button and currency arrays are created
	/// only if null and then filled with the freshly found widgets.
	/// </summary>
	private void GetComponenet()
	{
		m_HuoBiIcon = GetSprite(HuoBiIcon);
		m_HuoBiNum = GetLabel(HuoBiNum);
		m_Collider = GetTMButton(Collider);
		m_AboutTip = GetTMButton(AboutTip);
		m_HelpPanel = GetGameObject(HelpPanel);
		m_ChuanCheng_ChangZhu_effect = GetGameObject(ChuanCheng_ChangZhu_effect);
		m_ChuanCheng_FangRu_effect = GetGameObject(ChuanCheng_FangRu_effect);
		m_ChuanCheng_GuoCheng_effect = GetGameObject(ChuanCheng_GuoCheng_effect);
		m_select = GetGameObject(select);
		m_equipPanel = GetGameObject(equipPanel).GetComponent<UIPanel>();
		m_effect = GetGameObject(effect);
		m_xiaohaojinbiNum = GetLabel(xiaohaojinbiNum);
		m_xiaohaozuanshiNum = GetLabel(xiaohaozuanshiNum);
		m_ChuanChengUI_Left = GetGameObject(ChuanChengUI_Left).GetComponent<Animator>();
		m_zhuKuang = GetGameObject(zhuKuang).GetComponent<SpriteSL>();
		m_fuKuang = GetGameObject(fuKuang).GetComponent<SpriteSL>();
		m_ChuanDaiBtn = GetGameObject(n_ChuanDaiBtn);
		m_BeiBaoBtn = GetGameObject(n_BeiBaoBtn);
		equipList = GetGameObject(n_equipList).GetComponent<ListBox>();
		SubmitBtn = GetTMButton(n_SubmitBtn);

		//心得传承
		m_JingLianPropPanel = GetGameObject(n_JingLianPropPanel);
		m_JingLianPropLeftGrid = GetGrid(n_JingLianPropLeftGrid);
		m_JingLianPropRightGrid = GetGrid(n_JingLianPropRightGrid);
		m_PropItem = GetGameObject(n_PropItem);
		m_LeftZhanLi = GetGameObject(n_LeftZhanLi);
		m_RightZhanLi = GetGameObject(n_RightZhanLi);
		m_QieHuan = GetTMButton(n_QieHuan);
		m_HelpLb = GetLabel(n_HelpLb);
		if (m_HelpLb != null)
			m_HelpLb.text = DalbeNo.GetStringByLocalization("STR_ChuanCheng_Explain");

		// The button that switches between the two item sources is hidden unless the feature
		// checked here is open, which leaves nowZhuiJiaType at 0.
		if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
		{
			m_QieHuan.gameObject.SetActive(false);
		}
		//筛选，追加传承
		this.nowZhuiJiaType = 0;
		// Each click flips nowZhuiJiaType between 0 and 1 and reloads everything.
		m_QieHuan.MouseLeftButtonUp = (s) =>
		{
			this.m_QieHuanClick(s);
		};

		m_0_Toggle = GetToggle(n_0_Toggle);
		EventDelegate.Add(m_0_Toggle.onChange, () => { m_0_Toggle_onChange(); });
		m_1_Toggle = GetToggle(n_1_Toggle);
		EventDelegate.Add(m_1_Toggle.onChange, () => { m_1_Toggle_onChange(); });
		m_2_Toggle = GetToggle(n_2_Toggle);
		// A handler is attached only in the enabled branch, so a disabled toggle 2 never triggers
		// a reload even if its value changes.
		if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLian) && !Global.IsForbidFun(354, true))
		{
			m_2_Toggle.GetComponent<UISprite>().GrayScale = false;
			m_2_Toggle.GetComponent<BoxCollider>().enabled = true;
			EventDelegate.Add(m_2_Toggle.onChange, () => { m_2_Toggle_onChange(); });
		}
		else
		{
			m_2_Toggle.GetComponent<UISprite>().GrayScale = true;
			m_2_Toggle.GetComponent<BoxCollider>().enabled = false;
		}

		m_3_Toggle = GetToggle(n_3_Toggle);
		// When the feature is closed, toggle 3 is hidden and forced to false, so the mode checks
		// that read m_3_Toggle.value treat mode 3 as off.
		if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.EquipAwaken) && !Global.IsForbidFun(369, false))
		{
			m_3_Toggle.gameObject.SetActive(true);
			m_3_Toggle.GetComponent<UISprite>().GrayScale = false;
			m_3_Toggle.GetComponent<BoxCollider>().enabled = true;
			EventDelegate.Add(m_3_Toggle.onChange, () => { m_3_Toggle_onChange(); });
		}
		else
		{
			m_3_Toggle.gameObject.SetActive(false);
			m_3_Toggle.value = false;
			m_3_Toggle.GetComponent<UISprite>().GrayScale = true;
			m_3_Toggle.GetComponent<BoxCollider>().enabled = false;
		}
		ClearSubIcon = GetTMButton(n_ClearSubIcon);
		ClearAddIcon = GetTMButton(n_ClearAddIcon);
		RadioTongqian = GetToggle(n_RadioTongqian);
		RadioYuanbao = GetToggle(n_RadioYuanbao);

		// Index 0 always refers to the slot-0 frame and its clear button, and index 1 to the
		// slot-1 frame and its clear button. Code throughout relies on this pairing.
		if (equipIcon == null)
		{
			equipIcon = new SpriteSL[2];
		}
		equipIcon[0] = m_zhuKuang;
		equipIcon[1] = m_fuKuang;
		if (clearIcon == null)
		{
			clearIcon = new TMButton[2];
		}
		clearIcon[0] = ClearSubIcon;
		clearIcon[1] = ClearAddIcon;
		if (radioIcon == null)
		{
			radioIcon = new UIToggle[2];
		}
		radioIcon[0] = RadioTongqian;
		radioIcon[1] = RadioYuanbao;

		// Rows added to ItemCollection appear in equipList because the two share one collection.
		ItemCollection = equipList.ItemsSource;

		// First tab: returns early if it is already active. Otherwise it resets the scroll
		// position to the top, moves the tab marker and rebuilds the list with curSelect 1.
		UIEventListener.Get(m_ChuanDaiBtn).onClick = (s) =>
		{
			if (curSelect == 1) return;
			m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
			m_equipPanel.clipOffset = Vector2.zero;
			if (m_equipPanel.GetComponent<SpringPanel>())
			{
				m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
			}
			m_effect.transform.localPosition = new Vector3(-68f, 294f, 0f);
			curSelect = 1;
			SelectTab(1);
		};

		// Second tab: the same steps as the first tab, but with curSelect 0 and the marker at the
		// second tab's position.
		UIEventListener.Get(m_BeiBaoBtn).onClick = (s) =>
		{
			if (curSelect == 0) return;
			m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
			m_equipPanel.clipOffset = Vector2.zero;
			if (m_equipPanel.GetComponent<SpringPanel>())
			{
				m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
			}
			m_effect.transform.localPosition = new Vector3(34f, 294f, 0f);
			curSelect = 0;
			SelectTab(0);
		};

		m_Collider.MouseLeftButtonUp = (s) =>
		{
			m_HelpPanel.SetActive(false);
		};

		m_AboutTip.MouseLeftButtonUp = (s) =>
		{
			m_HelpPanel.SetActive(true);
		};

		SubmitBtn.MouseLeftButtonUp = (s) =>
		{
			StartChuancheng();
		};


		// Removes the slot-0 item and rebuilds the list for whatever remains in slot 1, or the
		// full list if slot 1 is empty. It also clears the left refining grid and hides its power
		// label.
		ClearSubIcon.MouseLeftButtonUp = (s) => {
			SwitchEffect(0);
			SetSelectKuang(0);
			ClearEquip(0);
			if (equipIcon[1].Length() > 0)
			{
				var dargs1 = new DPSelectedItemEventArgs();
				dargs1.ID = 1;
				dargs1.FilterType = 1;
				dargs1.ZhuZhuangBei = null;
				dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
				RefreshView(dargs1);
			}
			else
			{
				var dargs2 = new DPSelectedItemEventArgs();
				dargs2.ID = 1;
				dargs2.FilterType = 1;
				dargs2.ZhuZhuangBei = null;
				dargs2.FuZhuangBei = null;
				RefreshView(dargs2);
			}
			m_JingLianPropLeftGrid.Clear();
			m_LeftZhanLi.SetActive(false);
		};

		// Removes the slot-1 item and rebuilds the list from slot 0 the same way. It also clears
		// the right refining grid and hides its power label.
		ClearAddIcon.MouseLeftButtonUp = (s) => {
			SwitchEffect(0);
			ClearEquip(1);
			if (equipIcon[0].Length() > 0)
			{
				SetSelectKuang(1);
				var dargs1 = new DPSelectedItemEventArgs();
				dargs1.ID = 1;
				dargs1.FilterType = 1;
				dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
				dargs1.FuZhuangBei = null;
				RefreshView(dargs1);
			}
			else
			{
				SetSelectKuang(0);
				var dargs2 = new DPSelectedItemEventArgs();
				dargs2.ID = 1;
				dargs2.FilterType = 1;
				dargs2.ZhuZhuangBei = null;
				dargs2.FuZhuangBei = null;
				RefreshView(dargs2);
			}
			m_JingLianPropRightGrid.Clear();
			m_RightZhanLi.SetActive(false);
		};
		// Both currency toggles route through SelectRadio, which sets the radio pair and
		// recalculates the cost.
		EventDelegate.Add(RadioTongqian.onChange, () => { SelectRadio(0); });
		EventDelegate.Add(RadioYuanbao.onChange, () => { SelectRadio(1); });

		// Turns off the list's automatic collider on rows.
		equipList.ItemAutoCollider = false;// 点击重叠问题
	}
	//筛选，追加传承
	private void m_QieHuanClick(GameObject obj)
	{
		// Flips between 0 and 1, so repeated clicks alternate. Value 1 lists items that pass
		// EquipManager.IsMountEquip or come from Super.GData.MountUsingGoodsDataList; value 0
		// lists general items from the role's goods list.
		this.nowZhuiJiaType = 1 - nowZhuiJiaType;

		var bg = m_QieHuan.transform.FindChild("Background").GetComponent<ShowNetImage>();
		UILabel lb = m_QieHuan.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>();
		if (this.nowZhuiJiaType == 0)
		{
			//bg
			bg.URL = "NetImages/GameRes/MU2ImagesNew/NewMount/ZuoQiBeiBao.png";
			//lb
			lb.text = TMLocalization.Get("STR_RENWUZHUANGBEI166");

			if (m_BeiBaoBtn != null && m_BeiBaoBtn.GetComponentInChildren<UILabel>() != null)
			{
				m_BeiBaoBtn.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_RENWUBEIBAO284");
			}
			if (m_ChuanDaiBtn != null && m_ChuanDaiBtn.GetComponentInChildren<UILabel>() != null)
			{
				m_ChuanDaiBtn.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_RENWUCHUANDAI283");
			}


		}
		else
		{
			//bg
			bg.URL = "NetImages/GameRes/MU2ImagesNew/NewMount/RenWuZhuangBei.png";
			//lb
			lb.text = TMLocalization.Get("STR_ZUOQIZHUANGBEI5430");

			if (m_BeiBaoBtn != null && m_BeiBaoBtn.GetComponentInChildren<UILabel>() != null)
			{
				m_BeiBaoBtn.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_ZUOQIBEIBAO6295");
			}
			if (m_ChuanDaiBtn != null && m_ChuanDaiBtn.GetComponentInChildren<UILabel>() != null)
			{
				m_ChuanDaiBtn.GetComponentInChildren<UILabel>().text = TMLocalization.Get("STR_ZUOQIZHUANGBEI5430");
			}


		}

		// Both slots are emptied before the reload because items from one source cannot be paired
		// under the other.
		ClearEquip(0);
		ClearEquip(1);

		// The slots were just cleared, so each RefreshView below receives two nulls and reloads
		// the full list for the new source. The second call repeats the first.
		InitAllValue();
		if (equipIcon[1].Length() > 0)
		{
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = null;
			dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
			RefreshView(dargs1);
		}
		else
		{
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}

		if (equipIcon[0].Length() > 0)
		{
			SetSelectKuang(1);
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
			dargs1.FuZhuangBei = null;
			RefreshView(dargs1);
		}
		else
		{
			SetSelectKuang(0);
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}
		// RefreshView has just stored null for both slots, so SelectTab rebuilds the full list for
		// curSelect, which this method does not change.
		SelectTab(1);
	}

	/// <summary>
	/// Runs whenever toggle 1 changes, whether it turns on or off. It empties both slots and
	/// reloads the full list, because the pairing filters depend on the active mode.
	/// </summary>
	private void m_1_Toggle_onChange()
	{
		SwitchEffect(0);
		SetSelectKuang(0);
		ClearEquip(0);
		ClearEquip(1);
		if (equipIcon[1].Length() > 0)
		{
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = null;
			dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
			RefreshView(dargs1);
		}
		else
		{
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}

	}

	/// <summary>
	/// Same reset as the toggle 1 handler, for toggle 0. Both slots are cleared first, so the
	/// slot-0 branch below cannot run and the full list is loaded.
	/// </summary>
	private void m_0_Toggle_onChange()
	{
		SwitchEffect(0);
		ClearEquip(0);
		ClearEquip(1);
		if (equipIcon[0].Length() > 0)
		{
			SetSelectKuang(1);
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
			dargs1.FuZhuangBei = null;
			RefreshView(dargs1);
		}
		else
		{
			SetSelectKuang(0);
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}
	}

	/// <summary>
	/// Mode 2 also uses the refining grids and power labels, so they are cleared along with the
	/// slots. The refining panel is then shown only while toggle 2 is on.
	/// </summary>
	private void m_2_Toggle_onChange()
	{
		SwitchEffect(0);
		ClearEquip(0);
		ClearEquip(1);
		m_JingLianPropLeftGrid.Clear();
		m_JingLianPropRightGrid.Clear();
		m_LeftZhanLi.gameObject.SetActive(false);
		m_RightZhanLi.gameObject.SetActive(false);
		if (equipIcon[0].Length() > 0)
		{
			SetSelectKuang(1);
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
			dargs1.FuZhuangBei = null;
			RefreshView(dargs1);
		}
		else
		{
			SetSelectKuang(0);
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}
		m_JingLianPropPanel.SetActive(m_2_Toggle.value);
	}

	/// <summary>
	/// Reset for mode 3. This mode filters by awakening level and by the limit read in
	/// RefreshEquipAndCailiaoList, so the list is rebuilt from empty slots.
	/// </summary>
	private void m_3_Toggle_onChange()
	{
		SwitchEffect(0);
		ClearEquip(0);
		ClearEquip(1);
		m_JingLianPropLeftGrid.Clear();
		m_JingLianPropRightGrid.Clear();
		m_LeftZhanLi.gameObject.SetActive(false);
		m_RightZhanLi.gameObject.SetActive(false);
		if (equipIcon[0].Length() > 0)
		{
			SetSelectKuang(1);
			var dargs1 = new DPSelectedItemEventArgs();
			dargs1.ID = 1;
			dargs1.FilterType = 1;
			dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
			dargs1.FuZhuangBei = null;
			RefreshView(dargs1);
		}
		else
		{
			SetSelectKuang(0);
			var dargs2 = new DPSelectedItemEventArgs();
			dargs2.ID = 1;
			dargs2.FilterType = 1;
			dargs2.ZhuZhuangBei = null;
			dargs2.FuZhuangBei = null;
			RefreshView(dargs2);
		}
	}

	/// <summary>
	/// Turns on the chosen currency toggle and turns off the other. If slot 0 holds an item, the
	/// cost labels and NeedMoney are recalculated for it.
	/// </summary>
	private void SelectRadio(int index)
	{
		for (int i = 0; i < radioIcon.Length; i++)
		{
			if (i == index)
			{
				radioIcon[i].value = true;
				RadioIndex = i;
			}
			else
			{
				radioIcon[i].value = false;
			}
		}
		RadioIndex = 1;
		if (equipIcon[0].Length() > 0)
		{
			Server.Data.GoodsData gd = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
			SetMoney(gd);
		}

	}

	/// <summary>
	/// For index 0 or 1: empties that slot and hides its clear button. Slot 0 also resets the three
	/// cost labels to "0", because SetMoney derives every cost from the slot-0 item. Any other
	/// index skips those steps. In all cases the list scrolls back to the top and the submit button
	/// is re-evaluated.
	/// </summary>
	private void ClearEquip(int index)
	{
		if (index >= 0 && index < 2)
		{
			equipIcon[index].Clear();
			NGUITools.SetActive(clearIcon[index].gameObject, false);
			if (index == 0)
			{
				m_xiaohaozuanshiNum.text = "0";
				m_xiaohaojinbiNum.text = "0";
				m_HuoBiNum.text = "0";
			}
		}
		if (curSelect == 1)
		{
			m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
			m_equipPanel.clipOffset = Vector2.zero;
			if (m_equipPanel.GetComponent<SpringPanel>())
			{
				m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
			}
		}
		else if (curSelect == 0)
		{
			m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
			m_equipPanel.clipOffset = Vector2.zero;
			if (m_equipPanel.GetComponent<SpringPanel>())
			{
				m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
			}
		}
		RefreshChuanChengBtn();
	}

	#region
	/// <summary>
	/// An ID of 0 reloads the unfiltered list for the current tab. An ID above 0 rebuilds the list
	/// filtered against the given slot pair. A negative ID does nothing.
	/// </summary>
	private void RefreshView(DPSelectedItemEventArgs args)
	{
		if (args.ID == 0)
		{
			LoadEquipList(curSelect);
		}
		else if (args.ID > 0) // Zhu-Fu-Cailiao
		{
			RefreshEquipAndCailiaoList(args.ZhuZhuangBei, args.FuZhuangBei, curSelect);
		}
	}

	/// <summary>
	/// Enables submit only when both slots hold items that can still be found by database id, and
	/// the levels allow a transfer in the active mode. In modes 0 and 1, A 5/2 with B 7/3
	/// (forge/append) is blocked because both of A's levels are lower. A 5/2 with B 5/2 is blocked
	/// because they are equal, while A 5/2 with B 5/1 is allowed. Mode 3 needs a higher awakening
	/// level in slot 0, and mode 2 adds no level rule.
	/// </summary>
	private void RefreshChuanChengBtn()
	{
		if (equipIcon[0].Length() <= 0 || equipIcon[1].Length() <= 0)
		{
			SubmitBtn.isEnabled = false;
			return;
		}
		Server.Data.GoodsData a = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
		// The icon's copy is looked up again by id so that the comparison uses current levels.
		if (a != null)
		{
			a = GoodsManager.GetGoodsDataByDbID(a.Id);
		}

		int levela = -1;
		int levelb = -1;
		int addlevela = -1;
		int addlevelb = -1;
		int awakenLevelA = -1;
		int awakenLeveB = -1;

		if (a == null) { SubmitBtn.isEnabled = false; return; }
		levela = a.Forge_level;
		addlevela = a.AppendPropLev;
		awakenLevelA = a.EquipAwakeLevel;
		a = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
		if (a != null)
		{
			a = GoodsManager.GetGoodsDataByDbID(a.Id);
		}
		if (a == null) { SubmitBtn.isEnabled = false; return; }
		levelb = a.Forge_level;
		addlevelb = a.AppendPropLev;
		awakenLeveB = a.EquipAwakeLevel;

		
		if (!m_2_Toggle.value)
		{
			if (!m_3_Toggle.value)
			{
				if (levela < levelb && addlevela < addlevelb)
				{
					SubmitBtn.isEnabled = false;
					return;
				}
				if (levela == levelb)
				{
					if (addlevela == addlevelb)
					{
						SubmitBtn.isEnabled = false;
						return;
					}
				}
			}
			else
			{
				if (awakenLevelA <= awakenLeveB)
				{
					SubmitBtn.isEnabled = false;
					return;
				}
			}

		}

		SubmitBtn.isEnabled = true;
	}
	/// <summary>
	/// Checks the submission in this order: both slots filled, both items still present, a
	/// mode-specific level rule, then funds. It shows a hint and stops at the first failure.
	/// Passing every check leads to ChuanChenHandle, either directly or after a confirmation
	/// dialog.
	/// </summary>
	private void StartChuancheng()
	{
		if (equipIcon[0].Length() <= 0)
		{
			Super.HintMainText(TMLocalization.Get("STR_BAOLIZHUANGBEIBUCUN6296"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}
		if (equipIcon[1].Length() <= 0)
		{
			Super.HintMainText(TMLocalization.Get("STR_CHUANCHENGZHUANGBEIBUCUN6297"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}

		int qianghualeveldenxiaorenzuowanyidinglealei = -1;
		int zuixiaquandingale = -1;
		int saidingla = -1;
		int serendingle = -1;
		int bind_zhu = -1;
		int bind_fu = -1;

		Server.Data.GoodsData zhuangbei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
		// The item is looked up again by database id; a null result means it is no longer in the
		// role's data.
		if (zhuangbei != null)
		{
			zhuangbei = GoodsManager.GetGoodsDataByDbID(zhuangbei.Id);
		}

		if (zhuangbei == null)
		{
			Super.HintMainText(TMLocalization.Get("STR_BAOLIZHUANGBEIBUZAI6298"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}

		qianghualeveldenxiaorenzuowanyidinglealei = zhuangbei.Forge_level;
		saidingla = zhuangbei.AppendPropLev;
		bind_zhu = zhuangbei.Binding;



		Server.Data.GoodsData fuzhuangbei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
		if (fuzhuangbei != null)
		{
			fuzhuangbei = GoodsManager.GetGoodsDataByDbID(fuzhuangbei.Id);
		}

		if (fuzhuangbei == null)
		{
			Super.HintMainText(TMLocalization.Get("STR_CHUANCHENGZHUANGBEIBUZAI6299"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}

		zuixiaquandingale = fuzhuangbei.Forge_level;
		serendingle = fuzhuangbei.AppendPropLev;
		bind_fu = fuzhuangbei.Binding;

		// Modes 0 and 1 need a strictly higher level in slot 0; lower and equal get separate
		// hints. Mode 2 needs refining data on slot 0, and mode 3 needs an awakening level of at
		// least 1.
		if (m_0_Toggle.value)
		{
			if (qianghualeveldenxiaorenzuowanyidinglealei < zuixiaquandingale)
			{
				Super.HintMainText(TMLocalization.Get("STR_JIUQIANGHUADENGJIJIAO6300"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			if (qianghualeveldenxiaorenzuowanyidinglealei == zuixiaquandingale)
			{
				Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIQIANGHUADENGJI6301"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
		}
		else if (m_1_Toggle.value)
		{
			if (saidingla < serendingle)
			{
				Super.HintMainText(TMLocalization.Get("STR_JIUZHUIJIADENGJIJIAO6302"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			if (saidingla == serendingle)
			{
				Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIZHUIJIADENGJI6303"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
		}
		else if (m_2_Toggle.value)
		{
			if (zhuangbei.Refining_Props.Count == 0)
			{
				Super.HintMainText(TMLocalization.Get("STR_BAOLIZHUANGBEIMEIYOU430"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
		}
		else if (m_3_Toggle.value)
		{
			if (zhuangbei.EquipAwakeLevel <= 0)
			{
				Super.HintMainText(TMLocalization.Get("STR_BAOLIZHUANGBEIMEIYOU436"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
		}

		// Value 0 checks the sum of YinLiang and Money1 against NeedMoney. Value 1 checks the sum
		// of UserMoney and Gold and opens a guide window on shortfall.
		if (RadioIndex == 0)
		{
			if (Global.Data.roleData.YinLiang + Global.Data.roleData.Money1 < NeedMoney)
			{
				NeedMoneyType = 0;
				Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
				return;
			}

		}
		else if (RadioIndex == 1)
		{
			if (Global.Data.roleData.UserMoney + Global.Data.roleData.Gold < NeedMoney)
			{
				NeedMoneyType = 1;
				Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedBindZuanShi);
				return;
			}
			else if (Global.Data.roleData.UserMoney + Global.Data.roleData.Gold >= NeedMoney)
			{
				// With UserMoney 50, Gold 30 and NeedMoney 60, the total of 80 is enough, but Gold
				// alone is not, so the first dialog is shown. Gold of 60 or more gets the plain
				// confirmation. Either dialog continues to ChuanChenHandle on confirm.
				if (Global.Data.roleData.Gold < NeedMoney)
				{
					string message = string.Format(TMLocalization.Get("STR_BUZUSHIFOUSHIYONG6304"), UIHelper.getBindYuanBaoName());
					DalbeNo.MessageBox(message, delegate(GameObject s) {
						ChuanChenHandle(bind_zhu, bind_fu);
					});
					return;
				}
				else
				{
					string message = string.Format(TMLocalization.Get("STR_QUEDINGSHIYONGCHUANCHENG6305"), UIHelper.getBindYuanBaoName());
					DalbeNo.MessageBox(message, delegate(GameObject s) {
						ChuanChenHandle(bind_zhu, bind_fu);
					});
					return;
				}

			}
		}
		//否则的话：		

		ChuanChenHandle(bind_zhu, bind_fu);
	}

	//传承提示

	private void ChuanChenHandle(int bind_zhu, int bind_fu)
	{
		// Maps the active toggle to the mode code sent with the request: toggle 0 sends 0, toggle
		// 1 sends 1, toggle 2 sends 4 and toggle 3 sends 8. It stays -1 if no toggle is on.
		int whichIsSelect = -1;
		if (m_0_Toggle.value)
			whichIsSelect = 0;
		else if (m_1_Toggle.value)
			whichIsSelect = 1;
		else if (m_2_Toggle.value)
			whichIsSelect = 4;
		else if (m_3_Toggle.value)
			whichIsSelect = 8;
		// With a Binding value of 1 on slot 0 and 0 on slot 1, a warning dialog is shown first for
		// every mode. On confirm it goes on to SetChuanChen only when RadioIndex is 1, and this
		// branch always returns.
		if ((bind_zhu == 1) && (bind_fu == 0))
		{
			string[] btnstrarray = new string[] { TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel") };
			switch (whichIsSelect)
			{
				case 4://晋炼
				case 0://铸铁
				case 1://铸甲
				case 8://觉醒
					{
						string str = TMLocalization.Get("STR_CAOZUOHOUXINZHUANGBEI6306");
						DalbeNo.MessageBox(str, delegate(GameObject s) {
							if (RadioIndex == 1)
							{
								SetChuanChen(whichIsSelect);
							}
						});
					}
					break;
				default: break;
			}
			return;
		}

		// On the RadioIndex 1 path, a positive cost goes through the SetChuanChen payment dialog.
		// A cost of 0 sends the request at once, after the over-limit warning when isYiChu is set.
		// The other path sends with no callback.
		if (RadioIndex == 1)
		{
			if (NeedMoney > 0)
			{
				SetChuanChen(whichIsSelect);
			}
			else
			{
				//晋炼
				if (isYiChu)
				{
                    // Shown because an attribute on the pair exceeds its upper limit; the request
                    // is sent only from this dialog's confirm handler.
                    string str = TMLocalization.Get("STR_JINGLIANSHUXINGCHAOGUO140");
					DalbeNo.MessageBox(str, delegate(GameObject s)
					{
						if (RadioIndex == 1)
						{
							GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, () =>
							{
								TMAudioManager.Instance.PlaySound("HUD_Inherit_Start", 1f);
								SwitchEffect(2);
							});
						}
					});
				}
				else
				{
					GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, () =>
					{
						TMAudioManager.Instance.PlaySound("HUD_Inherit_Start", 1f);
						SwitchEffect(2);

					});
				}

			}
		}
		else
		{
			//金币足够 直接传承
			GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, null);
		}

	}

	/// <summary>
	/// Splits NeedMoney between Gold and the remainder for the payment dialog. With NeedMoney 100
	/// and Gold 30, needYuanBao is 70 and needBindYuanBao is 30. With Gold of 100 or more, all of
	/// it comes from Gold and the flag value is -1. Every confirm path ends in
	/// SpriteDoEquipInherit, whose callback plays the start sound and switches to effect 2.
	/// </summary>
	private void SetChuanChen(int whichIsSelect)
	{
		int bcancelallowdefaut = 0;
		int needYuanBao = 0;
		int needBindYuanBao = 0;

		if (NeedMoney > Global.Data.roleData.Gold)
		{
			bcancelallowdefaut = 40;
			needYuanBao = NeedMoney - Global.Data.roleData.Gold;
			needBindYuanBao = Global.Data.roleData.Gold;
		}
		else
		{
			bcancelallowdefaut = -1;
			needBindYuanBao = NeedMoney;
		}

		DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUCHUANCHENGZHUANGBEI6307"),
			delegate(GameObject g)
			{
				// Mode code 4 adds the over-limit warning step when isYiChu is set; other modes
				// send directly on confirm.
				if (whichIsSelect == 4)	//晋炼传承
				{
					GoodVO newData = ConfigVO<GoodVO>.Instance.GetData(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.GoodsID);
					GoodVO oldData = ConfigVO<GoodVO>.Instance.GetData(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.GoodsID);

					if (isYiChu)
					{
						string str = TMLocalization.Get("STR_JINGLIANSHUXINGCHAOGUO140");
						DalbeNo.MessageBox(str, delegate(GameObject s) {
							if (RadioIndex == 1)
							{
								GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, () =>
								{
									TMAudioManager.Instance.PlaySound("HUD_Inherit_Start", 1f);
									SwitchEffect(2);
								});//晋炼所处界面是无绑钻的，此处不必考虑绑钻问题
							}
						});
					}
					else
					{
						GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, () =>
						{
							TMAudioManager.Instance.PlaySound("HUD_Inherit_Start", 1f);
							SwitchEffect(2);
						});
					}
				}
				else
				{
					GameInstance.Game.SpriteDoEquipInherit(U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData.Id, U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData.Id, RadioIndex, whichIsSelect, null, () =>
					{
						TMAudioManager.Instance.PlaySound("HUD_Inherit_Start", 1f);
						SwitchEffect(2);

					});
				}


			}, null, MsgBoxUILogic.MsgBoxBtnType.IsChuanCheng, 50, needBindYuanBao, string.Empty, string.Empty, bcancelallowdefaut, needYuanBao);
	}
	#endregion


	//-------------非UI方法--------------
	#region SelectTab
	private void SelectTab(int tabIndex)
	{
		// Ignores tabIndex and rebuilds the list from the stored slot pair and the current
		// curSelect.
		RefreshEquipAndCailiaoList(zhuZhuangbeiData, fuZhuangbeiData, curSelect);
	}

	private void Reset()
	{

	}

	private void LoadStaticInfo()
	{

	}
	//按类别排序
	Dictionary<int, int> categoriyIndexDict = new Dictionary<int, int>();
	/// <summary>
	/// Sort order for item categories: a category's position in this array is its rank. For
	/// example, 11 ranks 0, 8 ranks 12 and 0 ranks 13, so category 11 lists before 8, which lists
	/// before 0.
	/// </summary>
	int[] categoriyIndexArr = new int[] {
        11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22,
        8,
        0, 1, 2, 3, 4, 5, 6,
        23, 24,
    };

	/// <summary>
	/// Called on every list load; the ContainsKey check keeps repeated calls from throwing on keys
	/// that are already present.
	/// </summary>
	private void initCategoriyIndexDict()
	{
		for (int i = 0; i < categoriyIndexArr.Length; i++)
		{
			if (!categoriyIndexDict.ContainsKey(categoriyIndexArr[i]))
				categoriyIndexDict.Add(categoriyIndexArr[i], i);
		}
	}

	/// <summary>
	/// Comparison for List.Sort: orders two items by the rank of their configured category.
	/// </summary>
	int SoryByCategoriy(Server.Data.GoodsData a, Server.Data.GoodsData b)
	{
		GoodVO aGoodVo = ConfigVO<GoodVO>.Instance.GetData(a.GoodsID);
		GoodVO bGoodVo = ConfigVO<GoodVO>.Instance.GetData(b.GoodsID);

		int aCategoriy = aGoodVo.Categoriy;
		int bCategoriy = bGoodVo.Categoriy;

		if (categoriyIndexDict.ContainsKey(aCategoriy) && categoriyIndexDict.ContainsKey(bCategoriy))
			return categoriyIndexDict[aCategoriy].CompareTo(categoriyIndexDict[bCategoriy]);

		// When either category is missing from the rank table, the items compare as equal.
		// List.Sort is not stable, so such items keep no guaranteed order.
		return 0;
	}

	/// <summary>
	/// Builds one list row for an item, or returns null for a null item, a missing config, or (in
	/// source 0) a category outside 0..32. The row is added to ItemCollection without a refresh, so
	/// callers must call ShowPage afterwards. Clicking the icon shows its tip. Selecting the row,
	/// or pressing its place button, puts the item into a slot through AddEquip. That item's
	/// highlight stays on, the other rows' highlights go off, and once both slots are filled the
	/// list is filtered against the pair.
	/// </summary>
	private LianluEquipItem AddIcon(Server.Data.GoodsData goodsData)
	{
		if (goodsData == null)
		{
			return null;
		}

		LianluEquipItem item = null;
		string equipPath = null;
		int categoriyInt;
		GoodVO config = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);

		if (config != null)
		{
			//筛选，追加传承
			if (this.nowZhuiJiaType == 1)
			{
				// Source 1 accepts any item with a config. Category limits for this source are
				// applied by the callers that choose what to pass in.
				item = U3DUtils.NEW<LianluEquipItem>("ChuanChengUI/LianluEquipItem");
				if (null != ItemCollection)
				{
					ItemCollection.AddNoUpdate(item);
				}

				item.EquipIcon = GetGoodsIcon(goodsData);
				item.EquipIcon.SetPartent(item.parenTrans);
				item.EquipIcon.transform.localPosition = new Vector3(-105, 0, 0);
				item.TxtEquipName.Text = UIHelper.FormatGoodsName(goodsData, false);

				// Mouse-up on the icon only opens the item tip; placement comes from the selection
				// event or the place button below.
				item.EquipIcon.OnMouseButtonUp = delegate(GameObject s)
				{
					if (item.EquipIcon != null)
					{
						TMTools.ShowTip(item.EquipIcon, TipTypes.GoodsText, GoodsOwnerTypes.Lianlu, item.EquipIcon.goodsData, true);
					}
				};

				if (item.EquipIcon != null)
				{
					// Only selection events whose IDType is 5 place the item; other event types
					// are ignored.
					item.EquipIcon.DPSelectedItem = (s, e) =>
					{
						if (e.IDType == 5)
						{
							if (m_equipPanel != null)
							{
								if (curSelect == 1)
								{
									m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
									m_equipPanel.clipOffset = Vector2.zero;
									if (m_equipPanel.GetComponent<SpringPanel>())
									{
										m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
									}

								}
								else if (curSelect == 0)
								{
									m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
									m_equipPanel.clipOffset = Vector2.zero;
									if (m_equipPanel.GetComponent<SpringPanel>())
									{
										m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
									}
								}
							}
							// Repeated selection of the current row stops here, after the scroll
							// reset.
							if (temp == item)
								return;
							temp = item;
							if (temp != null && temp.SelectBak != null)
							{
								temp.SelectBak.gameObject.SetActive(true);
							}

							if (item == null || item.EquipIcon == null)
								return;

							var selectedGoodsIcon = item.EquipIcon;
							if (null == selectedGoodsIcon)
								return;
							if (selectedGoodsIcon.goodsData != null)//去掉传承面板的装备选中效果.
							{
								AddEquip(selectedGoodsIcon.goodsData);
										
								ResetOtherSelectBak(selectedGoodsIcon.goodsData.Id);
							}
						}
					};
				}


				// The place button gives the same result as selecting the row, except that the
				// repeat check comes before the scroll reset.
				if (item.m_fangruBtn != null)
				{
					item.m_fangruBtn.MouseLeftButtonUp = (s) =>
					{
						if (temp == item)
							return;
						if (m_equipPanel != null)
						{
							if (curSelect == 1)
							{
								m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
								m_equipPanel.clipOffset = Vector2.zero;
								if (m_equipPanel.GetComponent<SpringPanel>())
								{
									m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
								}

							}
							else if (curSelect == 0)
							{
								m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
								m_equipPanel.clipOffset = Vector2.zero;
								if (m_equipPanel.GetComponent<SpringPanel>())
								{
									m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
								}
							}
						}
						temp = item;
						if (temp != null && temp.SelectBak != null)
						{
							temp.SelectBak.gameObject.SetActive(true);
						}

						if (item == null || item.EquipIcon == null)
							return;

						var selectedGoodsIcon = item.EquipIcon;
						if (null == selectedGoodsIcon)
							return;
					


						if (selectedGoodsIcon.goodsData != null)//去掉传承面板的装备选中效果.
						{
							ResetOtherSelectBak(selectedGoodsIcon.goodsData.Id);

							AddEquip(selectedGoodsIcon.goodsData);
						}

						// When both slots are now filled, the list is rebuilt against the pair.
						// That rebuild destroys every row in ItemsList, including this one.
						if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
						{
							var dargs1 = new DPSelectedItemEventArgs();
							dargs1.ID = 1;
							dargs1.FilterType = 1;
							dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
							dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
							RefreshView(dargs1);
						}

					};
				}

				ItemsList.Add(item);
			}
			else if (this.nowZhuiJiaType == 0)
			{

				categoriyInt = config.Categoriy;
				// Source 0 rows are built only for categories 0 to 32; anything else leaves item
				// null and nothing is added.
				if (categoriyInt >= 0 && categoriyInt < 33)
				{
					equipPath = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(config));
					categoriyInt = config.Categoriy;
					item = U3DUtils.NEW<LianluEquipItem>("ChuanChengUI/LianluEquipItem");
					if (null != ItemCollection)
					{
						ItemCollection.AddNoUpdate(item);
					}

					item.EquipIcon = GetGoodsIcon(goodsData);
					item.EquipIcon.SetPartent(item.parenTrans);
					item.EquipIcon.transform.localPosition = new Vector3(-105, 0, 0);
					item.TxtEquipName.Text = UIHelper.FormatGoodsName(goodsData, false);

					item.EquipIcon.OnMouseButtonUp = delegate(GameObject s)
					{
						if (item.EquipIcon != null)
						{
							TMTools.ShowTip(item.EquipIcon, TipTypes.GoodsText, GoodsOwnerTypes.Lianlu, item.EquipIcon.goodsData, true);
						}
					};

					if (item.EquipIcon != null)
					{
						item.EquipIcon.DPSelectedItem = (s, e) =>
						{
							if (e.IDType == 5)
							{
								if (temp == item)
									return;
								if (m_equipPanel != null)
								{
									if (curSelect == 1)
									{
										m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
										m_equipPanel.clipOffset = Vector2.zero;
										if (m_equipPanel.GetComponent<SpringPanel>())
										{
											m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
										}

									}
									else if (curSelect == 0)
									{
										m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
										m_equipPanel.clipOffset = Vector2.zero;
										if (m_equipPanel.GetComponent<SpringPanel>())
										{
											m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
										}
									}
								}
								temp = item;
								if (temp != null && temp.SelectBak != null)
								{
									temp.SelectBak.gameObject.SetActive(true);
								}

								if (item == null || item.EquipIcon == null)
									return;

								var selectedGoodsIcon = item.EquipIcon;
								if (null == selectedGoodsIcon)
									return;
								if (selectedGoodsIcon.goodsData != null)//去掉传承面板的装备选中效果.
								{
									ResetOtherSelectBak(selectedGoodsIcon.goodsData.Id);
									AddEquip(selectedGoodsIcon.goodsData);

								}
								if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
								{
									var dargs1 = new DPSelectedItemEventArgs();
									dargs1.ID = 1;
									dargs1.FilterType = 1;
									dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
									dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
									RefreshView(dargs1);
								}
							}
						};
					}

					if (item.m_fangruBtn != null)
					{
						item.m_fangruBtn.MouseLeftButtonUp = (s) =>
						{
							if (temp == item)
								return;

							if (m_equipPanel != null)
							{
								if (curSelect == 1)
								{
									m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
									m_equipPanel.clipOffset = Vector2.zero;
									if (m_equipPanel.GetComponent<SpringPanel>())
									{
										m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
									}

								}
								else if (curSelect == 0)
								{
									m_equipPanel.transform.localPosition = new Vector3(0, 10f, 0f);
									m_equipPanel.clipOffset = Vector2.zero;
									if (m_equipPanel.GetComponent<SpringPanel>())
									{
										m_equipPanel.GetComponent<SpringPanel>().target = new Vector3(0, 10f, 0f);
									}
								}
							}
							temp = item;
							if (temp != null && temp.SelectBak != null)
							{
								temp.SelectBak.gameObject.SetActive(true);
							}

							if (item == null || item.EquipIcon == null)
								return;

							var selectedGoodsIcon = item.EquipIcon;
							if (null == selectedGoodsIcon)
								return;
							if (selectedGoodsIcon.goodsData != null)//去掉传承面板的装备选中效果.
							{
								ResetOtherSelectBak(selectedGoodsIcon.goodsData.Id);
								AddEquip(selectedGoodsIcon.goodsData);

							}

							if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
							{
								var dargs1 = new DPSelectedItemEventArgs();
								dargs1.ID = 1;
								dargs1.FilterType = 1;
								dargs1.ZhuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
								dargs1.FuZhuangBei = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
								RefreshView(dargs1);
							}

						};
					}

					ItemsList.Add(item);
				}
			}
		}

		// The refining marker appears only in mode 2, and only for items with at least one
		// refining entry.
		if (item != null)//进炼开启的话添加进炼标识
		{
			if (m_2_Toggle.value && goodsData.Refining_Props != null && goodsData.Refining_Props.Count > 0)
			{
				item.mJingLianTag.SetActive(true);
			}
			else
			{
				item.mJingLianTag.SetActive(false);
			}
		}
		return item;
	}

	/// <summary>
	/// Hides the highlight on every row except those holding the item with this database id. Rows
	/// without an icon are skipped.
	/// </summary>
	private void ResetOtherSelectBak(long dbId)
	{

		if (ItemsList != null && ItemsList.Count > 0)
		{
			foreach (LianluEquipItem item in ItemsList)
			{
				var goodsIcon = item.EquipIcon;
				if (null == goodsIcon) //当前穿戴类型下没有装备 继续处理
					continue;
				if (goodsIcon.goodsData.Id != dbId)
				{
					item.SelectBak.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Turns on the highlight only for rows whose item has this database id, and turns it off on
	/// all others.
	/// </summary>
	private void ShowSelectBak(long dbId)
	{
		if (ItemsList != null && ItemsList.Count > 0)
		{
			foreach (LianluEquipItem item in ItemsList)
			{
				var goodsIcon = item.EquipIcon;
				if (null == goodsIcon) //当前穿戴类型下没有装备 继续处理
					continue;
				item.SelectBak.gameObject.SetActive(goodsIcon.goodsData.Id == dbId);
			}		
		}
	}

	/// <summary>
	/// Rebuilds the list with no slot filter. Rows are added in category-rank order and each row's
	/// scale tween starts 0.1 s after the previous one, beginning at 0.3 s: the fourth row starts
	/// at 0.6 s. In mode 3, items that fail EquipAwakenData.IsCanChuanCheng are left out.
	/// </summary>
	private void LoadEquipList(int isUsing, int[] exceptIds = null)
	{
		if (equipList != null)
		{
			equipList.Clear();
		}
		ItemCollection.Clear();

		equipGoodsList.Clear();
		initCategoriyIndexDict();

		//筛选追加传承的代码
		if (this.nowZhuiJiaType == 1)
		{
			// Source 1 with isUsing 1 lists every entry in Super.GData.MountUsingGoodsDataList.
			// Otherwise it lists role goods with a count above 0 that pass IsMountEquip and have
			// Using 0.
			if (isUsing == 1)
			{
				if (Super.GData.MountUsingGoodsDataList != null && Super.GData.MountUsingGoodsDataList.Count > 0)
				{
					foreach (var gd in Super.GData.MountUsingGoodsDataList)
					{
						if (m_3_Toggle.value)
							if (!EquipAwakenData.IsCanChuanCheng(gd.Value))
								continue;

						equipGoodsList.Add(gd.Value);
					}
				}
			}
			else
			{
				if (Global.Data.roleData.GoodsDataList != null)
				{
					Server.Data.GoodsData gd = null;
					for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
					{
						gd = Global.Data.roleData.GoodsDataList[i];
						if (m_3_Toggle.value)
							if (!EquipAwakenData.IsCanChuanCheng(gd))
								continue;
						if (gd.GCount <= 0) continue;
						if (EquipManager.IsMountEquip(gd) && gd.Using == 0)
							equipGoodsList.Add(gd);
					}
				}
			}

			int index = 0;
			equipGoodsList.Sort(SoryByCategoriy);
			for (int i = 0; i < equipGoodsList.Count; i++)
			{
				LianluEquipItem item = AddIcon(equipGoodsList[i]);
				if (item != null)
				{
					var ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
					// The index counts only rows that were actually created, so skipped items
					// leave no gap in the animation timing.
					ts.delay = 0.3f + index++ * 0.1f;
					ts.enabled = true;
					ts.PlayForward();
				}
			}
		}
		else
		{
			// Source 0 first keeps role goods with a count above 0, a config and a category from 0
			// to 32, excluding 7, 9 and 10. The second pass shows only items whose Using equals
			// isUsing.
			if (Global.Data.roleData.GoodsDataList != null)
			{
				Server.Data.GoodsData gd = null;
				int categoriyInt = -1;
				GoodVO config = null;

				//筛选出能穿的装备
				for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
				{
					gd = Global.Data.roleData.GoodsDataList[i];
					if (gd.GCount <= 0)
						continue;
					config = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
					if (config == null)
						continue;
					categoriyInt = config.Categoriy;
					if (categoriyInt >= 0 && categoriyInt < 33)
					{
						if (categoriyInt == 9 || categoriyInt == 10 || categoriyInt == 7)
							continue;

						if (m_3_Toggle.value)
							if (!EquipAwakenData.IsCanChuanCheng(gd))
								continue;

						equipGoodsList.Add(gd);
					}
				}

				//筛选指定穿戴状态
				Server.Data.GoodsData goodsData2 = null;
				int categoriyInt2 = -1;
				equipGoodsList.Sort(SoryByCategoriy);
				int index = 0;
				for (int i = 0; i < equipGoodsList.Count; i++)
				{
					goodsData2 = equipGoodsList[i];
					config = ConfigVO<GoodVO>.Instance.GetData(goodsData2.GoodsID);
					if (config == null)
						continue;
					categoriyInt2 = config.Categoriy;
					if (categoriyInt2 >= 0 && categoriyInt2 < 33 && categoriyInt2 != 9 && categoriyInt2 != 10 && goodsData2.Using == isUsing)
					{
						LianluEquipItem item = AddIcon(equipGoodsList[i]);
						if (item != null)
						{
							var ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
							ts.delay = 0.3f + index++ * 0.1f;
							ts.enabled = true;
							ts.PlayForward();
						}

					}
				}
			}
		}

		ShowPage();
	}

	/// <summary>
	/// Applies all pending AddNoUpdate additions to the list in one refresh.
	/// </summary>
	private void ShowPage()
	{
		ItemCollection.DelayUpdate();
	}

	/// <summary>
	/// Returns true if any refining value on the item is above 0; an empty dictionary returns
	/// false. For example, values {0, 3} return true and {0, 0} return false.
	/// </summary>
	public static bool isNotAllZero(Server.Data.GoodsData obj)
	{
		bool result = false;
		foreach (var kv in obj.Refining_Props)
		{
			if (kv.Value > 0)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Stores the slot pair, destroys the old rows and lists only items that could fill the empty
	/// slot. With slot 0 alone, it lists items that are weaker in the active mode. With slot 1
	/// alone, it lists items that are stronger. With both empty, it calls LoadEquipList. With both
	/// filled, the list is cleared and nothing is added. At the end, the refining grid on the empty
	/// side is reset, the arrows are refreshed in mode 2, and on tab 0 the slot-1 item is
	/// highlighted.
	/// </summary>
	private void RefreshEquipAndCailiaoList(Server.Data.GoodsData zhuZhuangbei, Server.Data.GoodsData fuZhuangbei, int isUsing)
	{
		//装备觉醒加的传承限制.
		int zxquangflag = 0;
		int needJueXingLevel = 0;
		// In mode 3, needJueXingLevel comes from the first comma-separated field of the
		// EquipJueXingLimit parameter when there are at least two fields. Candidates whose SuitID
		// is below it are skipped, and a parameter with no comma leaves it at 0.
		if (m_3_Toggle.value)
		{
			string szContext = ConfigSystemParam.GetSystemParamByName("EquipJueXingLimit");
			if (!string.IsNullOrEmpty(szContext))
			{
				if (szContext.Contains(","))
				{
					string[] arrContext = szContext.Split(',');
					if (arrContext != null)
					{
						if (arrContext.Length > 2)
							int.TryParse(arrContext[1], out zxquangflag);
						if (arrContext.Length > 1)
							int.TryParse(arrContext[0], out needJueXingLevel);
					}
				}
			}
		}
		Server.Data.GoodsData gd = null;
		int zhuzhuangbeilevel = -1;
		int beichengzhuangbeilevel = -1;
		int zhuzhuangbeiTOOccupation = -1;
		int beichengzhuangbeiTOOccupation = -1;
		// Saved before filtering so SelectTab can repeat this call after a tab switch.
		zhuZhuangbeiData = zhuZhuangbei;
		fuZhuangbeiData = fuZhuangbei;
		int categoriyInt;
		int categoriyInt2;
		GoodVO config;
		GoodVO config2;
		GoodVO configGoodsEquipType = null;
		//清空上次的列表
		if (null != ItemsList && ItemsList.Count > 0)
		{
			// Rows are destroyed from the end, then ItemsList and both list containers are
			// emptied, so no row from the previous filter remains.
			for (int i = ItemsList.Count - 1; i >= 0; --i)
			{
				UnityEngine.Object.DestroyImmediate(ItemsList[i].gameObject);
			}
		}

		if (null != ItemsList) ItemsList.Clear();

		equipList.Clear();
		ItemCollection.Clear();
		int index = 0;

		//筛选追加传承代码
		if (this.nowZhuiJiaType == 1)
		{
			LianluEquipItem item;
			TweenScale ts;
			// Source 1 with slot 0 only: a candidate needs the same category as slot 0 and a lower
			// level in the active mode. For example, a slot-0 forge level of 6 in mode 0 lists
			// forge 0 to 5. Mode 2 also needs a different id, a JingLianID above 0, nonzero
			// refining on slot 0 and the same ToOccupation as slot 0.
			if (zhuZhuangbei != null && fuZhuangbei == null)		//仅放入主装备，筛出可以放入副装备的
			{
				config = ConfigVO<GoodVO>.Instance.GetData(zhuZhuangbei.GoodsID);
				categoriyInt = config.Categoriy;
				zhuzhuangbeiTOOccupation = config._ToOccupation;
				// Tab 1 reads the mount's equipped-items dictionary; tab 0 scans the role's goods
				// list.
				if (isUsing == 1)
				{
					if (Super.GData.MountUsingGoodsDataList != null && Super.GData.MountUsingGoodsDataList.Count > 0)
					{
						foreach (var gdfor in Super.GData.MountUsingGoodsDataList)
						{
							configGoodsEquipType = ConfigVO<GoodVO>.Instance.GetData(gdfor.Value.GoodsID);
							gd = gdfor.Value;
							if (gd != null && categoriyInt == configGoodsEquipType.Categoriy)
							{
								//是否显示品质较差的装备并且满足其他添加条件
								if (m_0_Toggle.value && gd.Forge_level >= zhuZhuangbei.Forge_level)
									continue;

								//是否显示追加较差装备并且满足其他添加条件
								if (m_1_Toggle.value && gd.AppendPropLev >= zhuZhuangbei.AppendPropLev)
									continue;

								//是否显示心得较差装备并且满足其他添加条件
								if (m_2_Toggle.value)
									if (!(gdfor.Key != zhuZhuangbei.Id && configGoodsEquipType.JingLianID > 0 && isNotAllZero(zhuZhuangbei) && configGoodsEquipType.ToOccupation == config.ToOccupation))
										continue;
								if (m_3_Toggle.value)
								{
									if (zhuZhuangbei.EquipAwakeLevel <= gd.EquipAwakeLevel)
										continue;

									if (configGoodsEquipType.SuitID < needJueXingLevel)
										continue;
								}
								item = AddIcon(gdfor.Value);
								if (item != null)
								{
									ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
									ts.delay = 0.3f + index++ * 0.1f;
									ts.enabled = true;
									ts.PlayForward();
								}
							}
						}
					}
				}
				else if (isUsing == 0)
				{
					// Same filters against the goods list, plus a count above 0 and Using 0. A
					// candidate without a config passes the category check but then fails the
					// final condition.
					for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
					{
						gd = Global.Data.roleData.GoodsDataList[i];
						configGoodsEquipType = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
						if (configGoodsEquipType != null && categoriyInt != configGoodsEquipType.Categoriy)
							continue;
						if (gd.GCount <= 0 || gd.Using == 1)
							continue;
						if (m_0_Toggle.value && gd.Forge_level >= zhuZhuangbei.Forge_level)
							continue;
						if (m_1_Toggle.value && gd.AppendPropLev >= zhuZhuangbei.AppendPropLev)
							continue;
						if (m_2_Toggle.value && (gd.Id == zhuZhuangbei.Id || configGoodsEquipType == null || configGoodsEquipType.JingLianID <= 0 || !isNotAllZero(zhuZhuangbei) || configGoodsEquipType.ToOccupation != config.ToOccupation))
							continue;
						if (m_3_Toggle.value)
						{
							if (zhuZhuangbei.EquipAwakeLevel <= gd.EquipAwakeLevel)
								continue;

							if (configGoodsEquipType.SuitID < needJueXingLevel)
								continue;
						}

						if (EquipManager.IsMountEquip(gd) && configGoodsEquipType != null && configGoodsEquipType.Categoriy == categoriyInt && gd.Using == isUsing)
						{
							item = AddIcon(gd);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
				}
			}
			else if (zhuZhuangbei == null && fuZhuangbei != null) //筛选出可以放入主装备的.
			{
				// Source 1 with slot 1 only: a candidate must be strictly higher than slot 1 in
				// the active mode's level. In mode 2 it must have nonzero refining, a different id
				// and the same ToOccupation, and in mode 3 it must meet the SuitID limit.
				config2 = ConfigVO<GoodVO>.Instance.GetData(fuZhuangbei.GoodsID);
				categoriyInt2 = config2.Categoriy;
				beichengzhuangbeiTOOccupation = config2._ToOccupation;
				if (isUsing == 1)
				{
					if (Super.GData.MountUsingGoodsDataList != null && Super.GData.MountUsingGoodsDataList.Count > 0)
					{
						foreach (var gdfor in Super.GData.MountUsingGoodsDataList)
						{
							configGoodsEquipType = ConfigVO<GoodVO>.Instance.GetData(gdfor.Value.GoodsID);
							gd = gdfor.Value;
							// Only candidates in slot 1's category are considered; the mode checks
							// below then skip those that are not stronger.
							if (categoriyInt2 == configGoodsEquipType.Categoriy)
							{
								if (m_0_Toggle.value && gdfor.Value.Forge_level <= fuZhuangbei.Forge_level)
									continue;

								if (m_1_Toggle.value && gdfor.Value.AppendPropLev <= fuZhuangbei.AppendPropLev)
									continue;

								if (m_2_Toggle.value)
								{
									if (!isNotAllZero(gd))
										continue;
									if (gd.Id == fuZhuangbei.Id)
										continue;
									if (categoriyInt2 != configGoodsEquipType.Categoriy || config2.ToOccupation != configGoodsEquipType.ToOccupation)
										continue;
								}
								else if (m_3_Toggle.value)
								{
									if (fuZhuangbei.EquipAwakeLevel >= gd.EquipAwakeLevel)
										continue;
									if (configGoodsEquipType.SuitID < needJueXingLevel)
										continue;
								}

								item = AddIcon(gdfor.Value);
								if (item != null)
								{
									ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
									ts.delay = 0.3f + index++ * 0.1f;
									ts.enabled = true;
									ts.PlayForward();
								}
							}
						}
					}
				}
				else if (isUsing == 0)
				{
					// Tab 0 version of the filters above. In mode 2, the nonzero-refining test is
					// written out as a loop over the candidate's Refining_Props.
					for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
					{
						gd = Global.Data.roleData.GoodsDataList[i];
						configGoodsEquipType = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
						if (gd.GCount <= 0 || gd.Using == 1)
							continue;
						if (m_0_Toggle.value && gd.Forge_level <= fuZhuangbei.Forge_level)
							continue;
						if (m_1_Toggle.value && gd.AppendPropLev <= fuZhuangbei.AppendPropLev)
							continue;
						if (m_2_Toggle.value)
						{
							bool flag = false;
							foreach (var kv in gd.Refining_Props)
							{
								if (kv.Value > 0)
								{
									flag = true;
								}
							}
							if (!flag)
							{
								continue;
							}
							if (gd.Id == fuZhuangbei.Id)
								continue;
							if (configGoodsEquipType != null && (categoriyInt2 != configGoodsEquipType.Categoriy || config2.ToOccupation != configGoodsEquipType.ToOccupation))
								continue;
						}
						else if (m_3_Toggle.value)
						{
							if (fuZhuangbei.EquipAwakeLevel >= gd.EquipAwakeLevel)
								continue;
							if (configGoodsEquipType.SuitID < needJueXingLevel)
								continue;
						}
						if (EquipManager.IsMountEquip(gd) && configGoodsEquipType != null && configGoodsEquipType.Categoriy == categoriyInt2 && gd.Using == isUsing)
						{
							item = AddIcon(gd);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
				}
			}
		}
		else if (this.nowZhuiJiaType == 0)
		{
			LianluEquipItem item;
			TweenScale ts;
			if (zhuZhuangbei != null && fuZhuangbei == null)		//仅放入主装备
			{
				// Source 0 with slot 0 only: candidates come from the role's goods list with a
				// count above 0 and Using equal to the tab's value.
				config = ConfigVO<GoodVO>.Instance.GetData(zhuZhuangbei.GoodsID);
				categoriyInt = config.Categoriy;
				zhuzhuangbeiTOOccupation = config._ToOccupation;
				for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
				{
					gd = Global.Data.roleData.GoodsDataList[i];
					if (gd.GCount <= 0)
						continue;
					if (gd.Using != isUsing)
						continue;
					config2 = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
					categoriyInt2 = config2.Categoriy;
					if (m_0_Toggle.value)
					{
						if (gd.Forge_level >= zhuZhuangbei.Forge_level)
							continue;

						// If slot 0's category is from 11 to 24, any candidate in 11..24
						// qualifies; other categories must match exactly. With slot 0 in category
						// 13, a category-20 item is listed. With slot 0 in category 5, only
						// category-5 items are.
						if (categoriyInt >= 11 && categoriyInt <= 24)
						{
							if (categoriyInt2 >= 11 && categoriyInt2 <= 24)
							{
								zhuzhuangbeiTOOccupation = config2._ToOccupation;
								item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
								if (item != null)
								{
									ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
									ts.delay = 0.3f + index++ * 0.1f;
									ts.enabled = true;
									ts.PlayForward();
								}
							}
						}
						else if (categoriyInt == categoriyInt2)
						{
							item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
					else if (m_1_Toggle.value)
					{
						if (gd.AppendPropLev >= zhuZhuangbei.AppendPropLev)
							continue;

						if (categoriyInt >= 11 && categoriyInt <= 24)
						{
							if (categoriyInt2 >= 11 && categoriyInt2 <= 24)
							{
								zhuzhuangbeiTOOccupation = config2._ToOccupation;
								item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
								if (item != null)
								{
									ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
									ts.delay = 0.3f + index++ * 0.1f;
									ts.enabled = true;
									ts.PlayForward();
								}
							}
						}
						else if (categoriyInt == categoriyInt2)
						{
							item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
					else if (m_2_Toggle.value)
					{
						// Mode 2 needs a different id, a JingLianID above 0, nonzero refining on
						// slot 0, the same ToOccupation and the same category as slot 0.
						if (!(config2.JingLianID >= 0 && gd.Id != zhuZhuangbei.Id && config2.JingLianID > 0 && isNotAllZero(zhuZhuangbei) && config2.ToOccupation == config.ToOccupation && categoriyInt == categoriyInt2))
							continue;

						item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
						if (item != null)
						{
							ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
							ts.delay = 0.3f + index++ * 0.1f;
							ts.enabled = true;
							ts.PlayForward();
						}
					}
					else if (m_3_Toggle.value)
					{
						if (zhuZhuangbei.EquipAwakeLevel <= gd.EquipAwakeLevel)
							continue;

						if (config2.SuitID < needJueXingLevel)
							continue;

						// Mode 3 needs a higher awakening level on slot 0, a SuitID at or above
						// the limit, and a config that counts as equipment; no category match is
						// required.
						if (GoodsManager.IsEquip(config2))
						{
							item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
				}
			}
			else if (zhuZhuangbei == null && fuZhuangbei != null)
			{
				// Source 0 with slot 1 only: mode 0 needs a forge level above slot 1's, and mode 1
				// applies no level filter here. Mode 2 needs nonzero refining, a different id, the
				// same category and the same ToOccupation. Mode 3 needs a higher awakening level
				// and the SuitID limit.
				config2 = ConfigVO<GoodVO>.Instance.GetData(fuZhuangbei.GoodsID);
				categoriyInt2 = config2.Categoriy;
				beichengzhuangbeiTOOccupation = config2._ToOccupation;
				for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
				{
					gd = Global.Data.roleData.GoodsDataList[i];
					if (gd.GCount <= 0)
						continue;
					if (gd.Using != isUsing)
						continue;
					configGoodsEquipType = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);

					if (m_0_Toggle.value)
					{
						if (gd.Forge_level <= fuZhuangbei.Forge_level)
							continue;
					}
					else if (m_1_Toggle.value)
					{

					}
					else if (m_2_Toggle.value)
					{
						bool flag = false;
						foreach (var kv in gd.Refining_Props)
						{
							if (kv.Value > 0)
							{
								flag = true;
							}
						}
						if (!flag)
						{
							continue;
						}
						if (gd.Id == fuZhuangbei.Id)
							continue;
						if (categoriyInt2 != configGoodsEquipType.Categoriy || config2.ToOccupation != configGoodsEquipType.ToOccupation)
							continue;
					}
					else if (m_3_Toggle.value)
					{
						if (fuZhuangbei.EquipAwakeLevel >= gd.EquipAwakeLevel)
							continue;

						if (configGoodsEquipType.SuitID < needJueXingLevel)
							continue;
					}

					categoriyInt = configGoodsEquipType.Categoriy;

					// This uses the same category grouping as above, with the roles reversed: the
					// candidate's category is compared against slot 1's.
					if (categoriyInt >= 11 && categoriyInt <= 24)
					{
						if (categoriyInt2 >= 11 && categoriyInt2 <= 24)
						{
							zhuzhuangbeiTOOccupation = configGoodsEquipType._ToOccupation;
							item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
							if (item != null)
							{
								ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
								ts.delay = 0.3f + index++ * 0.1f;
								ts.enabled = true;
								ts.PlayForward();
							}
						}
					}
					else if (categoriyInt == categoriyInt2)
					{
						item = AddIcon(Global.Data.roleData.GoodsDataList[i]);
						if (item != null)
						{
							ts = item.transform.Find("Parent").gameObject.GetComponent<TweenScale>();
							ts.delay = 0.3f + index++ * 0.1f;
							ts.enabled = true;
							ts.PlayForward();
						}
					}
				}
			}
		}

		// With slot 0 filled and slot 1 empty, mode 2 resets the right-side power label and grid,
		// since they belong to the empty slot.
		if (zhuZhuangbei != null && fuZhuangbei == null)
		{
			ShowPage();

			//进炼
			if (m_2_Toggle.value)
			{
				m_RightZhanLi.SetActive(false);
				m_RightZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
				m_JingLianPropRightGrid.Clear();
			}
		}
		else if (zhuZhuangbei == null && fuZhuangbei != null)
		{
			ShowPage();

			if (m_2_Toggle.value)
			{
				m_LeftZhanLi.SetActive(false);
				m_LeftZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
				m_JingLianPropLeftGrid.Clear();
			}
		}
		else if (zhuZhuangbei == null && fuZhuangbei == null)
		{
			// With both slots empty, the unfiltered list is loaded in place of the filtered one,
			// and mode 2 resets both refining grids.
			LoadEquipList(curSelect);
			if (m_2_Toggle.value)
			{
				m_LeftZhanLi.SetActive(false);
				m_LeftZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
				m_JingLianPropLeftGrid.Clear();
				m_RightZhanLi.SetActive(false);
				m_RightZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
				m_JingLianPropRightGrid.Clear();
			}
		}

		if (m_2_Toggle.value)
		{
			RefreshJianTou(zhuZhuangbei, fuZhuangbei);
		}

		// On tab 0 the slot-1 item can be in the rebuilt list; its row is highlighted so the
		// current pairing stays visible.
		if (isUsing == 0 && equipIcon[1].Length() > 0)
		{
			Server.Data.GoodsData selectedFu = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
			if (selectedFu != null)
			{
				ShowSelectBak(selectedFu.Id);
			}
		}
	}
    #endregion

	/// <summary>
	/// Empties both slots and hides both clear buttons. Unlike ClearEquip, it does not touch the
	/// cost labels, the scroll position or the submit button.
	/// </summary>
	private void InitAllValue()
	{
		for (int i = 0; i < equipIcon.Length; i++)
		{
			equipIcon[i].Clear();
		}
		for (int i = 0; i < clearIcon.Length; i++)
		{
			NGUITools.SetActive(clearIcon[i].gameObject, false);
		}
	}

	/// <summary>
	/// Puts an item into the given slot and refreshes everything that depends on it. The list is
	/// rebuilt against the new slot pair. Slot 0 also sets the cost labels. The refining rows for
	/// the slot are rebuilt, the over-limit state is recalculated, the power labels and arrows are
	/// updated, and the submit button is refreshed. Nothing but the submit refresh runs when the
	/// item has no config.
	/// </summary>
	private void AddEquipGoodsIcon(Server.Data.GoodsData gd, int index, bool grayShow = false, int goodsOwnerType = 0)
	{
		// Placing an item ends the post-result state that AddEquip checks.
		IsSucess = false;
		equipIcon[index].Clear();
		GoodVO config = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
		if (config != null)
		{
			clearIcon[index].gameObject.SetActive(true);
			string iconPath = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(config), "NetImages/GameRes/");
			GoodsIcon icon = GetGoodsIcon(gd);
			icon.SetPartent(equipIcon[index].transform);
			icon.OnMouseButtonUp = delegate(GameObject s)
			{
				TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.LianLuChuanChen, icon.goodsData, true);
			};
			// A selection event whose IDType is 6 on a placed icon removes it from its slot. The
			// list is then refiltered against the item left in the other slot.
			icon.DPSelectedItem = (s, e) =>
			{
				if (e.IDType == 6)
				{
					if (index == 0)
					{
						ClearEquip(0);
						var dargs = new DPSelectedItemEventArgs();
						dargs.ID = 1;
						dargs.FilterType = 1;
						dargs.ZhuZhuangBei = null;
						dargs.FuZhuangBei = equipIcon[1].Length() > 0 ? U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData : null;
						RefreshView(dargs);
					}
					else if (index == 1)
					{
						ClearEquip(1);
						var dargs = new DPSelectedItemEventArgs();
						dargs.ID = 1;
						dargs.FilterType = 1;
						dargs.ZhuZhuangBei = equipIcon[0].Length() > 0 ? U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData : null;
						dargs.FuZhuangBei = null;
						RefreshView(dargs);
					}
				}
			};
			equipIcon[index].Add(icon);

			// The icon is added to its slot before this refresh, so the filter already sees the
			// new pairing.
			var args = new DPSelectedItemEventArgs();
			args.ID = 1;
			args.FilterType = 1;
			args.ZhuZhuangBei = equipIcon[0].Length() > 0 ? U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData : null;
			args.FuZhuangBei = equipIcon[1].Length() > 0 ? U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData : null;
			RefreshView(args);
			NGUITools.SetActive(clearIcon[index].gameObject, true);

			// Costs depend only on the slot-0 item, so only slot 0 calls SetMoney; each slot
			// resets its own grid and power label.
			if (index == 0)
			{
				SetMoney(gd);
				m_JingLianPropLeftGrid.Clear();
				m_LeftZhanLi.SetActive(false);
				m_LeftZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
			}
			else if (index == 1)
			{
				m_JingLianPropRightGrid.Clear();
				m_RightZhanLi.SetActive(false);
				m_RightZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
			}

			//进炼属性
			GameObject jingLianPropItem = null;
			// An item with refining data gets rows showing its values. A configured item without
			// refining data gets the same rows with every value at 0.
			if (icon.goodsData.Refining_Props.Count > 0)
			{
				Server.Data.GoodsData propGoodsData = null;
				GoodVO propGoodsConfig = new GoodVO();
				if (index == 0)
				{
					propGoodsData = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
				}
				else if (index == 1)
				{
					propGoodsData = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
				}
				if (propGoodsData != null)
				{
					propGoodsConfig = ConfigVO<GoodVO>.Instance.GetData(propGoodsData.GoodsID);
				}
				JingLianShuXingVO shuxingConfig = JingLianShuXingVO.GetJingLianShuXingVO(propGoodsConfig.JingLianID);
				// Each ';'-separated entry of JinBiShuXing starts with an attribute key before its
				// first comma; one grid row is added per entry. The row is named after the key
				// because RefreshJianTou parses the name back into the key.
				string[] shuxingList = shuxingConfig.JinBiShuXing.Split(';');
				isYiChu = false;
				for (int i = 0; i < shuxingList.Length; i++)
				{
					if (index == 0)
					{
						jingLianPropItem = NGUITools.AddChild(m_JingLianPropLeftGrid.gameObject, m_PropItem);
					}
					else if (index == 1)
					{
						jingLianPropItem = NGUITools.AddChild(m_JingLianPropRightGrid.gameObject, m_PropItem);
					}
					jingLianPropItem.SetActive(true);
					// Row i of the left grid is read along with row i of this slot's grid, so both
					// grids must list the attributes in the same order and the left grid must
					// already have at least i+1 rows.
					long key = long.Parse(shuxingList[i].Split(',')[0]);
					jingLianPropItem.name = key.ToString();
					RoleTipVO roletipConfig = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(key));
					jingLianPropItem.transform.Find("PropName").GetComponent<UILabel>().text = roletipConfig.Name + ":";
					// When slot 0 is the target, this is the row just added. When slot 1 is the
					// target, it is the matching row for the slot-0 item.
					GameObject leftUpperLimit = m_JingLianPropLeftGrid.GetChild(i).transform.Find("PropUpperLimit").gameObject;
					leftUpperLimit.SetActive(false);
					GameObject itemUpperLimit = jingLianPropItem.transform.Find("PropUpperLimit").gameObject;
					itemUpperLimit.SetActive(false);
					if (propGoodsData != null && propGoodsData.Refining_Props.ContainsKey(key))
					{
						jingLianPropItem.transform.Find("PropValue").GetComponent<UILabel>().text = Global.SafeConvertToInt32(Global.CalcuateDouble(propGoodsData.Refining_Props[key], 0, true).ToString()).ToString();
						if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
						{
							m_JingLianPropLeftGrid.GetChild(i).transform.Find("SpriteJianTou").gameObject.SetActive(true);
							float leftValue = Global.SafeConvertToFloat(m_JingLianPropLeftGrid.GetChild(i).transform.Find("PropValue").GetComponent<UILabel>().text);
							// With both slots filled, a left value above the limit that
							// JingLianLogic.GetPropUpperLimit gives for this slot's item and key
							// marks the pair as over the limit. It shows the limit labels and sets
							// isYiChu, which adds the warning dialog on submit.
							if (leftValue > JingLianLogic.GetPropUpperLimit(propGoodsData, key))
							{
								isYiChu = true;
								leftUpperLimit.SetActive(true);
								leftUpperLimit.GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_CHAOGUOSHANGXIAN431"));
								itemUpperLimit.SetActive(true);
								itemUpperLimit.GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), (int)propGoodsData.Refining_Props[key]);
							}
						}
					}
					else
					{
						jingLianPropItem.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
					}
				}
			}
			else if (config.JingLianID >= 0 && gd.Refining_Props.Count == 0)
			{
				// The same row layout is built with all values at 0, so a slot-1 item without
				// refining data can still be checked against the left values.
				UIGrid propGrid = null;
				GoodVO gdConfig = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
				JingLianShuXingVO shuxingConfig = JingLianShuXingVO.GetJingLianShuXingVO(gdConfig.JingLianID);
				string[] shuxingList = shuxingConfig.JinBiShuXing.Split(';');
				isYiChu = false;
				for (int i = 0; i < shuxingList.Length; i++)
				{
					if (index == 0)
					{
						propGrid = m_JingLianPropLeftGrid;
						jingLianPropItem = NGUITools.AddChild(propGrid.gameObject, m_PropItem);
					}
					else if (index == 1)
					{
						propGrid = m_JingLianPropRightGrid;
						jingLianPropItem = NGUITools.AddChild(propGrid.gameObject, m_PropItem);
					}
					jingLianPropItem.SetActive(true);
					int key = Convert.ToInt32(shuxingList[i].Split(',')[0]);
					jingLianPropItem.name = key.ToString();
					RoleTipVO roletipConfig = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(key));
					jingLianPropItem.transform.Find("PropName").GetComponent<UILabel>().text = roletipConfig.Name + ":";
					jingLianPropItem.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
					GameObject leftUpperLimit = m_JingLianPropLeftGrid.GetChild(i).transform.Find("PropUpperLimit").gameObject;
					leftUpperLimit.SetActive(false);
					GameObject itemUpperLimit = jingLianPropItem.transform.Find("PropUpperLimit").gameObject;
					itemUpperLimit.SetActive(false);
					if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
					{
						m_JingLianPropLeftGrid.GetChild(i).transform.Find("SpriteJianTou").gameObject.SetActive(true);
						float leftValue = Global.SafeConvertToFloat(m_JingLianPropLeftGrid.GetChild(i).transform.Find("PropValue").GetComponent<UILabel>().text);
						if (leftValue > JingLianLogic.GetPropUpperLimit(gd, key))
						{
							isYiChu = true;
							leftUpperLimit.SetActive(true);
							leftUpperLimit.GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_CHAOGUOSHANGXIAN431"));
							itemUpperLimit.SetActive(true);
							itemUpperLimit.GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), JingLianLogic.GetPropUpperLimit(gd, key));
						}
					}
				}
			}

			//战力
			Server.Data.GoodsData zhuGoodsData = null;
			Server.Data.GoodsData fuGoodsData = null;
			int zhanli = 0;
			// JingLianLogic.IsAllPropMax is called for its out value only; that value is shown as
			// each filled slot's power figure.
			if (equipIcon[0].Length() > 0)
			{
				zhuGoodsData = U3DUtils.AS<GoodsIcon>(equipIcon[0][0]).goodsData;
				JingLianLogic.IsAllPropMax(zhuGoodsData, out zhanli);
				m_LeftZhanLi.gameObject.SetActive(true);
				m_LeftZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = zhanli.ToString();
			}
			if (equipIcon[1].Length() > 0)
			{
				fuGoodsData = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
				JingLianLogic.IsAllPropMax(fuGoodsData, out zhanli);
				m_RightZhanLi.gameObject.SetActive(true);
				m_RightZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = zhanli.ToString();
			}
			// The grids are repositioned after all rows are added, so the new children are laid
			// out once.
			RefreshJianTou(zhuGoodsData, fuGoodsData);
			m_JingLianPropLeftGrid.Reposition();
			m_JingLianPropRightGrid.Reposition();
		}
		RefreshChuanChengBtn();
	}

	//刷新箭头
	private void RefreshJianTou(Server.Data.GoodsData zhuGoodsData, Server.Data.GoodsData fuGoodsData)
	{
		// Shows a comparison arrow on each left-grid row, which must have the arrow sprite as
		// child index 3. With no slot-1 item, every arrow is hidden.
		if (fuGoodsData == null)
		{
			var listLeft = m_JingLianPropLeftGrid.GetChildList();
			for (int i = 0; i < listLeft.Count; i++)
			{
				var spArrow = listLeft[i].GetChild(3).GetComponent<UISprite>();
				spArrow.gameObject.SetActive(false);
			}
			return;
		}

		var listLeft1 = m_JingLianPropLeftGrid.GetChildList();

		for (int i = 0; i < listLeft1.Count; i++)
		{
			// The row name is the attribute key set when the row was built; missing keys count as
			// 0 for either item.
			int key = int.Parse(listLeft1[i].name);
			double zhuValue = 0;
			double fuValue = 0;

			if (zhuGoodsData != null && zhuGoodsData.Refining_Props != null)
				zhuGoodsData.Refining_Props.TryGetValue(key, out zhuValue);

			if (fuGoodsData != null && fuGoodsData.Refining_Props != null)
				fuGoodsData.Refining_Props.TryGetValue(key, out fuValue);

			var spArrow = listLeft1[i].GetChild(3).GetComponent<UISprite>();

			// A slot-0 value of 120 against 80 shows "up", 80 against 120 shows "down", and equal
			// values hide the arrow.
			if (zhuValue != fuValue)
			{
				spArrow.spriteName = zhuValue > fuValue ? "up" : "down";

				spArrow.gameObject.SetActive(true);
			}
			else
			{
				spArrow.gameObject.SetActive(false);
			}


		}
	}
	/// <summary>
	/// Writes the three cost labels for an item and stores the premium cost in NeedMoney. A label
	/// turns red through inline color markup when its cost is more than the balance it is checked
	/// against.
	/// </summary>
	private void SetMoney(Server.Data.GoodsData gd)
	{
		int zhuCost = 0;
		if (RadioIndex == 0)
		{
			zhuCost = Global.GetChuanchengMoney(gd.Forge_level, 0);
		}
		else if (RadioIndex == 1)
		{
			zhuCost = Global.GetChuanchengMoney(gd.Forge_level, 1);
		}


		// The coin cost depends only on forge level and is always shown against Money1, whichever
		// currency toggle is on.
		int jinbiCost = Global.GetChuanchengMoney(gd.Forge_level, 0);

		if (jinbiCost > Global.Data.roleData.Money1)
		{
			m_xiaohaojinbiNum.text = "[f94f4f]" + jinbiCost + "[-]";
		}
		else
		{
			m_xiaohaojinbiNum.text = jinbiCost + "";
		}



		int ccost = 0;
		// Mode 0 uses the forge-level table. Mode 1 takes the second comma field of
		// InheritanceCost for the item's append level, and stays 0 at append level 0. Mode 2 uses
		// the cost table indexed by SuitID. Mode 3 takes the second field of the item's awakening
		// cost, or the whole value when it has no comma.
		if (m_0_Toggle.value)
		{
			ccost = Global.GetChuanchengMoney(gd.Forge_level, 1);
		}
		else if (m_1_Toggle.value)
		{
			if (gd.AppendPropLev > 0)
			{
				EquipZhuiJiaVO vo = EquipZhuiJiaVO.GetEquipZhuiJiaVO(gd.AppendPropLev);
				if (vo != null)
				{
					ccost = System.Convert.ToInt32(vo.InheritanceCost.Split(',')[1]);
				}
			}
		}
		else if (m_2_Toggle.value)
		{
			GoodVO goodConfig = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
			ccost = GetJingLianChuanchengCost(goodConfig.SuitID);
		}
		else if (m_3_Toggle.value)
		{
			if (gd != null)
			{
				string costValue = EquipAwakenData.GetChuanChengCost(gd);
				if (costValue != null)
				{
					if (costValue.Contains(","))
					{
						string[] costValues = costValue.Split(',');
						if (costValues != null && costValues.Length > 1)
						{
							int.TryParse(costValues[1], out ccost);
						}
					}
					else
					{
						int.TryParse(costValue, out ccost);
					}
				}
			}
		}
		if (ccost > Global.Data.roleData.UserMoney)
		{
			m_xiaohaozuanshiNum.text = "[f94f4f]" + ccost + "[-]";
		}
		else
		{
			m_xiaohaozuanshiNum.text = ccost + "";
		}



		// The label shown next to the currency icon turns red only when the cost is more than
		// UserMoney plus Gold.
		if (ccost > Global.Data.roleData.UserMoney + Global.Data.roleData.Gold)
		{
			m_HuoBiNum.text = "[f94f4f]" + ccost + "[-]";
		}
		else
		{
			m_HuoBiNum.text = ccost + "";
		}



		// StartChuancheng and SetChuanChen read this value, so it must be updated whenever slot 0
		// or the mode changes.
		NeedMoney = ccost;
	}

	/// <summary>
	/// Reads the JingLianChuanChengZhuanShi system parameter as a comma-separated int array and
	/// indexes it from 1. A level of 3 returns the third entry, and a level past the end of the
	/// array returns 0.
	/// </summary>
	public static int GetJingLianChuanchengCost(int equipLevel)
	{
		int[] config = ConfigSystemParam.GetSystemParamIntArrayByName("JingLianChuanChengZhuanShi", ',');
		if (config.Length >= equipLevel)
		{
			return config[equipLevel - 1];
		}
		return 0;
	}

	/// <summary>
	/// Called with the result and the two items returned after a request. It puts both items back
	/// in their slots, rebuilds the list, rebuilds the right refining grid from the new slot-1
	/// values, and refreshes the arrows for the new pair.
	/// </summary>
	public void OnEquipInheritCompleted(int result, Server.Data.GoodsData leftGoodsData, Server.Data.GoodsData rightGoodsData)
	{
		SwitchEffect(0);

		string leftName = GoodsManager.GetGoodsNameByID(leftGoodsData.GoodsID);
		string rightName = GoodsManager.GetGoodsNameByID(rightGoodsData.GoodsID);

		// Both slots are emptied first, so AddEquipGoodsIcon fills each slot from scratch with the
		// returned copies.
		InitAllValue();
		AddEquipGoodsIcon(leftGoodsData, 0);
		AddEquipGoodsIcon(rightGoodsData, 1);

		SelectTab(curSelect);
		// Results 1 and 2 reload the unfiltered list and set IsSucess, so the next placement
		// clears these result items first.
		if (result == 1 || result == 2)
		{
			var args = new DPSelectedItemEventArgs();
			args.ID = 0;
			RefreshView(args);
			IsSucess = true; //传承成功，下次从左边放入物品的时候，去掉右侧所有格子的值。
		}

		RefreshChuanChengBtn();
		// If either returned item has Using above 0, the leader's body is reloaded so the scene
		// shows the updated items.
		if (leftGoodsData.Using > 0 || rightGoodsData.Using > 0)
			Global.Data.GameScene.Leader.LoadRoleBody();

		SetJingLianPropShow();


		//箭头刷新
		RefreshJianTou(leftGoodsData, rightGoodsData);
	}
	//进炼转换
	public void SetJingLianPropShow()
	{
		// Sets the left grid's values and power label to "0", then rebuilds the right grid and
		// power label from the slot-1 item, listing every attribute in JinBiShuXing and showing 0
		// for keys the item lacks. It also clears isYiChu.
		for (int i = 0; i < m_JingLianPropLeftGrid.transform.childCount; i++)
		{
			m_JingLianPropLeftGrid.transform.GetChild(i).Find("PropValue").GetComponent<UILabel>().text = "0";
		}
		m_JingLianPropRightGrid.Clear();
		m_LeftZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = "0";

		GameObject jingLianPropItem = null;
		Server.Data.GoodsData newGoodsData = new Server.Data.GoodsData();
		GoodVO newGoodsConfig = new GoodVO();
		
		// The slot-1 item is used only when both slots are filled; otherwise the freshly created
		// GoodsData and GoodVO are used.
		if (equipIcon[0].Length() > 0 && equipIcon[1].Length() > 0)
		{
			newGoodsData = U3DUtils.AS<GoodsIcon>(equipIcon[1][0]).goodsData;
			newGoodsConfig = ConfigVO<GoodVO>.Instance.GetData(newGoodsData.GoodsID);
		}
		var e = newGoodsData.Refining_Props.GetEnumerator();
		JingLianShuXingVO jinbishuxingConfig = JingLianShuXingVO.GetJingLianShuXingVO(newGoodsConfig.JingLianID);
		string[] jinbiList = jinbishuxingConfig.JinBiShuXing.Split(';');
		isYiChu = false;
		// Row names are the attribute keys, as in AddEquipGoodsIcon, so RefreshJianTou can match
		// rows between the grids.
		for (int i = 0; i < jinbiList.Length; i++)
		{
			jingLianPropItem = NGUITools.AddChild(m_JingLianPropRightGrid.gameObject,m_PropItem);
			jingLianPropItem.SetActive(true);
			//名称
			int key = Convert.ToInt32(jinbiList[i].Split(',')[0]);
			jingLianPropItem.name = key.ToString();
			RoleTipVO roletipConfig = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(key));
			jingLianPropItem.transform.Find("PropName").GetComponent<UILabel>().text = roletipConfig.Name + ":";
			//数值
			if (newGoodsData.Refining_Props.ContainsKey(key))
			{
				jingLianPropItem.transform.Find("PropValue").GetComponent<UILabel>().text = newGoodsData.Refining_Props[key].ToString();
			}
			else
			{
				jingLianPropItem.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
			}
		}

		int zhanli = 0;
		JingLianLogic.IsAllPropMax(newGoodsData, out zhanli);
		m_RightZhanLi.transform.Find("PropValue").GetComponent<UILabel>().text = zhanli.ToString();

		m_JingLianPropRightGrid.Reposition();
	}


	public void SetLeftAndRightJianLianProp(int index)
	{
	}
}
