	
/*
 * Configures the shared rank window for a charm-value board; besides its texts and the
 * ShengShiJiaRen rank request, it overrides RefreshStaticInfo to show flower widgets and swap the
 * background image.
 */
using AldaRix.UIEngine;

public class RankFlowerSSJRUILogic : RankUILogic
{
	public RankFlowerSSJRUILogic()
	{

	}
	
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank;
	}

	protected override string GetItemContentTitle(Server.Data.PaiHangItemData data)
	{
		return TMLocalization.Get("STR_MEILIZHI461");
	}
	
	protected override string GetItemContent(Server.Data.PaiHangItemData data)
	{
		return data.Val1.ToString();
	}

	protected override string GetRefreshRuleStr()
	{
		return TMLocalization.Get("STR_ZHANDOULIPAIXINGBANG884");
	}

	protected override void RefreshStaticInfo()
	{
		// Each widget is null-checked separately, so a layout lacking one still gets the others
		// shown and the background path set.
		if(m_LeftFlowerUI!=null)
		{
			m_LeftFlowerUI.SetActive(true);
		}
		if(m_flowerLb!=null)
		{
			m_flowerLb.gameObject.SetActive(true);
		}
		if(m_bg!=null)
		{
			m_bg.URL = "NetImages/GameRes/MU2ImagesNew/Rank/PaiHanFlowerPeiTu.png";
		}
	}

	protected override void RequestRankData()
	{
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ShengShiJiaRen);
	}
	
	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}
}
