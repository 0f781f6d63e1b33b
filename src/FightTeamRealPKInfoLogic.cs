/*
 * Shows two ranked score tables in a message-box-level window, one for the local player's side and
 * one for the other side. The window closes from its close button or from a click on the mask.
 * Open loads the prefab, and InitializeComponent then binds the icons, grids and row template by
 * name. SetData uses the player's battle side to decide which server list goes to which grid.
 * setAllData clears a grid, sorts its list, numbers the ranks and builds one row per entry through
 * updateRankItemInfor.
 */
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightTeamRealPKInfoLogic : TMUIBase
{
	private const string n_myicon = "myicon";

	private const string n_enemyicon = "enemyicon";

	private const string n_MyRankGrid = "MyRankGrid";

	private const string n_EnemyRankGrid = "EnemyRankGrid";

	private const string n_RankItemPrefab = "RankItem";

	private const string n_BtnClose = "BtnClose";

	private const string n_Mask = "mask";

	private UISprite spriteMyIcon;

	private UISprite spriteEnemyIcon;

	private UIGrid gridMyRank;

	private UIGrid gridEnemyRank;

	private GameObject rankItemPrefab;

	private GameObject goMask;

	private TMButton butClose;

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_FightTeamRealPkInfoUI;
	}

	public override void Open()
	{
		// An already open window is closed first, so base.Open and the prefab load always start
		// from a closed window.
		base.m_bIsFullScreenUI = false;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FightTeamRealPKInfo_PATH);
		OpenForm();
	}

	/// <summary>
	/// A failed load closes the window; after a successful load both the mask and the close button
	/// route to runOnCloseEvent, which only calls Close.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
		}
		else
		{
			spriteMyIcon = GetSprite("myicon");
			spriteEnemyIcon = GetSprite("enemyicon");
			gridMyRank = GetGrid("MyRankGrid");
			gridEnemyRank = GetGrid("EnemyRankGrid");
			rankItemPrefab = GetGameObject("RankItem");
			butClose = GetTMButton("BtnClose");
			goMask = GetGameObject("mask");
			UIEventListener.Get(goMask).onClick = runOnCloseEvent;
			butClose.MouseLeftButtonUp = runOnCloseEvent;
		}
	}

	/// <summary>
	/// Fixed layout overrides that widen the backgrounds and title bar beside the close button and
	/// move title children 5 to 8; this relies on butClose being bound and on that sibling
	/// hierarchy existing.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		butClose.transform.localPosition = new Vector3(490f, 220f, 0f);
		butClose.transform.parent.Find("Bak").GetComponent<UISprite>().width = 1200;
		butClose.transform.parent.Find("Bak1").GetComponent<UISprite>().width = 900;
		butClose.transform.parent.Find("TitlePanel (1)").GetChild(0).GetComponent<UISprite>().width = 900;
		butClose.transform.parent.Find("TitlePanel (1)").GetChild(5).localPosition = new Vector3(-540f, 264f, 0f);
		butClose.transform.parent.Find("TitlePanel (1)").GetChild(6).localPosition = new Vector3(-320f, 264f, 0f);
		butClose.transform.parent.Find("TitlePanel (1)").GetChild(7).localPosition = new Vector3(-140f, 264f, 0f);
		butClose.transform.parent.Find("TitlePanel (1)").GetChild(8).localPosition = new Vector3(85f, 264f, 0f);
	}

	private void runOnCloseEvent(GameObject go)
	{
		Close();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public void SetData(KingOfBattleRealPkInforData data)
	{
		// Side 1 is treated as red: the player's own grid then gets listRedData, and the two flag
		// sprites are swapped compared with the blue case.
		bool isRedSide = AldaRix.GameEngine.Logic.Global.Data.roleData.BattleWhichSide == 1;
		List<KingOfBattleRealPkItemInforData> myList;
		List<KingOfBattleRealPkItemInforData> enemyList;
		if (isRedSide)
		{
			spriteMyIcon.spriteName = "Flag_DiFang";
			spriteEnemyIcon.spriteName = "Flag_WoFang";
			myList = data.listRedData;
			enemyList = data.listBlueData;
		}
		else
		{
			spriteMyIcon.spriteName = "Flag_WoFang";
			spriteEnemyIcon.spriteName = "Flag_DiFang";
			myList = data.listBlueData;
			enemyList = data.listRedData;
		}
		setAllData(gridMyRank, myList);
		setAllData(gridEnemyRank, enemyList);
	}

	private void setAllData(UIGrid grid, List<KingOfBattleRealPkItemInforData> data)
	{
		// Destroy takes effect at the end of the frame, so childCount does not shrink inside this
		// loop and every old row is reached by index.
		if (grid != null && grid.transform.childCount > 0)
		{
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(grid.transform.GetChild(i).gameObject);
			}
		}
		if (grid != null && data != null)
		{
			// Sorts the passed list in place: higher TotalJiFen first, then higher KillSize, then
			// lower DieSize. Example: A(100 points, 5 kills, 2 deaths) and B(100, 5, 1) tie on the
			// first two keys, so B is placed before A.
			data.Sort(delegate(KingOfBattleRealPkItemInforData x, KingOfBattleRealPkItemInforData y)
			{
				if (x.TotalJiFen <= y.TotalJiFen)
				{
					if (x.TotalJiFen >= y.TotalJiFen)
					{
						if (x.KillSize <= y.KillSize)
						{
							if (x.KillSize >= y.KillSize)
							{
								if (x.DieSize >= y.DieSize)
								{
									return (x.DieSize <= y.DieSize) ? 0 : 1;
								}
								return -1;
							}
							return 1;
						}
						return -1;
					}
					return 1;
				}
				return -1;
			});
			for (int j = 0; j < data.Count; j++)
			{
				// Rank is stored in the entry itself, so after sorting the entries hold the
				// positions 1, 2, 3 and so on.
				data[j].Rank = j + 1;
				GameObject goItem = NGUITools.AddChild(grid.gameObject, rankItemPrefab);
				goItem.SetActive(true);
				updateRankItemInfor(goItem, data[j]);
			}
		}
	}

	private void updateRankItemInfor(GameObject goItem, KingOfBattleRealPkItemInforData data)
	{
		if (!(goItem == null) && data != null)
		{
			// The player's own row shows BgSel, and all six of its labels use the NewUI_C colour;
			// every other row is white.
			bool isSelf = data.RoleId == AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID;
			GameObject goSel = GetGameObject("BgSel", goItem);
			goSel.SetActive(isSelf);
			UILabel lblRank = GetLabel("MingCiLabel", goItem);
			lblRank.text = Convert.ToString(data.Rank);
			UILabel lblName = GetLabel("NameLabel", goItem);
			lblName.text = Convert.ToString(data.Rolename);
			UILabel lblKill = GetLabel("killsize", goItem);
			lblKill.text = Convert.ToString(data.KillSize);
			UILabel lblDie = GetLabel("die", goItem);
			lblDie.text = Convert.ToString(data.DieSize);
			UILabel lblMaxKill = GetLabel("maxkill", goItem);
			lblMaxKill.text = Convert.ToString(data.MaxKContinuKill);
			UILabel lblJiFen = GetLabel("jifen", goItem);
			lblJiFen.text = Convert.ToString(data.TotalJiFen);
			// For every language except zh, the row background, the selection bar and the click
			// collider are resized and shifted.
			if (TMLocalization.CurLanguage != "zh")
			{
				goItem.transform.Find("BgBlue").GetComponent<UISprite>().width = 900;
				goItem.transform.Find("BgBlue").localPosition = new Vector3(-675f, 0f, 0f);
				goItem.transform.Find("BgSel").localPosition = new Vector3(-670f, 0f, 0f);
				goItem.transform.Find("Bg").GetComponent<BoxCollider>().size = new Vector3(880f, 32f, 1f);
			}
			Color color;
			if (isSelf)
			{
				color = NGUIText.ParseColor(UIConst.NewUI_C);
			}
			else
			{
				color = Color.white;
			}
			lblRank.color = color;
			lblName.color = color;
			lblKill.color = color;
			lblDie.color = color;
			lblMaxKill.color = color;
			lblJiFen.color = color;
		}
	}

	public override void Close()
	{
		base.Close();
	}
}
