/*
 * A full-screen window where the player picks a worn or bagged item, sees each of its JingLian
 * attributes against a config limit, and sends JingLian, save and cost-type messages to the
 * server, with an optional timed auto mode. InitializeComponent looks up the widgets, wires the
 * handlers and opens the worn tab. The tab handlers build a sorted row list on the right, and
 * clicking a row (ItemPrefabClick) sets the static nowJingLianGoods and calls SetLeftData, which
 * redraws the attribute rows, costs and buttons. The static fields nowJingLianGoods, nowCostType
 * and ServerData are shared with the public static helpers IsAllPropMax, GetPropUpperLimit,
 * InCondition and SetAutoJingLianProp. Update handles the flagged reply after a 0.6 second delay
 * and, in auto mode, sends one message every 0.4 seconds while InCondition holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Window logic on top of TMUIBase. InitializeComponent looks widgets up with string literals equal
/// to the n_ constants below, so renaming a widget in the prefab means changing both places.
/// </summary>
public class JingLianLogic : TMUIBase
{
	/// <summary>
	/// Widget names in the loaded prefab, matching the literals passed to GetToggle, GetTMButton,
	/// GetGameObject, GetGrid and GetLabel.
	/// </summary>
	protected const string n_toggle = "toggle";

	protected const string n_ChuanDaiBtn = "ChuanDaiBtn";

	protected const string n_BeiBaoBtn = "BeiBaoBtn";

	protected const string n_ItemPrefab = "ItemPrefab";

	protected const string n_ItemPrefabGrid = "ItemPrefabGrid";

	protected const string n_MainGoodsGrid = "MainGoodsGrid";

	protected const string n_CaiLiaoGrid = "CaiLiaoGrid";

	protected const string n_JingLianBtn = "JingLianBtn";

	protected const string n_KeDuLine = "KeDuLine";

	protected const string n_BianKuang = "BianKuang";

	protected const string n_ZhuiJia_effect = "ZhuiJia_effect";

	protected const string n_FullLvSprite = "FullLvSprite";

	protected const string n_AttributePanel = "AttributePanel";

	protected const string n_DetailShowBtn = "DetailShowBtn";

	protected const string n_QieHuan = "QieHuan";

	protected const string n_ConsumeGold = "ConsumeGold";

	protected const string n_ConsumeDiamond = "ConsumeDiamond";

	protected const string n_AutoJingLianBtn = "AutoJingLianBtn";

	protected const string n_ZhanDouLiValue = "ZhanDouLiValue";

	protected const string n_PropItem = "PropItem";

	protected const string n_PropGrid = "PropGrid";

	protected const string n_SaveBtn = "SaveBtn";

	protected const string n_ZhanDouLi = "ZhanDouLi";

	protected const string n_CloseRemovePK_Button = "CloseRemovePK_Button";

	protected const string n_DaoJuBuZuPanel_Button = "DaoJuBuZuPanel_Button";

	protected const string n_isDontShowToggle = "isDontShowToggle";

	protected const string n_DaoJuBuZuPanel = "DaoJuBuZuPanel";

	protected const string n_NoJingLianGoods = "NoJingLianGoods";

	protected const string n_LevelEffect = "LevelEffect";

	protected const string n_MsgBoxCost_Label = "MsgBoxCost_Label";

	/// <summary>
	/// Widget references filled by InitializeComponent. They stay null until the prefab has loaded,
	/// and every handler here dereferences them without checks.
	/// </summary>
	protected UIToggle m_toggle;

	protected UIToggle m_ChuanDaiBtn;

	protected UIToggle m_BeiBaoBtn;

	public TMButton m_QieHuan;

	protected GameObject m_ItemPrefab;

	public UIGrid m_ItemPrefabGrid;

	protected UIGrid m_MainGoodsGrid;

	protected UIGrid m_CaiLiaoGrid;

	protected TMButton m_JingLianBtn;

	protected GameObject m_KeDuLine;

	public GameObject m_ZhuiJia_effect;

	public GameObject m_FullLvSprite;

	public GameObject m_AttributePanel;

	public TMButton m_DetailShowBtn;

	protected GameObject m_ConsumeGold;

	protected GameObject m_ConsumeDiamond;

	protected TMButton m_AutoJingLianBtn;

	protected UILabel m_ZhanDouLiValue;

	protected GameObject m_PropItem;

	protected UIGrid m_PropGrid;

	protected TMButton m_SaveBtn;

	protected GameObject m_ZhanDouLi;

	protected TMButton m_CloseRemovePK_Button;

	protected TMButton m_DaoJuBuZuPanel_Button;

	protected UIToggle m_isDontShowToggle;

	protected GameObject m_DaoJuBuZuPanel;

	protected GameObject m_NoJingLianGoods;

	public GameObject m_LevelEffect;

	protected UILabel m_MsgBoxCost_Label;

	/// <summary>
	/// The item shown on the left. It is static so that InCondition and the other static helpers
	/// can read it. It starts as an empty GoodsData, and ItemPrefabClick points it at an entry of
	/// roleData.GoodsDataList by reference, so resetting its Refining_NoSave_Props also changes
	/// that inventory entry.
	/// </summary>
	private static GoodsData nowJingLianGoods = new GoodsData();

	/// <summary>
	/// -1 means no item is selected. The two JingLian buttons only show a hint in that case.
	/// SetLeftData overwrites it with nowJingLianGoods.Id.
	/// </summary>
	private long nowID = -1L;

	/// <summary>
	/// Id of the selected item as text, read from the name of the clicked row's first child.
	/// isNowGoodsMaxProp runs long.Parse on it, so it must hold a number by then.
	/// </summary>
	public string nowName = string.Empty;

	/// <summary>
	/// When false, PlayAnimation skips the grow-in tween once and sets this back to true.
	/// </summary>
	public bool g_PlayAnim = true;

	/// <summary>
	/// Id of the row whose BianKuang border is lit. ItemPrefabClick switches that border off before
	/// lighting the new row. 0 means none is lit.
	/// </summary>
	private long LastItemID;

	/// <summary>
	/// Cost type, sent with every JingLian message. ConsumeGold_Click sets 1, which pairs with
	/// NeedJinBi and JinBiShuXing. ConsumeDiamond_Click sets 2, which pairs with NeedZuanShi and
	/// ZuanShiShuXing. SinglePropIsMax picks its limit table by this value. It is static, so
	/// InitializeComponent resets it to 1 on every load.
	/// </summary>
	private static int nowCostType = 1;

	/// <summary>
	/// The tab object last built. A tab handler returns at once when its own tab is current, unless
	/// isReFresh is set. m_QieHuan_Click clears this field to force a rebuild.
	/// </summary>
	public GameObject NowList;

	/// <summary>
	/// Set true to make a tab handler rebuild even when its tab is already current. The handler
	/// clears it after rebuilding.
	/// </summary>
	public bool isReFresh;

	/// <summary>
	/// Either 0 or 1, flipped by m_QieHuan_Click. In SelectEquip, 0 lists items by category and 1
	/// lists only items EquipManager.IsMountEquip accepts.
	/// </summary>
	private int nowZhuiJiaType;

	/// <summary>
	/// True while auto mode runs. Update only sends automatic messages in this state, and selecting
	/// an item, switching cost type or toggling m_toggle sets it to false.
	/// </summary>
	private bool isAutoState;

	/// <summary>
	/// Last result object. refiningType chooses where SetLeftData takes the deltas from, and props
	/// holds a delta per attribute id. It is static so that SetAutoJingLianProp can fold props into
	/// an item. InitializeComponent sets it to null and ItemPrefabClick replaces it with a new
	/// RefiningResult.
	/// </summary>
	public static RefiningResult ServerData = null;

	public static float allValue = 0f;

	/// <summary>
	/// Public flag that Update reads and clears. Once it is set and msgBackTimer passes 0.6
	/// seconds, Update empties ServerData.props, redraws the left side and sets isDown so auto mode
	/// may send again.
	/// </summary>
	public bool isJingLianMsgBack;

	/// <summary>
	/// Gate for auto mode. Update sends one message while this is true and then clears it, so the
	/// next send waits until the reply path in Update sets it again. AutoJingLianAction sets it to
	/// the new mode, so the first send needs no reply.
	/// </summary>
	private bool isDown;

	/// <summary>
	/// Which action the confirm panel's button resumes: 0 runs a single JingLianAction (set by
	/// m_JingLianBtn_Click), 1 toggles auto mode (set by SetAutoJingLianState).
	/// </summary>
	private int JingLianTipsType;

	/// <summary>
	/// Row last clicked. RefreshSelectItemState updates its JingLianTag.
	/// </summary>
	private GameObject LastClickRightItem;

	/// <summary>
	/// Rows built by SelectEquip, still unsorted. ItemPrefabClick scans it to find the row whose
	/// border must be switched off.
	/// </summary>
	private ListView<SortObj> SortObjList = new ListView<SortObj>();

	/// <summary>
	/// Rows in display order, parallel to RightDataItems: index i of one list belongs to index i of
	/// the other.
	/// </summary>
	private List<GameObject> RightPrefabItems = new List<GameObject>();

	/// <summary>
	/// Inventory entries in the same order as RightPrefabItems. RefreshSelectItemState only walks
	/// both lists when their counts match.
	/// </summary>
	private List<GoodsData> RightDataItems = new List<GoodsData>();

	/// <summary>
	/// Adds frame time on every frame, even when no reply is flagged. After a long idle the next
	/// flagged reply is therefore handled on the very next frame.
	/// </summary>
	private float msgBackTimer;

	/// <summary>
	/// Grows only while auto mode waits with isDown set, and is reset after each send at 0.4
	/// seconds.
	/// </summary>
	private float autoSendTimer;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_JingLian;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	/// <summary>
	/// Calling Open on a window that is already open closes it first, so the window is loaded again
	/// from UIConst.UI_JingLian_Path before OpenForm runs.
	/// </summary>
	public override void Open()
	{
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_JingLian_Path);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public override void Close()
	{
		base.Close();
	}

	/// <summary>
	/// Runs after the prefab has loaded and closes the window if loading failed. It must look up
	/// every widget before the closing calls, because SetQieHuanHongDian and m_ChuanDaiBtn_Click
	/// use them. It also resets the static state left from an earlier opening: auto mode off, cost
	/// type 1, no ServerData, group 0. The DaoJuBuZuPanel background child hides the panel when
	/// clicked.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
		m_toggle = GetToggle("toggle");
		UIEventListener.Get(m_toggle.gameObject).onClick = Toggle_Click;
		m_ChuanDaiBtn = GetToggle("ChuanDaiBtn");
		m_BeiBaoBtn = GetToggle("BeiBaoBtn");
		m_QieHuan = GetTMButton("QieHuan");
		m_ConsumeGold = GetGameObject("ConsumeGold");
		UIEventListener.Get(m_ConsumeGold).onClick = ConsumeGold_Click;
		m_ConsumeDiamond = GetGameObject("ConsumeDiamond");
		UIEventListener.Get(m_ConsumeDiamond).onClick = ConsumeDiamond_Click;
		m_AutoJingLianBtn = GetTMButton("AutoJingLianBtn");
		m_AutoJingLianBtn.MouseLeftButtonUp = AutoJingLianBtn_Click;
		m_ZhanDouLiValue = GetLabel("ZhanDouLiValue");
		m_PropItem = GetGameObject("PropItem");
		m_PropGrid = GetGrid("PropGrid");
		bool flag = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip, false, false);
		if (!flag)
		{
            m_QieHuan.gameObject.SetActive(false);
		}
		m_ItemPrefab = GetGameObject("ItemPrefab");
		m_JingLianBtn = GetTMButton("JingLianBtn");
		m_JingLianBtn.AudioName = UIAudioName.SpecailAudio;
		m_JingLianBtn.MouseLeftButtonUp = m_JingLianBtn_Click;
		m_ItemPrefabGrid = GetGrid("ItemPrefabGrid");
		m_MainGoodsGrid = GetGrid("MainGoodsGrid");
		m_CaiLiaoGrid = GetGrid("CaiLiaoGrid");
		m_KeDuLine = GetGameObject("KeDuLine");
		m_ZhuiJia_effect = GetGameObject("ZhuiJia_effect");
		m_FullLvSprite = GetGameObject("FullLvSprite");
		m_AttributePanel = GetGameObject("AttributePanel");
		m_DetailShowBtn = GetTMButton("DetailShowBtn");
		m_DetailShowBtn.MouseLeftButtonUp = delegate
		{
			ShowAttributePanel();
		};
		m_SaveBtn = GetTMButton("SaveBtn");
		m_SaveBtn.MouseLeftButtonUp = SaveBtn_Click;
		m_ZhanDouLi = GetGameObject("ZhanDouLi");
		m_CloseRemovePK_Button = GetTMButton("CloseRemovePK_Button");
		m_CloseRemovePK_Button.MouseLeftButtonUp = CloseRemovePK_Button_Click;
		m_DaoJuBuZuPanel_Button = GetTMButton("DaoJuBuZuPanel_Button");
		m_DaoJuBuZuPanel_Button.MouseLeftButtonUp = m_DaoJuBuZuPanel_Button_Click;
		m_isDontShowToggle = GetToggle("isDontShowToggle");
		m_isDontShowToggle.value = AldaRix.GameEngine.Logic.Global.Data.JingLianTips;
		UIEventListener.Get(m_isDontShowToggle.gameObject).onClick = isDontShowToggle_Click;
		m_DaoJuBuZuPanel = GetGameObject("DaoJuBuZuPanel");
		m_NoJingLianGoods = GetGameObject("NoJingLianGoods");
		m_LevelEffect = GetGameObject("LevelEffect");
		m_MsgBoxCost_Label = GetLabel("MsgBoxCost_Label");
		if ((bool)m_DaoJuBuZuPanel)
		{
			GameObject bgObj = m_DaoJuBuZuPanel.transform.FindChild("bg (1)").gameObject;
			UIEventListener.Get(bgObj).onClick = delegate
			{
				m_DaoJuBuZuPanel.SetActive(false);
			};
		}
		isAutoState = false;
		nowCostType = 1;
		ServerData = null;
		nowZhuiJiaType = 0;
		UIEventListener.Get(m_ChuanDaiBtn.gameObject).onClick = m_ChuanDaiBtn_Click;
		UIEventListener.Get(m_BeiBaoBtn.gameObject).onClick = m_BeiBaoBtn_Click;
		UIEventListener.Get(m_QieHuan.gameObject).onClick = m_QieHuan_Click;
		SetQieHuanHongDian();
		m_ChuanDaiBtn_Click(m_ChuanDaiBtn.gameObject);
	}

	/// <summary>
	/// Layout tweaks for the loaded prefab: row height of the attribute note grid, clip size of the
	/// PropGrid panel, and size and position of JingLianTag. m_ItemPrefab is the template that
	/// SelectEquip clones, so the tag change carries into every row. The method reads fields set by
	/// InitializeComponent.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		GetGameObject("AttributeGrid", m_AttributePanel).GetComponent<UIGrid>().cellHeight = 60.0f;
        m_PropGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0.0f, 0.0f, 520f, 136f);
		m_ItemPrefab.transform.Find("JingLianTag").GetComponent<UISprite>().width = 100;
		m_ItemPrefab.transform.Find("JingLianTag").localPosition = new Vector3(138.0f, 35f, 0.0f);
	}

	/// <summary>
	/// Stores the toggle in Global.Data.JingLianTips. When that is true, m_JingLianBtn_Click and
	/// SetAutoJingLianState skip the confirm panel.
	/// </summary>
	private void isDontShowToggle_Click(GameObject go)
	{
		AldaRix.GameEngine.Logic.Global.Data.JingLianTips = m_isDontShowToggle.value;
	}

	/// <summary>
	/// Confirm button of the panel: it hides the panel, then resumes the action recorded in
	/// JingLianTipsType.
	/// </summary>
	private void m_DaoJuBuZuPanel_Button_Click(GameObject sender)
	{
		if (JingLianTipsType == 0)
		{
			m_DaoJuBuZuPanel.SetActive(false);
			JingLianAction();
		}
		else
		{
			m_DaoJuBuZuPanel.SetActive(false);
			SetAutoJingLianAction();
		}
	}

	/// <summary>
	/// Cancel button of the panel: it hides the panel and sends nothing.
	/// </summary>
	private void CloseRemovePK_Button_Click(GameObject sender)
	{
		m_DaoJuBuZuPanel.SetActive(false);
	}

	/// <summary>
	/// Sends the save message for nowID only while the item has unsaved deltas in
	/// Refining_NoSave_Props. With none, the click does nothing.
	/// </summary>
	private void SaveBtn_Click(GameObject sender)
	{
		if (nowJingLianGoods.Refining_NoSave_Props.Count > 0)
		{
			AldaRix.GameEngine.Network.GameInstance.Game.JingLianSendSendMsg(nowID);
		}
	}

	/// <summary>
	/// Checks run before auto mode is toggled. With no item selected it shows a hint. With any cost
	/// type other than 1 and UserMoney below NeedZuanShi it opens the NeedYuanBao guide. With fewer
	/// held material items than needed it opens that item's guide.
	/// </summary>
	private void AutoJingLianBtn_Click(GameObject sender)
	{
		if (nowID != -1)
		{
			GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
			JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
			// NeedGoods is read as "itemId,count". For example "1001,3" needs three of item 1001.
			// Both fields go through Convert.ToInt32, which throws on text that is not a number.
			int goodID = Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[0]);
			if (nowCostType != 1 && jingLianShuXingVO.NeedZuanShi > AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney)
			{
				Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null);
			}
			else if (GoodsManager.GetTotalGoodsCountByID(goodID) < Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[1]))
			{
				Super.ShowGuideWindow(goodID, null);
			}
			else
			{
				SetAutoJingLianState();
			}
		}
		else
		{
			Super.HintMainText(TMLocalization.Get("STR_QINGXIANFANGRUZHUANGBEI4675"));
		}
	}

	/// <summary>
	/// Toggles auto mode at once when JingLianTips is set or auto mode is already running, so
	/// stopping never asks for confirmation. Otherwise it shows the confirm panel and records type
	/// 1, so the panel's button starts auto mode.
	/// </summary>
	private void SetAutoJingLianState()
	{
		if (AldaRix.GameEngine.Logic.Global.Data.JingLianTips)
		{
			SetAutoJingLianAction();
			return;
		}
		if (isAutoState)
		{
			SetAutoJingLianAction();
			return;
		}
		m_DaoJuBuZuPanel.SetActive(true);
		// The panel repeats the diamond CostNum text that SetLeftData wrote last.
		m_MsgBoxCost_Label.text = m_ConsumeDiamond.transform.Find("CostNum").GetComponent<UILabel>().text;
		JingLianTipsType = 1;
	}

	private void SetAutoJingLianAction()
	{
		if (!isAutoState)
		{
			AutoJingLianAction();
		}
		else
		{
			AutoJingLianAction();
		}
	}

	/// <summary>
	/// Flips auto mode and mirrors it into isDown. Turning on therefore lets Update send after 0.4
	/// seconds, and turning off leaves no send pending. The SelectCangku child marks the active
	/// state on the button.
	/// </summary>
	private void AutoJingLianAction()
	{
		isAutoState = !isAutoState;
		isDown = isAutoState;
        m_AutoJingLianBtn.transform.Find("SelectCangku").gameObject.SetActive(isAutoState);
		RefreshAutoBtnState(isAutoState);
	}

	/// <summary>
	/// Turning off discards the item's unsaved deltas and ServerData.props, then redraws so the
	/// left side shows only saved values. Turning on only relabels the button. The off branch
	/// writes ServerData.props directly, so ServerData must be non-null, as ItemPrefabClick leaves
	/// it.
	/// </summary>
	private void RefreshAutoBtnState(bool _isAutoState)
	{
		if (!_isAutoState)
		{
			nowJingLianGoods.Refining_NoSave_Props = new Dictionary<long, double>();
            m_AutoJingLianBtn.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZIDONGJINGLIAN94");
			ServerData.props = new Dictionary<long, double>();
			SetLeftData();
		}
		else
		{
            m_AutoJingLianBtn.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>().text = TMLocalization.Get("STR_TINGZHIJINGLIAN443");
		}
	}

	/// <summary>
	/// Changing m_toggle stops auto mode, drops the server deltas and redraws. JingLianAction sends
	/// m_toggle as the third argument of DoJingLianSendMsg: 1 when on, 0 when off.
	/// </summary>
	private void Toggle_Click(GameObject go)
	{
		isAutoState = false;
		if (ServerData != null && ServerData.props != null)
		{
			ServerData.props = new Dictionary<long, double>();
		}
		SetLeftData();
	}

	/// <summary>
	/// Switches to cost type 1 and tells the server. It stops auto mode, drops server deltas and
	/// redraws. Because SinglePropIsMax reads its limits from the table picked by nowCostType, the
	/// max state and the displayed zhanLi can change with the cost type. The final call recomputes
	/// the buttons from isNowGoodsMaxProp.
	/// </summary>
	private void ConsumeGold_Click(GameObject go)
	{
		nowCostType = 1;
		AldaRix.GameEngine.Network.GameInstance.Game.JingLianBindSendMsg(nowCostType);
		isAutoState = false;
		if (ServerData != null && ServerData.props != null)
		{
			ServerData.props = new Dictionary<long, double>();
		}
		SetLeftData();
		SetJingLianBtnState(isNowGoodsMaxProp());
	}

	/// <summary>
	/// Switches to cost type 2 and tells the server. It then stops auto mode, drops server deltas
	/// and redraws with the ZuanShiShuXing limits.
	/// </summary>
	private void ConsumeDiamond_Click(GameObject go)
	{
		nowCostType = 2;
		AldaRix.GameEngine.Network.GameInstance.Game.JingLianBindSendMsg(nowCostType);
		isAutoState = false;
		if (ServerData != null && ServerData.props != null)
		{
			ServerData.props = new Dictionary<long, double>();
		}
		SetLeftData();
	}

	/// <summary>
	/// Finds the inventory entry whose Id equals nowName and asks IsAllPropMax about it. The loop
	/// does not stop at a match, so the last matching entry wins. It returns false when the global
	/// data or the entry is missing. long.Parse throws if nowName is empty or not a number.
	/// </summary>
	private bool isNowGoodsMaxProp()
	{
		bool result = false;
		if (AldaRix.GameEngine.Logic.Global.Data != null && AldaRix.GameEngine.Logic.Global.Data.roleData != null && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
		{
			long id = long.Parse(nowName);
			List<GoodsData> goodsDataList = AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList;
			GoodsData goodsData = null;
			for (int i = 0; i < goodsDataList.Count; i++)
			{
				if (id == goodsDataList[i].Id)
				{
					goodsData = goodsDataList[i];
				}
			}
			if (goodsData != null)
			{
				int allZhanLi = -1;
				result = IsAllPropMax(goodsData, out allZhanLi);
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the worn tab from entries with Using == 1, sorted by SortFunction. It selects the
	/// first row when the left side is empty, or when the item shown there belongs to the other
	/// group (IsMountEquip disagrees with nowZhuiJiaType). If there are no rows in those cases,
	/// SeverBackData shows the empty state. A null GoodsDataList also leads to the empty state.
	/// </summary>
	public void m_ChuanDaiBtn_Click(GameObject obj)
	{
		// Clicking the tab that is already current does nothing unless isReFresh asks for a
		// rebuild.
		if (NowList != null && NowList.name == "ChuanDaiBtn" && !isReFresh)
		{
			return;
		}
		SetTabActive(obj);
		NowList = obj;
        m_ItemPrefabGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		ClearItemPrefabGrid();
		if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
		{
			SortObjList.Clear();
			SelectEquip(1);
			SortFunction(SortObjList);
			if (m_ItemPrefabGrid.transform.childCount > 0)
			{
				if (m_MainGoodsGrid.transform.childCount <= 0)
				{
					ItemPrefabClick(m_ItemPrefabGrid.transform.GetChild(0).gameObject);
				}
				else if (nowZhuiJiaType == 1 && !EquipManager.IsMountEquip(nowJingLianGoods))
				{
					ItemPrefabClick(m_ItemPrefabGrid.transform.GetChild(0).gameObject);
				}
				else if (nowZhuiJiaType == 0 && EquipManager.IsMountEquip(nowJingLianGoods))
				{
					ItemPrefabClick(m_ItemPrefabGrid.transform.GetChild(0).gameObject);
				}
			}
			else if (m_MainGoodsGrid.transform.childCount <= 0)
			{
				SeverBackData();
			}
			else if (nowZhuiJiaType == 1 && !EquipManager.IsMountEquip(nowJingLianGoods))
			{
				SeverBackData();
			}
			else if (nowZhuiJiaType == 0 && EquipManager.IsMountEquip(nowJingLianGoods))
			{
				SeverBackData();
			}
			// With fewer than six rows the UIDragScrollView components are removed, so dragging a
			// row no longer moves the list.
			if (m_ItemPrefabGrid.transform.childCount < 6)
			{
				for (int i = 0; i < m_ItemPrefabGrid.transform.childCount; i++)
				{
					Object.Destroy(m_ItemPrefabGrid.transform.GetChild(i).gameObject.GetComponent<UIDragScrollView>());
				}
			}
			// Lays the rows out after they have been parented and tweened in from zero height,
			// then resets the scroll view.
			m_ItemPrefabGrid.Reposition();
            m_ItemPrefabGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			PlayAnimation();
			isReFresh = false;
		}
		else
		{
			SeverBackData();
		}
	}

	/// <summary>
	/// Same flow for bag entries (Using == 0). It only selects a row when the left side is empty,
	/// so a shown worn item stays in place. With a null GoodsDataList it stops after clearing the
	/// grid.
	/// </summary>
	public void m_BeiBaoBtn_Click(GameObject obj)
	{
		if (NowList != null && NowList.name == "BeiBaoBtn" && !isReFresh)
		{
			return;
		}
		SetTabActive(obj);
		NowList = obj;
        m_ItemPrefabGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		ClearItemPrefabGrid();
		if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
		{
			SortObjList.Clear();
			SelectEquip(0);
			SortFunction(SortObjList);
			if (m_ItemPrefabGrid.transform.childCount > 0)
			{
				if (m_MainGoodsGrid.transform.childCount <= 0)
				{
					ItemPrefabClick(m_ItemPrefabGrid.transform.GetChild(0).gameObject);
				}
			}
			else if (m_MainGoodsGrid.transform.childCount <= 0)
			{
				SeverBackData();
			}
			if (m_ItemPrefabGrid.transform.childCount < 6)
			{
				for (int i = 0; i < m_ItemPrefabGrid.transform.childCount; i++)
				{
					Object.Destroy(m_ItemPrefabGrid.transform.GetChild(i).gameObject.GetComponent<UIDragScrollView>());
				}
			}
			m_ItemPrefabGrid.Reposition();
            m_ItemPrefabGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			PlayAnimation();
			isReFresh = false;
		}
	}

	/// <summary>
	/// Flips between group 0 and group 1 and relabels the switch and both tabs for the new group.
	/// It clears the props and stops auto mode, then reopens the worn tab. NowList is cleared so
	/// that m_ChuanDaiBtn_Click rebuilds even when that tab was current. The handler then selects a
	/// new first row, because the shown item belongs to the old group.
	/// </summary>
	public void m_QieHuan_Click(GameObject obj)
	{
		nowZhuiJiaType = 1 - nowZhuiJiaType;
		SetQieHuanHongDian();
		m_PropGrid.Clear();
		NowList = null;
		ShowNetImage component = m_QieHuan.transform.FindChild("Background").GetComponent<ShowNetImage>();
		UILabel component2 = m_QieHuan.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>();
		if (nowZhuiJiaType == 0)
		{
			component.URL = "NetImages/GameRes/MU2ImagesNew/NewMount/ZuoQiBeiBao.png";
			component2.text = TMLocalization.Get("STR_RENWUZHUANGBEI166");
            m_ChuanDaiBtn.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_RENWUCHUANDAI283");
            m_BeiBaoBtn.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_RENWUBEIBAO284");
		}
		else
		{
			component.URL = "NetImages/GameRes/MU2ImagesNew/NewMount/RenWuZhuangBei.png";
			component2.text = TMLocalization.Get("STR_ZUOQIZHUANGBEI5430");
            m_ChuanDaiBtn.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZUOQICHUANDAI6347");
            m_BeiBaoBtn.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZUOQIBEIBAO6295");
		}
		isAutoState = false;
		if (ServerData != null && ServerData.props != null)
		{
			ServerData.props = new Dictionary<long, double>();
		}
		m_ChuanDaiBtn_Click(m_ChuanDaiBtn.gameObject);
	}

	/// <summary>
	/// Clones one row per inventory entry whose Using equals isUse and that fits the current group.
	/// Each row is added to SortObjList with a key of the form "zhanLi|SuitID|QualityID|Id", for
	/// example "350|2|4|123456". Rows are neither parented nor shown here; SortFunction does that.
	/// The key's zhanLi is computed with the current nowCostType.
	/// </summary>
	private void SelectEquip(int isUse)
	{
		int num = -1;
		for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; i++)
		{
			GoodVO data = ConfigVO<GoodVO>.Instance.GetData(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].GoodsID);
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Using != isUse)
			{
				continue;
			}
			num = data.Categoriy;
			if (nowZhuiJiaType == 0)
			{
				// In effect a category passes when it is below 33 and is not 7, 8, 9 or 10. For
				// example 18 passes, because 18 < 33 already satisfies the first test.
				if ((num < 33 || (num >= 11 && num < 24 && num != 18)) && num != 9 && num != 10 && num != 7 && num != 8)
				{
					int allZhanLi = 0;
					IsAllPropMax(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i], out allZhanLi);
					GameObject itemObj = Object.Instantiate(m_ItemPrefab.gameObject);
                    // The row object is named "AppendPropLev_category". SortFunction stores the
                    // item Id on a child of the row.
                    itemObj.name = AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].AppendPropLev.ToString() + "_" + num;
					string objName = $"{allZhanLi}|{data.SuitID}|{data.QualityID}|{AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Id}";
					SortObjList.Add(new SortObj(itemObj, AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i], objName));
				}
			}
			else
			{
				// Group 1 keeps only entries that EquipManager.IsMountEquip accepts; the category
				// is not checked.
				if (nowZhuiJiaType != 1 || !EquipManager.IsMountEquip(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i]))
				{
					continue;
				}
				int allZhanLi2 = 0;
				IsAllPropMax(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i], out allZhanLi2);
				GameObject itemObj2 = Object.Instantiate(m_ItemPrefab.gameObject);
                itemObj2.name = AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].AppendPropLev.ToString() + "_" + num;
				string objName2 = $"{allZhanLi2}|{data.SuitID}|{data.QualityID}|{AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Id}";
				SortObjList.Add(new SortObj(itemObj2, AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i], objName2));
			}
		}
	}

	/// <summary>
	/// Sorts the keys with SortOrder, then walks them in order and finds the SortObj whose Id
	/// equals key field 3. Each such row is parented under the grid, filled, given its click
	/// handler and its HongDian. Grid children and RightPrefabItems and RightDataItems thus follow
	/// the sorted order.
	/// </summary>
	private void SortFunction(ListView<SortObj> sortObjs)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < sortObjs.Count; i++)
		{
			list.Add(sortObjs[i].name);
		}
		list.Sort(SortOrder);
		RightPrefabItems.Clear();
		RightDataItems.Clear();
		for (int j = 0; j < list.Count; j++)
		{
			for (int k = 0; k < sortObjs.Count; k++)
			{
				// Only field 3, the item Id, is used for matching; fields 0 to 2 only decide the
				// order.
				if (sortObjs[k].ItemGoodsData.Id.ToString() == list[j].Split('|')[3])
				{
					Vector3 localScale = m_ItemPrefab.transform.localScale;
					GameObject itemObj = sortObjs[k].ItemObj;
					itemObj.transform.parent = m_ItemPrefabGrid.transform;
					itemObj.transform.localScale = localScale;
					itemObj.SetActive(true);
					// The scale ends at 1 whatever the template's scale is. PlayAnimation later
					// sets Y to 0 and tweens it back.
					itemObj.transform.localScale = new Vector3(1f, 1f, 1f);
					SetItemPrefab(itemObj, sortObjs[k].ItemGoodsData);
					// The first time a row is placed, its BG child is renamed to the item Id.
					// ItemPrefabClick and SetLeftData read that Id from child 0, so BG must be the
					// first child of the row template.
					GameObject gameObject = GetGameObject($"{sortObjs[k].ItemGoodsData.Id}", itemObj);
					if (gameObject == null)
					{
						gameObject = GetGameObject("BG", itemObj);
                        gameObject.name = $"{sortObjs[k].ItemGoodsData.Id}";
					}
					// Keeps the border on the selected item's row across rebuilds.
					if (nowID == sortObjs[k].ItemGoodsData.Id)
					{
                        itemObj.transform.FindChild("BianKuang").gameObject.SetActive(true);
					}
					UIEventListener.Get(itemObj).onClick = ItemPrefabClick;
					RightPrefabItems.Add(itemObj);
					RightDataItems.Add(sortObjs[k].ItemGoodsData);
					int allZhanLi = 0;
					// HongDian rule, the same as in CanJingLian. The dot is off when every
					// attribute is at its limit. It is on when either the NeedJinBi cost fits
					// Money1 or the NeedZuanShi cost fits UserMoney, and enough material is held.
					// Otherwise it is off.
					if (IsAllPropMax(sortObjs[k].ItemGoodsData, out allZhanLi))
					{
                        sortObjs[k].ItemObj.transform.FindChild("HongDian").gameObject.SetActive(false);
					}
					else if (GetJingLianCost(sortObjs[k].ItemGoodsData, 0) <= AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 && GetJingLianCost(sortObjs[k].ItemGoodsData, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(sortObjs[k].ItemGoodsData, 3)))
					{
                        sortObjs[k].ItemObj.transform.FindChild("HongDian").gameObject.SetActive(true);
					}
					else if (GetJingLianCost(sortObjs[k].ItemGoodsData, 1) <= AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney && GetJingLianCost(sortObjs[k].ItemGoodsData, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(sortObjs[k].ItemGoodsData, 3)))
					{
                        sortObjs[k].ItemObj.transform.FindChild("HongDian").gameObject.SetActive(true);
					}
					else
					{
                        sortObjs[k].ItemObj.transform.FindChild("HongDian").gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Orders keys by zhanLi, then SuitID, then QualityID, each descending. For example "500|1|3|7"
	/// sorts before "420|9|9|8". Keys that tie on all three fields, or that are empty or short,
	/// compare equal, and List.Sort is unstable, so ties have no fixed order.
	/// </summary>
	private int SortOrder(string left, string right)
	{
		if (string.IsNullOrEmpty(left) || string.IsNullOrEmpty(right))
		{
			return 0;
		}
		string[] array = left.Split('|');
		string[] array2 = right.Split('|');
		if (array != null && array.Length >= 3 && array2 != null && array2.Length >= 3)
		{
			int num = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array[0]);
			int num2 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array[1]);
			int num3 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array[2]);
			int num4 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array2[0]);
			int num5 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array2[1]);
			int num6 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array2[2]);
			if (num != num4)
			{
				return num4.CompareTo(num);
			}
			if (num2 != num5)
			{
				return num5.CompareTo(num2);
			}
			if (num3 != num6)
			{
				return num6.CompareTo(num3);
			}
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// Collapses each row to zero height and tweens it back, starting each row 0.1 seconds after
	/// the one before, so the fourth row starts at 0.3 seconds. Every row needs a TweenScale
	/// component from the template.
	/// </summary>
	private void PlayAnimation()
	{
		if (g_PlayAnim)
		{
			for (int i = 0; i < m_ItemPrefabGrid.transform.childCount; i++)
			{
				m_ItemPrefabGrid.transform.GetChild(i).localScale = new Vector3(1f, 0f, 1f);
				TweenScale component = m_ItemPrefabGrid.transform.GetChild(i).GetComponent<TweenScale>();
                component.delay = i * 0.1f;
                component.PlayForward();
			}
		}
		else
		{
			g_PlayAnim = true;
		}
	}

	/// <summary>
	/// Fills one row: an icon that shows a tip on click, the formatted name, and JingLianTag, which
	/// appears only when the item has Refining_Props and ChuanChenLogic.isNotAllZero accepts it.
	/// </summary>
	private void SetItemPrefab(GameObject obj, GoodsData goodsData)
	{
		GoodsIcon goodsIcon = GetGoodsIcon(goodsData);
        goodsIcon.jianDing.gameObject.SetActive(false);
		goodsIcon.OnMouseButtonUp = delegate
		{
			TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsIcon.goodsData, true);
		};
		GetLabel("GoodsName", obj).text = UIHelper.FormatGoodsName(goodsData);
		goodsIcon.SetIconParent(GetGameObject("GoodsContainer", obj).transform);
		GetGameObject("JingLianTag", obj).SetActive(goodsData.Refining_Props != null && goodsData.Refining_Props.Count > 0 && ChuanChenLogic.isNotAllZero(goodsData));
	}

	/// <summary>
	/// Empties the row list through UIGrid.Clear, then destroys any child still under the grid.
	/// Object.Destroy takes effect at the end of the frame.
	/// </summary>
	private void ClearItemPrefabGrid()
	{
		m_ItemPrefabGrid.Clear();
		for (int i = 0; i < m_ItemPrefabGrid.transform.childCount; i++)
		{
			Transform child = m_ItemPrefabGrid.transform.GetChild(i);
			if (child != null)
			{
				Object.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Selects a row. It stops auto mode, starts a new RefiningResult, moves the border from
	/// LastItemID's row to this one, reads the Id from the row's first child and points
	/// nowJingLianGoods at the inventory entry with that Id, then redraws. If no entry matches,
	/// nowJingLianGoods keeps the previous item, and SetLeftData then resets nowID from it.
	/// </summary>
	public void ItemPrefabClick(GameObject obj)
	{
		isAutoState = false;
		isDown = false;
		ServerData = new RefiningResult();
		LastClickRightItem = obj;
		if (LastItemID != 0L)
		{
			for (int i = 0; i < SortObjList.Count; i++)
			{
				if (SortObjList[i].ItemGoodsData.Id == LastItemID)
				{
                    SortObjList[i].ItemObj.transform.FindChild("BianKuang").gameObject.SetActive(false);
				}
			}
		}
        obj.transform.FindChild("BianKuang").gameObject.SetActive(true);
		nowName = obj.transform.GetChild(0).name;
		// long.Parse throws if child 0 is not named with a number, as SortFunction names it.
		nowID = long.Parse(nowName);
		LastItemID = nowID;
		if (AldaRix.GameEngine.Logic.Global.Data != null && AldaRix.GameEngine.Logic.Global.Data.roleData != null && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
		{
			for (int j = 0; j < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; j++)
			{
				GoodsData goodsData = AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[j];
				if (goodsData.Id.ToString() == nowName)
				{
					nowJingLianGoods = goodsData;
					break;
				}
			}
		}
		SetLeftData();
	}

	/// <summary>
	/// Refresh after an item has changed. It updates the last clicked row's JingLianTag, recomputes
	/// every row's HongDian with CanJingLian and updates the switch's dot. Rows are skipped when
	/// the two parallel lists differ in length.
	/// </summary>
	public void RefreshSelectItemState(GoodsData newData)
	{
		if (newData != null && LastClickRightItem != null)
		{
			GetGameObject("JingLianTag", LastClickRightItem).SetActive(newData.Refining_Props != null && newData.Refining_Props.Count > 0 && ChuanChenLogic.isNotAllZero(nowJingLianGoods));
		}
		if (RightPrefabItems != null && RightDataItems != null && RightPrefabItems.Count == RightDataItems.Count)
		{
			for (int i = 0; i < RightPrefabItems.Count; i++)
			{
				if (RightPrefabItems[i] != null)
				{
					Transform hongDian = RightPrefabItems[i].transform.FindChild("HongDian");
					if (hongDian != null)
					{
                        hongDian.gameObject.SetActive(CanJingLian(RightDataItems[i]));
					}
				}
			}
		}
		SetQieHuanHongDian();
	}

	/// <summary>
	/// Redraws the left side for nowJingLianGoods: icon, attribute rows, material, costs,
	/// ZhanDouLiValue and buttons. The attribute rows come from the first matching case: the item
	/// has Refining_Props; there is a result whose refiningType is not 3; there is a result with
	/// refiningType 3; or there is no result and no unsaved deltas, or no result but unsaved
	/// deltas. The cost part is skipped when every attribute is at its limit.
	/// </summary>
	public void SetLeftData()
	{
		m_PropGrid.Clear();
        // The JingLian button's dot is off by default. The cost part below turns it on only for a
        // worn item that can be paid for.
        m_JingLianBtn.transform.FindChild("HongDian").gameObject.SetActive(false);
		// When the selected item still has a row, LastItemID is kept equal to nowID so that the
		// next click clears that row's border.
		for (int i = 0; i < m_ItemPrefabGrid.transform.childCount; i++)
		{
			if (m_ItemPrefabGrid.transform.GetChild(i).GetChild(0).name == nowName)
			{
				LastItemID = nowID;
			}
		}
		m_CaiLiaoGrid.Clear();
		m_MainGoodsGrid.Clear();
		// upColor marks positive and zero deltas; downColor marks negative deltas and a material
		// count that is too low.
		Color upColor = DalbeNo.HexToColorEx(8053882u);
		Color downColor = DalbeNo.HexToColorEx(16338767u);
		int allZhanLi = 0;
		// flag is true when every attribute is at its limit. It hides the action widgets and skips
		// the cost part. allZhanLi is the sum shown in ZhanDouLiValue.
		bool flag = IsAllPropMax(nowJingLianGoods, out allZhanLi);
		SetMaxPropState(flag);
		nowID = nowJingLianGoods.Id;
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
		GoodsIcon item = GetGoodsIcon(nowJingLianGoods);
        item.ZhanLiSprite.gameObject.SetActive(false);
        item.jianDing.gameObject.SetActive(false);
        item.EnhanceLevel.gameObject.SetActive(false);
        item.G_ZhuJiaTxt.gameObject.SetActive(false);
		item.SetIconParent(m_MainGoodsGrid.transform);
		item.OnMouseButtonUp = delegate
		{
			TMTools.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, item.goodsData, true);
		};
		if (nowJingLianGoods.Refining_Props.Count > 0)
		{
			Dictionary<long, double>.Enumerator enumerator = nowJingLianGoods.Refining_Props.GetEnumerator();
			Dictionary<long, double> dictionary = new Dictionary<long, double>();
			GameObject propObj = null;
			GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
			JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data2.JingLianID);
			// JinBiShuXing is a ";"-separated list of ","-separated fields. Field 0 is the
			// attribute id, field 3 the base of the limit and field 4 the zhanLi factor.
			string[] array = jingLianShuXingVO.JinBiShuXing.Split(';');
			for (int j = 0; j < array.Length; j++)
			{
				// Builds the rows in config order, with 0 for an attribute the item lacks.
				// Dictionary.Add throws if the config string repeats an id.
				if (nowJingLianGoods.Refining_Props.ContainsKey(long.Parse(array[j].Split(',')[0])))
				{
					dictionary.Add(long.Parse(array[j].Split(',')[0]), nowJingLianGoods.Refining_Props[long.Parse(array[j].Split(',')[0])]);
				}
				else
				{
					dictionary.Add(long.Parse(array[j].Split(',')[0]), 0.0);
				}
			}
			enumerator = dictionary.GetEnumerator();
			while (enumerator.MoveNext())
			{
				propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
				propObj.SetActive(true);
                propObj.name = enumerator.Current.Key.ToString();
				RoleTipVO data3 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(enumerator.Current.Key));
                propObj.transform.Find("PropName").GetComponent<UILabel>().text = data3.Name + ":";
				// For Type 1 attributes Convert.ToInt32 rounds the stored double to the nearest even
				// integer, e.g. 2.5 becomes 2. Other attributes are shown as a percentage.
				float num = (data3.Type == 1) ? Convert.ToInt32(enumerator.Current.Value) : (float)Math.Round(enumerator.Current.Value * 100.0, 2);
				float propUpperLimit = GetPropUpperLimit(nowJingLianGoods, enumerator.Current.Key);
                propObj.transform.Find("PropValue").GetComponent<UILabel>().text = num.ToString();
				UILabel component = propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>();
				// The value and the limit use the same units: integers for Type 1, percentages
				// otherwise. For example, a stored 0.06 shows as 6, and against a limit of 6 it
				// reads as reached.
				if (num >= propUpperLimit)
				{
					component.text = TMLocalization.Get("STR_YIDASHANGXIAN6319");
                    component.color = DalbeNo.HexToColorEx(16755248u);
				}
				else
				{
					component.text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), propUpperLimit);
				}
                propObj.transform.Find("SpriteJianTou").gameObject.SetActive(false);
				string text = string.Empty;
				Color addColor = default(Color);
				// With a result whose refiningType is not 3, the deltas come from the item's
				// unsaved Refining_NoSave_Props. With refiningType 3 they come from
				// ServerData.props. Without a result, only unsaved deltas are shown.
				if (ServerData != null)
				{
					if (ServerData.refiningType != 3)
					{
						if (nowJingLianGoods.Refining_NoSave_Props.ContainsKey(enumerator.Current.Key))
						{
							// A positive delta gets "+" and an up arrow, a negative one keeps its
							// own minus sign and gets a down arrow, and zero has no sign or arrow.
							if (nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key] > 0.0)
							{
								addColor = upColor;
								text = "+";
                                propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                                propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
							}
							else if (nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key] < 0.0)
							{
								addColor = downColor;
								text = string.Empty;
                                propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                                propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
							}
							else
							{
								addColor = upColor;
								text = string.Empty;
							}
                            propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text + AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(AldaRix.GameEngine.Logic.Global.CalcuateDouble(nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key], 0, true).ToString());
                            propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
						}
					}
					else if (ServerData.props.ContainsKey(enumerator.Current.Key))
					{
						if (ServerData.props[enumerator.Current.Key] > 0.0)
						{
							addColor = upColor;
							text = "+";
                            propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                            propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
						}
						else if (ServerData.props[enumerator.Current.Key] < 0.0)
						{
							addColor = downColor;
							text = string.Empty;
                            propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                            propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
						}
						else
						{
							addColor = upColor;
							text = string.Empty;
						}
						if (ServerData.props.ContainsKey(enumerator.Current.Key))
						{
                            propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text + AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(AldaRix.GameEngine.Logic.Global.CalcuateDouble(ServerData.props[enumerator.Current.Key], 0, true).ToString());
						}
                        propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
					}
				}
				else if (nowJingLianGoods.Refining_NoSave_Props.ContainsKey(enumerator.Current.Key))
				{
					if (nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key] > 0.0)
					{
						addColor = upColor;
						text = "+";
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else if (nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key] < 0.0)
					{
						addColor = downColor;
						text = string.Empty;
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else
					{
						addColor = upColor;
						text = string.Empty;
					}
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text + AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(AldaRix.GameEngine.Logic.Global.CalcuateDouble(nowJingLianGoods.Refining_NoSave_Props[enumerator.Current.Key], 0, true).ToString());
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
				}
			}
		}
		else if (ServerData != null && ServerData.refiningType != 3)
		{
			if (nowJingLianGoods.Refining_NoSave_Props.Count > 0)
			{
				Dictionary<long, double>.Enumerator enumerator2 = nowJingLianGoods.Refining_NoSave_Props.GetEnumerator();
				GameObject propObj = null;
				while (enumerator2.MoveNext())
				{
					propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
					propObj.SetActive(true);
					RoleTipVO data4 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(enumerator2.Current.Key));
                    propObj.transform.Find("PropName").GetComponent<UILabel>().text = data4.Name + ":";
                    propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                    propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, enumerator2.Current.Key));
					string text2 = string.Empty;
					Color addColor = default(Color);
					if (nowJingLianGoods.Refining_NoSave_Props[enumerator2.Current.Key] > 0.0)
					{
						addColor = upColor;
						text2 = "+";
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else if (nowJingLianGoods.Refining_NoSave_Props[enumerator2.Current.Key] < 0.0)
					{
						addColor = downColor;
						text2 = string.Empty;
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else
					{
						addColor = upColor;
						text2 = string.Empty;
					}
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text2 + AldaRix.GameEngine.Logic.Global.CalcuateDouble(enumerator2.Current.Value, 0, true).ToString();
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
				}
			}
			else
			{
				GameObject propObj = null;
				GoodVO data5 = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
				JingLianShuXingVO jingLianShuXingVO2 = JingLianShuXingVO.GetJingLianShuXingVO(data5.JingLianID);
				string[] array2 = jingLianShuXingVO2.JinBiShuXing.Split(';');
				for (int k = 0; k < array2.Length; k++)
				{
					propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
					propObj.SetActive(true);
					int num2 = Convert.ToInt32(array2[k].Split(',')[0]);
                    propObj.name = num2.ToString();
					RoleTipVO data6 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(num2));
                    propObj.transform.Find("PropName").GetComponent<UILabel>().text = data6.Name + ":";
                    propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                    propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, num2));
				}
			}
		}
		else if (ServerData != null && ServerData.refiningType == 3)
		{
			// refiningType 3 and the item has no Refining_Props. The ServerData.props deltas are
			// listed against 0; if there are none, the config attributes are listed.
			if (ServerData.props.Count > 0)
			{
				Dictionary<long, double>.Enumerator enumerator3 = ServerData.props.GetEnumerator();
				GameObject propObj = null;
				string text3 = string.Empty;
				Color addColor = default(Color);
				while (enumerator3.MoveNext())
				{
					propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
					propObj.SetActive(true);
					RoleTipVO data7 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(enumerator3.Current.Key));
                    propObj.transform.Find("PropName").GetComponent<UILabel>().text = data7.Name + ":";
                    propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = AldaRix.GameEngine.Logic.Global.CalcuateDouble(enumerator3.Current.Value, 0, true).ToString();
                    propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, enumerator3.Current.Key));
					if (ServerData.props[enumerator3.Current.Key] > 0.0)
					{
						addColor = upColor;
						text3 = "+";
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else if (ServerData.props[enumerator3.Current.Key] < 0.0)
					{
						addColor = downColor;
						text3 = string.Empty;
                        propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                        propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
					}
					else
					{
						addColor = upColor;
						text3 = string.Empty;
					}
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text3 + AldaRix.GameEngine.Logic.Global.CalcuateDouble(ServerData.props[enumerator3.Current.Key], 0, true).ToString();
                    propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
				}
			}
			else
			{
				GameObject propObj = null;
				GoodVO data8 = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
				JingLianShuXingVO jingLianShuXingVO3 = JingLianShuXingVO.GetJingLianShuXingVO(data8.JingLianID);
				string[] array3 = jingLianShuXingVO3.JinBiShuXing.Split(';');
				for (int l = 0; l < array3.Length; l++)
				{
					propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
					propObj.SetActive(true);
					int propType = Convert.ToInt32(array3[l].Split(',')[0]);
                    propObj.name = propType.ToString();
					RoleTipVO data9 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(propType));
                    propObj.transform.Find("PropName").GetComponent<UILabel>().text = data9.Name + ":";
                    propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                    propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, propType));
				}
			}
		}
		else if (ServerData == null && nowJingLianGoods.Refining_NoSave_Props.Count == 0)
		{
			// No result and no unsaved deltas: one zero row per config attribute.
			GameObject propObj = null;
			GoodVO data10 = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
			JingLianShuXingVO jingLianShuXingVO4 = JingLianShuXingVO.GetJingLianShuXingVO(data10.JingLianID);
			string[] array4 = jingLianShuXingVO4.JinBiShuXing.Split(';');
			for (int m = 0; m < array4.Length; m++)
			{
				propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
				propObj.SetActive(true);
				int num3 = Convert.ToInt32(array4[m].Split(',')[0]);
                propObj.name = num3.ToString();
				RoleTipVO data11 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(num3));
                propObj.transform.Find("PropName").GetComponent<UILabel>().text = data11.Name + ":";
                propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, num3));
			}
		}
		else if (ServerData == null && nowJingLianGoods.Refining_NoSave_Props.Count > 0)
		{
			// No result, but unsaved deltas exist: each is listed against a value of 0.
			Dictionary<long, double>.Enumerator enumerator4 = nowJingLianGoods.Refining_NoSave_Props.GetEnumerator();
			GameObject propObj = null;
			while (enumerator4.MoveNext())
			{
				propObj = NGUITools.AddChild(m_PropGrid.gameObject, m_PropItem);
				propObj.SetActive(true);
				RoleTipVO data12 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(enumerator4.Current.Key));
                propObj.transform.Find("PropName").GetComponent<UILabel>().text = data12.Name + ":";
                propObj.transform.Find("PropValue").GetComponent<UILabel>().text = "0";
                propObj.transform.Find("PropUpperLimit").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), GetPropUpperLimit(nowJingLianGoods, enumerator4.Current.Key));
				string text4 = string.Empty;
				Color addColor = default(Color);
				if (nowJingLianGoods.Refining_NoSave_Props[enumerator4.Current.Key] > 0.0)
				{
					addColor = upColor;
					text4 = "+";
                    propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "up";
                    propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
				}
				else if (nowJingLianGoods.Refining_NoSave_Props[enumerator4.Current.Key] < 0.0)
				{
					addColor = downColor;
					text4 = string.Empty;
                    propObj.transform.Find("SpriteJianTou").GetComponent<UISprite>().spriteName = "down";
                    propObj.transform.Find("SpriteJianTou").gameObject.SetActive(true);
				}
				else
				{
					addColor = upColor;
					text4 = string.Empty;
				}
                propObj.transform.Find("PropAddValue").GetComponent<UILabel>().text = text4 + AldaRix.GameEngine.Logic.Global.CalcuateDouble(enumerator4.Current.Value, 0, true).ToString();
                propObj.transform.Find("PropAddValue").GetComponent<UILabel>().color = addColor;
			}
		}
		// Lays out the attribute rows once, after all of them have been added.
		m_PropGrid.Reposition();
		// The cost part only runs while some attribute is below its limit.
		if (!flag)
		{
			GoodVO data13 = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
			JingLianShuXingVO jingLianShuXingVO5 = JingLianShuXingVO.GetJingLianShuXingVO(data13.JingLianID);
			if (jingLianShuXingVO5 != null)
			{
				string[] array5 = jingLianShuXingVO5.NeedGoods.Split(',');
				if (array5 != null && array5.Length > 1)
				{
					// ParseRewardGoodsList receives "itemId,count,0,0,0,0,0" to build a GoodsData
					// for the material icon.
					List<GoodsData> list = UIHelper.ParseRewardGoodsList($"{array5[0]},{array5[1]},{0},{0},{0},{0},{0}");
					if (list != null && list.Count > 0)
					{
						GoodsIcon caiLiaoGoodsIcon = GetGoodsIcon(list[0]);
						if (caiLiaoGoodsIcon != null)
						{
							caiLiaoGoodsIcon.OnMouseButtonUp = delegate
							{
								TMTools.ShowTip(caiLiaoGoodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, caiLiaoGoodsIcon.goodsData, true);
							};
							caiLiaoGoodsIcon.SetIconParent(m_CaiLiaoGrid.transform);
							// Shows the count as "held/needed", for example "2/3". When held is
							// below needed, the count is shown in downColor and ZheZhao covers the
							// icon.
							caiLiaoGoodsIcon.GoodsNum.text = GoodsManager.GetTotalGoodsCountByID(AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array5[0])) + "/" + array5[1];
                            caiLiaoGoodsIcon.GoodsNum.gameObject.SetActive(true);
							if (GoodsManager.GetTotalGoodsCountByID(AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array5[0])) < AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array5[1]))
							{
                                caiLiaoGoodsIcon.GoodsNum.color = downColor;
                                caiLiaoGoodsIcon.ZheZhao.gameObject.SetActive(true);
							}
							else
							{
                                caiLiaoGoodsIcon.GoodsNum.color = new Color(1f, 1f, 1f);
                                caiLiaoGoodsIcon.ZheZhao.gameObject.SetActive(false);
							}
							// The JingLian button's dot is only considered for worn items (Using
							// == 1).
							if (nowJingLianGoods.Using == 1)
							{
								if (GetJingLianCost(nowJingLianGoods, 0) <= AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 && GetJingLianCost(nowJingLianGoods, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(nowJingLianGoods, 3)))
								{
                                    m_JingLianBtn.transform.FindChild("HongDian").gameObject.SetActive(true);
								}
								else if (GetJingLianCost(nowJingLianGoods, 1) <= AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney && GetJingLianCost(nowJingLianGoods, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(nowJingLianGoods, 3)))
								{
                                    m_JingLianBtn.transform.FindChild("HongDian").gameObject.SetActive(true);
								}
							}
						}
					}
				}
                // Both costs are shown whichever type is selected. Each is colored by whether
                // Money1 or UserMoney covers it.
                m_ConsumeGold.transform.Find("CostNum").GetComponent<UILabel>().text = jingLianShuXingVO5.NeedJinBi.ToString();
				if (jingLianShuXingVO5.NeedJinBi > AldaRix.GameEngine.Logic.Global.Data.roleData.Money1)
				{
                    m_ConsumeGold.transform.Find("CostNum").GetComponent<UILabel>().color = new Color(250f, 0f, 0f);
				}
				else
				{
                    m_ConsumeGold.transform.Find("CostNum").GetComponent<UILabel>().color = new Color(0.6784314f, 0.7294118f, 0.78431374f);
				}
                m_ConsumeDiamond.transform.Find("CostNum").GetComponent<UILabel>().text = jingLianShuXingVO5.NeedZuanShi.ToString();
				if (jingLianShuXingVO5.NeedZuanShi > AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney)
				{
                    m_ConsumeDiamond.transform.Find("CostNum").GetComponent<UILabel>().color = new Color(250f, 0f, 0f);
				}
				else
				{
                    m_ConsumeDiamond.transform.Find("CostNum").GetComponent<UILabel>().color = new Color(0.6784314f, 0.7294118f, 0.78431374f);
				}
			}
		}
		// ZhanDouLiValue shows the allZhanLi sum, computed with the table of the current
		// nowCostType.
		m_ZhanDouLi.SetActive(true);
		m_ZhanDouLiValue.text = allZhanLi.ToString();
		SetJingLianBtnState(flag);
	}

	/// <summary>
	/// Runs the same checks as AutoJingLianBtn_Click. When the ConsumeDiamond toggle is on and
	/// JingLianTips is off, it shows the confirm panel with JingLianTipsType 0 instead of sending.
	/// In every other passing case JingLianAction sends at once.
	/// </summary>
	private void m_JingLianBtn_Click(GameObject obj)
	{
		if (nowID != -1)
		{
			GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
			JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
			int goodID = Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[0]);
			if (nowCostType != 1 && jingLianShuXingVO.NeedZuanShi > AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney)
			{
				Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null);
			}
			else if (GoodsManager.GetTotalGoodsCountByID(goodID) < AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(jingLianShuXingVO.NeedGoods.Split(',')[1]))
			{
				Super.ShowGuideWindow(goodID, null);
			}
			else if (m_ConsumeDiamond.GetComponent<UIToggle>().value)
			{
				if (AldaRix.GameEngine.Logic.Global.Data.JingLianTips)
				{
					JingLianAction();
				}
				else
				{
					m_DaoJuBuZuPanel.SetActive(true);
					m_MsgBoxCost_Label.text = m_ConsumeDiamond.transform.Find("CostNum").GetComponent<UILabel>().text;
					JingLianTipsType = 0;
				}
			}
			else
			{
				JingLianAction();
			}
		}
		else
		{
			Super.HintMainText(TMLocalization.Get("STR_QINGXIANFANGRUZHUANGBEI4675"));
		}
	}

	/// <summary>
	/// Sends DoJingLianSendMsg(nowCostType, nowID, m_toggle as 1/0), but first asks for
	/// confirmation when the send may bind the item. With m_toggle on, that is when any bound
	/// material is held and the item is not bound. With it off, enough unbound material must also
	/// be missing. On those paths the send happens only in the message box's confirm callback.
	/// </summary>
	private void JingLianAction()
	{
		if (m_toggle.value)
		{
			if (HasBangDingCaiLiao() && !IsZhuangBeiBangDing(nowID))
			{
				DalbeNo.MessageBox(TMLocalization.Get("STR_JINGLIANHOUZHUANGBEIJIANG444"), delegate
				{
					// The callback reads m_toggle when the box is confirmed, not when the button
					// was clicked.
					AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(nowCostType, nowID, (!m_toggle.value) ? 0 : 1);
				}, null, string.Empty, string.Empty, true);
			}
			else
			{
				AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(nowCostType, nowID, (!m_toggle.value) ? 0 : 1);
			}
		}
		else if (!IsEnoughFeiBangding() && HasBangDingCaiLiao() && !IsZhuangBeiBangDing(nowID))
		{
			DalbeNo.MessageBox(TMLocalization.Get("STR_JINGLIANHOUZHUANGBEIJIANG444"), delegate
			{
				AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(nowCostType, nowID, (!m_toggle.value) ? 0 : 1);
			}, null, string.Empty, string.Empty, true);
		}
		else
		{
			AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(nowCostType, nowID, (!m_toggle.value) ? 0 : 1);
		}
	}

	/// <summary>
	/// Empty state: clears the left grids, hides every action widget and shows NoJingLianGoods. The
	/// tab handlers use it when there is no row to select.
	/// </summary>
	public void SeverBackData()
	{
		m_MainGoodsGrid.Clear();
		m_CaiLiaoGrid.Clear();
		m_PropGrid.Clear();
        m_toggle.gameObject.SetActive(false);
        m_JingLianBtn.gameObject.SetActive(false);
		m_FullLvSprite.SetActive(false);
        m_SaveBtn.gameObject.SetActive(false);
        m_AutoJingLianBtn.gameObject.SetActive(false);
		m_ZhanDouLi.SetActive(false);
		m_ConsumeGold.SetActive(false);
		m_ConsumeDiamond.SetActive(false);
		m_NoJingLianGoods.SetActive(true);
	}

	/// <summary>
	/// Fills the info panel with four localized notes. Old labels are destroyed first, and each
	/// note is placed below the previous one by its height plus 2. For example, heights 40 and 60
	/// put the labels at y 0, -42 and -104. The close handler is assigned again on each call.
	/// </summary>
	private void ShowAttributePanel()
	{
		if (m_AttributePanel == null)
		{
			return;
		}
		m_AttributePanel.SetActive(true);
		UILabel component = GetLabel("AttributeLabel", m_AttributePanel);
		UILabel component2 = GetLabel("AttributeTop", m_AttributePanel);
		GameObject gameObject = GetGameObject("AttributeBg", m_AttributePanel);
		GameObject gameObject2 = GetGameObject("AttributeGrid", m_AttributePanel);
		for (int i = 0; i < gameObject2.transform.childCount; i++)
		{
			Object.Destroy(gameObject2.transform.GetChild(i).gameObject);
		}
		int num = 0;
		string[] array = new string[4]
		{
			TMLocalization.Get("STR_MEIJIANZHUANGBEIHUIYOU445"),
			TMLocalization.Get("STR_CHENGGONGPEIYANGHOUPEI446"),
			TMLocalization.Get("STR_XUANZEBAOCUNKEJIANG447"),
			TMLocalization.Get("STR_ZUANSHIPEIYANGKEBAO448")
		};
		for (int j = 0; j < array.Length; j++)
		{
			GameObject labelObj = NGUITools.AddChild(gameObject2, component.gameObject);
			labelObj.SetActive(true);
			UILabel component3 = labelObj.GetComponent<UILabel>();
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(array[j]);
			component3.text = stringBuilder.ToString();
			labelObj.transform.localPosition = new Vector3(0f, num, 0f);
			num -= component3.height + 2;
		}
        gameObject.transform.FindChild("CloseBtn").gameObject.GetComponent<TMButton>().MouseLeftButtonUp = delegate
		{
			HideAttributePanel();
		};
	}

	private void HideAttributePanel()
	{
		if (!(m_AttributePanel == null))
		{
			m_AttributePanel.SetActive(false);
		}
	}

	/// <summary>
	/// True when the inventory holds any entry of the material item with Binding == 1, whatever its
	/// count. The ids are compared as text against the first NeedGoods field.
	/// </summary>
	private bool HasBangDingCaiLiao()
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		if (jingLianShuXingVO != null)
		{
			string[] array = jingLianShuXingVO.NeedGoods.Split(',');
			if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null || AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList == null)
			{
				return false;
			}
			for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; i++)
			{
				if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].GoodsID.ToString() == array[0] && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Binding == 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Sums GCount over material entries with Binding == 0 and compares the sum with the needed
	/// count. For example, stacks of 2 and 1 against a need of 3 give true.
	/// </summary>
	private bool IsEnoughFeiBangding()
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		string[] array = jingLianShuXingVO.NeedGoods.Split(',');
		if (AldaRix.GameEngine.Logic.Global.Data == null || AldaRix.GameEngine.Logic.Global.Data.roleData == null || AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList == null)
		{
			return false;
		}
		int num = 0;
		for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; i++)
		{
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].GoodsID.ToString() == array[0] && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Binding == 0)
			{
				num += AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].GCount;
			}
		}
		int num2 = Convert.ToInt32(array[1]);
		if (num >= num2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the entry with this Id has Binding == 1; false when no entry matches. It reads
	/// roleData.GoodsDataList without null checks.
	/// </summary>
	private bool IsZhuangBeiBangDing(long id)
	{
		for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; i++)
		{
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Id == id && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Binding == 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Lights the switch's dot when the other group has a worn item that can still be improved.
	/// Such an item has AppendPropLev below the cap for its quality, either cost affordable with
	/// enough material, and not every attribute at its limit. When nowZhuiJiaType is 1 it checks
	/// category-filtered items; when it is 0 it checks items IsMountEquip accepts. Once on, the dot
	/// stays on for the rest of the loop.
	/// </summary>
	public void SetQieHuanHongDian()
	{
        m_QieHuan.transform.FindChild("HongDian").gameObject.SetActive(false);
		List<GoodsData> list = null;
		if (AldaRix.GameEngine.Logic.Global.Data != null && AldaRix.GameEngine.Logic.Global.Data.roleData != null && AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
		{
			list = AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList;
		}
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Using == 0)
			{
				continue;
			}
			GoodVO data = ConfigVO<GoodVO>.Instance.GetData(list[i].GoodsID);
			// "ZhuiJiaQuality_LevelMax" is a comma list indexed by GoodsQuality; for quality 2,
			// the third value is the cap.
			string[] array = ConfigSystemParam.GetSystemParamByName("ZhuiJiaQuality_LevelMax").Split(',');
			if (list[i].AppendPropLev >= AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array[data.GoodsQuality]))
			{
				continue;
			}
			if (nowZhuiJiaType == 1)
			{
				if ((data.Categoriy < 33 || (data.Categoriy >= 11 && data.Categoriy < 24 && data.Categoriy != 18)) && data.Categoriy != 9 && data.Categoriy != 10)
				{
					if (GetJingLianCost(list[i], 0) <= AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 && GetJingLianCost(list[i], 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(list[i], 3)))
					{
						int allZhanLi = 0;
						if (IsAllPropMax(list[i], out allZhanLi))
						{
							continue;
						}
                        m_QieHuan.transform.FindChild("HongDian").gameObject.SetActive(true);
					}
					else if (GetJingLianCost(list[i], 1) <= AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney && GetJingLianCost(list[i], 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(list[i], 3)))
					{
						int allZhanLi2 = 0;
						if (IsAllPropMax(list[i], out allZhanLi2))
						{
							continue;
						}
                        m_QieHuan.transform.FindChild("HongDian").gameObject.SetActive(true);
					}
				}
			}
			else if (nowZhuiJiaType == 0 && EquipManager.IsMountEquip(list[i]))
			{
				if (GetJingLianCost(list[i], 0) <= AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 && GetJingLianCost(list[i], 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(list[i], 3)))
				{
					int allZhanLi3 = 0;
					if (IsAllPropMax(list[i], out allZhanLi3))
					{
						continue;
					}
                    m_QieHuan.transform.FindChild("HongDian").gameObject.SetActive(true);
				}
				else if (GetJingLianCost(list[i], 1) <= AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney && GetJingLianCost(list[i], 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(list[i], 3)))
				{
					int allZhanLi4 = 0;
					if (IsAllPropMax(list[i], out allZhanLi4))
					{
						continue;
					}
                    m_QieHuan.transform.FindChild("HongDian").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Turns the clicked tab's toggle on and the other one off.
	/// </summary>
	public void SetTabActive(GameObject obj)
	{
		List<GameObject> list = new List<GameObject>();
		list.Add(m_ChuanDaiBtn.gameObject);
		list.Add(m_BeiBaoBtn.gameObject);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == obj)
			{
				list[i].GetComponent<UIToggle>().value = true;
			}
			else
			{
				list[i].GetComponent<UIToggle>().value = false;
			}
		}
	}

	/// <summary>
	/// When every attribute is at its limit, it hides all action widgets and shows FullLvSprite.
	/// Otherwise it shows them all, and SetJingLianBtnState later decides whether save or auto
	/// stays visible.
	/// </summary>
	public void SetMaxPropState(bool isMaxProp)
	{
		if (isMaxProp)
		{
            m_AutoJingLianBtn.gameObject.SetActive(false);
			m_ConsumeGold.SetActive(false);
			m_ConsumeDiamond.SetActive(false);
            m_toggle.gameObject.SetActive(false);
            m_JingLianBtn.gameObject.SetActive(false);
            m_CaiLiaoGrid.gameObject.SetActive(false);
			m_FullLvSprite.SetActive(true);
            m_SaveBtn.gameObject.SetActive(false);
			return;
		}
        m_AutoJingLianBtn.gameObject.SetActive(true);
		m_ConsumeGold.SetActive(true);
		m_ConsumeDiamond.SetActive(true);
        m_toggle.gameObject.SetActive(true);
        m_JingLianBtn.gameObject.SetActive(true);
        m_CaiLiaoGrid.gameObject.SetActive(true);
		m_FullLvSprite.SetActive(false);
        m_SaveBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// Finds the attribute in the table of the current nowCostType and compares the value with
	/// field 3 times the quality factor from "JingLianXiShu". A Type 1 limit is truncated: 50 × 1.2
	/// gives 60, so 60 is max and 59 is not. Other types stay fractional: 0.05 × 1.2 gives 0.06. An
	/// attribute missing from the table counts as max with zhanLi 0. nowCostType must be 1 or 2, or
	/// array stays null.
	/// </summary>
	private static bool SinglePropIsMax(GoodsData goodsData, long propType, double propValue, out int zhanLi)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		string[] array = null;
		if (nowCostType == 1)
		{
			array = jingLianShuXingVO.JinBiShuXing.Split(';');
		}
		else if (nowCostType == 2)
		{
			array = jingLianShuXingVO.ZuanShiShuXing.Split(';');
		}
		RoleTipVO data2 = ConfigVO<RoleTipVO>.Instance.GetData((int)propType);
		string[] array2 = ConfigSystemParam.GetSystemParamByName("JingLianXiShu").Split(',');
		float num = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array2[data.GoodsQuality]);
		zhanLi = 0;
		for (int i = 0; i < array.Length; i++)
		{
			if (AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(array[i].Split(',')[0]) != propType)
			{
				continue;
			}
			// zhanLi is field 4 times the value, converted with Convert.ToInt32. For example 2.5 ×
			// 40 gives 100.
			zhanLi = Convert.ToInt32(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array[i].Split(',')[4]) * propValue);
			float num2 = 0f;
			num2 = ((data2.Type != 1) ? ((float)(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array[i].Split(',')[3]) * num)) : (int)(AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array[i].Split(',')[3]) * num));
			if (propValue >= (double)num2)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// True only when the item has at least one attribute and each one passes SinglePropIsMax; an
	/// item with no attributes gives false. The loop never stops early, so allZhanLi sums every
	/// attribute's zhanLi, for example 120 + 80 = 200, even after one attribute fails.
	/// </summary>
	public static bool IsAllPropMax(GoodsData goodsData, out int allZhanLi)
	{
		allZhanLi = 0;
		bool result = true;
		Dictionary<long, double>.Enumerator enumerator = goodsData.Refining_Props.GetEnumerator();
		if (goodsData.Refining_Props.Count == 0)
		{
			result = false;
		}
		else
		{
			while (enumerator.MoveNext())
			{
				int zhanLi = 0;
				if (!SinglePropIsMax(goodsData, enumerator.Current.Key, enumerator.Current.Value, out zhanLi))
				{
					result = false;
				}
				allZhanLi += zhanLi;
			}
		}
		return result;
	}

	/// <summary>
	/// Does two jobs each frame. First, 0.6 seconds after a reply is flagged, it drops the server
	/// deltas, redraws and allows the next auto send. Second, in auto mode it stops with a hint
	/// when InCondition fails. Otherwise, with isDown set, it sends one message with cost type 3
	/// every 0.4 seconds.
	/// </summary>
	public override void Update(float deltaTime)
	{
		msgBackTimer += Time.deltaTime;
		if (msgBackTimer > 0.6f && isJingLianMsgBack)
		{
			msgBackTimer = 0f;
			// Expects ServerData to be non-null whenever isJingLianMsgBack is set.
			ServerData.props = new Dictionary<long, double>();
			SetLeftData();
			isJingLianMsgBack = false;
			isDown = true;
		}
		if (isAutoState)
		{
			if (!InCondition())
			{
				isAutoState = false;
                m_AutoJingLianBtn.transform.Find("SelectCangku").gameObject.SetActive(isAutoState);
                m_AutoJingLianBtn.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZIDONGJINGLIAN94");
				m_JingLianBtn.isEnabled = true;
			}
			else if (isDown)
			{
				autoSendTimer += Time.deltaTime;
				if (autoSendTimer > 0.4f)
				{
					autoSendTimer = 0f;
					// While the message box is open, auto mode is off, so nothing else is sent.
					// Confirming turns it back on and sends; cancelling stops it fully through
					// RefreshAutoBtnState.
					if (checkHintBind())
					{
						isAutoState = false;
						DalbeNo.MessageBox(TMLocalization.Get("STR_JINGLIANHOUZHUANGBEIJIANG444"), delegate
						{
							isAutoState = true;
							AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(3, nowID, (!m_toggle.value) ? 0 : 1);
						}, delegate
						{
							RefreshAutoBtnState(false);
						}, string.Empty, string.Empty, true);
					}
					else
					{
						AldaRix.GameEngine.Network.GameInstance.Game.DoJingLianSendMsg(3, nowID, (!m_toggle.value) ? 0 : 1);
					}
					// The next automatic send now waits until the reply branch above sets isDown
					// again.
					isDown = false;
				}
			}
		}
	}

	/// <summary>
	/// The same binding test that JingLianAction uses when m_toggle is off.
	/// </summary>
	private bool checkHintBind()
	{
		if (!IsEnoughFeiBangding() && HasBangDingCaiLiao() && !IsZhuangBeiBangDing(nowID))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Folds ServerData.props into an item's attributes. Each delta is added to an attribute the
	/// item already has, for example 40 + 5 = 45, and ids the item lacks are ignored. An item with
	/// no attributes takes the props dictionary itself, so the two stay one object until
	/// ServerData.props is replaced, as Update does.
	/// </summary>
	public static void SetAutoJingLianProp(GoodsData goodsData)
	{
		if (goodsData.Refining_Props.Count > 0)
		{
			if (ServerData != null && ServerData.props != null)
			{
				Dictionary<long, double>.Enumerator enumerator = ServerData.props.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (goodsData.Refining_Props.ContainsKey(enumerator.Current.Key))
					{
						goodsData.Refining_Props[enumerator.Current.Key] += enumerator.Current.Value;
					}
				}
			}
		}
		else if (ServerData != null && ServerData.props != null)
		{
			goodsData.Refining_Props = ServerData.props;
		}
	}

	/// <summary>
	/// Limit shown next to an attribute. It always reads the gold table, regardless of the current
	/// cost type. A Type 1 attribute gives an int: base 50 × 1.2 gives 60. Any other type is
	/// treated as a fraction and shown as a percentage rounded to two decimals: base 0.05 × 1.2
	/// gives 6. The method returns 0 when the config entry or the
	/// attribute is missing.
	/// </summary>
	public static float GetPropUpperLimit(GoodsData nowGoodsData, long propType)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowGoodsData.GoodsID);
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		string[] array = ConfigSystemParam.GetSystemParamByName("JingLianXiShu").Split(',');
		float result = 0f;
		if (jingLianShuXingVO != null)
		{
			string[] array2 = jingLianShuXingVO.JinBiShuXing.Split(';');
			for (int i = 0; i < array2.Length; i++)
			{
				string text = array2[i].Split(',')[0];
				RoleTipVO data2 = ConfigVO<RoleTipVO>.Instance.GetData(Convert.ToInt32(propType));
				float num = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array[data.GoodsQuality]);
				// Field 3 is parsed as a float, as in SinglePropIsMax.
				float num2 = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(array2[i].Split(',')[3]);
				if (text == propType.ToString())
				{
					if (data2.Type == 1)
					{
						result = (int)((float)num2 * num);
						return result;
					}
					// The format ".##" keeps at most two decimals before the text is read back as
					// a float.
					result = AldaRix.GameEngine.Logic.Global.SafeConvertToFloat(((float)num2 * num * 100f).ToString(".##"));
					return result;
				}
			}
		}
		return 0f;
	}

	/// <summary>
	/// With no icon on the left it shows the empty state. For cost type 1 it shows save, enabled
	/// only when unsaved deltas exist, and hides auto. For cost type 2 with unsaved deltas it shows
	/// auto after a refiningType 3 result and save otherwise; with none, it shows auto. At full
	/// attributes both are hidden, and save is hidden whenever auto is visible.
	/// </summary>
	private void SetJingLianBtnState(bool isMax)
	{
		if (m_MainGoodsGrid.transform.childCount <= 0)
		{
			m_NoJingLianGoods.SetActive(true);
            m_SaveBtn.gameObject.SetActive(false);
            m_AutoJingLianBtn.gameObject.SetActive(false);
            m_JingLianBtn.gameObject.SetActive(false);
			return;
		}
		m_NoJingLianGoods.SetActive(false);
		if (nowCostType == 1)
		{
            m_SaveBtn.gameObject.SetActive(true);
            m_AutoJingLianBtn.gameObject.SetActive(false);
			if (nowJingLianGoods.Refining_NoSave_Props.Count > 0)
			{
				m_SaveBtn.isEnabled = true;
			}
			else
			{
				m_SaveBtn.isEnabled = false;
			}
		}
		else if (nowCostType == 2)
		{
			if (nowJingLianGoods.Refining_NoSave_Props.Count > 0)
			{
				if (ServerData != null && ServerData.refiningType == 3)
				{
                    m_AutoJingLianBtn.gameObject.SetActive(true);
                    m_SaveBtn.gameObject.SetActive(false);
				}
				else
				{
                    m_AutoJingLianBtn.gameObject.SetActive(false);
                    m_SaveBtn.gameObject.SetActive(true);
				}
				m_SaveBtn.isEnabled = true;
			}
			else
			{
                m_AutoJingLianBtn.gameObject.SetActive(true);
                m_SaveBtn.gameObject.SetActive(false);
				m_SaveBtn.isEnabled = false;
			}
		}
		if (isMax)
		{
            m_SaveBtn.gameObject.SetActive(false);
            m_AutoJingLianBtn.gameObject.SetActive(false);
		}
		else if (m_AutoJingLianBtn.gameObject.activeSelf)
		{
            m_SaveBtn.gameObject.SetActive(false);
		}
		// The auto button reads as running only while auto mode is on and InCondition still
		// passes, checked without hints.
		if (InCondition(false) && isAutoState)
		{
            m_AutoJingLianBtn.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>().text = TMLocalization.Get("STR_TINGZHIJINGLIAN443");
            m_AutoJingLianBtn.transform.FindChild("SelectCangku").gameObject.SetActive(true);
		}
		else
		{
            m_AutoJingLianBtn.transform.FindChild("QiangHuaLabel").GetComponent<UILabel>().text = TMLocalization.Get("STR_ZIDONGJINGLIAN94");
            m_AutoJingLianBtn.transform.FindChild("SelectCangku").gameObject.SetActive(false);
		}
		// The single JingLian button is disabled while auto mode runs, so a manual send cannot run
		// beside the automatic ones.
		if (isAutoState)
		{
			m_JingLianBtn.isEnabled = false;
		}
		else
		{
			m_JingLianBtn.isEnabled = true;
		}
	}

	/// <summary>
	/// Checks the selected item's material count, then Money1 for cost type 1 or UserMoney for any
	/// other type, against the config costs. With flipTxt it shows the reason, and for Money1 it
	/// also opens the NeedJinbi guide. It reads the static nowJingLianGoods, so it reflects the
	/// last selected item.
	/// </summary>
	public static bool InCondition(bool flipTxt = true)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(nowJingLianGoods.GoodsID);
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		if (GoodsManager.GetTotalGoodsCountByID(Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[0])) < Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[1]))
		{
			if (flipTxt)
			{
				Super.HintMainText(TMLocalization.Get("STR_JINGLIANSUOXUCAILIAO449"));
			}
			return false;
		}
		if (nowCostType == 1)
		{
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 < jingLianShuXingVO.NeedJinBi)
			{
				if (flipTxt)
				{
					Super.HintMainText(TMLocalization.Get("STR_JINGLIANSUOXUJINBI450"));
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null);
				}
				return false;
			}
		}
		else if (AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney < jingLianShuXingVO.NeedZuanShi)
		{
			if (flipTxt)
			{
				Super.HintMainText(TMLocalization.Get("STR_JINGLIANSUOXUZUANSHI451"));
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// costType 0 returns NeedJinBi, 1 NeedZuanShi, 2 the needed material count and 3 the material
	/// item id. An item with no JingLianID, or with one below 0, gets int.MaxValue, so every "cost
	/// &lt;= held" test fails for it. A missing config row or an unknown costType logs and returns
	/// 0.
	/// </summary>
	private static int GetJingLianCost(GoodsData goodsData, int costType)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
		if (data == null || data.JingLianID < 0)
		{
			return int.MaxValue;
		}
		JingLianShuXingVO jingLianShuXingVO = JingLianShuXingVO.GetJingLianShuXingVO(data.JingLianID);
		if (jingLianShuXingVO != null)
		{
			if (costType == 0)
			{
				return Convert.ToInt32(jingLianShuXingVO.NeedJinBi);
			}
			if (costType == 1)
			{
				return Convert.ToInt32(jingLianShuXingVO.NeedZuanShi);
			}
			if (costType == 2)
			{
				return Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[1]);
			}
			if (costType == 3)
			{
				return Convert.ToInt32(jingLianShuXingVO.NeedGoods.Split(',')[0]);
			}
			MUDebug.LogError("jingLianShuXing.xml  配表可能有问题");
			return 0;
		}
		MUDebug.LogError("jingLianShuXing.xml  配表可能有问题");
		return 0;
	}

	/// <summary>
	/// The same rule as the row dots in SortFunction. It is false once every attribute is at its
	/// limit. It is true when either cost can be paid and enough material is held.
	/// </summary>
	public static bool CanJingLian(GoodsData data)
	{
		GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);
		int allZhanLi = 0;
		if (IsAllPropMax(data, out allZhanLi))
		{
			return false;
		}
		if (GetJingLianCost(data, 0) <= AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 && GetJingLianCost(data, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(data, 3)))
		{
			return true;
		}
		if (GetJingLianCost(data, 1) <= AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney && GetJingLianCost(data, 2) <= GoodsManager.GetTotalGoodsCountByID(GetJingLianCost(data, 3)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pairs a cloned row with its inventory entry and sort key, so SortFunction can place the rows
	/// after sorting only the keys.
	/// </summary>
	private class SortObj
	{
		public GameObject ItemObj;

		public GoodsData ItemGoodsData;

		public string name;

		public SortObj(GameObject obj, GoodsData goodsData, string objName)
		{
			ItemObj = obj;
			ItemGoodsData = goodsData;
			name = objName;
		}
	}
}
