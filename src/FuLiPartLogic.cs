/*
 * Hosts the welfare tab window: Open loads its layout and plays an opening sound, and InitBtnType
 * picks the visible tabs by filling BtnType and BtnRecommand from the FuLiTabVO config. Each entry
 * passes through gates: its Switch value, channel and system-parameter switches, feature checks,
 * the cross-server map, and date windows read by IsHappyDaybtn. Many gated entries also have their
 * ActivityTipManager tip turned off. GetUINameByIndex supplies tab labels and falls back to
 * ActivityTabData for keys absent from the tab config.
 */
using AldaRix.Common;
using System.Collections.Generic;
using AldaRix;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using TMAudio;
using UnityEngine;

public class FuLiPartLogic : FuLiBaseLogic
{
	private bool zhongshenka;

	private bool yueka;

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindow_FuLiLogic;
	}

	public void OpenHappyDay()
	{
		ClickButtonByIndex(E_UIWindows_Type.E_UIWindow_FuLiItemHappyDay);
	}

	public override void Open()
	{
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FULI_PATH);
		OpenForm();
		TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenWelfare", 1f, 0f, false);
	}

	/// <summary>
	/// Rebuilds both lists on every call. Only group 0 entries (through the gates below) and group
	/// 3 entries passing XinChunActivityLogic.CanShowBtn can get a tab, and only when Switch is
	/// above zero.
	/// </summary>
	public override void InitBtnType()
	{
		BtnType.Clear();
		BtnRecommand.Clear();
		int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("FuLiFreeFlowSwitch");
		int systemParamIntNumByName2 = ConfigSystemParam.GetSystemParamIntNumByName("FuLiTeHuiSwitch");
		int systemParamIntNumByName3 = ConfigSystemParam.GetSystemParamIntNumByName("FuLiMaiWangSwitch");
		int systemParamIntNumByName4 = ConfigSystemParam.GetSystemParamIntNumByName("FuLiTouZiSwitch");
		DictionaryView<int, FuLiTabVO> data = ConfigVO<FuLiTabVO>.Instance.GetData();
		if (data != null)
		{
			DictionaryView<int, FuLiTabVO>.Enumerator enumerator = data.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, FuLiTabVO> current = enumerator.Current;
				short num = (short)current.Key;
				FuLiTabVO value = enumerator.Current.Value;
				if (value.Switch <= 0)
				{
					continue;
				}
				// On the DNYGW channel, key 369 is dropped when OpenZhiGouLiBao is 0 and key 415
				// when OpenYueKa is 0; their tips are left alone.
				if (PlatSDKMgr.ChannelName == "DNYGW" && ConfigSystemParam.GetSystemParamIntByName("OpenZhiGouLiBao") == 0L && num == 369)
				{
					continue;
				}
				if (PlatSDKMgr.ChannelName == "DNYGW" && ConfigSystemParam.GetSystemParamIntByName("OpenYueKa") == 0L && num == 415)
				{
					continue;
				}
				if (value.group == 0)
				{
					// Keys 409, 288, 394 and 289 each depend on one switch read above. A value at
					// or below zero turns the key's tip off and adds no tab, skipping all later
					// checks.
					if (num == 409 && systemParamIntNumByName <= 0)
					{
						ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
					}
					else if (num == 288 && systemParamIntNumByName2 <= 0)
					{
						ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
					}
					else if (num == 394 && systemParamIntNumByName3 <= 0)
					{
						ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
					}
					else if (num == 289 && systemParamIntNumByName4 <= 0)
					{
						ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
					}
					else
					{
						if (num == 450 && !BangGongFuLiUILogic.IsBangGongFuLiOpen())
						{
							continue;
						}
						if (num == 451 && !ShengDaoZhiGuangUILogic.IsShengDaoZhiGuangOpen())
						{
							continue;
						}
						// On a cross-server map, every remaining group 0 key except 276 loses its
						// tip and its tab.
						if (Global.isKuaFuMap(-1, true) && num != 276)
						{
							ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
						}
						else
						{
							// Key 333 reads its window from OpenTimeClass.openTime and the travel
							// tab reads QiJiZhiLvTime, both in IsHappyDaybtn's format. A closed
							// window or false flag turns the tip off and skips the tab.
							if (num == 333)
							{
								string text = OpenTimeClass.openTime;
								if (!IsHappyDaybtn(text))
								{
									ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
									continue;
								}
							}
							else if (num == (short)E_UIWindows_Type.E_UIWindow_FuLiTravel)
							{
								string text2 = ConfigSystemParam.GetSystemParamByName("QiJiZhiLvTime", true);
								if (!IsHappyDaybtn(text2))
								{
									ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
									continue;
								}
							}
							else if (num == 341)
							{
								if (!Global.isShowReturnGameAwardUI)
								{
									ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
									continue;
								}
							}
							else if (num == (short)E_UIWindows_Type.E_UIWindow_FuLiTotalLogin)
							{
								if (FuLiTotalLoginLogic.IsActivityEnd)
								{
									ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
									continue;
								}
							}
							else if (num == 369)
							{
								if (!FuLiPartZhiGouLogic.IsZhiGouOpen || Context.IsAPPVerify)
								{
									ActivityTipManager.SetActivityTipItemActive(FuLiTabVO.GetAvtivityTipIndex(num), false);
									continue;
								}
							}
							else if ((num == 275 || num == 415) && Context.IsHaiwai && Context.IsAPPVerify)
							{
								// Keys 275 and 415 are dropped when Context.IsHaiwai and
								// Context.IsAPPVerify both hold, with their tips untouched.
								continue;
							}
							BtnType.Add(num);
							if (value.recommand)
							{
								BtnRecommand.Add(num);
							}
						}
					}
				}
				else if (value.group == 3 && XinChunActivityLogic.CanShowBtn(num))
				{
					BtnType.Add(num);
					if (value.recommand)
					{
						BtnRecommand.Add(num);
					}
				}
			}
			enumerator.Dispose();
		}
	}

	public override void RegistActivityTip()
	{
		base.RegistActivityTip();
	}

	public override void ClearActivityTip()
	{
		base.ClearActivityTip();
	}

	/// <summary>
	/// The tab config name wins, with each literal backslash-n turned into a line break. Otherwise
	/// the ActivityTabData item's name is localized and stored back on that item. The result is an
	/// empty string when neither source has the key.
	/// </summary>
	public override string GetUINameByIndex(int index)
	{
		string result = string.Empty;
		FuLiTabVO data = ConfigVO<FuLiTabVO>.Instance.GetData(index);
		if (data != null)
		{
			result = data.name.Replace("\\n", "\n");
		}
		else
		{
			MActivityTabItem dataByID = ActivityTabData.GetDataByID(index);
			if (dataByID != null)
			{
				dataByID.Name = TMLocalization.Get(dataByID.Name);
				result = dataByID.Name.Replace("\\n", "\n");
			}
		}
		return result;
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		base.OnUILoadFinish(bSuccess);
	}

	public override void Close()
	{
		base.Close();
	}

	/// <summary>
	/// Parses "mode,a,b". Mode 1 counts days from server start: "1,3,7" is open from start plus 3
	/// days through start plus 7 days, both ends inclusive, and any part count other than 3 returns
	/// false. Mode 2 parses a and b as absolute date-times, also inclusive. Empty input and any
	/// other mode return false, and non-numeric day counts make int.Parse throw.
	/// </summary>
	private bool IsHappyDaybtn(string activityTime)
	{
		if (!string.IsNullOrEmpty(activityTime))
		{
			string[] array = activityTime.Split(',');
			if (array != null && array.Length != 0)
			{
				if (Global.SafeConvertToInt32(array[0]) == 1)
				{
					if (array.Length == 3)
					{
						int num = int.Parse(array[1]);
						int day = int.Parse(array[2]);
						System.DateTime serverStartTime = Global.GetServerStartTime();
						serverStartTime = serverStartTime.AddDays(num);
						System.DateTime serverStartTime2 = Global.GetServerStartTime();
						serverStartTime2 = serverStartTime2.AddDays(day);
						if (System.DateTime.Compare(Global.GetCorrectDateTime(), serverStartTime) >= 0 && System.DateTime.Compare(Global.GetCorrectDateTime(), serverStartTime2) <= 0)
						{
							return true;
						}
						return false;
					}
				}
				else if (Global.SafeConvertToInt32(array[0]) == 2)
				{
					System.DateTime startTime = System.DateTime.Parse(array[1]);
					System.DateTime endTime = System.DateTime.Parse(array[2]);
					if (System.DateTime.Compare(Global.GetCorrectDateTime(), startTime) >= 0 && System.DateTime.Compare(Global.GetCorrectDateTime(), endTime) <= 0)
					{
						return true;
					}
					return false;
				}
			}
		}
		else
		{
			return false;
		}
		return false;
	}

	public override FuLiTabVO.TYPE_FULITAB ActivityGroup()
	{
		return FuLiTabVO.TYPE_FULITAB.FULI;
	}
}
