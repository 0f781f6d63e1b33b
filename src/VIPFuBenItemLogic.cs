/*
 * Shows one VIP copy entry and sends its enter and sweep requests. Callers fill the public data
 * fields and then call InitData with a click callback. InitData sets the button states, the red
 * point, the labels, the image and one reward icon per listed goods ID. Start attaches the button
 * handlers and a click handler that passes this item to the callback. The Notify methods handle
 * server replies: each re-queries the copy info, returns quietly on a non-negative code and
 * otherwise shows an error message chosen by the code.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class VIPFuBenItemLogic : MonoBehaviour
{
	public GameObject FuBenInfoObj;

	public UILabel kaiQiTiaoJianValue;

	public UILabel SaoDangYaoqiuValue;

	public UILabel ZuiKuaiTongGuanValue;

	public UILabel ZuiKuaiTongGuanTimeValue;

	public UILabel MySpeedValue;

	public UILabel MySpeedTimeValue;

	public UIGrid RewardGrid;

	public TMButton SaoDangBtn;

	public TMButton EnterBtn;

	public UIToggle ChooseToggle;

	public GameObject OpenTiaoJianObj;

	public UILabel CopyName;

	public UILabel CopyOpenLabel;

	/// <summary>
	/// Set by InitData and invoked with this item when the item is clicked; a click before InitData
	/// does nothing.
	/// </summary>
	private ClickVipFuBenItem callBack;

	[HideInInspector]
	public string kaiQiTiaoJian;

	[HideInInspector]
	public string SaoDangYaoqiu;

	[HideInInspector]
	public string MySpeed;

	/// <summary>
	/// -1 means no personal time is recorded; the time label then shows the none text and sweeping
	/// is disabled.
	/// </summary>
	[HideInInspector]
	public int MySpeedTime;

	/// <summary>
	/// Goods IDs separated by '|', each turned into one reward icon by InitData.
	/// </summary>
	[HideInInspector]
	public string rewardGoods;

	[HideInInspector]
	public string TopName;

	[HideInInspector]
	public int TopTime;

	[HideInInspector]
	public int EnterNum;

	[HideInInspector]
	public int MaxEnterNum;

	[HideInInspector]
	public int FinishNum;

	[HideInInspector]
	public bool bIsOpen;

	/// <summary>
	/// Sweeping is allowed only when MySpeedTime is at most this value.
	/// </summary>
	[HideInInspector]
	public int minSaoDangTime;

	/// <summary>
	/// Records whether the info panel tween was last played forward; ShowInfoMsg flips it.
	/// </summary>
	public bool currState;

	[HideInInspector]
	public int MapCode;

	public int copyID;

	[HideInInspector]
	public int EnterGoods;

	[HideInInspector]
	public string ItemName;

	[HideInInspector]
	public int OpenVipNum;

	[HideInInspector]
	public string SprName;

	public int index;

	public GameObject redPoint;

	/// <summary>
	/// The sweep handler refuses when the personal time is above minSaoDangTime. For example, 90
	/// against a limit of 60 shows the condition message and sends nothing. Otherwise it sends the
	/// sweep request with 1 when ChooseToggle is on and 0 when it is off.
	/// </summary>
	private void Start()
	{
		if (SaoDangBtn != null)
		{
			SaoDangBtn.MouseLeftButtonUp = delegate
			{
				if (MySpeedTime > minSaoDangTime)
				{
					GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, DalbeNo.GetStringByLocalization("STR_SAODANG_TIAOJIAN_INFO"), 0, -1, -1, 0, 10000);
				}
				else
				{
					GameInstance.Game.SpriteSaoDangFuBen(MapCode, copyID, (!ChooseToggle.value) ? 
					0 : 1, 1);
				}
			};
		}
		if (EnterBtn != null)
		{
			EnterBtn.MouseLeftButtonUp = delegate
			{
				GameInstance.Game.SpriteEnterFuBen(copyID);
			};
		}
		UIEventListener.Get(base.gameObject).onClick = OpenCurrFubenInfo;
	}

	private void OpenCurrFubenInfo(GameObject obj)
	{
		if (callBack != null)
		{
			callBack(this);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Buttons are only disabled here, never re-enabled, so a disabled state left by an earlier
	/// call stays.
	/// </summary>
	public void InitData(ClickVipFuBenItem back)
	{
		callBack = back;
		// Entry is disabled when the VIP level is below OpenVipNum or EnterNum has reached
		// MaxEnterNum; the red point shows in exactly the opposite case.
		if (Global.Data.roleData.VIPLevel < OpenVipNum || EnterNum >= MaxEnterNum)
		{
			EnterBtn.isEnabled = false;
		}
		redPoint.SetActive(Global.Data.roleData.VIPLevel >= OpenVipNum && EnterNum < MaxEnterNum);
		// The parent of the open-level label is shown only while the VIP level is below
		// OpenVipNum.
		if (Global.Data.roleData.VIPLevel >= OpenVipNum)
		{
			CopyOpenLabel.gameObject.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			CopyOpenLabel.gameObject.transform.parent.gameObject.SetActive(true);
		}
		// Sweeping also needs a recorded personal time, on top of VIP access and remaining
		// entries.
		if (MySpeedTime == -1 || EnterNum >= MaxEnterNum || Global.Data.roleData.VIPLevel < OpenVipNum)
		{
			SaoDangBtn.isEnabled = false;
		}
		if (CopyName != null)
		{
			CopyName.text = ItemName;
		}
		if (CopyOpenLabel != null)
		{
			CopyOpenLabel.text = string.Format(DalbeNo.GetStringByLocalization("STR_VIPFUBEN_OPENLEVEL"), OpenVipNum);
		}
		if (kaiQiTiaoJianValue != null)
		{
			kaiQiTiaoJianValue.text = kaiQiTiaoJian;
		}
		if (SaoDangYaoqiuValue != null)
		{
			SaoDangYaoqiuValue.text = SaoDangYaoqiu;
		}
		if (ZuiKuaiTongGuanValue != null)
		{
			if (TopName.Equals(string.Empty))
			{
				ZuiKuaiTongGuanValue.text = DalbeNo.GetStringByLocalization("STR_Common_None");
			}
			else
			{
				ZuiKuaiTongGuanValue.text = TopName;
			}
		}
		if (ZuiKuaiTongGuanTimeValue != null)
		{
			if (TopTime.Equals(string.Empty) || TopTime == -1)
			{
				ZuiKuaiTongGuanTimeValue.text = DalbeNo.GetStringByLocalization("STR_Common_None");
			}
			else
			{
				ZuiKuaiTongGuanTimeValue.text = string.Format(DalbeNo.GetStringByLocalization("STR_VIPFUBEN_TIME"), TopTime);
			}
		}
		if (MySpeedValue != null)
		{
			// A non-empty MySpeed shows the current role's name rather than the MySpeed text
			// itself.
			if (MySpeed.Equals(string.Empty))
			{
				MySpeedValue.text = DalbeNo.GetStringByLocalization("STR_Common_None");
			}
			else
			{
				MySpeedValue.text = Global.Data.roleData.RoleName;
			}
		}
		if (MySpeedTimeValue != null)
		{
			if (MySpeedTime == -1)
			{
				MySpeedTimeValue.text = DalbeNo.GetStringByLocalization("STR_Common_None");
			}
			else
			{
				MySpeedTimeValue.text = string.Format(DalbeNo.GetStringByLocalization("STR_VIPFUBEN_TIME"), MySpeedTime);
			}
		}
		// Expects ShowNetImage and UITexture components on this same game object.
		if (SprName != null)
		{
			base.gameObject.GetComponent<ShowNetImage>().URL = SprName;
			base.gameObject.GetComponent<UITexture>().MakePixelPerfect();
		}
		// For example "101|202" adds two icons, each with count 1. Every segment must be an
		// integer, because int.Parse throws on anything else and the icons after it are then not
		// added.
		string[] array = rewardGoods.Split('|');
		for (int i = 0; i < array.Length; i++)
		{
			AddGoodsObj(int.Parse(array[i]), 1, true);
		}
	}

	/// <summary>
	/// Takes an icon from GoodIconManager, parents it under RewardGrid and gives it goods data with
	/// only the ID set. A click on the icon shows a goods tip. num and bind are not used here.
	/// </summary>
	public void AddGoodsObj(int goodId, int num, bool bind)
	{
		GoodsIcon goodsIcon = GoodIconManager.GetGoodsIcon();
		goodsIcon.SetPartent(RewardGrid.transform);
		GoodsData goodsData = new GoodsData();
		goodsData.GoodsID = goodId;
		goodsIcon.goodsData = goodsData;
		goodsIcon.OnMouseButtonUp = delegate
		{
			TMTools.ShowTip(goodsIcon, TipTypes.GoodsText, GoodsOwnerTypes.OtherRole, goodsData);
		};
		// Re-lays the grid after each added icon so the new one is placed in order.
		RewardGrid.Reposition();
	}

	/// <summary>
	/// Plays the scale tween only when the state changes. With currState false, ShowInfoMsg(true)
	/// plays the tween forward and sets currState true, and a second ShowInfoMsg(true) returns at
	/// once.
	/// </summary>
	public void ShowInfoMsg(bool state)
	{
		if (state == currState)
		{
			return;
		}
		if (state)
		{
			FuBenInfoObj.GetComponent<TweenScale>().enabled = true;
			FuBenInfoObj.GetComponent<TweenScale>().PlayForward();
		}
		else
		{
			FuBenInfoObj.GetComponent<TweenScale>().enabled = true;
			FuBenInfoObj.GetComponent<TweenScale>().PlayReverse();
		}
		currState = !currState;
	}

	/// <summary>
	/// Hides the network wait indicator first, then refreshes this copy's info whatever the result.
	/// The codes -5, -50, -6 and -1111 have their own messages, and any other negative code is
	/// shown as a number in a generic error.
	/// </summary>
	public void NotifyEnterCopyMapCmdResult(int roleID, int retCode)
	{
		Super.HideNetWaiting();
		string text = string.Empty;
		if (null != this)
		{
			text = ItemName;
			GameInstance.Game.SpriteQureyFuBenInfo(MapCode, copyID);
		}
		if (retCode >= 0)
		{
			return;
		}
		if (retCode == -5)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_COPYENTER_LEVEL"), text), 0, -1, -1, 0, 10000);
		}
		else if (retCode == -50)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_COPYENTER_ZHUANSHENGLEVEL"), text), 0, -1, -1, 0, 10000);
		}
		else if (retCode == -6)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_ENTER_COPY_NUM"), text), 0, -1, -1, 0, 10000);
		}
		else if (retCode == -1111)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, DalbeNo.GetStringByLocalization("STR_WAITY_ENTER_COPY"), 0, -1, -1, 0, 10000);
		}
		else
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_ENTER_COPY_ERROR"), retCode), 0, -1, -1, 0, 10000);
		}
	}

	/// <summary>
	/// Follows the same pattern as the enter result but does not hide the wait indicator. The codes
	/// -1, -2 and -1111 get their own messages, -4 shows nothing, and other negative codes use the
	/// generic error.
	/// </summary>
	public void NotifySaoDangFuBenCmdResult(int roleID, int retCode)
	{
		string text = string.Empty;
		if (null != this)
		{
			text = ItemName;
			GameInstance.Game.SpriteQureyFuBenInfo(MapCode, copyID);
		}
		if (retCode >= 0)
		{
			return;
		}
		if (retCode == -1)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_SAODANG_TIME_YAOQIU"), text), 0, -1, -1, 0, 10000);
		}
		else if (retCode == -2)
		{
			GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_ENTER_COPY_COUNT_SAODANG"), text), 0, -1, -1, 0, 10000);
		}
		else if (retCode != -4)
		{
			if (retCode == -1111)
			{
				GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, DalbeNo.GetStringByLocalization("STR_WAITY_ENTER_COPY"), 0, -1, -1, 0, 10000);
			}
			else
			{
				GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(DalbeNo.GetStringByLocalization("STR_ENTER_COPY_ERROR"), retCode), 0, -1, -1, 0, 10000);
			}
		}
	}
}
