/*
 * Drives an item tooltip's interactive parts: upgrade eligibility, stepping the buy quantity,
 * sending tip button presses to listeners, the scroll hint arrow, stat comparison arrows, pet
 * skill slots, the combat power label and the property rows built from config data. Most methods
 * read the item in ShowData. TipsCallBack forwards some actions through GIcon and then clears it,
 * so an icon must be assigned again before each action that should reach it. LoadPetStaticInfo
 * fills petSkillDir and removes entries from needAddTag, and SetPetSkill reads both right after it
 * to mark which slots are active.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

public partial class GEquipTips : MonoBehaviour
{
	/// <summary>
	/// Returns true only when the item has a config row, one of the two upgrade values is positive
	/// and its matching feature is open, the category is in 0..32 or the item is a mount equip, the
	/// category is not 9, 10 or 33, and Using is 0.
	/// </summary>
	private bool CanJinJie()
	{
		if (ShowData == null)
		{
			return false;
		}
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
		if (data == null)
		{
			return false;
		}
		return ((data.JinJie > 0 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MergeEquip)) || (data.NewJinJie > 0 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HeChengEquip))) && ((data.Categoriy >= 0 && data.Categoriy < 33) || EquipManager.IsMountEquip(ShowData)) && data.Categoriy != 10 && data.Categoriy != 9 && data.Categoriy != 33 && ShowData.Using == 0;
	}

	public void AddNum()
	{
		// The step is 10 raised to (digit count − 1), so larger counts move faster: 7 becomes 8,
		// 45 becomes 55, 120 becomes 220, and the result is capped at MaxBuyNum.
		int length = BuyNum.ToString().Length;
		BuyNum = Math.Min(BuyNum + (int)Math.Pow(10.0, length - 1), MaxBuyNum);
		FootBuyTxtNum.text = BuyNum.ToString();
		RefreshPrice();
	}

	public void SubNum()
	{
		// The step is one power of ten below the highest digit, and never less than 1: 7 becomes
		// 6, 45 becomes 44, 120 becomes 110. The result never drops below 1.
		int length = BuyNum.ToString().Length;
		BuyNum = Math.Max(BuyNum - (int)Math.Pow(10.0, Math.Max(length - 2, 0)), 1);
		FootBuyTxtNum.text = BuyNum.ToString();
		RefreshPrice();
	}

	private void TipsCallBack(TipsOperationTypes type, int id = 0, HandTypes handTypes = HandTypes.None)
	{
		// The tip's own listener is told about the hand first: IDType 0 when no hand is given,
		// otherwise IDType 9 with the hand value as Flag, after the switch icon is updated.
		if (handTypes == HandTypes.None)
		{
			DPSelectedItem(this, new DPSelectedItemEventArgs
			{
				IDType = 0
			});
		}
		else
		{
			SetSwitchHandIcon((int)handTypes);
			DPSelectedItem(this, new DPSelectedItemEventArgs
			{
				IDType = 9,
				Flag = (int)handTypes
			});
		}
		if (type == TipsOperationTypes.Quhui)
		{
			// The bag-full check comes before either move. When CurIndex is 0 the item goes
			// through MoveGoodsToParcel, otherwise it goes to the storage page at CurIndex.
			if (GoodsManager.IsBagFull())
			{
				Super.HintMainText(TMLocalization.Get("STR_BEIBAONEIWUKEYONG2672"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			}
			else if (BeiBaoLogic.CurIndex == 0)
			{
				Global.MoveGoodsToParcel(ShowData, 0);
			}
			else
			{
				BeiBaoLogic.MoveGoodsToNewCangKu(ShowData, 0, BeiBaoLogic.CurIndex);
			}
		}
		// This range test depends on the enum's declared order: every value strictly between Close
		// and TouBao, plus three listed values, is passed to the icon's handler along with the
		// icon's Tag.
		if ((type > TipsOperationTypes.Close && type < TipsOperationTypes.TouBao) || type == TipsOperationTypes.CheckPet || type == TipsOperationTypes.UsePet || type == TipsOperationTypes.CuiHui)
		{
			if (null != GIcon && GIcon.DPSelectedItem != null)
			{
				GIcon.DPSelectedItem(this, new DPSelectedItemEventArgs
				{
					IDType = (int)type,
					ID = id,
					Tag = GIcon.Tag
				});
			}
		}
		else if (type == TipsOperationTypes.JiaoYiShuoGouMai)
		{
			// When an icon handler exists it receives the price. Otherwise a confirmation box is
			// shown, and the purchase request uses ShowData's Id, GoodsID and SaleYuanBao.
			if (null != GIcon && GIcon.DPSelectedItem != null)
			{
				GIcon.DPSelectedItem(this, new DPSelectedItemEventArgs
				{
					IDType = (int)type,
					ID = id,
					Tag = GIcon.Tag,
					NeedYuanBao = ShowData.SaleYuanBao
				});
			}
			else if (ShowData != null)
			{
				DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUGOUMAIZHUANGBEI2673"), delegate
				{
					GameInstance.Game.SpriteMarketBuyGoods2(ShowData.Id, ShowData.GoodsID, 40, ShowData.SaleYuanBao, 1);
				}, null, MsgBoxUILogic.MsgBoxBtnType.IsJiaoYiHang, 40, ShowData.SaleYuanBao, string.Empty, string.Empty, -1, -1, -1);
			}
		}
		else if (type == TipsOperationTypes.ShangJia)
		{
			// For the ZhanMengZhiHuan owner the action goes to the icon's handler. Otherwise the
			// tip's own listener gets IDType 12 with the item as Tag.
			if (m_goodsOwner == GoodsOwnerTypes.ZhanMengZhiHuan)
			{
				GIcon.DPSelectedItem(this, new DPSelectedItemEventArgs
				{
					IDType = (int)type
				});
			}
			else
			{
				DPSelectedItem(this, new DPSelectedItemEventArgs
				{
					IDType = 12,
					Tag = ShowData
				});
			}
		}
		else if (type == TipsOperationTypes.TouBao)
		{
			DPSelectedItem(this, new DPSelectedItemEventArgs
			{
				IDType = 17
			});
		}
		// Cleared on every path, so the icon's handler receives at most one forwarded action per
		// assignment of GIcon.
		GIcon = null;
	}

	public void SetSwitchHandIcon(int handTypes)
	{
		// -1 hides the switch icon. It is shown again only for an item not in use, while the
		// common backpack is open in BackPack mode and the item's action name is 2, 3 or 5. The
		// stored hand is reset to None either way.
		if (handTypes == -1)
		{
			NGUITools.SetActive(SwitchHandIcon.gameObject, false);
			if (ShowData.Using <= 0)
			{
				CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
				if (commonBackInstance != null && commonBackInstance.isOpen() && commonBackInstance.iBaoGuoMode == BaoGuoMode.BackPack)
				{
					switch (GoodVOLogic.GetGoodsActionNameByID(ShowData.GoodsID))
					{
					case 2:
					case 3:
					case 5:
						NGUITools.SetActive(SwitchHandIcon.gameObject, true);
						break;
					}
				}
			}
			_HandTypes = HandTypes.None;
		}
		else
		{
			// Any other value shows the icon and stores the value as the hand. Only 1 and 0 change
			// its label, so other values keep the previous text.
			NGUITools.SetActive(SwitchHandIcon.gameObject, true);
			_HandTypes = (HandTypes)handTypes;
			if (handTypes == 1)
			{
				SwitchHandIcon.Text = TMLocalization.Get("STR_DUIBIZUOSHOU1323");
			}
			else if (handTypes == 0)
			{
				SwitchHandIcon.Text = TMLocalization.Get("STR_DUIBIYOUSHOU2674");
			}
		}
	}

	private void LateUpdate()
	{
		if (!NeedRefreshBarState)
		{
			return;
		}
		// The post-increment lets two frames pass before acting (count 0 and 1 return early), so
		// the draggable panel has laid out its content before shouldMoveVertically is read. When
		// scrolling is possible the bar appears rotated 180°. The flag and counter are then reset,
		// so this runs once per request.
		if (LateUpdateCount++ >= 2)
		{
			ShowTopOrBottomBar = PropsDraggablePanel.shouldMoveVertically;
			if (ShowTopOrBottomBar)
			{
				IconScrollBar.gameObject.SetActive(true);
				IconScrollBar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
			}
			else
			{
				IconScrollBar.gameObject.SetActive(false);
			}
			NeedRefreshBarState = false;
			LateUpdateCount = 0;
		}
	}

	private void OnStopMove()
	{
		// Compares the current clip offset with startY, which ResetTipsScroll records. A larger
		// offset means the content has moved away from its start, and the indicator is rotated
		// 180°; otherwise it is reset to 0°.
		float y = Body.GetComponent<UIPanel>().clipOffset.y;
		if (startY < y)
		{
			IconScrollBar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
		}
		else
		{
			IconScrollBar.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
	}

	public void ResetTipsScroll()
	{
		UIScrollView component = Body.GetComponent<UIScrollView>();
		if (component != null)
		{
			component.ResetPosition();
		}
		// The baseline for OnStopMove is read after ResetPosition so it matches the reset scroll
		// state.
		startY = Body.GetComponent<UIPanel>().clipOffset.y;
	}

	public void ShowEquip(bool isCompare = false)
	{
		// The combat power text is set before the property grid is repositioned.
		SetCombatforce();
		PropsList.Reposition();
	}

	public void SetZhanLiCompare(string zhanLi)
	{
		if (UpOrDown == null)
		{
			return;
		}
		// This item's power is truncated to an int before comparing. Convert.ToInt32 returns 0 for
		// a null string and throws on text that is not a number. Equal values hide the arrow.
		if ((int)GoodsManager.GetEquipZhanLi(ShowData, IsSelfData) > Convert.ToInt32(zhanLi))
		{
			UpOrDown.gameObject.SetActive(true);
			UpOrDown.spriteName = "up";
		}
		else if ((int)GoodsManager.GetEquipZhanLi(ShowData, IsSelfData) < Convert.ToInt32(zhanLi))
		{
			UpOrDown.gameObject.SetActive(true);
			UpOrDown.spriteName = "down";
		}
		else
		{
			UpOrDown.gameObject.SetActive(false);
		}
	}

	public void ShowBasePropertyCompare(string equiProperty)
	{
		// Both strings are read as newline-separated "name：value" lines split on the full-width
		// colon. A duplicate name makes Dictionary.Add throw, and a non-empty line without the
		// colon throws at index 1.
		string selfBasePropertyString = myBaseAttribute;
		if (string.IsNullOrEmpty(selfBasePropertyString))
		{
			return;
		}
		for (int j = 0; j < ChangeValues.Length; j++)
		{
			ChangeValues[j].SetActive(false);
		}
		string[] array = selfBasePropertyString.Split('\n');
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		if (array != null && array.Length > 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].Split('：');
				if (!string.IsNullOrEmpty(array2[0]))
				{
					dictionary.Add(array2[0], array2[1]);
				}
			}
		}
		Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
		string[] array3 = equiProperty.Split('\n');
		if (array3 != null && array3.Length > 0)
		{
			for (int k = 0; k < array3.Length; k++)
			{
				string[] array4 = array3[k].Split('：');
				if (!string.IsNullOrEmpty(array4[0]))
				{
					dictionary2.Add(array4[0], array4[1]);
				}
			}
		}
		List<int> list = new List<int>();
		Dictionary<string, int> dictionary3 = new Dictionary<string, int>();
		if (dictionary != null && dictionary.Count > 0)
		{
			Dictionary<string, string>.Enumerator enumerator = dictionary.GetEnumerator();
			int num = 0;
			while (enumerator.MoveNext())
			{
				if (!dictionary2.ContainsKey(enumerator.Current.Key))
				{
					continue;
				}
				KeyValuePair<string, string> current = enumerator.Current;
				// For a range value the upper bound is used. For example, "Attack：10-20" against
				// "Attack：5-15" gives 20 − 15 = 5, which shows the Up arrow. The difference is
				// always this item's value minus the compared one.
				string[] array5 = current.Value.Split('-');
				int num2 = (array5.Length <= 1) ? int.Parse(array5[0].Trim()) : int.Parse(array5[1].Trim());
				int num3 = (dictionary2[enumerator.Current.Key].Split('-').Length > 1) ? int.Parse(dictionary2[enumerator.Current.Key].Split('-')[1]) : int.Parse(dictionary2[enumerator.Current.Key].Split('-')[0]);
				dictionary3.Add(enumerator.Current.Key, num2 - num3);
				// list holds 0, 1, 2… in the order matched names are found, and each is consumed
				// from the front below. So the k-th matched stat uses ChangeValues[k], and
				// ChangeValues must have at least as many entries as there are matches.
				list.Add(num++);
			}
		}
		Dictionary<string, int>.Enumerator enumerator2 = dictionary3.GetEnumerator();
		if (dictionary3 != null && dictionary3.Count > 0)
		{
			m_Changes.SetActive(true);
		}
		else
		{
			m_Changes.SetActive(false);
		}
		while (enumerator2.MoveNext())
		{
			int value = enumerator2.Current.Value;
			int index = list[0];
			// A zero difference hides its slot but still consumes its index. A positive difference
			// shows Up_01 and a negative one Down_01, and the number label is cleared.
			if (value == 0)
			{
				ChangeValues[index].SetActive(false);
				list.RemoveAt(0);
				continue;
			}
			ChangeValues[index].SetActive(true);
			ChangeValues[index].transform.GetChild(0).GetComponent<UISprite>().spriteName = ((value >= 0) ? "Up_01" : "Down_01");
			ChangeValues[index].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
			ChangeValues[index].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
			list.RemoveAt(0);
		}
	}

	private GameObject AddTopEffect(GameObject obj)
	{
		GameObject gameObject = null;
		// Any existing first child is taken to be the effect and is re-activated rather than
		// loaded again.
		if (obj.transform.childCount > 0)
		{
			gameObject = obj.transform.GetChild(0).gameObject;
			gameObject.gameObject.SetActive(value: true);
			return gameObject;
		}
		UnityEngine.Object @object = UnityEngine.Resources.Load("UITeXiao/Prefabs_new/beibao/Tips_pinzhi_Effect");
		if (@object != null)
		{
			// The loaded prefab is parented under obj and moved to the MUUI layer. Each renderer
			// gets a TMUIRendererWidget queued InFrontOfWidget, reusing one if present, so the
			// particles sort in front of the NGUI widgets. Returns null if the prefab does not
			// load.
			gameObject = NGUITools.AddChild(obj, (GameObject)@object);
			@object = null;
			if (null != gameObject)
			{
				U3DUtils.ReplaceLayerInChildren(gameObject, LayerMask.NameToLayer("MUUI"), null);
				Renderer[] componentsInChildren = gameObject.GetComponentsInChildren<Renderer>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					TMUIRendererWidget tMUIRendererWidget = componentsInChildren[i].gameObject.GetComponent<TMUIRendererWidget>();
					if (null == tMUIRendererWidget)
					{
						tMUIRendererWidget = componentsInChildren[i].gameObject.AddComponent<TMUIRendererWidget>();
					}
					tMUIRendererWidget.queue = TMUIRendererQueue.InFrontOfWidget;
				}
			}
		}
		return gameObject;
	}

	private void SetPetSkill()
	{
		if (skillItem1 == null || skillItem2 == null)
		{
			return;
		}
		if (shouHuSkill != null)
		{
			shouHuSkill.SetActive(value: true);
		}
		// Must run before the isActivate calls, because loading removes tags from needAddTag. A
		// slot's magicInfo changes only when its tag has an entry, so a missing tag keeps whatever
		// the slot held before.
		LoadPetStaticInfo();
		skillItem1.isActivate = isActivate(1);
		skillItem2.isActivate = isActivate(2);
		if (petSkillDir.ContainsKey(1))
		{
			skillItem1.magicInfo = petSkillDir[1];
		}
		if (petSkillDir.ContainsKey(2))
		{
			skillItem2.magicInfo = petSkillDir[2];
		}
		skillItem1.RefreshImage(isJump: true);
		skillItem2.RefreshImage(isJump: true);
		if (TMLocalization.CurLanguage != "zh")
		{
			skillItem1.transform.localPosition = new Vector3(200f, -42f, 0f);
			skillItem2.transform.localPosition = new Vector3(200f, -160f, 0f);
		}
	}

	private void LoadPetStaticInfo()
	{
		// If no star row matches the goods id and AppendPropLev, the method returns before
		// clearing, leaving the previous skills in place.
		curStar = PetStarVO.GetVOBylevelAndId(ShowData.GoodsID, ShowData.AppendPropLev);
		if (curStar == null)
		{
			return;
		}
		petSkillDir.Clear();
		string activateMagics = curStar.ActivateMagics;
		// ActivateMagics has the form "tag,magicId|tag,magicId", and "-1" or empty means nothing
		// is activated. An id missing from the MagicInfoVO table makes the indexer throw.
		if (!string.IsNullOrEmpty(activateMagics) && !activateMagics.Equals("-1"))
		{
			string[] array = activateMagics.Split('|');
			if (array.Length > 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					int key = int.Parse(array[i].Split(',')[0]);
					int data = int.Parse(array[i].Split(',')[1]);
					MagicInfoVO value = ConfigVO<MagicInfoVO>.Instance.GetData()[data];
					petSkillDir.Add(key, value);
					// Removing the tag from the shared needAddTag set is what marks it active for
					// isActivate. The removal lasts beyond this call.
					if (needAddTag.Contains(key))
					{
						needAddTag.Remove(key);
					}
				}
			}
		}
		// Tags still waiting for activation get the skill PetStarVO reports for them, so inactive
		// slots can still show their skill. Tags with no reported skill get no entry.
		foreach (int item in needAddTag)
		{
			PetSkillActivate skillIdByIdAndTag = PetStarVO.GetSkillIdByIdAndTag(ShowData.GoodsID, item);
			if (skillIdByIdAndTag != null)
			{
				int skillId = skillIdByIdAndTag.skillId;
				MagicInfoVO value2 = ConfigVO<MagicInfoVO>.Instance.GetData()[skillId];
				petSkillDir.Add(item, value2);
			}
		}
	}

	private bool isActivate(int tag)
	{
		// A tag counts as active exactly when LoadPetStaticInfo has removed it from needAddTag.
		return !needAddTag.Contains(tag);
	}

	private void SetCombatforce()
	{
		if (ShowData == null)
		{
			return;
		}
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
		// Category 720 uses the ShiPin combat force. Category 500 and categories 350..369 leave
		// the label unchanged. Every other category shows the equip power truncated to an int.
		if (data.Categoriy == 720)
		{
			txtZhandouli.text = ShiPinManager.GetShiPinCombatForce(ShowData).ToString();
		}
		else if (data.Categoriy != 500)
		{
			if (data.Categoriy < 350 || data.Categoriy > 369)
			{
				txtZhandouli.text = (int)GoodsManager.GetEquipZhanLi(ShowData, IsSelfData) + string.Empty;
			}
		}
	}

	public static string SetMingWenPropTxt(int ShuXingID, double propValue)
	{
		RoleTipVO data = ConfigVO<RoleTipVO>.Instance.GetData(ShuXingID);
		// Type 0 is shown as a percentage: 0.125 becomes "12.5%". Other types go through
		// Global.CalcuateDouble with 2 and true.
		if (data.Type == 0)
		{
			return $"{propValue * 100.0}%";
		}
		return Global.CalcuateDouble(propValue, 2, true).ToString();
	}

	private string GetEquipType(int categoriy, int ActionType)
	{
		switch (categoriy)
		{
		case 0:
			return TMLocalization.Get("STR_TOUKUI2087");
		case 1:
			return TMLocalization.Get("STR_KAIJIA2088");
		case 2:
			return TMLocalization.Get("STR_HUSHOU2089");
		case 3:
			return TMLocalization.Get("STR_HUTUI2090");
		case 4:
			return TMLocalization.Get("STR_XIEZI2675");
		case 5:
			return TMLocalization.Get("STR_XIANGLIAN2091");
		case 6:
			return TMLocalization.Get("STR_JIEZHI2092");
		case 11:
		case 13:
		case 15:
			return TMLocalization.Get("STR_DANSHOUWUQI2676");
		case 17:
			// Category 17 returns the same text as 11/13/15 when ActionType is 1, and the same
			// text as 12/14 otherwise. Unlisted categories return an empty string.
			if (ActionType == 1)
			{
				return TMLocalization.Get("STR_DANSHOUWUQI2676");
			}
			return TMLocalization.Get("STR_SHUANGSHOUWUQI1322");
		case 12:
		case 14:
			return TMLocalization.Get("STR_SHUANGSHOUWUQI1322");
		case 18:
		case 22:
		case 24:
			return TMLocalization.Get("STR_FUSHOUWUQI2677");
		case 40:
			return TMLocalization.Get("STR_XIANGQUAN2678");
		case 41:
			return TMLocalization.Get("STR_ZUOAN2679");
		case 42:
			return TMLocalization.Get("STR_MAZHANG2680");
		case 43:
			return TMLocalization.Get("STR_MABIAN2681");
		case 44:
			return TMLocalization.Get("STR_JIANGSHENG2682");
		case 45:
			return TMLocalization.Get("STR_JIAODENG2683");
		default:
			return string.Empty;
		}
	}

	private void MingWenHuiShou(GoodsData goodsData)
	{
		// If the feature is closed, a hint is shown. If function 351 is forbidden, nothing
		// happens. If the window is open on child UI 2, the item goes straight to it. If it is
		// open on another child, its HuiShou button handler runs. In both open cases the tip
		// closes.
		if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen))
		{
			Super.HintMainText(TMLocalization.Get("STR_MINGWENXITONGHUANWEI2671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
		}
		else
		{
			if (Global.IsForbidFun(351, true))
			{
				return;
			}
			MingWenLogic mingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
			if (mingWenLogic != null && mingWenLogic.isOpen() && mingWenLogic.NowChildUI == 2)
			{
				mingWenLogic.SetMingWenToHuiShou(goodsData);
				TipsCallBack(TipsOperationTypes.Close);
			}
			else if (mingWenLogic != null && mingWenLogic.isOpen())
			{
				mingWenLogic.HuiShou_Click(mingWenLogic.m_HuiShou.gameObject);
				TipsCallBack(TipsOperationTypes.Close);
			}
			else
			{
				// Here the window is opened first and then the handler runs on the new instance.
				// The tip is not closed on this path.
				DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingWenUI, true, true, true, true, null);
				MingWenLogic mingWenLogic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
				if (mingWenLogic2 != null && mingWenLogic2.isOpen())
				{
					mingWenLogic2.HuiShou_Click(mingWenLogic2.m_HuiShou.gameObject);
				}
			}
		}
	}

	private GameObject BuildJinJiePropertyItem(GameObject baseItem, GameObject basePropertyItem, GameObject parent, ShiPinJinJieVO vo, bool isGray)
	{
		// Clones baseItem under parent and titles it "+JieShu". The gray state replaces both the
		// NGUI colour tags ([RRGGBB]…[-]) and the title gradient.
		GameObject gameObject = NGUITools.AddChild(parent, baseItem);
		gameObject.SetActive(value: true);
		UILabel component = gameObject.transform.FindChild("TitleObj/TitleLb").GetComponent<UILabel>();
		string text = "[8DACC8]";
		string text2 = "[FFFFFF]";
		if (isGray)
		{
			text = "[8E8E8F]";
			text2 = "[8E8E8F]";
		}
		component.text = $"+{vo.JieShu}";
		component.color = Color.white;
		component.applyGradient = true;
		if (isGray)
		{
			component.gradientTop = DalbeNo.HexToColorEx(9342607u);
			component.gradientBottom = DalbeNo.HexToColorEx(9342607u);
		}
		else
		{
			component.gradientTop = DalbeNo.HexToColorEx(16777215u);
			component.gradientBottom = DalbeNo.HexToColorEx(16775587u);
		}
		UIGrid component2 = gameObject.transform.FindChild("Grid").GetComponent<UIGrid>();
		// The grid is cleared before adding rows. Keys with no RoleTipVO are skipped. Non-integer
		// values are shown ×100 with two decimals, so 0.05 becomes "5.00%".
		component2.Clear();
		Dictionary<string, float> jinJiePropertyDic = vo.JinJiePropertyDic;
		if (jinJiePropertyDic != null)
		{
			foreach (KeyValuePair<string, float> item in jinJiePropertyDic)
			{
				RoleTipVO voByZiDuan = RoleTipVO.GetVoByZiDuan(item.Key);
				if (voByZiDuan == null)
				{
					continue;
				}
				GameObject gameObject2 = NGUITools.AddChild(component2.gameObject, basePropertyItem);
				gameObject2.SetActive(value: true);
				UILabel component3 = gameObject2.transform.FindChild("ShuXingStatic").GetComponent<UILabel>();
				if (RoleTipVO.IsInt(voByZiDuan))
				{
					component3.text = $"{text}{voByZiDuan.Name}[-] {text2}{(int)item.Value}[-]";
				}
				else
				{
					component3.text = $"{text}{voByZiDuan.Name}[-] {text2}{(item.Value * 100f).ToString("f2")}%[-]";
				}
			}
		}
		component2.Reposition();
		return gameObject;
	}

	private void UpdateBaseicProperUI(TextBlock textBlockTemplate, string strContent)
	{
		if (textBlockTemplate == null || strContent == null)
		{
			return;
		}
		Vector3 vector = new Vector3(74f, 0f, 0f);
		if (TMLocalization.CurLanguage != "zh")
		{
			vector = new Vector3(110f, 0f, 0f);
		}
		int num = 254;
		// Earlier clones are destroyed and the text is emptied before rebuilding, so repeated
		// calls do not stack rows.
		NGUITools.DestroyGameObjectChild(textBlockTemplate.gameObject);
		textBlockTemplate.text = string.Empty;
		if (!strContent.Contains("\n"))
		{
			// Single-line input is "label|value". If there is no '|' the template stays empty. The
			// value is a clone of the template, 254 wide and offset 74 (110 outside zh).
			string[] array = strContent.Split('|');
			if (array != null && array.Length > 1)
			{
				textBlockTemplate.text = array[0];
				GameObject gameObject = NGUITools.AddChild(textBlockTemplate.gameObject, textBlockTemplate.gameObject);
				if (gameObject != null)
				{
					UILabel component = gameObject.GetComponent<UILabel>();
					if (component != null)
					{
						component.width = num;
						component.text = array[1];
						component.transform.localPosition = vector;
					}
				}
			}
			return;
		}
		string[] array2 = strContent.Split('\n');
		if (array2 == null || array2.Length <= 0)
		{
			return;
		}
		int num2 = array2.Length;
		GameObject[] array3 = new GameObject[num2];
		// All copies are made before any is parented. Instantiating after parenting would copy the
		// clones already added under the template.
		for (int i = 0; i < num2; i++)
		{
			array3[i] = UnityEngine.Object.Instantiate(textBlockTemplate.gameObject);
		}
		for (int j = 0; j < array3.Length; j++)
		{
			GameObject gameObject2 = array3[j];
			gameObject2.transform.parent = textBlockTemplate.transform;
			// Rows stack 23 units apart. Each line must contain '|', or reading index 1 throws.
			gameObject2.transform.localPosition = new Vector3(0f, -23 * j, 0f);
			gameObject2.transform.localRotation = Quaternion.identity;
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.layer = textBlockTemplate.gameObject.layer;
			TextBlock component2 = gameObject2.GetComponent<TextBlock>();
			string[] array4 = array2[j].Split('|');
			component2.text = array4[0];
			GameObject gameObject3 = NGUITools.AddChild(gameObject2.gameObject, gameObject2.gameObject);
			if (gameObject3 != null)
			{
				UILabel component3 = gameObject3.GetComponent<UILabel>();
				if (component3 != null)
				{
					component3.width = num;
					component3.text = array4[1];
					component3.transform.localPosition = vector;
				}
			}
		}
	}

	public static void ChangeHand(Dictionary<int, int> resultDict, int hand)
	{
		// Stores the side globally: 0 for hand 0, and 1 for any other value.
		if (hand == 0)
		{
			CompareTipLeftAndRight = 0;
		}
		else
		{
			CompareTipLeftAndRight = 1;
		}
	}
}
