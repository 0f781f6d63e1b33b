/*
 * Opens the full-screen fight team shop by loading its prefab, after closing an already open
 * instance; a failed load closes it again, and no widgets are bound.
 */
using AldaRix.UIEngine;
using UnityEngine;

public class FightTeamShopLogic : TMUIBase
{
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_FightTeamShop;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override void Open()
	{
		base.m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FightTeamShop_PATH);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public override void Close()
	{
		base.Close();
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
		}
	}
}
