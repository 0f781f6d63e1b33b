/*
 * Configures the shared rank window for the tower-floor board and adds an OnClosed callback that
 * runs when the window closes.
 */
using System;
	
using AldaRix.UIEngine;

public class RankHolyTowerUIlgic : RankUILogic
{
	public System.Action OnClosed = null;

	public RankHolyTowerUIlgic()
	{

	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_Rank_HolyTower;
	}
	
	protected override string GetRefreshRuleStr()
	{
		return TMLocalization.Get("STR_WANMOTAPAIXINGBANG6609");
	}
	
	protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
	{
		return TMLocalization.Get("STR_WANMOTACENGSHU6610");
	}
	
	protected override string GetItemContent(Server.Data.PaiHangItemData data)
	{
		return data.Val1.ToString();
	}
	
	protected override void RequestRankData()
	{
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ZhanShenTa);
	}
	
	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}

	public override void Close()
	{
		base.Close();

		if (OnClosed != null) {
			OnClosed();
		}
		// Clearing after the call means a callback set for one opening never runs again on a later
		// close; it fires after base.Close, so the window is already shut.
		OnClosed = null;
	}
}
