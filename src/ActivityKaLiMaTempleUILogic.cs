/*
 * Drives an activity window with one selectable item per difficulty entry. InitData picks the
 * entry whose level range holds the role's level. InitializeComponent then builds the grid items,
 * locks the ones the role cannot enter, and selects the highest unlocked one through SetCurShow.
 * SetCurShow keeps m_CurVO, curSelectCopyID and curSelectCopyType in step, refreshes the info rows
 * and entry count, and sets the enter button's match text. The enter and team-enter buttons pass
 * the selected type and map ID to TeamUIManager after their checks.
 */
using System.Collections.Generic;
using System;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;

public class ActivityKaLiMaTempleUILogic : ActivityShowUIBaseLogic
{
	/// <summary>
	/// Item components in grid order; each item's data holds its index into m_VODatas, which
	/// SetCurShow uses to highlight one item.
	/// </summary>
	protected ListView<ActivityDifficultItem> m_ItemUIs = new ListView<ActivityDifficultItem>();
	protected const string n_BtnTeamEnter = "BtnTeamEnter";
	protected const string n_BtnTeamList = "BtnTeamList";
	protected const string n_Grid = "Grid";
	/// <summary>
	/// UpdateCopyType sets this from the selected index, and it goes, cast to int, with
	/// curSelectCopyID to the matching and team-entry handlers.
	/// </summary>
	protected TeamUIManager.TeamTargetType curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaNormal;
	protected TMButton m_BtnTeamEnter;
	protected TMButton m_BtnTeamList;
	protected UIGrid m_Grid;
	/// <summary>
	/// When false the grid is hidden and no items are built, so the selection falls back to index
	/// 0.
	/// </summary>
	protected bool isShowLevelBtn = true;
	protected ActivityAllVO m_CurVO;
	protected ListView<ActivityAllVO> m_VODatas;
	protected int curSelectCopyID;

	public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
	{
		return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_KaLiMaUILogic;
	}

	public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
	{
		return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}

	/// <summary>
	/// Reuses the grid's children as item slots: children past the entry count are destroyed from
	/// the end, and missing slots are cloned from child 0, so the grid needs one template child. An
	/// item is unlocked when the role's level is within its MinLevel–MaxLevel range and, for index
	/// i above 0, the stored record for its map has Level of at least i. The highest unlocked index
	/// becomes the default, else 0. Example: with three entries, where the level fits only entry 1
	/// and the record has Level 1, index 1 is chosen.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		base.InitializeComponent(bSuccess);
		m_BtnTeamEnter = GetTMButton("BtnTeamEnter", m_ActivityPanel);
		m_BtnTeamList = GetTMButton("BtnTeamList", m_ActivityPanel);
		m_Grid = GetGrid("Grid", m_ActivityPanel);
		m_BtnTeamEnter.MouseLeftButtonUp = OnBtnTeamEnterClick;
		m_BtnTeamList.MouseLeftButtonUp = OnBtnTeamListClick;
		InitData();
		GameInstance.Game.SpriteQueryFubenInfo();
		int num = -1;
		if (m_Grid != null)
		{
			m_Grid.gameObject.SetActive(isShowLevelBtn);
		}
		if (isShowLevelBtn)
		{
			int level = Global.Data.roleData.Level;
			if (m_Grid != null && m_VODatas != null)
			{
				Transform transform = m_Grid.transform;
				int childCount = transform.childCount;
				if (childCount > m_VODatas.Count)
				{
					for (int num2 = childCount - 1; num2 >= m_VODatas.Count; num2--)
					{
						Transform child = transform.GetChild(num2);
						if (child != null)
						{
							UnityEngine.Object.Destroy(child.gameObject);
						}
					}
				}
				for (int i = 0; i < m_VODatas.Count; i++)
				{
					Transform transform2 = null;
					if (i < childCount)
					{
						transform2 = transform.GetChild(i);
					}
					else
					{
						GameObject gameObject = transform.GetChild(0).gameObject;
						GameObject gameObject2 = NGUITools.AddChild(m_Grid.gameObject, gameObject);
						transform2 = gameObject2.transform;
					}
					if (transform2 != null)
					{
						ActivityAllVO aData = m_VODatas[i];
						ActivityDifficultItem component = transform2.GetComponent<ActivityDifficultItem>();
						if (component != null && aData != null)
						{
							UIEventListener.Get(component.Collider).onClick = OnDiffItemClick;
							m_ItemUIs.Add(component);
							component.data = i;
							if (TMLocalization.CurLanguage != "zh" && AldaRix.GameEngine.Logic.Context.IsDNY)
							{
								if (TMLocalization.CurLanguage == "en")
								{
									component.SetName(TeamUIManager.GetFubenLevelStr(i + 1) + " " + TMLocalization.Get("STR_MOSHI5258"));
								}
								else if (TMLocalization.CurLanguage == "ina")
								{
									component.SetName(TeamUIManager.GetFubenLevelStr(i + 1));
								}
								else
								{
									component.SetName(TMLocalization.Get("STR_MOSHI5258") + TeamUIManager.GetFubenLevelStr(i + 1));
								}
							}
							else
							{
								component.SetName(TeamUIManager.GetFubenLevelStr(i + 1) + TMLocalization.Get("STR_MOSHI5258"));
							}
							bool flag = Global.Data.roleData.Level >= aData.MinLevel && Global.Data.roleData.Level <= aData.MaxLevel;
							bool flag2 = true;
							FuBenData fuBenData = Global.GetFuBenData(aData.HuoDongMap);
							if (fuBenData != null)
							{
								if (i > 0)
								{
									flag2 = (fuBenData.Level >= i);
								}
							}
							else if (i > 0)
							{
								flag2 = false;
							}
							bool active = flag && flag2;
							component.LockSp.gameObject.SetActive(!active);
							if (active && (num < 0 || num < i))
							{
								num = i;
							}
						}
					}
				}
			}
		}
		if (num < 0)
		{
			num = 0;
		}
		SetCurShow(num);
		m_BtnEnter.Text = TMLocalization.Get("STR_PIPEIJINRU5259");
		m_BtnTeamEnter.Text = TMLocalization.Get("STR_ZUDUIJINRU33");
		m_BtnTeamList.Text = TMLocalization.Get("STR_DUIWULIEBIAO1485");
		RefreshMatchState();
	}

	/// <summary>
	/// Widens both enter buttons to 205 with pixel snapping off, moves the info grid and hint
	/// button, and resizes a background sprite and its borders.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		m_BtnEnter.pixelSnap = false;
		m_BtnEnter.target.width = 205;
		m_BtnTeamEnter.pixelSnap = false;
		m_BtnTeamEnter.target.width = 205;
		m_InfoGrid.transform.localPosition = new Vector3(-430f, 50f, 0f);
		m_BtnHint.transform.localPosition = new Vector3(0f, 187f, -300f);
		m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().width = 500;
		m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>().border = new Vector4(100f, 100f, 0f, 0f);
	}

	public override void Close()
	{
		m_CurVO = null;
		m_VODatas = null;
		base.Close();
	}

	public override string GetPrefabPath()
	{
		return UIConst.UI_ACTIVITY_KALIMATEMPLE_PATH;
	}

	protected override void OnBtnCloseClick(GameObject go)
	{
		base.OnBtnCloseClick(go);
		DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_KaLiMaUILogic, false, false, true, true, null);
	}

	/// <summary>
	/// Each check stops the click, in this order: the function is forbidden, Global.isKuaFuMap is
	/// true (which shows a hint), JoiningDataManager refuses entry, or no entry is selected.
	/// </summary>
	protected override void OnBtnEnterClick(GameObject go)
	{
		if (Global.IsForbidFun(3030, true))
		{
			return;
		}
		if (Global.isKuaFuMap(-1, true))
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}
		JoinItemType what;
		if (!JoiningDataManager.CanEnterFuBen(JoinItemType.DuoRenFuBen, out what, true))
		{
			return;
		}
		if (m_CurVO == null)
		{
			return;
		}
		TeamUIManager.AutoMatchHandler((int)curSelectCopyType, curSelectCopyID);
	}

	/// <summary>
	/// Uses the same forbidden and entry checks as the enter button, but not the map or null-entry
	/// checks.
	/// </summary>
	private void OnBtnTeamEnterClick(GameObject go)
	{
		if (Global.IsForbidFun(3030, true))
		{
			return;
		}
		JoinItemType what;
		if (!JoiningDataManager.CanEnterFuBen(JoinItemType.DuoRenFuBen, out what, true))
		{
			return;
		}
		TeamUIManager.TeamEnterHandler((int)curSelectCopyType, curSelectCopyID);
	}

	private void OnBtnTeamListClick(GameObject go)
	{
	}

	/// <summary>
	/// Takes the first entry whose level range contains the role's level. If none matches, it logs
	/// an error and returns, which leaves m_CurVO null and the info rows unset. Row 3 starts at 0
	/// until RefreshTimes rewrites it.
	/// </summary>
	protected virtual void InitData()
	{
		m_VODatas = GetVoData(AldaRix.GameEngine.Logic.ActivityTeamType.KaLiMa);
		for (int i = 0; i < m_VODatas.Count; i++)
		{
			if (Global.Data.roleData.Level >= m_VODatas[i].MinLevel && Global.Data.roleData.Level <= m_VODatas[i].MaxLevel)
			{
				m_CurVO = m_VODatas[i];
				break;
			}
		}
		if (m_CurVO == null)
		{
			UnityEngine.Debug.LogError("ActivityAll.xml不存在等级为" + Global.Data.roleData.Level + "的卡利玛副本");
			return;
		}
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dictionary.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
		dictionary.Add(1, TMLocalization.Get("STR_HUODONGSHIJIAN5260") + m_CurVO.HuoDongTime);
		dictionary.Add(2, TMLocalization.Get("STR_HUODONGRENSHU5261") + m_CurVO.HuoDongNum);
		dictionary.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), 0, m_CurVO.ActivityTime));
		SetInfoData(dictionary);
		SetBaseInfo(m_CurVO, true);
		RefreshTimes();
		RefreshData();
	}

	/// <summary>
	/// The click arrives on an item's collider, so the item is found by searching its parents. A
	/// visible lock sprite blocks the selection and shows a hint instead.
	/// </summary>
	private void OnDiffItemClick(GameObject go)
	{
		ActivityDifficultItem activityDifficultItem = NGUITools.FindInParents<ActivityDifficultItem>(go);
		if (activityDifficultItem.LockSp != null && activityDifficultItem.LockSp.gameObject.activeSelf)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_MOSHISHANGWEIJIESUO5262"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
		}
		else
		{
			SetCurShow(activityDifficultItem.data);
		}
	}

	/// <summary>
	/// idx indexes m_VODatas directly and must be in range. The button shows the cancel-match text
	/// only when TeamUIManager's current target equals the newly selected type.
	/// </summary>
	private void SetCurShow(int idx)
	{
		for (int i = 0; i < m_ItemUIs.Count; i++)
		{
			m_ItemUIs[i].SetIsSelect(i == idx);
		}
		m_CurVO = m_VODatas[idx];
		curSelectCopyID = m_CurVO.HuoDongMap;
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dictionary.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
		dictionary.Add(1, TMLocalization.Get("STR_HUODONGSHIJIAN5260") + m_CurVO.HuoDongTime);
		dictionary.Add(2, TMLocalization.Get("STR_HUODONGRENSHU5261") + m_CurVO.HuoDongNum);
		dictionary.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), 0, m_CurVO.ActivityTime));
		SetInfoData(dictionary);
		SetBaseInfo(m_CurVO, true);
		RefreshTimes();
		RefreshData();
		UpdateCopyType(idx);
		if (TeamUIManager.CurTeamTarget == (int)curSelectCopyType)
		{
			SetMatchState(TeamUIManager.NewTeamAutoMatchState.Matching);
		}
		else
		{
			SetMatchState(TeamUIManager.NewTeamAutoMatchState.NotMatch);
		}
	}

	/// <summary>
	/// Maps indices 0 to 15 to target types in order; any other index falls back to KaLiMaNormal.
	/// </summary>
	protected virtual void UpdateCopyType(int idx)
	{
		switch (idx)
		{
		case 0:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaEasy;
			break;
		case 1:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaNormal;
			break;
		case 2:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaHard;
			break;
		case 3:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaAbyss;
			break;
		case 4:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaHell;
			break;
		case 5:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaEnd;
			break;
		case 6:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaMagic;
			break;
		case 7:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaDestory;
			break;
		case 8:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaChaos;
			break;
		case 9:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaHaoJie;
			break;
		case 10:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaXuKong;
			break;
		case 11:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaLieXi;
			break;
		case 12:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaCiYuan;
			break;
		case 13:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaWeiMian;
			break;
		case 14:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaYuZhou;
			break;
		case 15:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaAnMie;
			break;
		default:
			curSelectCopyType = TeamUIManager.TeamTargetType.KaLiMaNormal;
			break;
		}
	}

	/// <summary>
	/// num is the remaining entries (allowed minus used), and the label shows allowed minus num,
	/// which is the used count, over allowed. Example: EnterNumber 3 and EnterNum 1 give num 2, so
	/// the label shows 1 of 3; with no stored record it shows 0 used.
	/// </summary>
	public void RefreshTimes()
	{
		int num = 0;
		int num2 = 0;
		FuBenVO fuBenVOById = FuBenVO.GetFuBenVOById(m_CurVO.HuoDongMap);
		FuBenData fuBenData = Global.GetFuBenData(m_CurVO.HuoDongMap);
		if (fuBenVOById != null)
		{
			num2 = fuBenVOById.EnterNumber;
		}
		num = num2 - ((fuBenData != null) ? fuBenData.EnterNum : 0);
		ModifyInfoData(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), num2 - num, num2));
	}

	public void RefreshData()
	{
		bool hasTeam = false;
		ShowTeamListWidget(hasTeam);
	}

	/// <summary>
	/// hasTeam is ignored here: both enter buttons are always shown and the team-list button is
	/// always hidden.
	/// </summary>
	private void ShowTeamListWidget(bool hasTeam)
	{
		m_BtnEnter.gameObject.SetActive(true);
		m_BtnTeamEnter.gameObject.SetActive(true);
		m_BtnTeamList.gameObject.SetActive(false);
	}

	public void SetMatchState(TeamUIManager.NewTeamAutoMatchState state)
	{
		switch (state)
		{
		case TeamUIManager.NewTeamAutoMatchState.NotMatch:
			m_BtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
			break;
		case TeamUIManager.NewTeamAutoMatchState.Matching:
			m_BtnEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
			break;
		}
	}

	/// <summary>
	/// When the current team target is outside both 6–16 and 51–55, the button always offers
	/// auto-match; inside either range the text follows TeamUIManager.MatchState.
	/// </summary>
	public virtual void RefreshMatchState()
	{
		if ((TeamUIManager.CurTeamTarget < 6 || TeamUIManager.CurTeamTarget > 16) && (TeamUIManager.CurTeamTarget < 51 || TeamUIManager.CurTeamTarget > 55))
		{
			m_BtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
			return;
		}
		switch (TeamUIManager.MatchState)
		{
		case TeamUIManager.NewTeamAutoMatchState.NotMatch:
			m_BtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
			break;
		case TeamUIManager.NewTeamAutoMatchState.Matching:
			m_BtnEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
			break;
		}
	}
}
