/*
 * A guide popup lists shortcut entries for one currency or goods type, each entry opening another
 * window. On load, LoadBaoDianList files every BaoDianVO into tabType2Data under each
 * comma-separated tab type it names. SetWindowType then sets the title, shows a tip for goods ids,
 * and calls SetGrid, which clones the hidden item template for each entry IsShow accepts. Clicking
 * an entry runs the cross-server and ConditionCheck gates, notifies the optional callback, closes
 * this popup and opens the window whose type equals the entry's Link, followed by per-link
 * follow-ups. SetWindowType writes to widgets bound in InitializeComponent, so it must run after
 * loading.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using TMAudio;
using UnityEngine;

public class BaodianUILogic : TMUIBase
{
	private const string closeBtn = "closeBtn";

	private const string jiantou = "jiantou";

	private const string bak = "bak";

	private const string itemName = "itemName";

	private const string item = "item";

	private const string Grid = "Grid";

	private const string Background = "Background";

	private const string Body = "Body";

	private const string GGoodTipsPart = "GGoodTipsPart";

	protected const string n_GEquipTipsPart = "GEquipTipsPart";

	private TMButton m_closeBtn;

	private UISprite m_jiantou;

	private UISprite m_bak;

	private UILabel m_itemName;

	private GameObject m_item;

	private UIGrid m_Grid;

	private UITexture m_Background;

	private GameObject m_Body;

	private GGoodTips m_GGoodTipsPart;

	protected GEquipTips m_GEquipTipsPart;

	/// <summary>
	/// Stored by SetWindowType. A selected entry calls it with default args and then Close calls it
	/// again with ID -100, so a listener sees both calls.
	/// </summary>
	private DPSelectedItemEventHandler CallBack;

	/// <summary>
	/// The "choosen" sprite currently shown, kept so only one entry is highlighted at a time.
	/// </summary>
	private UISprite tmpSprite;

	/// <summary>
	/// Maps tab type to its entries, filled once. An entry whose TabType lists several numbers
	/// appears in several lists.
	/// </summary>
	private DictionaryView<int, List<BaoDianVO>> tabType2Data = new DictionaryView<int, List<BaoDianVO>>();

	/// <summary>
	/// Link values whose entries KuaFuNotShow refuses while Global.isKuaFuMap(-1) is true. Such
	/// entries are still listed, but clicking them only shows a hint.
	/// </summary>
	private List<int> kuafuList = new List<int>
	{
		574,
		252,
		253,
		21,
		94,
		113,
		116,
		76,
		86,
		214,
		118,
		189,
		83,
		59,
		350,
		79,
		384,
		308,
		394,
		403,
		70,
		269,
		267
	};

	/// <summary>
	/// Values are the type codes SetWindowType switches on. Implicit members continue from the
	/// previous value: NeedYuanBao is 2 through NeedBangHuiZiJin 7, and NeedZhanHunBi is 11 through
	/// NeedYongZheJiFen 13.
	/// </summary>
	public enum GuideType
	{
		NeedJinbi = 1,
		NeedYuanBao,
		NeedRongLian,
		NeedChengJiu,
		NeedShengWang,
		NeedXunBaoJiFen,
		NeedBangHuiZiJin,
		NeedBindZuanShi = 9,
		NeedJunGong = 10,
		NeedZhanHunBi,
		NeedJingLingBi,
		NeedYongZheJiFen,
		NeedZhuangBei = 109,
		NeedZhanChangBi = 110,
		NeedExp = 111,
		NeedZhanGong = 112,
		NeedHunJing = 113,
		NeedDragonJifen = 114,
		NeedDragonMoneyRe = 115,
		LuckMoney = 116,
		LingJing = 117,
		NeedPetJifeng = 118,
		NeedShiPinJifeng = 119,
		NeedShiPinFenMo = 120,
		JinDuan = 6010,
		NeedEquipPower = 6011
	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_BaodianGuide;
	}

	/// <summary>
	/// Decided on each call: Parent while the copy settlement window is open, otherwise MsgBox.
	/// </summary>
	public override E_UIWindow_Level UIWindowLevel()
	{
		CopyJieSuanUILogic copyJieSuanUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
		if (copyJieSuanUILogic != null && copyJieSuanUILogic.isOpen())
		{
			return E_UIWindow_Level.E_UIWindow_Level_Parent;
		}
		return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		TMAudioManager.Instance.PlaySound("HUD_Game_Error");
	}

	/// <summary>
	/// Binds widgets and wires three close paths: the bak sprite, the background and the close
	/// button. Each path releases the blur texture before closing. The list loads only while
	/// tabType2Data is empty, so reloading the UI reuses the grouping.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		m_GGoodTipsPart = GetGameObject("GGoodTipsPart").GetComponent<GGoodTips>();
		m_GEquipTipsPart = GetGameObject("GEquipTipsPart").GetComponent<GEquipTips>();
		m_Body = GetGameObject("Body");
		m_closeBtn = GetTMButton("closeBtn");
		m_jiantou = GetSprite("jiantou");
		m_bak = GetSprite("bak");
		m_itemName = GetLabel("itemName");
		m_item = GetGameObject("item");
		m_Grid = GetGrid("Grid");
		m_Background = GetUITexture("Background");
		UIEventListener.Get(m_bak.gameObject).onClick = delegate
		{
			CloseBak();
			Close();
		};
		if ((bool)m_Background)
		{
			UIEventListener.Get(m_Background.gameObject).onClick = delegate
			{
				CloseBak();
				Close();
			};
		}
		if (tabType2Data.Count == 0)
		{
			LoadBaoDianList();
		}
		m_closeBtn.MouseLeftButtonUp = delegate
		{
			CloseBak();
			Close();
		};
		if (m_Background != null && m_Background.mainTexture == null)
		{
			m_Background.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
		}
	}

	protected override void InitializeComponent_Local()
	{
		// Forces the width of Body's "Sprite" child to 320 regardless of the prefab value.
		m_Body.transform.Find("Sprite").GetComponent<UISprite>().width = 320;
	}

	/// <summary>
	/// Hands the render texture back to UIManage and clears mainTexture, so a second call does
	/// nothing. The click handlers call it before Close, which calls it again harmlessly.
	/// </summary>
	public void CloseBak()
	{
		if ((bool)m_Background && (bool)m_Background.mainTexture)
		{
			UIManage.GetInstance().ReleaseBlurSceneBackground(m_Background.mainTexture as RenderTexture);
			m_Background.mainTexture = null;
		}
	}

	/// <summary>
	/// Releases the background, restores the skill window's skeleton model if that window is open,
	/// and reports ID -100 to the callback before the base close runs.
	/// </summary>
	public override void Close()
	{
		CloseBak();
		if (SkillUILogic.Instance != null && SkillUILogic.Instance.isOpen())
		{
			SkillUILogic.Instance.ShowSkeletonModel();
		}
		if (CallBack != null)
		{
			DPSelectedItemEventArgs dPSelectedItemEventArgs = new DPSelectedItemEventArgs();
			dPSelectedItemEventArgs.ID = -100;
			CallBack(this, dPSelectedItemEventArgs);
		}
		base.Close();
	}

	/// <summary>
	/// Splits each TabType on commas; for example "3,109" files the entry under keys 3 and 109.
	/// Blank pieces such as the gap in "3,,109" are skipped. A piece that fails to parse is logged
	/// and filed under -1. With no data at all, the popup closes.
	/// </summary>
	private void LoadBaoDianList()
	{
		ListView<BaoDianVO> allData = BaoDianVO.GetAllData();
		if (allData == null || allData.Count == 0)
		{
			Close();
			return;
		}
		for (int i = 0; i < allData.Count; i++)
		{
			BaoDianVO baoDianVO = allData[i];
			string[] array = baoDianVO.TabType.Split(',');
			for (int j = 0; j < array.Length; j++)
			{
				List<BaoDianVO> value = null;
				if (array[j].Trim().Length != 0)
				{
					int num = -1;
					try
					{
						num = Convert.ToInt32(array[j]);
					}
					catch (Exception e)
					{
						MUDebug.LogError(e.Message);
					}
					// The key is created before the filter below, so a tab can exist with an empty
					// list.
					if (!tabType2Data.TryGetValue(num, out value))
					{
						value = new List<BaoDianVO>();
						tabType2Data.Add(num, value);
					}
					if (baoDianVO.Link != 251 || !Global.IsForbidFun(3130))
					{
						value.Add(baoDianVO);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reopening while open goes through Close first, which fires the -100 callback and releases
	/// the background, and then the UI is loaded again.
	/// </summary>
	public override void Open()
	{
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_BAODIAN_GUIDE_PATH);
		OpenForm();
	}

	/// <summary>
	/// The callback is stored first, so it is in place even if the title lookup fails. Known codes
	/// map to localization keys. Any other code is treated as a goods id: its title is used and its
	/// tip is shown, while an unknown id leaves the label as it was. SetGrid runs in every case.
	/// </summary>
	public void SetWindowType(int type, string customLinkIDs = "", string customTitle = "", DPSelectedItemEventHandler callback = null)
	{
		CallBack = callback;
		switch (type)
		{
		case 1:
			m_itemName.text = TMLocalization.Get("STR_Common_Gold");
			break;
		case 2:
			m_itemName.text = TMLocalization.Get("STR_GUAJI_ZuanShi");
			break;
		case 3:
			m_itemName.text = TMLocalization.Get("STR_MOTIE1899");
			break;
		case 4:
			m_itemName.text = TMLocalization.Get("STR_CHENGJIUDIAN1894");
			break;
		case 5:
			m_itemName.text = TMLocalization.Get("STR_SHENGWANGZHI1912");
			break;
		case 6:
			m_itemName.text = TMLocalization.Get("STR_QIFUJIFEN5419");
			break;
		case 7:
			m_itemName.text = TMLocalization.Get("STR_ZHANMENGZIJIN5420");
			break;
		case 112:
			m_itemName.text = TMLocalization.Get("STR_ZHANMENGGONGXIAN2973");
			break;
		case 109:
			m_itemName.text = TMLocalization.Get("STR_Common_Equip");
			break;
		case 9:
			m_itemName.text = TMLocalization.Get("STR_FENZUAN2333");
			break;
		case 114:
			m_itemName.text = TMLocalization.Get("STR_JULONGJIFEN5421");
			break;
		case 118:
			m_itemName.text = TMLocalization.Get("STR_JINGLINGJIFEN5422");
			break;
		case 115:
			m_itemName.text = TMLocalization.Get("STR_JULONGBI5423");
			break;
		case 12:
			m_itemName.text = TMLocalization.Get("STR_JINGLINGBI5424");
			break;
		case 120:
			m_itemName.text = TMLocalization.Get("STR_LINGWEN314");
			break;
		case 119:
			m_itemName.text = TMLocalization.Get("STR_SHIPINJIFEN315");
			break;
		case 6011:
			m_itemName.text = DalbeNo.GetStringByLocalization("STR_EQUIPAWAKEN_NAME");
			break;
		default:
		{
			GoodVO data = ConfigVO<GoodVO>.Instance.GetData(type);
			if (data != null)
			{
				m_itemName.text = data.Title;
				GoodsData goodsData = new GoodsData();
				goodsData.GoodsID = data.ID;
				ShowGoodsTip(goodsData);
			}
			break;
		}
		}
		SetGrid(type);
	}

	/// <summary>
	/// Entries that are non-null and fail IsShow are skipped. Null entries still get a blank clone
	/// with no InitItem. Clones are named by their index in the source list, so skipped entries
	/// leave gaps such as "0", "2". Reposition and the scroll reset run even when the type has no
	/// list.
	/// </summary>
	private void SetGrid(int type)
	{
		List<BaoDianVO> value = null;
		if (tabType2Data.TryGetValue(type, out value))
		{
			for (int i = 0; i < value.Count; i++)
			{
				if (value[i] != null && !IsShow(value[i]))
				{
					continue;
				}
				GameObject gameObject = UnityEngine.Object.Instantiate(m_item);
				gameObject.name = i.ToString();
				m_Grid.AddChild(gameObject.transform);
				// Keeps the clone's x and y but sets z to 0.
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
				gameObject.SetActive(true);
				if (value[i] != null)
				{
					InitItem(value[i], gameObject, type);
				}
			}
		}
		m_Grid.Reposition();
		m_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Hides entries flagged KuaFuIsHide while on a cross-server map. It also hides the Link 265 /
	/// SubLink 600 entry until the guild system is open and the role has a non-zero Faction.
	/// </summary>
	private bool IsShow(BaoDianVO vo)
	{
		if (Global.isKuaFuMap(-1) && vo.KuaFuIsHide)
		{
			return false;
		}
		if (vo.Link == 265 && vo.SubLink == 600 && (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem) || Global.Data.roleData.Faction == 0))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Null returns false. Otherwise it blocks any Link in kuafuList, or entry ID 32, while
	/// Global.isKuaFuMap(-1) is true.
	/// </summary>
	private bool KuaFuNotShow(BaoDianVO vo)
	{
		if (vo == null)
		{
			return false;
		}
		if (kuafuList.Contains(vo.Link) && Global.isKuaFuMap(-1))
		{
			return true;
		}
		if (vo.ID == 32 && Global.isKuaFuMap(-1))
		{
			return true;
		}
		return false;
	}

	private void InitItem(BaoDianVO data, GameObject go, int type = 0)
	{
		ShowNetImage component = go.transform.Find("slot").Find("icon").GetComponent<ShowNetImage>();
		// Builds the icon URL from Image; for example, Image "a1" gives
		// "NetImages/GameRes/Images/BaoDian/a1.png".
		component.URL = "NetImages/GameRes/Images/BaoDian/" + data.Image + ".png";
		go.transform.Find("Label").GetComponent<UILabel>().text = data.Name;
		// Click order: cross-server block, highlight, ConditionCheck, per-link gates, callback and
		// Close, generic window open, then per-link follow-ups on the opened window.
		UIEventListener.Get(go).onClick = delegate
		{
			if (KuaFuNotShow(data))
			{
				Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
				return;
			}
			UISprite component2 = go.transform.Find("choosen").GetComponent<UISprite>();
			if (component2 != null)
			{
				SetSelectStatus(component2);
			}
			string desc2 = string.Empty;
			// A failed condition shows its reason and closes the popup without opening anything.
			if (!ConditionCheck(data, out desc2))
			{
				Super.HintMainText(desc2);
				Close();
			}
			else
			{
				if (data.Link == 308 && !AldaRix.GameEngine.Logic.Global.Data.xinFuKuangHuanIsOpen)
				{
					Super.HintMainText(DalbeNo.GetStringByLocalization("STR_WithoutTime"));
					return;
				}
				if (CallBack != null)
				{
					CallBack(this, new DPSelectedItemEventArgs());
				}
				Close();
				// For Link 70 the goods type and title are stored in BuyUILogic's static fields
				// before the generic open below.
				if (data.Link == 70)
				{
					BuyUILogic.selectIndex = type;
					BuyUILogic.selectGoodsName = m_itemName.text;
				}
				else if (data.Link == 393)
				{
					// If the MingWen window is already open, the SubLink tab is clicked and the
					// method returns, skipping the generic open.
					MingWenLogic mingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
					if (mingWenLogic != null && mingWenLogic.isOpen())
					{
						if (data.SubLink == 0)
						{
							mingWenLogic.MingWen_Click(mingWenLogic.m_MingWen.gameObject);
						}
						else if (data.SubLink == 1)
						{
							mingWenLogic.XiLianBtn_Click(mingWenLogic.m_XiLian.gameObject);
						}
						else if (data.SubLink == 2)
						{
							mingWenLogic.HuiShou_Click(mingWenLogic.m_HuiShou.gameObject);
						}
						return;
					}
				}
				else if (data.Link == 460 || data.Link == 461)
				{
					// The check fails when GodTreasure is not opened or function 2915 is
					// forbidden. Being on a cross-server map is refused first with its own
					// message.
					bool num = true;
					bool flag = Global.IsForbidFun(2915);
					bool flag2 = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GodTreasure);
					if (Global.isKuaFuMap(-1))
					{
						Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_ISKUAFU"));
						Close();
						return;
					}
					if (!num || !flag2 || flag)
					{
						Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_SYSTEMOPEN"));
						Close();
						return;
					}
				}
				else if (data.Link == 443 && (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ZhuLing) || Global.IsForbidFun(51)))
				{
					Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_SYSTEMOPEN"));
					Close();
					return;
				}
				// True when the linked window is already open and DalbeNo.IsContainPublicUI
				// accepts its type; the open call is then skipped.
				bool flag3 = false;
				TMUIBase tMUIBase = GameUIFrameLogic.GetInstance().GetUIInstanceByType((E_UIWindows_Type)data.Link);
				if (tMUIBase != null && tMUIBase.isOpen() && DalbeNo.IsContainPublicUI((E_UIWindows_Type)data.Link))
				{
					flag3 = true;
				}
				// With NewStage inactive, the window opens with the second flag false and its
				// panel is reparented under SpecialStage. Otherwise only a positive Link opens,
				// and Link 0 or below only shows the wait hint.
				if (!GameAppRoot.m_MainGame.NewStage.gameObject.activeSelf)
				{
					if (!flag3)
					{
						// Clearing an open store's OnClose stops an earlier return hook from
						// firing when the store gives way to the new window.
						GameStoreBaseUILogic gameStoreBaseUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
						if (gameStoreBaseUILogic != null && gameStoreBaseUILogic.isOpen() && gameStoreBaseUILogic.OnClose != null)
						{
							gameStoreBaseUILogic.OnClose = null;
						}
						DalbeNo.UI((E_UIWindows_Type)data.Link, true, false, true, true);
					}
					TMUIBase tMUIBase2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType((E_UIWindows_Type)data.Link);
					if (tMUIBase2 != null && tMUIBase2.isOpen())
					{
						U3DUtils.AddChild(GameAppRoot.m_MainGame.SpecialStage.gameObject, tMUIBase2.aTmUIPanel.gameObject);
					}
				}
				else if (data.Link > 0)
				{
					if (!flag3)
					{
						GameStoreBaseUILogic gameStoreBaseUILogic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
						if (gameStoreBaseUILogic2 != null && gameStoreBaseUILogic2.isOpen() && gameStoreBaseUILogic2.OnClose != null)
						{
							gameStoreBaseUILogic2.OnClose = null;
						}
						DalbeNo.UI((E_UIWindows_Type)data.Link, true, true, true, true);
					}
				}
				else
				{
					Super.HintMainText(TMLocalization.Get("STR_QINGDENGDAIHUODONGKAI5425"));
				}
				// After the store opens, SubLink 0 or above selects that store tab. OnClose is set
				// to reopen the last closed full-screen window, unless that value is 0.
				if (data.Link == 265)
				{
					GameStoreBaseUILogic gameStoreBaseUILogic3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
					if (gameStoreBaseUILogic3 != null && gameStoreBaseUILogic3.isOpen() && data.SubLink >= 0)
					{
						gameStoreBaseUILogic3.SetStore(data.SubLink, -1);
						E_UIWindows_Type lastClosedWinType = GameUIFrameLogic.GetInstance().GetLastClosedWinType(E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen);
						if (lastClosedWinType != 0)
						{
							gameStoreBaseUILogic3.OnClose = delegate
							{
								DalbeNo.UI(lastClosedWinType, true, false, true, true);
							};
						}
					}
				}
				else if (data.Link == 269)
				{
					FuLiPartLogic fuLiPartLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
					if (fuLiPartLogic != null && fuLiPartLogic.isOpen() && data.SubLink >= 0)
					{
						// SubLink is cast to a window type to pick the welfare panel's button.
						fuLiPartLogic.ClickButtonByIndex((E_UIWindows_Type)data.SubLink);
					}
				}
				else if (data.Link == 393)
				{
					// Reached only when the MingWen window was not open at the earlier check, now
					// that the generic path has opened it. SubLink 1 and 2 switch tabs, while 0
					// keeps the default view.
					MingWenLogic mingWenLogic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
					if (mingWenLogic2 != null && mingWenLogic2.isOpen())
					{
						if (data.SubLink == 1)
						{
							mingWenLogic2.XiLianBtn_Click(mingWenLogic2.m_XiLian.gameObject);
						}
						else if (data.SubLink == 2)
						{
							mingWenLogic2.HuiShou_Click(mingWenLogic2.m_HuiShou.gameObject);
						}
					}
				}
			}
		};
	}

	/// <summary>
	/// Hides the previous highlight before showing the new one.
	/// </summary>
	private void SetSelectStatus(UISprite sprite)
	{
		if (tmpSprite != null)
		{
			tmpSprite.gameObject.SetActive(value: false);
			tmpSprite = null;
		}
		tmpSprite = sprite;
		tmpSprite.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Null data returns false with an empty desc. Types other than 1 to 3 pass. Type 1 combines
	/// rebirth count and level as ChangeLifeCount*100+Level; for example, 2 and 50 give 250 against
	/// a need of 1 and 80, which is 180, so it passes. The hint shows only the level.
	/// </summary>
	public static bool ConditionCheck(BaoDianVO data, out string desc)
	{
		bool result = true;
		desc = string.Empty;
		if (data == null)
		{
			return false;
		}
		int type = data.Type;
		int needZhuanSheng;
		int needLevel;
		int num3;
		int num4;
		switch (type)
		{
		case 1:
			needZhuanSheng = data.NeedZhuanSheng;
			needLevel = data.NeedLevel;
			num3 = Global.Data.roleData.ChangeLifeCount * 100 + Global.Data.roleData.Level;
			num4 = needZhuanSheng * 100 + needLevel;
			result = num3 >= num4;
			if (!result)
			{
				desc = TMLocalization.Get("STR_XUYAODENGJI5426") + Global.SetLevel(needLevel);
			}
			break;
		case 2:
		{
			int needTask = data.NeedTask;
			// Passes when the completed main task id is at least NeedTask. A missing task title is
			// logged and replaced by an empty string.
			result = Global.Data.roleData.CompletedMainTaskID >= needTask;
			if (!result)
			{
				string text = TaskVOLogic.GetTaskTitleByID(needTask);
				if (text == null)
				{
					text = string.Empty;
					MUDebug.LogError("所需任务未找到，ID：" + needTask);
				}
				desc = TMLocalization.Get("STR_XUYAOWANCHENGRENWU5427") + text;
			}
			break;
		}
		case 3:
		{
			int vIPLevel = Global.Data.roleData.VIPLevel;
			int needVIPLevel = data.NeedVIPLevel;
			result = vIPLevel >= needVIPLevel;
			if (!result)
			{
				desc = TMLocalization.Get("STR_XUYAO5428") + needVIPLevel;
			}
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Null resets positions and hides both tips. Category 720 uses the equip tip and any other
	/// category except 500 uses the goods tip, both shifting Body to x 174. Category 500 shows no
	/// tip, and an unknown id is only logged.
	/// </summary>
	private void ShowGoodsTip(GoodsData data)
	{
		if (data == null)
		{
			m_Body.transform.localPosition = Vector3.zero;
			if ((bool)m_Background)
			{
				m_Background.transform.localPosition = Vector3.zero;
			}
			m_GGoodTipsPart.gameObject.SetActive(value: false);
			m_GEquipTipsPart.gameObject.SetActive(value: false);
			return;
		}
		GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);
		if (data2 == null)
		{
			MUDebug.LogError("goodvo为null,goodID=" + data.GoodsID);
		}
		else if (data2.Categoriy == 720)
		{
			m_GEquipTipsPart.gameObject.SetActive(value: true);
			m_GEquipTipsPart.RenderTips(GoodsOwnerTypes.SysGifts, data);
			m_Body.transform.localPosition = new Vector3(174f, 0f, 0f);
			m_GEquipTipsPart.transform.localPosition = new Vector3(-250f, 10f, 0f);
		}
		else if (data2.Categoriy != 500)
		{
			m_GGoodTipsPart.gameObject.SetActive(value: true);
			m_GGoodTipsPart.RenderTips(GoodsOwnerTypes.SysGifts, data);
			m_Body.transform.localPosition = new Vector3(174f, 0f, 0f);
			m_GGoodTipsPart.transform.localPosition = new Vector3(-220f, 10f, 0f);
			if ((bool)m_Background)
			{
				// Only the goods tip branch moves the background, by the opposite of Body's shift.
				m_Background.transform.localPosition = new Vector3(-174f, 0f, 0f);
			}
		}
	}
}
