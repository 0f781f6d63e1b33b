/*
 * Shows one full-screen list of level reward rows for the player's base occupation, each with
 * reward icons, a claim button and a claimed marker. On load it clones one template row per
 * matching config entry under a grid, builds a data list kept index-aligned with the rows, and
 * asks the game instance for the gift flag list. Claim state comes later through
 * UpdateAwardGainStates or UpdateAwardGainState: each sets entry states, sorts the data list and
 * redraws every row by index, so after sorting a row shows whichever entry now sits at its index.
 * Reward icons are borrowed from GoodIconManager into goodpool, and GoodClear hands them back
 * before each redraw and on Close.
 */
using AldaRix.Common;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using TMAudio;
using UnityEngine;

public class FuLiPartLevelLogic : TMUIBase
{
	protected const string n_BtnGet = "BtnGet";

	protected const string n_day = "day";

	protected const string n_yiwancheng = "yiwancheng";

	protected const string n_GoodsIconAward = "GoodsIconAward";

	protected const string n_item = "item";

	protected const string n_award = "award";

	private const string n_Level = "Level";

	private const string n_tian = "tian";

	private const string n_LeftSP = "LeftSP";

	private const string n_RightSP = "RightSP";

	private const string n_DayParent = "DayParent";

	protected const string n_FuLiPartLevelItem = "FuLiPartLevelItem";

	protected const string n_panel = "panel";

	protected const string n_Award = "Award";

	protected const string n_HuoDongTipIcon = "HuoDongTipIcon";

	protected GameObject m_FuLiPartLevelItem;

	protected UIScrollView m_panel;

	protected UIGrid m_Award;

	/// <summary>
	/// Vertical step in InitItems: row n is placed at y = -n times this value.
	/// </summary>
	private int awardItemHeight;

	/// <summary>
	/// Icons borrowed for all rows; InitView adds to it and GoodClear returns and empties it.
	/// </summary>
	private List<GoodsIcon> goodpool = new List<GoodsIcon>();

	/// <summary>
	/// Row i of this list draws entry i of mAwardItemData; Close sets both lists to null and
	/// InitItems re-creates them.
	/// </summary>
	private List<GameObject> mAwardItemList = new List<GameObject>();

	private List<FuLiPartLevelItemData> mAwardItemData = new List<FuLiPartLevelItemData>();

	/// <summary>
	/// UpdateAwardGainStates rebuilds this from the bit list, and UpdateAwardGainState adds single
	/// IDs to it.
	/// </summary>
	private List<int> mGainedAwardIDs = new List<int>();

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindow_FuLiItemLevel;
	}

	/// <summary>
	/// This window only lives inside the FuLiLogic tab host: if the host is missing or closed, this
	/// window's type goes into FuLiBaseLogic.DefaultEnum, the host's type goes to DalbeNo.UI, and
	/// nothing here is loaded.
	/// </summary>
	public override void Open()
	{
		FuLiPartLogic fuLiPartLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
		if (fuLiPartLogic == null || !fuLiPartLogic.isOpen())
		{
			FuLiBaseLogic.DefaultEnum = (int)UIWinowsType();
			DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true, true, null);
			return;
		}
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FULI_ItemLevel);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	/// <summary>
	/// Rows built here keep a disabled claim button until a gain-state update runs, because
	/// InitView always disables it.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
		m_FuLiPartLevelItem = GetGameObject("FuLiPartLevelItem");
		m_panel = GetUIScrollView("panel");
		m_Award = GetGrid("Award");
		GameInstance.Game.SpriteQueryUpLevelGiftFlagList();
		GoodClear();
		InitItems();
	}

	protected override void InitializeComponent_Local()
	{
		// Rows cloned from the template after this call inherit the 250 width of the claimed
		// marker.
		GetGameObject("yiwancheng", m_FuLiPartLevelItem).GetComponent<UISprite>().width = 250;
	}

	/// <summary>
	/// An entry with ID n counts as claimed when bit 2n+1 of activeData is set. For example, ID 5
	/// reads bit 11 of word 0, and ID 20 reads bit 41, which is bit 9 of word 1. An unclaimed entry
	/// becomes CanGain when IsSatisfyCondition holds and CanNotGain otherwise.
	/// </summary>
	public void UpdateAwardGainStates(List<int> activeData)
	{
		List<FuLiPartLevelItemData>.Enumerator enumerator = mAwardItemData.GetEnumerator();
		mGainedAwardIDs.Clear();
		// The redraw below calls InitView for every row, and InitView fetches fresh icons, so the
		// old ones go back first.
		GoodClear();
		int num = 0;
		while (enumerator.MoveNext())
		{
			FuLiPartLevelItemData current = enumerator.Current;
			int bitValue = GetBitValue(activeData, current.ID * 2 + 1);
			if (bitValue == 1)
			{
				current.GiftGainState = FuLiPartLevelGainState.Gained;
				mGainedAwardIDs.Add(current.ID);
			}
			else if (current.IsSatisfyCondition())
			{
				current.GiftGainState = FuLiPartLevelGainState.CanGain;
			}
			else
			{
				current.GiftGainState = FuLiPartLevelGainState.CanNotGain;
			}
			num++;
		}
		enumerator.Dispose();
		// Sorting moves entries, not row objects, so each row is redrawn with the entry now at its
		// index; rows past the data count are left as they are.
		mAwardItemData.Sort();
		List<GameObject>.Enumerator enumerator2 = mAwardItemList.GetEnumerator();
		num = 0;
		while (enumerator2.MoveNext())
		{
			if (mAwardItemData.Count > num)
			{
				FuLiPartLevelItemData fuLiPartLevelItemData = mAwardItemData[num];
				if (fuLiPartLevelItemData != null)
				{
					UpdateItemState(num, mAwardItemData[num]);
				}
			}
			num++;
		}
	}

	/// <summary>
	/// Only config entries whose occupation equals the value from CalcOriginalOccupationID get a
	/// row. A missing or empty config logs an error and builds no rows.
	/// </summary>
	private void InitItems()
	{
		DictionaryView<int, FuLiLevelVO> data = ConfigVO<FuLiLevelVO>.Instance.GetData();
		if (data == null || data.Count == 0)
		{
			MUDebug.LogError("Up Level Config is Empty");
			return;
		}
		DictionaryView<int, FuLiLevelVO>.Enumerator enumerator = data.GetEnumerator();
		int num = (int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
		int num2 = 0;
		if (mAwardItemList == null)
		{
			mAwardItemList = new List<GameObject>();
		}
		if (mAwardItemData == null)
		{
			mAwardItemData = new List<FuLiPartLevelItemData>();
		}
		// Clearing first makes num2 the shared index of each new row and its entry.
		mAwardItemList.Clear();
		mAwardItemData.Clear();
		int count = mAwardItemList.Count;
		int count2 = mAwardItemData.Count;
		while (enumerator.MoveNext())
		{
			FuLiLevelVO value = enumerator.Current.Value;
			if (value.occupation != num)
			{
				continue;
			}
			GameObject gameObject = NGUITools.AddChild(m_Award.gameObject, m_FuLiPartLevelItem);
			gameObject.SetActive(true);
			gameObject.transform.localPosition = new Vector3(0f, -num2 * awardItemHeight, 0f);
			if (count > num2)
			{
				mAwardItemList[num2] = gameObject;
			}
			else
			{
				mAwardItemList.Add(gameObject);
			}
			FuLiPartLevelItemData itemData = InitData(num2, value);
			InitView(gameObject, itemData, num2);
			if (count2 > num2)
			{
				mAwardItemData[num2] = itemData;
			}
			else
			{
				mAwardItemData.Add(itemData);
			}
			num2++;
		}
		enumerator.Dispose();
		m_Award.enabled = true;
	}

	/// <summary>
	/// Treats values as 32-bit words and reads word whichOne / 32, bit whichOne % 32; for example,
	/// 41 reads bit 9 of values[1]. A word index past the end returns 0, so a short or empty list
	/// reads as unclaimed.
	/// </summary>
	public int GetBitValue(List<int> values, int whichOne)
	{
		int num = whichOne / 32;
		int num2 = whichOne % 32;
		if (values.Count <= num)
		{
			return 0;
		}
		int num3 = values[num];
		if ((num3 & (1 << num2)) != 0)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Redraws one row and always leaves its claim button disabled; UpdateItemState calls this
	/// first and then sets the real button state.
	/// </summary>
	private void InitView(GameObject itemObj, FuLiPartLevelItemData itemData, int index)
	{
		TMButton m_BtnGet = GetTMButton("BtnGet", itemObj);
		UILabel label = GetLabel("day", itemObj);
		GameObject gameObject = GetGameObject("yiwancheng", itemObj);
		GameObject gameObject2 = GetGameObject("item", itemObj);
		GameObject gameObject3 = GetGameObject("GoodsIconAward", itemObj);
		UIGrid grid = GetGrid("award", itemObj);
		GameObject gameObject4 = GetGameObject("HuoDongTipIcon", itemObj);
		UISprite sprite = GetSprite("Level", itemObj);
		UILabel label2 = GetLabel("tian", itemObj);
		FuLiLevelVO upLevelGifts = itemData.GetStaticData(-1);
		GameObject gameObject5 = GetGameObject("LeftSP", itemObj);
		GameObject gameObject6 = GetGameObject("RightSP", itemObj);
		GameObject gameObject7 = GetGameObject("DayParent", itemObj);
		// The handler is assigned rather than added, so each redraw replaces it with one bound to
		// the row's current entry. A claim is sent only when the bag has at least as many free
		// slots as the gift has goods; otherwise the bag-full hint is shown instead.
		m_BtnGet.MouseLeftButtonUp = delegate(GameObject e)
		{
			if (m_BtnGet.isEnabled)
			{
				if (upLevelGifts != null)
				{
					DictionaryView<int, GoodsData> giftGoodDataArray = upLevelGifts.GetGiftGoodDataArray();
					if (giftGoodDataArray != null && GoodsManager.GetBaoGuoSpaceCount() < giftGoodDataArray.Count)
					{
						Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAIBEIBAO5994"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}
					GameInstance.Game.SpriteGetUpLevelGiftFlagList(upLevelGifts.ID);
				}
			}
		};
		if (goodpool == null)
		{
			goodpool = new List<GoodsIcon>();
		}
		gameObject4.SetActive(itemData.GiftGainState == FuLiPartLevelGainState.CanGain);
		// Below 400, the raw level is shown with the sprite hidden. From 400 up, the sprite shows
		// the DaShi tier and the label shows GetNormalLevel.
		if (upLevelGifts.level < 400)
		{
			if ((bool)sprite)
			{
				sprite.gameObject.SetActive(false);
			}
			label.text = upLevelGifts.level.ToString();
			label.transform.localPosition = new Vector3(-350f, 37f, 0f);
			if (TMLocalization.CurLanguage != "zh" && AldaRix.GameEngine.Logic.Context.IsDNY)
			{
				label.transform.localPosition = new Vector3(-375f, 20f, 0f);
			}
			if ((bool)gameObject5)
			{
				gameObject5.transform.localPosition = new Vector3(-438f, 13f, 0f);
			}
			if ((bool)gameObject6)
			{
				gameObject6.transform.localPosition = new Vector3(-324f, 13f, 0f);
			}
			if ((bool)gameObject7)
			{
				gameObject7.transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			if ((bool)sprite)
			{
				sprite.gameObject.SetActive(true);
				int daShiLevel = Global.GetDaShiLevel(upLevelGifts.level);
				NetAtlasManagerEx.SetAtlasAndSprite(sprite.gameObject, "local_Atlas", $"DaShi_{daShiLevel}");
			}
			int normalLevel = Global.GetNormalLevel(upLevelGifts.level);
			label.text = normalLevel + string.Empty;
			if ((bool)gameObject5)
			{
				gameObject5.transform.localPosition = new Vector3(-461f, 13f, 0f);
			}
			if ((bool)gameObject7)
			{
				// DayParent and RightSP shift with the digit count: 150 gives x 31 and -289, 25
				// gives 12 and -305, and 7 keeps DayParent at zero.
				if (normalLevel >= 100)
				{
					gameObject7.transform.localPosition = new Vector3(31f, 0f, 0f);
					if ((bool)gameObject6)
					{
						gameObject6.transform.localPosition = new Vector3(-289f, 13f, 0f);
					}
				}
				else if (normalLevel >= 10)
				{
					gameObject7.transform.localPosition = new Vector3(12f, 0f, 0f);
					if ((bool)gameObject6)
					{
						gameObject6.transform.localPosition = new Vector3(-305f, 13f, 0f);
					}
				}
				else
				{
					gameObject7.transform.localPosition = Vector3.zero;
					if ((bool)gameObject6)
					{
						gameObject6.transform.localPosition = new Vector3(-305f, 13f, 0f);
					}
				}
			}
			label.transform.localPosition = new Vector3(-350f, 30f, 0f);
			if (TMLocalization.CurLanguage != "zh" && AldaRix.GameEngine.Logic.Context.IsDNY)
			{
				label.transform.localPosition = new Vector3(-375f, 20f, 0f);
				label2.transform.localPosition = new Vector3(-375f, 9f, 0f);
				sprite.rightAnchor.absolute = -40;
			}
		}
		// The click handler checks this flag, so a disabled row never sends a claim.
		m_BtnGet.isEnabled = false;
		if (grid != null && grid.transform.childCount == 0)
		{
			List<GoodsIcon>.Enumerator enumerator = goodpool.GetEnumerator();
			while (enumerator.MoveNext())
			{
				for (int i = 0; i < grid.transform.childCount; i++)
				{
					GoodsIcon current = enumerator.Current;
					GoodsIcon component = grid.transform.GetChild(i).GetComponent<GoodsIcon>();
					if (current.GoodsId == component.GoodsId)
					{
						GoodIconManager.ReleaseGoodsIcon(enumerator.Current);
					}
				}
			}
			enumerator.Dispose();
		}
		// Each gift good takes an icon parented to the row's grid. Adding the icon to goodpool is
		// what lets GoodClear return it. UIDragScrollView lets a drag that starts on an icon still
		// scroll the list.
		DictionaryView<int, GoodsData> giftGoodDataArray2 = upLevelGifts.GetGiftGoodDataArray();
		if (giftGoodDataArray2 != null)
		{
			DictionaryView<int, GoodsData>.Enumerator enumerator2 = giftGoodDataArray2.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				GoodsData value = enumerator2.Current.Value;
				GoodsIcon goodsIcon = GoodIconManager.GetGoodsIcon();
				if (goodsIcon != null && grid != null && value != null)
				{
					goodsIcon.SetPartent(grid.transform);
					goodsIcon.gameObject.SetActive(true);
					goodsIcon.GoodImg.gameObject.GetComponent<UITexture>().mainTexture = null;
					goodsIcon.goodsData = value;
					goodsIcon.CanNotUseSprite.gameObject.SetActive(false);
					goodsIcon.gameObject.AddComponent<UIDragScrollView>();
					goodsIcon.OnMouseButtonUp = delegate
					{
						TMTools.ShowTip(goodsIcon.gameObject.GetComponent<GoodsIcon>(), TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsIcon.goodsData, true, null, true, true);
					};
					goodpool.Add(goodsIcon);
				}
			}
		}
		if (grid != null)
		{
			grid.repositionNow = true;
		}
		// Content starts at zero scale and grows in, each row 0.1 s after the previous one; row 3
		// waits 0.3 + 3 × 0.1 = 0.6 s.
		gameObject2.transform.localScale = Vector3.zero;
		TweenScale component2 = gameObject2.GetComponent<TweenScale>();
		component2.delay = 0.3f + index * 0.1f;
		component2.PlayForward();
	}

	/// <summary>
	/// Only the entry matching ID has its state recomputed, but every row is sorted and redrawn. An
	/// ID with no entry is still recorded and still triggers the redraw.
	/// </summary>
	public void UpdateAwardGainState(int ID)
	{
		if (!mGainedAwardIDs.Contains(ID))
		{
			mGainedAwardIDs.Add(ID);
		}
		// Returns old icons before InitView refetches them for every row.
		GoodClear();
		List<FuLiPartLevelItemData>.Enumerator enumerator = mAwardItemData.GetEnumerator();
		int num = 0;
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.ID == ID)
			{
				FuLiPartLevelItemData current = enumerator.Current;
				if (mGainedAwardIDs.Contains(current.ID))
				{
					current.GiftGainState = FuLiPartLevelGainState.Gained;
				}
				else if (current.IsSatisfyCondition())
				{
					current.GiftGainState = FuLiPartLevelGainState.CanGain;
				}
				else
				{
					current.GiftGainState = FuLiPartLevelGainState.CanNotGain;
				}
			}
			num++;
		}
		enumerator.Dispose();
		mAwardItemData.Sort();
		List<GameObject>.Enumerator enumerator2 = mAwardItemList.GetEnumerator();
		num = 0;
		while (enumerator2.MoveNext())
		{
			if (mAwardItemData.Count > num)
			{
				UpdateItemState(num, mAwardItemData[num]);
			}
			num++;
		}
	}

	/// <summary>
	/// CanGain shows an enabled button, CanNotGain a disabled one, and Gained hides the button and
	/// shows the claimed marker.
	/// </summary>
	private void UpdateItemState(int i, FuLiPartLevelItemData item)
	{
		GameObject gameObject = mAwardItemList[i];
		TMButton m_BtnGet = GetTMButton("BtnGet", gameObject);
		GameObject gameObject2 = GetGameObject("yiwancheng", gameObject);
		InitView(gameObject, item, i);
		switch (item.GiftGainState)
		{
		case FuLiPartLevelGainState.CanGain:
			m_BtnGet.isEnabled = true;
			m_BtnGet.gameObject.SetActive(true);
			gameObject2.gameObject.SetActive(false);
			break;
		case FuLiPartLevelGainState.CanNotGain:
			m_BtnGet.isEnabled = false;
			m_BtnGet.gameObject.SetActive(true);
			gameObject2.gameObject.SetActive(false);
			break;
		case FuLiPartLevelGainState.Gained:
			m_BtnGet.gameObject.SetActive(false);
			gameObject2.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// When shenge is above zero, the condition value packs both numbers as shenge × 10000 + level,
	/// so shenge 2 and level 150 give 20150; otherwise it is the level alone. Condition type is 1
	/// in both cases.
	/// </summary>
	private FuLiPartLevelItemData InitData(int i, FuLiLevelVO upLevelGifts)
	{
		FuLiPartLevelItemData fuLiPartLevelItemData = new FuLiPartLevelItemData();
		fuLiPartLevelItemData.ID = upLevelGifts.ID;
		if (upLevelGifts.shenge > 0)
		{
			fuLiPartLevelItemData.TiaoJian = string.Format(TMLocalization.Get("STR_SHENJI6052"), upLevelGifts.shenge, upLevelGifts.level);
			fuLiPartLevelItemData.TiaoJianType = 1;
			fuLiPartLevelItemData.TiaoJianValue = upLevelGifts.shenge * 10000 + upLevelGifts.level;
		}
		else
		{
			fuLiPartLevelItemData.TiaoJian = string.Format(TMLocalization.Get("STR_JI1986"), upLevelGifts.level);
			fuLiPartLevelItemData.TiaoJianType = 1;
			fuLiPartLevelItemData.TiaoJianValue = upLevelGifts.level;
		}
		return fuLiPartLevelItemData;
	}

	public override void Close()
	{
		GoodClear();
		if (mAwardItemList != null)
		{
			mAwardItemList.Clear();
			// The lists are set to null here and re-created by InitItems. Handlers that use
			// them after Close would throw.
			mAwardItemList = null;
		}
		if (mAwardItemData != null)
		{
			mAwardItemData.Clear();
			mAwardItemData = null;
		}
		base.Close();
	}

	/// <summary>
	/// Skips null slots, then empties the pool so no icon is released twice.
	/// </summary>
	private void GoodClear()
	{
		if (goodpool != null)
		{
			List<GoodsIcon>.Enumerator enumerator = goodpool.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current != null)
				{
					GoodIconManager.ReleaseGoodsIcon(enumerator.Current);
				}
			}
			enumerator.Dispose();
			goodpool.Clear();
		}
	}
}
