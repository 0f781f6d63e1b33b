	
/*
 * Configures the shared rank window for a second charm-value board, matching the ShengShiJiaRen
 * board except for its window type and the ShengShiYingJie rank request.
 */
using AldaRix.UIEngine;

public class RankFlowerSSYJUILogic : RankUILogic
{
	public RankFlowerSSYJUILogic()
	{

	}
	
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank;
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
		// Shows the flower panel and label only when their references exist, then points m_bg at
		// the flower artwork path.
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
		ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ShengShiYingJie);
	}
	
	protected override void SortListItem(Server.Data.PaiHangData data)
	{
	}
}
