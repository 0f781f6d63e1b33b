/*
 * Drives the full-screen team red-packet window: it lists packets, keeps the sent and received
 * history, lets the player send a packet and shows the opening popup with its results. Open loads
 * the layout, and InitializeComponent then finds every widget under the gift panel and hides both
 * the panel and the popup. Most button handlers are wired only in OpenHongBaoPart, so they do
 * nothing until the tips button has been clicked once. The public Refresh, result and detail
 * methods take data from outside and rebuild grids by cloning template objects. They share
 * HongBaoList, the two history lists, HongBaoDetailData and CurrentHongbaoID.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

public class FightTeamFamilyLogic : TMUIBase
{
	private const string Btn_HongBaoTips = "Btn_HongBaoTips";

	private const string GiftPanel = "GiftPanel";

	private const string Gift_Btn_DisplayAll = "Gift_Btn_DisplayAll";

	private const string Gift_Btn_DisplaySome = "Gift_Btn_DisplaySome";

	private const string Gift_Btn_GetEvent = "Gift_Btn_GetEvent";

	private const string Gift_Btn_GiveEvent = "Gift_Btn_GiveEvent";

	private const string Gift_Btn_OpenGiveGift = "Gift_Btn_OpenGiveGift";

	private const string Gift_Btn_LookEvent = "Gift_Btn_LookEvent";

	private const string Gift_Btn_Close = "Gift_Btn_Close";

	private const string Gift_Btn_GiveGift = "Gift_Btn_GiveGift";

	private const string Gift_Btn_SetGiftCount = "Gift_Btn_SetGiftCount";

	private const string Gift_Btn_SetGiftMoney = "Gift_Btn_SetGiftMoney";

	private const string Gift_Btn_AddCount = "Gift_Btn_AddCount";

	private const string Gift_Btn_RedCount = "Gift_Btn_RedCount";

	private const string Gift_Btn_AddMoney = "Gift_Btn_AddMoney";

	private const string Gift_Btn_RedMoney = "Gift_Btn_RedMoney";

	private const string HongBao_Btn_OpenGiveGift = "HongBao_Btn_OpenGiveGift";

	private const string HongBao_Btn_LookJiLu = "HongBao_Btn_LookJiLu";

	private const string Gift_Event_Spr_Money = "Gift_Event_Spr_Money";

	private const string HongBao_Item_Spr_Money = "HongBao_Item_Spr_Money";

	private const string HongBao_Item_Spr_Flag = "HongBao_Item_Spr_Flag";

	private const string HongBao_Total_Spr_Money = "HongBao_Total_Spr_Money";

	private const string Gift_Spr_GetEvent = "Gift_Spr_GetEvent";

	private const string Gift_Spr_GiveEvent = "Gift_Spr_GiveEvent";

	private const string Gift_Spr_DisplayAll = "Gift_Spr_DisplayAll";

	private const string Gift_Spr_DisplaySome = "Gift_Spr_DisplaySome";

	private const string Gift_Event_Lbl_Date = "Gift_Event_Lbl_Date";

	private const string Gift_Event_Lbl_Action = "Gift_Event_Lbl_Action";

	private const string Gift_Event_Lbl_Money = "Gift_Event_Lbl_Money";

	private const string HongBao_Item_Lbl_PlayerName = "HongBao_Item_Lbl_PlayerName";

	private const string HongBao_Item_Lbl_Money = "HongBao_Item_Lbl_Money";

	private const string HongBao_Lbl_FengMian_GetTips = "HongBao_Lbl_FengMian_GetTips";

	private const string HongBao_Lbl_FengMian_Count = "HongBao_Lbl_FengMian_Count";

	private const string HongBao_Lbl_GetTips = "HongBao_Lbl_GetTips";

	private const string HongBao_Lbl_TotalMoneyCount = "HongBao_Lbl_TotalMoneyCount";

	private const string HongBao_Lbl_GuoQi = "HongBao_Lbl_GuoQi";

	private const string HongBao_Lbl_GuoQiTips = "HongBao_Lbl_GuoQiTips";

	private const string Gift_Item = "Gift_Item";

	private const string Gift_Input_SaySomeWords = "Gift_Input_SaySomeWords";

	private const string HongBao_Item = "HongBao_Item";

	private const string HongBaoUI = "HongBaoUI";

	private const string HongBao_ListAll = "HongBao_ListAll";

	private const string Gift_Event_Panel = "Gift_Event_Panel";

	private const string Gift_Give_Panel = "Gift_Give_Panel";

	private const string Btn_HongBaoTipsClose = "Btn_HongBaoTipsClose";

	private const string Gift_Event_Item = "Gift_Event_Item";

	private const string Gift_ScrollView = "Gift_ScrollView";

	private const string Gift_Event_ScrollView = "Gift_Event_ScrollView";

	private const string HongBao_ScrollView = "HongBao_ScrollView";

	private const string Gift_Grid = "Gift_Grid";

	private const string Gift_Event_Grid = "Gift_Event_Grid";

	private const string HongBao_Grid = "HongBao_Grid";

	private TMButton m_Btn_HongBaoTips;

	private GameObject m_GiftPanel;

	private TMButton m_Gift_Btn_DisplayAll;

	private TMButton m_Gift_Btn_DisplaySome;

	private TMButton m_Gift_Btn_GetEvent;

	private TMButton m_Gift_Btn_GiveEvent;

	private TMButton m_Gift_Btn_OpenGiveGift;

	private TMButton m_Gift_Btn_LookEvent;

	private TMButton m_Gift_Btn_Close;

	private TMButton m_Gift_Btn_GiveGift;

	private TMButton m_Gift_Btn_SetGiftCount;

	private TMButton m_Gift_Btn_SetGiftMoney;

	private TMButton m_Gift_Btn_AddCount;

	private TMButton m_Gift_Btn_RedCount;

	private TMButton m_Gift_Btn_AddMoney;

	private TMButton m_Gift_Btn_RedMoney;

	private TMButton m_HongBao_Btn_OpenGiveGift;

	private TMButton m_HongBao_Btn_LookJiLu;

	private UISprite m_Gift_Event_Spr_Money;

	private UISprite m_HongBao_Item_Spr_Money;

	private UISprite m_HongBao_Item_Spr_Flag;

	private UISprite m_HongBao_Total_Spr_Money;

	private UISprite m_Gift_Spr_GetEvent;

	private UISprite m_Gift_Spr_GiveEvent;

	private UISprite m_Gift_Spr_DisplayAll;

	private UISprite m_Gift_Spr_DisplaySome;

	private UILabel m_Gift_Event_Lbl_Date;

	private UILabel m_Gift_Event_Lbl_Action;

	private UILabel m_Gift_Event_Lbl_Money;

	private UILabel m_HongBao_Item_Lbl_PlayerName;

	private UILabel m_HongBao_Item_Lbl_Money;

	private UILabel m_HongBao_Lbl_FengMian_GetTips;

	private UILabel m_HongBao_Lbl_FengMian_Count;

	private UILabel m_HongBao_Lbl_GetTips;

	private UILabel m_HongBao_Lbl_TotalMoneyCount;

	private UILabel m_HongBao_Lbl_GuoQi;

	private UILabel m_HongBao_Lbl_GuoQiTips;

	private GameObject m_Gift_Item;

	private GameObject m_Gift_Input_SaySomeWords;

	private GameObject m_HongBao_Item;

	private GameObject m_HongBaoUI;

	private GameObject m_HongBao_ListAll;

	private GameObject m_Gift_Event_Panel;

	private GameObject m_Gift_Give_Panel;

	private GameObject m_Btn_HongBaoTipsClose;

	private GameObject m_Gift_Event_Item;

	private UIScrollView m_Gift_ScrollView;

	private UIScrollView m_Gift_Event_ScrollView;

	private UIScrollView m_HongBao_ScrollView;

	private UIGrid m_Gift_Grid;

	private UIGrid m_Gift_Event_Grid;

	private UIGrid m_HongBao_Grid;

	/// <summary>
	/// Built by RefreshHongBaoList, one component per listed packet, and read by the DisplayAll and
	/// DisplaySome filters.
	/// </summary>
	private List<FightTeamGiftItem> HongBaoList;

	/// <summary>
	/// Last non-empty packet list. ChaKanHongBaoDetail searches it for CurrentHongbaoID to fill the
	/// total and the sender line.
	/// </summary>
	private BangHuiQueryRedPacketList HongBaoDetailData;

	/// <summary>
	/// Received-history rows. It is created together with HongBaoGiveJiLuList in
	/// RefreshHongBaoDetal, so a non-null check on this list covers both.
	/// </summary>
	private List<GameObject> HongBaoGetJiLuList;

	private List<GameObject> HongBaoGiveJiLuList;

	private UIInput m_HongBao_Input;

	/// <summary>
	/// Packet the player last clicked, or the one reported by QiangHongBaoResult.
	/// ChaKanHongBaoDetail matches against it.
	/// </summary>
	private long CurrentHongbaoID;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_FightTeamFamily;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override void Open()
	{
		// If the window is already open, it is closed first so the layout is loaded fresh rather
		// than stacked on the old one.
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FightTeamFamily_PATH);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public override void Close()
	{
		base.Close();
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
		m_Btn_HongBaoTips = GetTMButton("Btn_HongBaoTips");
		m_GiftPanel = GetGameObject("GiftPanel");
		m_Gift_Btn_DisplayAll = GetTMButton("Gift_Btn_DisplayAll", m_GiftPanel);
		m_Gift_Btn_DisplaySome = GetTMButton("Gift_Btn_DisplaySome", m_GiftPanel);
		m_Gift_Btn_GetEvent = GetTMButton("Gift_Btn_GetEvent", m_GiftPanel);
		m_Gift_Btn_GiveEvent = GetTMButton("Gift_Btn_GiveEvent", m_GiftPanel);
		m_Gift_Btn_OpenGiveGift = GetTMButton("Gift_Btn_OpenGiveGift", m_GiftPanel);
		m_Gift_Btn_LookEvent = GetTMButton("Gift_Btn_LookEvent", m_GiftPanel);
		m_Gift_Btn_Close = GetTMButton("Gift_Btn_Close", m_GiftPanel);
		m_Gift_Btn_GiveGift = GetTMButton("Gift_Btn_GiveGift", m_GiftPanel);
		m_Gift_Btn_SetGiftCount = GetTMButton("Gift_Btn_SetGiftCount", m_GiftPanel);
		m_Gift_Btn_SetGiftMoney = GetTMButton("Gift_Btn_SetGiftMoney", m_GiftPanel);
		m_Gift_Btn_AddCount = GetTMButton("Gift_Btn_AddCount", m_GiftPanel);
		m_Gift_Btn_RedCount = GetTMButton("Gift_Btn_RedCount", m_GiftPanel);
		m_Gift_Btn_AddMoney = GetTMButton("Gift_Btn_AddMoney", m_GiftPanel);
		m_Gift_Btn_RedMoney = GetTMButton("Gift_Btn_RedMoney", m_GiftPanel);
		m_HongBao_Btn_OpenGiveGift = GetTMButton("HongBao_Btn_OpenGiveGift", m_GiftPanel);
		m_HongBao_Btn_LookJiLu = GetTMButton("HongBao_Btn_LookJiLu", m_GiftPanel);
		m_Gift_Event_Spr_Money = GetSprite("Gift_Event_Spr_Money", m_GiftPanel);
		m_HongBao_Item_Spr_Money = GetSprite("HongBao_Item_Spr_Money", m_GiftPanel);
		m_HongBao_Item_Spr_Flag = GetSprite("HongBao_Item_Spr_Flag", m_GiftPanel);
		m_HongBao_Total_Spr_Money = GetSprite("HongBao_Total_Spr_Money", m_GiftPanel);
		m_Gift_Spr_GetEvent = GetSprite("Gift_Spr_GetEvent", m_GiftPanel);
		m_Gift_Spr_GiveEvent = GetSprite("Gift_Spr_GiveEvent", m_GiftPanel);
		m_Gift_Spr_DisplayAll = GetSprite("Gift_Spr_DisplayAll", m_GiftPanel);
		m_Gift_Spr_DisplaySome = GetSprite("Gift_Spr_DisplaySome", m_GiftPanel);
		m_Gift_Event_Lbl_Date = GetLabel("Gift_Event_Lbl_Date", m_GiftPanel);
		m_Gift_Event_Lbl_Action = GetLabel("Gift_Event_Lbl_Action", m_GiftPanel);
		m_Gift_Event_Lbl_Money = GetLabel("Gift_Event_Lbl_Money", m_GiftPanel);
		m_HongBao_Item_Lbl_PlayerName = GetLabel("HongBao_Item_Lbl_PlayerName", m_GiftPanel);
		m_HongBao_Item_Lbl_Money = GetLabel("HongBao_Item_Lbl_Money", m_GiftPanel);
		m_HongBao_Lbl_FengMian_GetTips = GetLabel("HongBao_Lbl_FengMian_GetTips", m_GiftPanel);
		m_HongBao_Lbl_FengMian_Count = GetLabel("HongBao_Lbl_FengMian_Count", m_GiftPanel);
		m_HongBao_Lbl_GetTips = GetLabel("HongBao_Lbl_GetTips", m_GiftPanel);
		m_HongBao_Lbl_TotalMoneyCount = GetLabel("HongBao_Lbl_TotalMoneyCount", m_GiftPanel);
		m_HongBao_Lbl_GuoQi = GetLabel("HongBao_Lbl_GuoQi", m_GiftPanel);
		m_HongBao_Lbl_GuoQiTips = GetLabel("HongBao_Lbl_GuoQiTips", m_GiftPanel);
		m_Gift_Item = GetGameObject("Gift_Item", m_GiftPanel);
		m_Gift_Input_SaySomeWords = GetGameObject("Gift_Input_SaySomeWords", m_GiftPanel);
		m_HongBao_Item = GetGameObject("HongBao_Item", m_GiftPanel);
		m_HongBaoUI = GetGameObject("HongBaoUI", m_GiftPanel);
		m_HongBao_ListAll = GetGameObject("HongBao_ListAll", m_GiftPanel);
		m_Gift_Event_Panel = GetGameObject("Gift_Event_Panel", m_GiftPanel);
		m_Gift_Give_Panel = GetGameObject("Gift_Give_Panel", m_GiftPanel);
		m_Btn_HongBaoTipsClose = GetGameObject("Btn_HongBaoTipsClose", m_GiftPanel);
		m_Gift_Event_Item = GetGameObject("Gift_Event_Item", m_GiftPanel);
		m_Gift_ScrollView = GetUIScrollView("Gift_ScrollView", m_GiftPanel);
		m_Gift_Event_ScrollView = GetUIScrollView("Gift_Event_ScrollView", m_GiftPanel);
		m_HongBao_ScrollView = GetUIScrollView("HongBao_ScrollView", m_GiftPanel);
		m_Gift_Grid = GetGrid("Gift_Grid", m_GiftPanel);
		m_Gift_Event_Grid = GetGrid("Gift_Event_Grid", m_GiftPanel);
		m_HongBao_Grid = GetGrid("HongBao_Grid", m_GiftPanel);
		m_HongBao_Input = m_Gift_Input_SaySomeWords.GetComponent<UIInput>();
		m_GiftPanel.SetActive(value: false);
		m_HongBaoUI.SetActive(value: false);
		m_Btn_HongBaoTips.MouseLeftButtonUp = delegate
		{
			OpenHongBaoPart();
		};
	}

	/// <summary>
	/// Shows the history tab and wires every button inside the gift panel. The handlers are
	/// assigned, not added, so clicking the tips button again replaces them rather than doubling
	/// them. The enabled state of each pair of highlight sprites acts as the current tab or filter
	/// choice, and RefreshHongBaoDetal reads it later.
	/// </summary>
	private void OpenHongBaoPart()
	{
		m_Gift_Event_Panel.SetActive(value: true);
		m_Gift_Give_Panel.SetActive(value: false);
		m_Gift_Spr_GetEvent.enabled = true;
		m_Gift_Spr_GiveEvent.enabled = false;
		m_Gift_Spr_DisplayAll.enabled = true;
		m_Gift_Spr_DisplaySome.enabled = false;
		// Received tab: shows only the received rows and hides the sent ones, then repositions the
		// grid. The scroll view is reset first so the shortened list starts at the top.
		m_Gift_Btn_GetEvent.MouseLeftButtonUp = delegate
		{
			m_Gift_Spr_GetEvent.enabled = true;
			m_Gift_Spr_GiveEvent.enabled = false;
			if (HongBaoGetJiLuList != null)
			{
				m_Gift_Event_ScrollView.ResetPosition();
				for (int i = 0; i < HongBaoGetJiLuList.Count; i++)
				{
					HongBaoGetJiLuList[i].gameObject.SetActive(value: true);
				}
				for (int j = 0; j < HongBaoGiveJiLuList.Count; j++)
				{
					HongBaoGiveJiLuList[j].gameObject.SetActive(value: false);
				}
				m_Gift_Event_Grid.Reposition();
			}
		};
		m_Gift_Btn_GiveEvent.MouseLeftButtonUp = delegate
		{
			m_Gift_Spr_GetEvent.enabled = false;
			m_Gift_Spr_GiveEvent.enabled = true;
			if (HongBaoGetJiLuList != null)
			{
				m_Gift_Event_ScrollView.ResetPosition();
				for (int i = 0; i < HongBaoGetJiLuList.Count; i++)
				{
					HongBaoGetJiLuList[i].gameObject.SetActive(value: false);
				}
				for (int j = 0; j < HongBaoGiveJiLuList.Count; j++)
				{
					HongBaoGiveJiLuList[j].gameObject.SetActive(value: true);
				}
				m_Gift_Event_Grid.Reposition();
			}
		};
		// Show-all filter: makes every listed packet visible again, undoing the DisplaySome
		// filter.
		m_Gift_Btn_DisplayAll.MouseLeftButtonUp = delegate
		{
			m_Gift_Spr_DisplayAll.enabled = true;
			m_Gift_Spr_DisplaySome.enabled = false;
			if (HongBaoList != null)
			{
				m_Gift_ScrollView.ResetPosition();
				for (int i = 0; i < HongBaoList.Count; i++)
				{
					HongBaoList[i].gameObject.SetActive(value: true);
				}
				m_Gift_Grid.Reposition();
			}
		};
		// Keeps only packets whose state is 0. In RefreshHongBaoList that means not used up, not
		// expired and not already picked by this player.
		m_Gift_Btn_DisplaySome.MouseLeftButtonUp = delegate
		{
			m_Gift_Spr_DisplayAll.enabled = false;
			m_Gift_Spr_DisplaySome.enabled = true;
			if (HongBaoList != null)
			{
				m_Gift_ScrollView.ResetPosition();
				for (int i = 0; i < HongBaoList.Count; i++)
				{
					HongBaoList[i].gameObject.SetActive(HongBaoList[i].HongbaoSate == 0);
				}
				m_Gift_Grid.Reposition();
			}
		};
		m_Gift_Btn_OpenGiveGift.MouseLeftButtonUp = delegate
		{
			OpenFaFangHongBaoPart();
		};
		m_Gift_Btn_LookEvent.MouseLeftButtonUp = delegate
		{
			m_Gift_Event_Panel.SetActive(value: true);
			m_Gift_Give_Panel.SetActive(value: false);
		};
		m_Gift_Btn_SetGiftCount.MouseLeftButtonUp = delegate
		{
			// The keypad limits the packet count to 50, the same cap AddCount enforces.
			TMTools.OpenNumberKeyBoard(null, m_Gift_Btn_SetGiftCount.Label, 50L, null, default(Vector3));
		};
		m_Gift_Btn_SetGiftMoney.MouseLeftButtonUp = delegate
		{
			// The keypad limit for the amount is the role's Gold, while OnSubmitFaHongBao checks
			// the amount against UserMoney.
			TMTools.OpenNumberKeyBoard(null, m_Gift_Btn_SetGiftMoney.Label, Global.Data.roleData.Gold, null, default(Vector3));
		};
		// The label text is parsed on each click, so a value typed on the keypad is the base. It
		// is clamped to 50, so 50 stays 50.
		m_Gift_Btn_AddCount.MouseLeftButtonUp = delegate
		{
			int num = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftCount.Label.text);
			num++;
			if (num > 50)
			{
				num = 50;
			}
			m_Gift_Btn_SetGiftCount.Label.text = num + string.Empty;
		};
		// Decrements with a floor of 0, so from 0 the label stays "0".
		m_Gift_Btn_RedCount.MouseLeftButtonUp = delegate
		{
			int num = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftCount.Label.text);
			num--;
			if (num < 0)
			{
				num = 0;
			}
			m_Gift_Btn_SetGiftCount.Label.text = num + string.Empty;
		};
		// No upper clamp here. The 500 cap and the balance check are applied only on submit.
		m_Gift_Btn_AddMoney.MouseLeftButtonUp = delegate
		{
			int num = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftMoney.Label.text);
			num++;
			m_Gift_Btn_SetGiftMoney.Label.text = num + string.Empty;
		};
		m_Gift_Btn_RedMoney.MouseLeftButtonUp = delegate
		{
			int num = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftMoney.Label.text);
			num--;
			if (num < 0)
			{
				num = 0;
			}
			m_Gift_Btn_SetGiftMoney.Label.text = num + string.Empty;
		};
		m_Gift_Btn_GiveGift.MouseLeftButtonUp = delegate
		{
			OnSubmitFaHongBao();
		};
		UIEventListener.Get(m_Btn_HongBaoTipsClose).onClick = delegate
		{
			m_HongBaoUI.SetActive(value: false);
		};
		m_Gift_Btn_Close.MouseLeftButtonUp = delegate
		{
			m_GiftPanel.SetActive(value: false);
		};
		m_HongBao_Btn_OpenGiveGift.MouseLeftButtonUp = delegate
		{
			OpenFaFangHongBaoPart();
			m_HongBaoUI.SetActive(value: false);
		};
		m_HongBao_Btn_LookJiLu.MouseLeftButtonUp = delegate
		{
			m_HongBao_Lbl_GetTips.gameObject.SetActive(value: false);
		};
	}

	/// <summary>
	/// Rebuilds the history grid from records. A null list returns before anything changes, and an
	/// empty list clears the grid and still shows the panel.
	/// </summary>
	public void RefreshHongBaoDetal(List<BangHuiRedPacketRecord> detailData)
	{
		if (detailData == null)
		{
			return;
		}
		m_Gift_Event_ScrollView.ResetPosition();
		TMTools.ClearAllChild(m_Gift_Event_Grid.transform);
		HongBaoGetJiLuList = new List<GameObject>();
		HongBaoGiveJiLuList = new List<GameObject>();
		for (int i = 0; i < detailData.Count; i++)
		{
			GameObject gameObject = NGUITools.AddChild(m_Gift_Event_Grid.gameObject, m_Gift_Event_Item);
			// Time is in milliseconds. Multiplying by 10000 gives DateTime ticks of 100 ns, so
			// Time 1000 becomes 10,000,000 ticks, one second after year 1.
			DateTime dateTime = new DateTime(detailData[i].Time * 10000L);
			GetLabel("Gift_Event_Lbl_Date", gameObject).text = string.Format(TMLocalization.Get("STR_NIANYUERI2981"), dateTime.Year, dateTime.Month, dateTime.Day);
			GetLabel("Gift_Event_Lbl_Money", gameObject).text = detailData[i].ZuanShi + string.Empty;
			// Type 1 is filed as a sent record and any other value as a received one. Each row
			// starts visible only if its tab is the one currently highlighted.
			if (detailData[i].Type == 1)
			{
				GetLabel("Gift_Event_Lbl_Action", gameObject).text = TMLocalization.Get("STR_FAFANGHONGBAO5795");
				HongBaoGiveJiLuList.Add(gameObject);
				gameObject.SetActive(m_Gift_Spr_GiveEvent.enabled);
			}
			else
			{
				GetLabel("Gift_Event_Lbl_Action", gameObject).text = TMLocalization.Get("STR_LINGQUHONGBAO5796");
				HongBaoGetJiLuList.Add(gameObject);
				gameObject.SetActive(m_Gift_Spr_GetEvent.enabled);
			}
		}
		m_Gift_Event_Grid.Reposition();
		m_GiftPanel.SetActive(value: true);
	}

	/// <summary>
	/// Rebuilds the packet list. The grid is cleared even for null or empty data, but the stored
	/// data and HongBaoList are only replaced when there is at least one packet, so an empty
	/// refresh leaves the previous ones in memory.
	/// </summary>
	public void RefreshHongBaoList(BangHuiQueryRedPacketList data)
	{
		TMTools.ClearAllChild(m_Gift_Grid.transform);
		if (data == null || data.RedPackets == null || data.RedPackets.Count == 0)
		{
			m_GiftPanel.SetActive(value: true);
			return;
		}
		HongBaoDetailData = data;
		m_Gift_ScrollView.ResetPosition();
		HongBaoList = new List<FightTeamGiftItem>();
		for (int i = 0; i < data.RedPackets.Count; i++)
		{
			GameObject gameObject = NGUITools.AddChild(m_Gift_Grid.gameObject, m_Gift_Item);
			gameObject.SetActive(value: true);
			// The template is expected to carry a FightTeamGiftItem. The component is a loop-local
			// variable, so each button closure below captures its own row.
			FightTeamGiftItem component = gameObject.GetComponent<FightTeamGiftItem>();
			component.HongBaoId = data.RedPackets[i].PacketId;
			component.MaxHongBaoCount = data.RedPackets[i].RedPacket.PacketCount;
			component.PlayerName = data.RedPackets[i].Sender.RoleName;
			component.Lbl_MemberName.text = TMLocalization.Get("STR_FAFANGZHE5797") + data.RedPackets[i].Sender.RoleName;
			// The packet is used up once the pick count reaches its packet count, for example 10
			// picks of 10.
			bool flag = data.RedPackets[i].HadPickedTimes >= data.RedPackets[i].RedPacket.PacketCount;
			int num = 0;
			// State 0 means the packet can still be taken. State 1 means this player already
			// picked it, found in HadPickedDict. State 2 means it is used up or expired without a
			// pick by this player. Example: 10 of 10 picked and not in the dictionary gives 2.
			if (!flag && !component.isGuoQi && (data.HadPickedDict == null || !data.HadPickedDict.ContainsKey(data.RedPackets[i].PacketId)))
			{
				num = 0;
			}
			else
			{
				if (data.HadPickedDict != null && data.HadPickedDict.ContainsKey(data.RedPackets[i].PacketId))
				{
					num = 1;
				}
				else
				{
					num = 2;
				}
			}
			// The send time string is parsed and turned into milliseconds (ticks / 10000), the
			// inverse of the conversion in RefreshHongBaoDetal. DateTime.Parse throws on a string
			// it cannot read.
			component.SetHongBaoState(num, DateTime.Parse(data.RedPackets[i].SendPacketTime).Ticks / 10000L);
			// Remembers the packet before opening the popup, so a later ChaKanHongBaoDetail or
			// QiangHongBaoResult can refer to it.
			component.Btn_Get.MouseLeftButtonUp = delegate
			{
				CurrentHongbaoID = component.HongBaoId;
				OpenChaiHongBaoPart(component.HongBaoId, component.MaxHongBaoCount, component.PlayerName);
			};
			component.Btn_Look.MouseLeftButtonUp = delegate
			{
				CurrentHongbaoID = component.HongBaoId;
				m_HongBao_Lbl_GetTips.gameObject.SetActive(value: false);
			};
			HongBaoList.Add(component);
		}
		m_Gift_Grid.Reposition();
		m_GiftPanel.SetActive(value: true);
	}

	/// <summary>
	/// Switches to the send form and resets count and amount to "0" and the message to the default
	/// localized text, so earlier input never carries over.
	/// </summary>
	private void OpenFaFangHongBaoPart()
	{
		m_Gift_Event_Panel.SetActive(value: false);
		m_Gift_Give_Panel.SetActive(value: true);
		m_Gift_Btn_SetGiftCount.Label.text = "0";
		m_Gift_Btn_SetGiftMoney.Label.text = "0";
		m_HongBao_Input.value = TMLocalization.Get("STR_DUIFANGBUXIANGSHUOHUA5798");
	}

	/// <summary>
	/// Checks in order: the count may not exceed the amount, so every packet gets at least 1 (5
	/// packets with 3 total is rejected). The amount may not exceed 500. The amount must be covered
	/// by UserMoney, or a top-up guide opens. Each failure returns at the first failed check.
	/// </summary>
	private void OnSubmitFaHongBao()
	{
		int num = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftCount.Label.text);
		int num2 = Global.SafeConvertToInt32(m_Gift_Btn_SetGiftMoney.Label.text);
		if (num > num2)
		{
			Super.HintMainText(TMLocalization.Get("STR_MEIGEHONGBAOPINGJUN5799"), 0, MainHintLogic.HintIconType.Goods);
			return;
		}
		if (num2 > 500)
		{
			Super.HintMainText(TMLocalization.Get("STR_ZUIDUOZHINENGFAZUAN5800"), 0, MainHintLogic.HintIconType.Goods);
			return;
		}
		if (num2 > Global.Data.roleData.UserMoney)
		{
			Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
			return;
		}
		// Locally listed words are replaced first. The replaced text must then fit 58 characters
		// before it goes to the asynchronous word filter.
		string inputNotice = m_HongBao_Input.value;
		if (Global.IncludeReplaceFilterFileds(inputNotice))
		{
			inputNotice = Global.ReplaceFilterFileds(inputNotice);
		}
		if (inputNotice.Length > 58)
		{
			Super.HintMainText(TMLocalization.Get("STR_NINSHURUDEZHANMENG5801"), 0, MainHintLogic.HintIconType.Goods);
		}
		else
		{
			// In the callback, a positive ret shows the service's code and message, and a dirty
			// flag shows a content hint. Otherwise the filtered message is written back into the
			// captured local.
			WordsFilterMgr.ExecWordsFilter(inputNotice, delegate(object content, ExecWordsFilterEventArgs result)
			{
				if (result.ret > 0)
				{
					Super.HintMainText(string.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg), 0, MainHintLogic.HintIconType.Goods);
				}
				else if (result.is_dirty > 0)
				{
					Super.HintMainText(TMLocalization.Get("STR_BUNENGBAOHANGUOJIA5802"), 0, MainHintLogic.HintIconType.Goods);
				}
				else
				{
					inputNotice = result.msg;
				}
			});
		}
	}

	/// <summary>
	/// Zero and positive results need no handling here. Negative codes go to the shared team result
	/// hint.
	/// </summary>
	public void FaHongBaoResult(int result)
	{
		if (result >= 0)
		{
		}
		else
		{
			PlayZone.ShowZhanMengResultHint(result);
		}
	}

	/// <summary>
	/// Resets the popup to its unopened cover view: the history list and follow-up buttons are
	/// hidden, and the sender name and packet count are shown. The [rrggbb]…[-] tags are NGUI color
	/// markup around the text and the inserted name.
	/// </summary>
	private void OpenChaiHongBaoPart(long HongBaoID, int count, string name)
	{
		m_HongBao_Lbl_GetTips.text = string.Empty;
		m_HongBao_Btn_OpenGiveGift.gameObject.SetActive(value: false);
		m_HongBao_ListAll.gameObject.SetActive(value: false);
		m_HongBao_Btn_LookJiLu.gameObject.SetActive(value: false);
		m_HongBao_Lbl_GuoQi.text = string.Empty;
		m_HongBao_Lbl_GuoQiTips.text = string.Empty;
		m_HongBao_Lbl_FengMian_GetTips.gameObject.SetActive(value: true);
		m_HongBao_Lbl_FengMian_GetTips.text = string.Format("[e0a11a]" + TMLocalization.Get("STR_SHOUDAOBENMENGDEZUAN5803") + "[-]", "[fff1d4]" + name + "[-]");
		m_HongBao_Lbl_FengMian_Count.text = string.Format(TMLocalization.Get("STR_HONGBAOZONGSHUGE5804"), count);
		// GetComponentInChildren expects a UITexture under the tip label.
		UIEventListener.Get(m_HongBao_Lbl_FengMian_GetTips.GetComponentInChildren<UITexture>().gameObject).onClick = delegate
		{
		};
		TMTools.ClearAllChild(m_HongBao_Grid.transform);
		m_HongBaoUI.SetActive(value: true);
	}

	/// <summary>
	/// A non-negative result only reveals the get-tips line. A negative one switches the popup to
	/// its result view with the history button.
	/// </summary>
	public void QiangHongBaoResult(int result, long HongbaoID)
	{
		CurrentHongbaoID = HongbaoID;
		if (result >= 0)
		{
			m_HongBao_Lbl_GetTips.gameObject.SetActive(value: true);
			return;
		}
		m_HongBao_Lbl_FengMian_GetTips.gameObject.SetActive(value: false);
		m_HongBao_Btn_OpenGiveGift.gameObject.SetActive(value: false);
		m_HongBao_ListAll.SetActive(value: false);
		m_HongBao_Lbl_GuoQiTips.text = string.Empty;
		m_HongBao_Lbl_GetTips.text = string.Empty;
		m_HongBao_Btn_LookJiLu.gameObject.SetActive(value: true);
		// These known codes keep the popup open with their message in the expired label. Any other
		// negative code closes the popup and falls back to the shared hint.
		switch (result)
		{
		case -1016:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_SHOUTAIMANHONGBAOYI5805");
			return;
		case -1017:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_ZHANMENGHONGBAOYIQIANG4651");
			return;
		case -1018:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_ZHANMENGHONGBAOBUCUN4652");
			return;
		case -1019:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_ZHANMENGHONGBAOYICHAO4653");
			return;
		case -1020:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_ZHANMENGHONGBAOJINRI4654");
			return;
		case -1010:
			m_HongBao_Lbl_GuoQi.text = TMLocalization.Get("STR_NINDEZHANMENGGONGXIAN5806");
			return;
		}
		m_HongBaoUI.SetActive(value: false);
		PlayZone.ShowZhanMengResultHint(result);
	}

	/// <summary>
	/// Shows the popup in list mode before checking Data, so a null list leaves an empty, visible
	/// list.
	/// </summary>
	public void ChaKanHongBaoDetail(List<BangHuiRedPacketRecord> Data)
	{
		TMTools.ClearAllChild(m_HongBao_Grid.transform);
		m_HongBaoUI.SetActive(value: true);
		m_HongBao_Lbl_FengMian_GetTips.gameObject.SetActive(value: false);
		m_HongBao_Btn_LookJiLu.gameObject.SetActive(value: false);
		m_HongBao_Lbl_GuoQiTips.text = string.Empty;
		m_HongBao_Btn_OpenGiveGift.gameObject.SetActive(value: true);
		m_HongBao_ListAll.SetActive(value: true);
		m_HongBao_ScrollView.ResetPosition();
		if (Data == null)
		{
			return;
		}
		// Finds the largest amount with a strict comparison, so ties keep the first row: amounts
		// 3, 7, 7 flag row 1. If no amount is above 0, row 0 is flagged.
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < Data.Count; i++)
		{
			if (Data[i].ZuanShi > num2)
			{
				num2 = Data[i].ZuanShi;
				num = i;
			}
		}
		for (int j = 0; j < Data.Count; j++)
		{
			GameObject gameObject = NGUITools.AddChild(m_HongBao_Grid.gameObject, m_HongBao_Item);
			gameObject.SetActive(value: true);
			GetLabel("HongBao_Item_Lbl_PlayerName", gameObject).text = Data[j].Role.RoleName;
			GetLabel("HongBao_Item_Lbl_Money", gameObject).text = Data[j].ZuanShi + string.Empty;
			if (j == num)
			{
				GetSprite("HongBao_Item_Spr_Flag", gameObject).gameObject.SetActive(value: true);
			}
		}
		// The total and sender line come from the cached packet list. If CurrentHongbaoID is not
		// found there, both labels keep their previous text.
		if (HongBaoDetailData != null)
		{
			for (int k = 0; k < HongBaoDetailData.RedPackets.Count; k++)
			{
				if (HongBaoDetailData.RedPackets[k].PacketId == CurrentHongbaoID)
				{
					m_HongBao_Lbl_TotalMoneyCount.text = HongBaoDetailData.RedPackets[k].RedPacket.TotalZuanShi + string.Empty;
					m_HongBao_Lbl_GetTips.text = string.Format("[e0a11a]" + TMLocalization.Get("STR_GONGXININQIANGDAODE5807") + "[-]", "[fff1d4]" + HongBaoDetailData.RedPackets[k].Sender.RoleName + "[-]");
					break;
				}
			}
		}
		m_HongBao_Grid.Reposition();
	}
}
