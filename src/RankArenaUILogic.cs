	
/*
 * Configures the shared rank window for the arena board: it supplies the window type and localized
 * rule and column texts, and asks the top-list service for the JingJiChang ranking.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

public class RankArenaUILogic : RankUILogic
{
	public RankArenaUILogic()
	{

	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_Rank_Arena;
	}

	protected override string GetRefreshRuleStr()
	{
		return TMLocalization.Get("STR_JINGJICHANGPAIXINGBANG6608") ;
	}

	protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
	{
		return TMLocalization.Get("STR_ZHANDOULI5783");
	}

	/// <summary>
	/// Reads Val2, while the other boards here display Val1.
	/// </summary>
	protected override string GetItemContent(Server.Data.PaiHangItemData data)
	{
		return data.Val2.ToString();
	}

	protected override void RequestRankData()
	{
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.JingJiChang);
	}

	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}

}
