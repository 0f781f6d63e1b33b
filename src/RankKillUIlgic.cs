/*
 * Configures the shared rank window for the kill-value board, with its own no-rank text and a
 * one-shot OnClosed callback.
 */
using System;
using AldaRix.UIEngine;


public class RankKillUIlgic : RankUILogic
{
	public System.Action OnClosed = null;

	public RankKillUIlgic()
	{

	}
	
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_RankKill;
	}
	
	protected override string GetRefreshRuleStr()
	{
		return TMLocalization.Get("STR_BAOLIPAIXINGBANGSHI300");
	}
	
	protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
	{
		return TMLocalization.Get("STR_BAOLIZHI301");
	}

	/// <summary>
	/// Overrides the no-rank text hook, which the other boards here leave to the base class.
	/// </summary>
	protected override string GetNoRankInfoStr()
	{
		return TMLocalization.Get("STR_DADAODUIZHANZHICAN462");
	}
	
	protected override string GetItemContent(Server.Data.PaiHangItemData data)
	{
		return data.Val1.ToString();
	}
	
	protected override void RequestRankData()
	{
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.Kill);
	}
	
	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}


	public override void Close()
	{
		// Base close runs first, so OnClosed fires after the window is shut; the reference is then
		// dropped, so each registration fires at most once.
		base.Close();
		
		if (OnClosed != null) {
			OnClosed();
		}
		OnClosed = null;
	}
}
