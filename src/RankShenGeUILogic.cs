/*
 * Adapts the shared rank window to the ShenGe rank list. It supplies the window type, localized
 * texts and the list request, and shows two values for each entry.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

using Server.Data;

public class RankShenGeUILogic : RankUILogic
{
    public RankShenGeUILogic()
    {
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_ShenGe;
    }

    protected override string GetRefreshRuleStr()
    {
        return TMLocalization.Get("STR_JINGJICHANGPAIXINGBANG6608");
    }

    protected override string GetItemContentTitle(PaiHangItemData data)
    {
        return TMLocalization.Get("STR_SHENGE459");
    }

    protected override string GetItemContent(PaiHangItemData data)
    {
        // Val1 fills {0} and Val2 fills {1} of the localized format string.
        return string.Format(TMLocalization.Get("STR_JIE460"), data.Val1, data.Val2);
    }

    protected override void RequestRankData()
    {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ShenGe);
    }

    /// <summary>
    /// The body is empty and the base implementation is not called, so no reordering happens here.
    /// </summary>
    protected override void SortListItem(PaiHangData data)
    {

    }
}
