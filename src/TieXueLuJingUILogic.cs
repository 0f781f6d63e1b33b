/*
 * Drives the window for one timed activity. On open it picks the activity config row that matches
 * the player's level, builds the open-days text, reads the entry limit and start times, and sets
 * up the single and team match buttons before starting the countdown through the
 * ActivityBingHuoUILogic base. The team button's label also acts as match state. RefreshMatchState
 * writes it from the team target and the sign-up flag, and OnBtnZuDuiClick and JoinHandle read it
 * back to decide between cancelling a team match and requesting a join.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TieXueLuJingUILogic : ActivityBingHuoUILogic
{
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_TieXueLuJing;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}

	/// <summary>
	/// Runs the base setup, then switches off the IronBlood activity tip item.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
		ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.IronBlood, false);
	}

	/// <summary>
	/// When no config row matches the player's level, this only zeroes PrepareTime, so the buttons,
	/// the label and the countdown are not set up.
	/// </summary>
	protected override void InitData()
	{
		base.PrepareTime = 0;
		base.m_CurVO = GetXmlDataByLv(Global.Data.roleData.Level);
		if (base.m_CurVO != null)
		{
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			string activityDate = base.m_CurVO.ActivityDate;
			// A missing or empty date list gives an empty openDate array and leaves openDateStr
			// unchanged.
			if (activityDate == null || activityDate.Length == 0)
			{
				base.openDate = new int[0];
			}
			else
			{
				base.openDate = ConvertExt.String2IntArray(activityDate, ',');
				// Builds openDateStr from a leading string, one token per configured day and a
				// closing string. Values 1 to 7 each pick their own localized token; any other
				// value adds no token but still gets a separator. For example "1,3,5" gives lead,
				// token1, "|", token3, "|", token5, then the closing string.
				if (TMLocalization.CurLanguage != "zh")
				{
					base.openDateStr = TMLocalization.Get("STR_MEI50");
					if (base.openDate != null)
					{
						for (int i = 0; i < base.openDate.Length; i++)
						{
							if (base.openDate[i] == 1)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOUYI51");
							}
							else if (base.openDate[i] == 2)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOUER52");
							}
							else if (base.openDate[i] == 3)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOUSAN53");
							}
							else if (base.openDate[i] == 4)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOUSI54");
							}
							else if (base.openDate[i] == 5)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOUWU55");
							}
							else if (base.openDate[i] == 6)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOULIU56");
							}
							else if (base.openDate[i] == 7)
							{
								base.openDateStr += TMLocalization.Get("STR_ZHOURI57");
							}
							// The last entry is followed by the closing string and every earlier
							// one by the separator, so n days produce n-1 separators.
							if (i == base.openDate.Length - 1)
							{
								base.openDateStr += TMLocalization.Get("STR_KAIQI7");
							}
							else
							{
								base.openDateStr += "|";
							}
						}
					}
				}
				else
				{
					// The zh branch uses its own lead and day tokens and the "、" separator, but
					// the same closing string.
					base.openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
					if (base.openDate != null)
					{
						for (int j = 0; j < base.openDate.Length; j++)
						{
							if (base.openDate[j] == 1)
							{
								base.openDateStr += TMLocalization.Get("STR_YI1988");
							}
							else if (base.openDate[j] == 2)
							{
								base.openDateStr += TMLocalization.Get("STR_ER1989");
							}
							else if (base.openDate[j] == 3)
							{
								base.openDateStr += TMLocalization.Get("STR_SAN1990");
							}
							else if (base.openDate[j] == 4)
							{
								base.openDateStr += TMLocalization.Get("STR_SI1991");
							}
							else if (base.openDate[j] == 5)
							{
								base.openDateStr += TMLocalization.Get("STR_WU1992");
							}
							else if (base.openDate[j] == 6)
							{
								base.openDateStr += TMLocalization.Get("STR_LIU1993");
							}
							else if (base.openDate[j] == 7)
							{
								base.openDateStr += TMLocalization.Get("STR_QI2665");
							}
							if (j == base.openDate.Length - 1)
							{
								base.openDateStr += TMLocalization.Get("STR_KAIQI7");
							}
							else
							{
								base.openDateStr += "、";
							}
						}
					}
				}
			}
			// The dictionary passed here is always empty, because nothing is added to it in this
			// method.
			SetInfoData(dictionary);
			// Convert.ToInt32 throws if the IronBloodTimes parameter is not numeric text.
			base.mMaxTimes = Convert.ToInt32(ConfigSystemParam.GetSystemParamByName("IronBloodTimes", true));
			ConfigMisc.LoadActivityTipCfg();
			base.beginTimeList = UIHelper.ParserTimeListString(base.m_CurVO.OpenTime);
			// The team match button is hidden only when CloseTieXueZuDui equals exactly 666; any
			// other value shows it.
			if (ConfigSystemParam.GetSystemParamIntByName("CloseTieXueZuDui") != 666)
			{
				this.m_ZuDuiEnter.gameObject.SetActive(true);
			}
			else
			{
				this.m_ZuDuiEnter.gameObject.SetActive(false);
			}
			this.m_BtnEnter.Text = TMLocalization.Get("STR_DANRENPIPEI366");
			// Sets the team button label that the click handlers later compare against the cancel
			// text.
			RefreshMatchState();
			SetBaseInfo(base.m_CurVO, true);
			StartCount(true);
		}
	}

	public override void RequestData()
	{
		TieXueLuJingManager.RequestServerInfo();
	}

	protected override void OnBtnCloseClick(GameObject go)
	{
		base.IsOnClose = true;
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TieXueLuJing, false, false, true, true);
	}

	/// <summary>
	/// Checks run in order and the first that applies wins. They are: forbidden feature,
	/// cross-server map, a non-field map unless normalmapteamlimit is 1, a single match in progress
	/// (cancel button visible), a team match in progress (label shows the cancel text), and being
	/// in a team without being its leader. Only when none apply does it start team entry for target
	/// 22.
	/// </summary>
	protected override void OnBtnZuDuiClick(GameObject obj)
	{
		if (Global.IsForbidFun(302, true))
		{
			return;
		}
		if (Global.isKuaFuMap(-1, true))
		{
			Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
		}
		else if (Global.GetMapSceneUIClass(-1) != 0 && ConfigSystemParam.GetSystemParamIntByName("normalmapteamlimit") != 1)
		{
			Super.HintMainText(TMLocalization.Get("STR_FEIYEWAIDITUBU280"));
		}
		else if (this.m_BtnCancel != null && this.m_BtnCancel.gameObject.activeInHierarchy)
		{
			Super.HintMainText(TMLocalization.Get("STR_ZHENGCHUYUDANRENPI5058"));
		}
		else if (this.m_ZuDuiEnter != null && this.m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
		{
			// Stops team auto-match, then sends a leave request with checkInTeam false so
			// JoinHandle's team checks cannot block it.
			TeamUIManager.RequestAutoMatchRole(TeamUIManager.CurTeamTarget, TeamUIManager.NewTeamAutoMatchState.NotMatch);
			JoinHandle(false, false);
		}
		else if (TeamUIManager.CurTeamTarget != -1 && !TeamUIManager.IsMeLeader)
		{
			Super.HintMainText(TMLocalization.Get("STR_NIDANGQIANBUSHIDUI5127"));
		}
		else
		{
			TeamUIManager.TeamEnterHandler(22);
		}
	}

	/// <summary>
	/// Shows the cancel text only when the team target is 22 and the player is signed up; in every
	/// other case it shows the normal team match text.
	/// </summary>
	public override void RefreshMatchState()
	{
		if (TeamUIManager.CurTeamTarget == 22)
		{
			if (TieXueLuJingManager.IsSignUp)
			{
				this.m_ZuDuiEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
			}
			else
			{
				this.m_ZuDuiEnter.Text = TMLocalization.Get("STR_ZUDUIPIPEI29");
			}
		}
		else
		{
			this.m_ZuDuiEnter.Text = TMLocalization.Get("STR_ZUDUIPIPEI29");
		}
	}

	/// <summary>
	/// Sends nothing unless PlayGame is set and feature 302 is allowed. With checkInTeam true,
	/// joining is refused while the team button shows the cancel text or while the role is in any
	/// team.
	/// </summary>
	protected override void JoinHandle(bool isJoin, bool checkInTeam = true)
	{
		if (Global.Data.PlayGame)
		{
			if (!Global.IsForbidFun(302, true))
			{
				if (checkInTeam && this.m_ZuDuiEnter != null && this.m_ZuDuiEnter.Text == TMLocalization.Get("STR_QUXIAOPIPEI1006"))
				{
					Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIPIPEI5059"));
				}
				else if (checkInTeam && TeamManager.IsInTeam(Global.Data.roleData.RoleID))
				{
					Super.HintMainText(TMLocalization.Get("STR_ZHENGZAIZUDUIZHONGWU5060"));
				}
				else
				{
					TieXueLuJingManager.RequestJoin(isJoin);
				}
			}
		}
	}

	/// <summary>
	/// Opens the store and closes this window. If the store window is open it selects store 800,
	/// and it registers a store close callback that reopens this window.
	/// </summary>
	public override void OnBtnStoreClick(GameObject obj)
	{
		DalbeNo.UI(E_UIWindows_Type.E_UIWindow_BaseStore, true, true, true, true);
		Close();
		GameStoreBaseUILogic instanceUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
		if (instanceUI != null && instanceUI.isOpen())
		{
			instanceUI.SetStore(800);
		}
		DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindow_BaseStore, delegate
		{
			DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TieXueLuJing, true, true, true, true);
		});
	}

	/// <summary>
	/// Returns the first entry, in enumeration order, whose ActivityTeam is 1009 and whose level
	/// range contains lv, or null when none does. A MaxLevel of -1 becomes int.MaxValue, so
	/// MinLevel 50 with MaxLevel -1 matches lv 50 and every level above it.
	/// </summary>
	public static ActivityAllVO GetXmlDataByLv(int lv)
	{
		DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
		while (enumerator.MoveNext())
		{
			ActivityAllVO value = enumerator.Current.Value;
			if (value != null && value.ActivityTeam == 1009)
			{
				int minLevel = value.MinLevel;
				int val = value.MaxLevel;
				val = ((val != -1) ? val : 2147483647);
				if (lv >= minLevel && lv <= val)
				{
					return value;
				}
			}
		}
		return null;
	}
}
