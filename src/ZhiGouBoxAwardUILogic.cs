/*
 * Shows a popup for a direct-purchase item with its price, description, a quality-coloured title,
 * a network icon and a grid of what the item contains. SetDataList stores the activity data and
 * redraws, so it must be called after OnUILoadFinish has fetched the labels and grid. The contents
 * come from a random-drop list when the goods config has ExecMagic text with a usable pack ID, and
 * from a fixed goods pack otherwise. Pressing buy sends a can-buy request for the stored activity
 * ID. A blurred background texture is taken when loading finishes and released on close.
 */
using System;
using System.Text;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server;
using Server.Data;
using UnityEngine;

/// <summary>
/// 钻石购买获得礼品界面基础用法
/// </summary>
public class ZhiGouBoxAwardUILogic : TMUIBase
{
	#region Name
	/// <summary>
	/// Child object names looked up in OnUILoadFinish; they must match the names in the loaded
	/// layout.
	/// </summary>
	protected const string n_CloseBtn = "CloseBtn";//关闭面板
	protected const string n_BtnBuy = "BtnBuy";//我要购买
	protected const string n_bg = "bg";//面板系统调节贴图
	protected const string n_frame = "frame";//最上层面板贴图
	protected const string n_GoLeft = "GoLeft";//非选中项物品时左侧箭头
	protected const string n_GoRight = "GoRight";//非选中项物品时右侧箭头
	protected const string n_zuanshisprite = "zuanshisprite";//钻石图标标记
	protected const string n_curIcon = "curIcon";//物品图片
	protected const string n_PingZhiColorPic = "PingZhiColorPic";//物品品质颜色
	protected const string n_title = "title";//物品标题
	protected const string n_tips = "tips";//钻石提醒
	protected const string n_zuanshiLAb = "zuanshiLAb";//石头消耗
	protected const string n_BtnLab = "BtnLab";//购买
	protected const string n_oldValue = "oldValue";//钻石原价

	protected const string n_CloseBak = "CloseBak";//关闭背景   
	protected const string n_NoItem = "NoItem";//无物品   
	protected const string n_ScrollView = "ScrollView";//滚动条   
	protected const string n_AwardGrid = "AwardGrid";//获得物品表格   
	protected const string n_GoodImg = "GoodImg";//物品图片   
	protected const string n_LabelDes = "labelDescription";//物品描述
	#endregion
	#region UI Define
	protected TMButton m_CloseBtn;
	protected TMButton m_BtnBuy;
	protected UISprite m_bg;
	protected UISprite m_frame;
	protected UISprite m_GoLeft;
	protected UISprite m_GoRight;
	protected UISprite m_zuanshisprite;
	protected UISprite m_curIcon;
	protected UISprite m_PingZhiColorPic;
	protected UILabel m_title;
	protected UILabel m_tips;
	protected UILabel m_zuanshiLAb;
	protected UILabel m_BtnLab;
	protected UILabel m_oldValue;
	protected UILabel m_LabelDes;
	protected GameObject m_CloseBak;
	protected GameObject m_NoItem;
	protected UIScrollView m_ScrollView;
	protected UIGrid m_AwardGrid;
	protected ShowNetImage m_GoodImg;
	protected UITexture mBak;
	#endregion

	/// <summary>
	/// Null until SetDataList runs, and while it is null both the buy click and RefreshUI do
	/// nothing.
	/// </summary>
	private ZhiGouHuoDongData CurZhiGouHuoDongVO;
	/// <summary>
	/// Chooses between the random-drop list and the fixed goods pack in RefreshGoods.
	/// </summary>
	private bool isRandom;

	#region General
	/// <summary>
	/// 购买界面类型
	/// </summary>
	private enum TYPE_BOXAWARD
	{
		GAMESTORE = 0,//商店
	}
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}
	public override void Close()
	{
		// Releases the blur texture before base.Close so it is not kept after the window goes.
		CloseBak();
		base.Close();
	}
	public override void Open()
	{
		if (isOpen())
		{
			Close();
		}
		m_bIsFullScreenUI = false;
		base.Open();

		LoadUIByPath(UIConst.UI_ZhiGouBOXAWARDUI_PATH);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		m_CloseBtn = GetTMButton(n_CloseBtn);
		m_BtnBuy = GetTMButton(n_BtnBuy);
		m_bg = GetSprite(n_bg);
		m_frame = GetSprite(n_frame);
		m_GoLeft = GetSprite(n_GoLeft);
		m_GoRight = GetSprite(n_GoRight);
		m_zuanshisprite = GetSprite(n_zuanshisprite);
		m_curIcon = GetSprite(n_curIcon);
		m_PingZhiColorPic = GetSprite(n_PingZhiColorPic);
		m_title = GetLabel(n_title);
		m_tips = GetLabel(n_tips);
		m_zuanshiLAb = GetLabel(n_zuanshiLAb);
		m_BtnLab = GetLabel(n_BtnLab);
		m_oldValue = GetLabel(n_oldValue);

		m_CloseBak = GetGameObject(n_CloseBak);
		m_NoItem = GetGameObject(n_NoItem);
		m_ScrollView = GetUIScrollView(n_ScrollView);
		m_AwardGrid = GetGrid(n_AwardGrid);
		m_GoodImg = GetNetImage(n_GoodImg);
		m_LabelDes = GetLabel(n_LabelDes);

		// The close button and a click on the background both close the window.
		m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
		m_BtnBuy.MouseLeftButtonUp = OnBtnBuyClick;
		UIEventListener.Get(m_CloseBak).onClick = OnCloseBtnClick;

		// The arrows are always hidden, because this popup shows a single item.
		m_GoLeft.gameObject.SetActive(false);
		m_GoRight.gameObject.SetActive(false);

		// The background texture sits on the CloseBak object; AddBak fills it only when it is
		// empty.
		mBak = m_CloseBak.GetComponent<UITexture>();
		AddBak();

	}

	void OnCloseBtnClick(GameObject go)
	{
		Close();
	}

	void OnBtnBuyClick(GameObject go)
	{
		if (CurZhiGouHuoDongVO != null)
		{
			// Inside a cross-server map the purchase is blocked and a hint is shown instead.
			if (Global.isKuaFuMap(-1, true))
			{
				Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
				return;
			}
			GameStore.instance.RequestCanBuyZhiGouItem(CurZhiGouHuoDongVO.id);
		}
	}
	public void SetDataList(ZhiGouHuoDongData zhiGouHuoDongData) 
	{
		this.CurZhiGouHuoDongVO = zhiGouHuoDongData;
		RefreshUI();
	}
	void RefreshUI()
	{
		if (CurZhiGouHuoDongVO != null)
		{
			m_tips.text = string.Empty;
			// jiage is stored in hundredths, so 1299 shows as "12.99" followed by a space and the
			// currency text.
			m_zuanshiLAb.text = (CurZhiGouHuoDongVO.jiage / 100f).ToString() + " " + CurZhiGouHuoDongVO.huobi;
			m_BtnLab.text = TMLocalization.Get("STR_Tips_Buy");
			m_LabelDes.text = CurZhiGouHuoDongVO.miaoshu;
			RefreshGoods(CurZhiGouHuoDongVO.wupinID);
		}
	}

	private void RefreshGoods(int goodsID)
	{
		StringBuilder title = new StringBuilder();
		StringBuilder titleColor = new StringBuilder();
		GoodVO goodsData = ConfigVO<GoodVO>.Instance.GetData(goodsID);
		if (goodsData != null)
		{
			string goodsQualityColor = GoodsManager.GetGoodsQualityColor(goodsData.GoodsQuality);
			// With a quality colour the title is wrapped in an opening colour tag and a closing
			// "[-]", and titleColor keeps only the opening tag so the randomTitle label takes the
			// same colour.
			if (!goodsQualityColor.Equals(string.Empty))
			{  
				title.Append("[");
				title.Append(goodsQualityColor);
				title.Append("]");
				title.Append(goodsData.Title);
				title.Append("[-]");

				titleColor.Append("[");
				titleColor.Append(goodsQualityColor);
				titleColor.Append("]");
			}
			else
			{
				title.Append(goodsData.Title);
				titleColor.Append(string.Empty);
			}
			m_title.text = title.ToString();
			// The builder is cleared so it can be reused for the icon path.
			title.Remove(0, title.Length);

			// For example, IconCode 1001 gives "NetImages/GameRes/MU2Images/Goods/1001.png".
			title.AppendFormat("NetImages/GameRes/MU2Images/Goods/{0}.png", goodsData.IconCode);
			m_GoodImg.URL = title.ToString();
			title.Remove(0, title.Length);
			
				
			m_PingZhiColorPic.spriteName = GetPingZhiKuangObjName(goodsData.GoodsQuality);

			int startPos = 0;
			int endPos = 0;
			int packID = 0;
			if (goodsData.ExecMagic != null && !string.IsNullOrEmpty(goodsData.ExecMagic))
			{
				// The pack ID is the text between the first '(' and the first ')'; "X(12,34)"
				// yields "12,34". A comma-separated list is indexed by the role's Occupation, so
				// if Occupation is past the end of the list packID stays 0.
				startPos = goodsData.ExecMagic.IndexOf('(');
				endPos = goodsData.ExecMagic.IndexOf(')');
				isRandom = true;
				GetLabel("randomTitle").text = titleColor.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
				if (startPos >= 0 && endPos >= 0 && endPos > startPos)
				{
					string packIDStr = goodsData.ExecMagic.Substring(startPos + 1, endPos - startPos - 1);
					if (packIDStr != null && !string.IsNullOrEmpty(packIDStr))
					{
						if (packIDStr.Contains(","))
						{
							string[] packIDs = packIDStr.Split(',');
							GetLabel("randomTitle").text = titleColor.ToString() + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
							// Equal first and second entries, or a true GetBoxSuiJi, switch the
							// label back to the random-title key.
							if (packIDs[0] == packIDs[1] || Global.GetBoxSuiJi(goodsID))
							{
								GetLabel("randomTitle").text = titleColor.ToString() + TMLocalization.Get("STR_SUIJIHUODEYIXIA333");
							}
							for (int i = 0; i < packIDs.Length; i++)
							{
                                if (i != Global.Data.roleData.Occupation) continue;
								int.TryParse(packIDs[i], out packID);
								break;
							}
						}
						else
						{
							int.TryParse(packIDStr, out packID);
						}
					}
				}
			}
			else
			{
				isRandom = false;
				GetLabel("randomTitle").text = titleColor.ToString() + TMLocalization.Get("STR_KEHUODEYIXIADAO334");
			}
			var count = m_AwardGrid.transform.childCount;
			DictionaryView<int, GoodsData> dict = null;
			// If isRandom is set but no pack ID could be parsed, packID is still 0 and the fixed
			// goods pack is used instead.
			if (isRandom && packID > 0)
			{
				MonsterGoodsListVO boxData = ConfigVO<MonsterGoodsListVO>.Instance.GetData(packID);
				if (boxData != null)
				{
					dict = GoodsManager.ParseArray2(boxData.GoodsID, false);
				}
			}
			else
			{
				GoodsPackVO pack = ConfigVO<GoodsPackVO>.Instance.GetData(goodsData.ID);
				if (pack != null)
				{
					dict = GoodsManager.ParseArray(pack.Item, false);
				}
			}
			// Returning here leaves the grid children exactly as the previous item left them.
			if (dict == null)
			{
				return;
			}
			// 隐藏多余的icon
			if (dict.Count < count)
			{
				// With 5 existing children and 3 entries, children 3 and 4 are hidden.
				for (int i = dict.Count; i < count; i++)
				{
					m_AwardGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
			}

			// j1 counts only non-null entries, so existing children are reused in order and new
			// icons are created only once the existing children run out.
			int j1 = 0;
			foreach (var pair in dict)
			{
				var goodData = pair.Value;
				if (goodData == null) continue;
				GoodsIcon goodsIcon = null;
				if (count > j1)
				{
					Transform tf = m_AwardGrid.transform.GetChild(j1);
					if (tf != null && tf.GetComponent<GoodsIcon>() != null)
					{
						goodsIcon = tf.GetComponent<GoodsIcon>();
					}
				}
				if (goodsIcon == null)
				{
					goodsIcon = GetGoodsIcon();
					goodsIcon.SetIconParent(m_AwardGrid.transform);
				}
				goodsIcon.gameObject.SetActive(true);
				goodsIcon.goodsData = goodData;
				// goodData and goodsIcon are declared inside the loop, so each click handler shows
				// the tip for its own icon.
				goodsIcon.OnMouseButtonUp = (go) =>
				{
					TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodData);
				};
				j1 += 1;
			}
			if (m_AwardGrid.GetComponent<UIGrid>() != null)
			{
				// Asks the grid to lay out again after icons have been shown, hidden or added.
				m_AwardGrid.GetComponent<UIGrid>().repositionNow = true;
			}
			
		}
	}

	protected string GetPingZhiKuangObjName(int pingZhi)
	{
		int i = pingZhi;
		switch (i)
		{
			case 0:
				return string.Empty;
			case 1: return "ShangChengLv";
			case 2: return "ShangChengLan";
			case 3: return "ShangChengZi";
			case 4: return "ShangChengCheng";
			case 5: return "ShangChengHong";
			default:
				return "ShangChengTuBiaoKuang";
		}
	}
	public void AddBak(bool uiBackground = true)
	{
		// A texture is fetched only if none is assigned, so repeated calls do not request more
		// than one.
		if (mBak && mBak.mainTexture == null)
		{
			if (uiBackground)
			{
				mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
			}
			else
			{
				mBak.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
			}
		}
	}
	public void CloseBak()
	{
		if (mBak && mBak.mainTexture)
		{
			// The texture is released and then cleared, so the next AddBak fetches a fresh one.
			UIManage.GetInstance().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture,true);
			mBak.mainTexture = null;
		}
	}
	#endregion
}
