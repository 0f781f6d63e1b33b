/*
 * A countdown pop-up that lists the matched players of two teams and lets the local player mark
 * ready or cancel. OnUILoadFinish binds the widgets, wires both buttons and publishes the window
 * through the static Instance, which Close clears. ShowFightTeamArena fills the grids and starts
 * the timer. Update counts down and closes the window on expiry, and SetPlayerState updates the
 * rows built by AddPlayer.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System.Collections.Generic;
using UnityEngine;

public class MatchFightUILogic : TMUIBase
{
	protected const string n_Icon = "Icon";

	protected const string n_Already = "Already";

	protected const string n_NameLabel = "NameLabel";

	protected const string n_Cancel = "Cancel";

	protected const string n_Ready = "Ready";

	protected const string n_TimeLeft = "TimeLeft";

	protected const string n_Title = "Title";

	protected const string n_Head = "Head";

	protected const string n_BlueGrid = "BlueGrid";

	protected const string n_RedGrid = "RedGrid";

	public static MatchFightUILogic Instance;

	protected TMButton m_Cancel;

	protected TMButton m_Ready;

	protected UILabel m_TimeLeft;

	protected UILabel m_Title;

	protected GameObject m_Head;

	protected UIGrid m_BlueGrid;

	protected UIGrid m_RedGrid;

	/// <summary>
	/// Static, so it is shared by every instance; ShowFightTeamArena copies it into leftTime each
	/// time it fills the window.
	/// </summary>
	public static float MatchCountDown = 10f;

	private float leftTime;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_MatchFight;
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		m_Cancel = GetTMButton("Cancel");
		m_Ready = GetTMButton("Ready");
		m_TimeLeft = GetLabel("TimeLeft");
		m_Title = GetLabel("Title");
		m_Head = GetGameObject("Head");
		m_BlueGrid = GetGrid("BlueGrid");
		m_RedGrid = GetGrid("RedGrid");
		m_Cancel.MouseLeftButtonUp = OnCancelClick;
		m_Ready.MouseLeftButtonUp = OnReadyClick;
		Instance = this;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
	}

	public override void Open()
	{
		base.m_bIsFullScreenUI = false;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FightTeamMatchUI_PATH);
		OpenForm();
	}

	public override void Close()
	{
		// Each close clears Instance and calls CheckJionFightArena(false), whether the close comes
		// from the timer, Cancel or a player cancelling.
		Instance = null;
		JoiningDataManager.CheckJionFightArena(false);
		base.Close();
	}

	private void OnCancelClick(GameObject go)
	{
		// Cancel sends ready state 0 and closes; Ready sends 1 but leaves the window open.
		SendMessage(TCPGameServerCmds.CMD_SPR_LEAGUEARENA_READY, "0");
		Close();
	}

	private void OnReadyClick(GameObject go)
	{
		SendMessage(TCPGameServerCmds.CMD_SPR_LEAGUEARENA_READY, "1");
	}

	public void ShowFightTeamArena(Dictionary<int, List<LeagueArenaMatchingRes>> dict)
	{
		// Expects key 1 for the blue grid and key 0 for the red grid; with fewer than two entries
		// it shows a hint and closes.
		if (dict == null || dict.Count < 2)
		{
			Super.HintMainText(TMLocalization.Get("STR_ZHANMENGJINGJICHANGPI338"), 0, MainHintLogic.HintIconType.Goods);
			Close();
		}
		else
		{
			m_Title.text = TMLocalization.Get("STR_ZHANMENGJINGJICHANG342");
			leftTime = MatchCountDown;
			m_TimeLeft.text = MatchCountDown.ToString();
			AddPlayer(dict[1], m_BlueGrid);
			AddPlayer(dict[0], m_RedGrid);
		}
	}

	private void AddPlayer(List<LeagueArenaMatchingRes> list, UIGrid grid)
	{
		for (int i = 0; i < list.Count; i++)
		{
			GameObject goHead = NGUITools.AddChild(grid.gameObject, m_Head);
			goHead.SetActive(true);
			// Naming the row after RoleID lets SetPlayerState find it later by name.
			goHead.name = list[i].RoleID.ToString();
			UISprite spriteIcon = GetSprite("Icon", goHead);
			MainUILogic.SetRolePhoto(spriteIcon, list[i].Occ, list[i].Sex);
			UILabel labelName = GetLabel("NameLabel", goHead);
			labelName.text = list[i].Name;
			UISprite spriteAlready = GetSprite("Already", goHead);
			spriteAlready.gameObject.SetActive(list[i].Ready == 1);
		}
		grid.Reposition();
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		leftTime -= deltaTime;
		if (leftTime < 0f)
		{
			Close();
		}
		else
		{
			// Whole seconds by truncation: 3.7 seconds left displays 3.
			m_TimeLeft.text = ((int)leftTime).ToString();
		}
	}

	public void SetPlayerState(LeagueArenaMatchingRes res)
	{
		// A ready value of 0 shows a hint naming that player and closes the window. Otherwise the
		// buttons hide if the player is local, and the red grid and then the blue grid are scanned
		// for the row with that RoleID.
		if (res.Ready == 0)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_QUXIAOLIAOZHUNBEIZHUANG5962"), res.Name), 0, MainHintLogic.HintIconType.Goods);
			Close();
		}
		else
		{
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID == res.RoleID)
			{
				m_Cancel.gameObject.SetActive(false);
				m_Ready.gameObject.SetActive(false);
			}
			for (int i = 0; i < m_RedGrid.transform.childCount; i++)
			{
				Transform redChild = m_RedGrid.transform.GetChild(i);
				if (redChild.name == res.RoleID.ToString())
				{
					GetSprite("Already", redChild.gameObject).gameObject.SetActive(res.Ready == 1);
					return;
				}
			}
			for (int j = 0; j < m_BlueGrid.transform.childCount; j++)
			{
				Transform blueChild = m_BlueGrid.transform.GetChild(j);
				if (blueChild.name == res.RoleID.ToString())
				{
					GetSprite("Already", blueChild.gameObject).gameObject.SetActive(res.Ready == 1);
					break;
				}
			}
		}
	}
}
