/*
 * Fills in parts of an item tips panel: wear requirements, the currency icon, quantity stepping,
 * the result of a chosen operation, a countdown, and the state of the FuLing properties. AddNum
 * and SubNum change BuyNum or CaifenNum, and the buy branches then call RefreshPrice. TipsCallBack
 * passes the chosen operation to the DPSelectedItem handlers and clears GIcon afterwards. Update
 * ticks the countdown once per accumulated second through the CanUseLastTime setter, which also
 * keeps the end-time label current. The static UpdateFashionFuLingUI refreshes the open tips panel
 * only when it shows the same goods Id it was given.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GGoodTips : MonoBehaviour
{
	private void ProcessShiZhuangTips(GoodVO goodVO)
	{
		// The requirement row appears only when ToTypeProperty is set, and that value must parse
		// as an int or int.Parse throws. The player's value is compared with it: white markup when
		// it is met, red when it is not. For example, a threshold of 5 and a value of 3 gives
		// "[f94f4f]".
		if (!string.IsNullOrEmpty(goodVO.ToTypeProperty))
		{
			GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
			UILabel component = XiangQianXuQiu.transform.GetChild(2).GetComponent<UILabel>();
			component.text = TMLocalization.Get("STR_CHUANDAIYAOQIU1301");
			UILabel component2 = XiangQianXuQiu.transform.GetChild(0).GetComponent<UILabel>();
			int num = int.Parse(goodVO.ToTypeProperty);
			XiangQianXuQiu.gameObject.SetActive(true);
			if (goodVO.ToType == "HunQiLevel")
			{
				int roleCommonUseParamsValue = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.HunQiSuit);
				string text = (roleCommonUseParamsValue >= num) ? "[ffffff]" : "[f94f4f]";
				component2.text = string.Format(TMLocalization.Get("STR_HUNQIJIEKECHUANDAI114"), text, num);
			}
			else if ("WingLevel" == goodVO.ToType)
			{
				int wingID = 0;
				// With no wing data, wingID stays 0, so any positive threshold shows in red.
				if (Global.Data.roleData.MyWingData != null)
				{
					wingID = Global.Data.roleData.MyWingData.WingID;
				}
				string text2 = (wingID >= num) ? "[ffffff]" : "[f94f4f]";
				component2.text = string.Format(TMLocalization.Get("STR_CHIBANGJIEKECHUANDAI115"), text2, num);
			}
			else
			{
				XiangQianXuQiu.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets the same sprite name on both sprites. Codes 0 and 4 share a sprite, code 5 clears it,
	/// and any unlisted code (such as 1) leaves the previous sprite in place. MakePixelPerfect
	/// resizes IconSprite only, not gIcon.
	/// </summary>
	public void SetMoneyIcon(int moneyType)
	{
		if (moneyType == 0)
		{
			IconSprite.spriteName = "Gold";
			gIcon.spriteName = "Gold";
		}
		else if (moneyType == 4)
		{
			IconSprite.spriteName = "Gold";
			gIcon.spriteName = "Gold";
		}
		else if (moneyType == 2)
		{
			IconSprite.spriteName = "Zuanshi";
			gIcon.spriteName = "Zuanshi";
		}
		else if (moneyType == 3)
		{
			IconSprite.spriteName = "Bangzuan";
			gIcon.spriteName = "Bangzuan";
		}
		else if (moneyType == 5)
		{
			IconSprite.spriteName = string.Empty;
			gIcon.spriteName = string.Empty;
		}
		else if (moneyType == 6)
		{
			IconSprite.spriteName = "Zhangong";
			gIcon.spriteName = "Zhangong";
		}
		else if (moneyType == 7)
		{
			IconSprite.spriteName = "Chengjiuyinji";
			gIcon.spriteName = "Chengjiuyinji";
		}
		else if (moneyType == 8)
		{
			IconSprite.spriteName = "JingJiChangBI";
			gIcon.spriteName = "JingJiChangBI";
		}
		else if (moneyType == 9)
		{
			IconSprite.spriteName = "HuoBi_ZhanHunDaiBi";
			gIcon.spriteName = "HuoBi_ZhanHunDaiBi";
		}
		else if (moneyType == 10)
		{
			IconSprite.spriteName = "HuoBi_JingLingDaiBi";
			gIcon.spriteName = "HuoBi_JingLingDaiBi";
		}
		else if (moneyType == 11)
		{
			IconSprite.spriteName = "YongZheBi";
			gIcon.spriteName = "YongZheBi";
		}
		else if (moneyType == 12)
		{
			IconSprite.spriteName = "ZhangChangBi";
			gIcon.spriteName = "ZhangChangBi";
		}
		else if (moneyType == 13)
		{
			IconSprite.spriteName = "HuoBi_HunJing";
			gIcon.spriteName = "HuoBi_HunJing";
		}
		else if (moneyType == 14)
		{
			IconSprite.spriteName = "XingYunXing";
			gIcon.spriteName = "XingYunXing";
		}
		else if (moneyType == 333)
		{
			IconSprite.spriteName = "ShenXiJingHua_HuoBi";
			gIcon.spriteName = "ShenXiJingHua_HuoBi";
		}
		else if (moneyType == 334)
		{
			IconSprite.spriteName = "ZhongShenYaoShi_HuoBi";
			gIcon.spriteName = "ZhongShenYaoShi_HuoBi";
		}
		IconSprite.MakePixelPerfect();
	}

	public void AddNum()
	{
		if (BuyNumIcon.BtnTag == TipsOperationTypes.Goumai.ToString())
		{
			if (MaxBuyNum == 0)
			{
				return;
			}
			// The step size depends on how many digits BuyNum has. With fewer than 3 digits it is
			// 10^(length-1); otherwise it is 10^(length-2). So 7 steps by 1, 45 by 10, 250 by 10,
			// and 1234 by 100.
			int length = BuyNum.ToString().Length;
			int num = 0;
			num = ((length < 3) ? ((int)Math.Pow(10.0, length - 1)) : ((int)Math.Pow(10.0, length - 2)));
			if (MaxBuyNum != BuyNum)
			{
				// The step is clipped so BuyNum never goes past MaxBuyNum. For example, BuyNum 45
				// with MaxBuyNum 50 steps by 5.
				if (MaxBuyNum < BuyNum + num)
				{
					num = MaxBuyNum - BuyNum;
				}
				// The result is also capped at the grid count, which is forced to 99 for mall
				// sales. When the grid count is 0, BuyNum stays the same, but the label and price
				// are still refreshed.
				int nGridNum = GoodVOLogic.GetGoodsGridNumByID(_goodsData.GoodsID);
				if (_goodsOwner == GoodsOwnerTypes.mallSale)
				{
					nGridNum = 99;
				}
				if (nGridNum != 0)
				{
					BuyNum = Math.Min(BuyNum + num, nGridNum);
				}
				FootBuyTxtNum.text = (BuyNum >= 0) ? BuyNum.ToString() : "0";
				Debug.Log("BuyNum的值为：" + BuyNum);
				Debug.Log("nGridNum的值为：" + nGridNum);
				RefreshPrice();
			}
		}
		else if (m_BtnMaxNum.BtnTag == TipsOperationTypes.Caifen.ToString())
		{
			CaifenNum = Math.Min(CaifenNum + 1, MaxCaifenNum);
			FootBuyTxtNum.text = CaifenNum.ToString();
		}
		else if (m_BtnMaxNum.BtnTag == TipsOperationTypes.CMax.ToString())
		{
			CaifenNum = Math.Min(CaifenNum + 1, MaxCaifenNum);
			FootBuyTxtNum.text = CaifenNum.ToString();
		}
	}

	public void SubNum()
	{
		if (BuyNumIcon.BtnTag == TipsOperationTypes.Goumai.ToString())
		{
			// The step is 10^max(length-2, 0): 1 for one- or two-digit counts, 10 for three
			// digits. So 45 becomes 44 and 250 becomes 240, while AddNum would take 45 to 55. The
			// result never drops below 1.
			int length = BuyNum.ToString().Length;
			BuyNum = Math.Max(BuyNum - (int)Math.Pow(10.0, Math.Max(length - 2, 0)), 1);
			FootBuyTxtNum.text = (BuyNum >= 0) ? BuyNum.ToString() : "0";
			RefreshPrice();
		}
		else if (m_BtnMaxNum.BtnTag == TipsOperationTypes.Caifen.ToString())
		{
			CaifenNum = Math.Max(CaifenNum - 1, 1);
			FootBuyTxtNum.text = CaifenNum.ToString();
		}
		else if (m_BtnMaxNum.BtnTag == TipsOperationTypes.CMax.ToString())
		{
			CaifenNum = Math.Max(CaifenNum - 1, 1);
			FootBuyTxtNum.text = CaifenNum.ToString();
		}
	}

	/// <summary>
	/// Starts by sending an IDType 0 event with ID 0, whatever the type. Types 1 to 17 then go to
	/// GIcon's handler, which receives the quantity and a total cost of BuyNum * BuyOnePrice. If
	/// GIcon or its handler is missing, only JiaoYiShuoGouMai has a fallback, which buys directly
	/// when goods data exists.
	/// </summary>
	private void TipsCallBack(TipsOperationTypes type, int id = 0, int moneyType = 0)
	{
		DPSelectedItem(this, new DPSelectedItemEventArgs
		{
			IDType = 0,
			ID = 0
		});
		if ((int)type > 0 && (int)type < 18)
		{
			if (null != GIcon && GIcon.DPSelectedItem != null)
			{
				GIcon.DPSelectedItem(this, new DPSelectedItemEventArgs
				{
					IDType = (int)type,
					Tag = GIcon.Tag,
					ID = id,
					buyFrom = moneyType,
					GetThingOpt = BuyNum,
					NeedYuanBao = BuyNum * BuyOnePrice
				});
			}
			else if (type == TipsOperationTypes.JiaoYiShuoGouMai && _goodsData != null)
			{
				GameInstance.Game.SpriteMarketBuyGoods2(_goodsData.Id, _goodsData.GoodsID, 40, _goodsData.SaleYuanBao, BuyNum);
			}
		}
		// Some types also raise their own event after the forwarding above: ShangJia sends IDType
		// 12 with the goods data, and Goumai sends IDType 8 with the id and money type.
		if (type == TipsOperationTypes.ShangJia)
		{
			DPSelectedItem(this, new DPSelectedItemEventArgs
			{
				IDType = 12,
				Tag = _goodsData
			});
		}
		if (type == TipsOperationTypes.Goumai)
		{
			DPSelectedItem(this, new DPSelectedItemEventArgs
			{
				IDType = 8,
				ID = id,
				buyFrom = moneyType
			});
		}
		// Withdrawing shows a hint when the bag is full. Otherwise the goods go to the parcel when
		// BeiBaoLogic.CurIndex is 0, or to the warehouse at that index.
		if (type == TipsOperationTypes.Quhui)
		{
			if (GoodsManager.IsBagFull())
			{
				Super.HintMainText(TMLocalization.Get("STR_BEIBAONEIWUKEYONG2672"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			}
			else if (BeiBaoLogic.CurIndex == 0)
			{
				Global.MoveGoodsToParcel(_goodsData, 0);
			}
			else
			{
				BeiBaoLogic.MoveGoodsToNewCangKu(_goodsData, 0, BeiBaoLogic.CurIndex);
			}
		}
		// Clearing GIcon means its handler serves only this one operation; a later callback
		// reaches it only if GIcon is set again.
		GIcon = null;
	}

	private void Update()
	{
		if (openTimeLimit)
		{
			secondStartTime += Time.deltaTime;
			if (!(secondStartTime < 1f))
			{
				// For fashion items and time-limited gift packages, the label is recalculated from
				// the goods data each tick, and its colour changes once the item has expired.
				// Other items count CanUseLastTime down instead.
				if (_goodsData != null && (GoodsManager.IsFashion(_goodsData) || GoodsManager.IsTimeLimitGiftPackage(_goodsData)))
				{
					GoodVO data = ConfigVO<GoodVO>.Instance.GetData(_goodsData.GoodsID);
					if (data != null && DaoJishiValue != null)
					{
						bool hasExpire = false;
						DaoJishiValue.text = FashionClothItem.CalcFashionLeftTime(_goodsData, data, ref hasExpire);
						if (hasExpire)
						{
							DaoJishiValue.color = DalbeNo.HexToColorEx(16338767u);
						}
					}
				}
				else
				{
					CanUseLastTime -= 1.0;
					// The setter clamps the value at 0, so this fires on the tick that reaches
					// zero. Limited-time goods then show the invalid text, while other goods
					// enable ShiyongIcon. Either way the countdown is hidden and ticking stops.
					if (CanUseLastTime <= 0.0)
					{
						if (isLimitedTimeGood)
						{
							if (DaoJiShiLimitedTimeLabel != null)
							{
								DaoJiShiLimitedTimeLabel.text = TMLocalization.Get("STR_WUPINYISHIXIAO91");
								DaoJiShiLimitedTimeLabel.gameObject.SetActive(true);
							}
						}
						else
						{
							ShiyongIcon.isEnabled = true;
						}
						DaoJiShi.SetActive(false);
						openTimeLimit = false;
					}
				}
				secondStartTime -= 1f;
			}
		}
	}

	private double CanUseLastTime
	{
		get
		{
			return _canUseLastTime;
		}
		// Each assignment clamps negative values to 0 and rewrites labelEndTime. Casting to long
		// drops the fractional seconds before formatting.
		set
		{
			_canUseLastTime = value;
			if (_canUseLastTime < 0.0)
			{
				_canUseLastTime = 0.0;
			}
			if (null != labelEndTime)
			{
				labelEndTime.text = UIHelper.FormatSecs1((long)_canUseLastTime, "-");
			}
		}
	}

	/// <summary>
	/// The effect is created once, as a child of lableFulingProper; later calls reuse child 0. Its
	/// layer is matched to the label's layer, and every renderer gets an overlay-queue widget so it
	/// draws above the UI.
	/// </summary>
	private void showFashionFuLingEffect()
	{
		if (lableFulingProper == null)
		{
			return;
		}
		Transform transform = null;
		if (lableFulingProper.transform.childCount <= 0)
		{
			UnityEngine.Object prefab = Resources.Load("UITeXiao/Prefabs_new/JingLing/JingLingChengZhang_effect");
			if (prefab == null)
			{
				return;
			}
			GameObject effectObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
			effectObject.SetActive(false);
			transform = effectObject.transform;
			transform.parent = lableFulingProper.transform;
			transform.localPosition = new Vector3(-245f, -120f, 0f);
			transform.localEulerAngles = Vector3.zero;
			transform.localScale = Vector3.one;
			U3DUtils.ReplaceLayerInChildren(effectObject, lableFulingProper.gameObject.layer, null);
			Renderer[] componentsInChildren = effectObject.GetComponentsInChildren<Renderer>();
			if (componentsInChildren != null)
			{
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					if (componentsInChildren[i] != null)
					{
						NGUITools.AddMissingComponent<TMUIRendererWidget>(componentsInChildren[i].gameObject).queue = TMUIRendererQueue.Overlay;
					}
				}
			}
		}
		else
		{
			transform = lableFulingProper.transform.GetChild(0);
		}
		// Turning the effect off and back on after 0.5 seconds replays it. The delegate checks the
		// transform because the object can be destroyed during the delay.
		transform.gameObject.SetActive(false);
		UIHelper.DelayInvoke(0.5f, delegate
		{
			if (transform != null)
			{
				transform.gameObject.SetActive(true);
			}
		});
	}

	private void updateFashionFuLingPropertyUI()
	{
		// A null or empty list shows the not-yet-applied title and hint text; otherwise the title
		// is cleared and the properties are listed.
		List<RandomOutProp> surfaceFuLing = _goodsData.SurfaceFuLing;
		if (surfaceFuLing != null && surfaceFuLing.Count > 0)
		{
			if (lableNoFuLingTitle != null)
			{
				lableNoFuLingTitle.text = string.Empty;
			}
			if (lableFulingProper != null)
			{
				lableFulingProper.text = FashionFuLingManager.GetFuLingPropertyStr(surfaceFuLing, true);
			}
		}
		else
		{
			if (lableNoFuLingTitle != null)
			{
				lableNoFuLingTitle.text = TMLocalization.Get("STR_WEIFULING257");
			}
			if (lableFulingProper != null)
			{
				lableFulingProper.text = TMLocalization.Get("STR_FULINGKEHUODEGAO258");
			}
		}
	}

	private void updateFashionFuLingButton()
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(_goodsData.GoodsID);
		// When _ToOccupation is -1 or lower, the occupation check is skipped. Otherwise the button
		// is hidden unless the role's base occupation matches. Where it matches, the button shows
		// only while the item has no FuLing properties yet.
		if (data._ToOccupation > -1 && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != data.ToOccupation)
		{
			if (m_FuLing != null)
			{
				m_FuLing.gameObject.SetActive(false);
			}
		}
		else
		{
			List<RandomOutProp> surfaceFuLing = _goodsData.SurfaceFuLing;
			if (surfaceFuLing != null && surfaceFuLing.Count > 0)
			{
				if (m_FuLing != null)
				{
					m_FuLing.gameObject.SetActive(false);
				}
			}
			else if (m_FuLing != null)
			{
				m_FuLing.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Does nothing unless the tips window is open, its GGoodTips part is active, and that part
	/// holds goods with the same Id. The refresh then runs in order: property text, button,
	/// background, effect, and finally the icon's own state.
	/// </summary>
	public static void UpdateFashionFuLingUI(GoodsData goodsData)
	{
		if (goodsData == null)
		{
			return;
		}
		GoodIconTip goodIconTip = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip) as GoodIconTip;
		if (goodIconTip == null || !goodIconTip.isOpen())
		{
			return;
		}
		GGoodTips goodTipsPart = goodIconTip.GoodTipsPart;
		if (goodTipsPart == null || !goodTipsPart.gameObject.activeSelf)
		{
			return;
		}
		if (goodTipsPart._goodsData == null || goodsData == null || goodTipsPart._goodsData.Id != goodsData.Id)
		{
			return;
		}
		goodTipsPart.updateFashionFuLingPropertyUI();
		goodTipsPart.updateFashionFuLingButton();
		goodTipsPart.RefrushBak(true);
		goodTipsPart.showFashionFuLingEffect();
		if (goodTipsPart.GIcon != null)
		{
			goodTipsPart.GIcon.UpdateFashionFuLingState();
		}
	}

	private void CheckIsDisplayShenGeJueXingResetNumLabel(int goodsId)
	{
		if (m_shenGeJueXingItemCanResetNum == null)
		{
			return;
		}
		ShenGeJueXingManager.CheckIsResetUseNum(false);
		bool flag = false;
		// The parameter is split on '|' and needs at least two sections. Its first section is then
		// split on ',' and needs at least two fields, the first of which is a goods id. For
		// example, "123,4|x" yields id 123.
		string systemParamByName = ConfigSystemParam.GetSystemParamByName("JueXingChongZhiCost", true);
		if (!string.IsNullOrEmpty(systemParamByName))
		{
			string[] array = systemParamByName.Split('|');
			if (array != null && array.Length > 1)
			{
				array = array[0].Split(',');
				if (array != null && array.Length > 1)
				{
					int num = int.Parse(array[0]);
					if (num == goodsId)
					{
						flag = true;
						int num2 = 0;
						int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("JueXingChongZhiNum");
						// Key 59 of the role's common parameters holds the used count, which is 0
						// when the key is absent. It is shown together with the configured limit.
						if (Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(59))
						{
							num2 = Global.Data.roleData.RoleCommonUseIntPamams[59];
						}
						m_shenGeJueXingItemCanResetNum.text = string.Format(TMLocalization.Get("STR_ShenGeJueXing_ResetNumItemTipsDes"), num2, systemParamIntNumByName);
					}
				}
			}
		}
		// The label is hidden whenever the parameter is missing or malformed, or when its id
		// differs from goodsId.
		NGUITools.SetActive(m_shenGeJueXingItemCanResetNum.gameObject, flag);
	}
}
