	
/*
 * Configures the shared rank window for the combat-power board, supplying its window type,
 * localized texts and the ZhanLi rank request.
 */
using AldaRix.UIEngine;

public class RankFightUILogic : RankUILogic
{

	public RankFightUILogic()
	{

	}

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_Rank_Fight;
	}

	protected override string GetRefreshRuleStr()
	{
		return TMLocalization.Get("STR_ZHANDOULIPAIXINGBANG884");
	}

	protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
	{
		return TMLocalization.Get("STR_ZHANDOULI5783");
	}

	protected override string GetItemContent(Server.Data.PaiHangItemData data)
	{
		// The value shown is Val1 of each entry, formatted with its default ToString.
		return data.Val1.ToString();
	}

	protected override void RequestRankData()
	{
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ZhanLi);
	}

	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}
}
