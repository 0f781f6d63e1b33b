/*
 * Adapts the shared rank window to the DengJi rank list. It supplies the window type, localized
 * rule and title strings, and the request for that list.
 */
using Server.Data;

public class RankLevelUILogic : RankUILogic
{
    public RankLevelUILogic()
    {
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_Level;
    }

    protected override string GetRefreshRuleStr()
    {
        return TMLocalization.Get("STR_DENGJIPAIXINGBANGMEI6614");
    }

    protected override string GetItemContentTitle(PaiHangItemData data)
    {
        return TMLocalization.Get("STR_DENGJI6615");
    }

    protected override string GetItemContent(PaiHangItemData data)
    {
        // Global.SetLevel formats Val1, with both of its flags set to true.
        return AldaRix.GameEngine.Logic.Global.SetLevel(data.Val1, true, true);
    }

    /// <summary>
    /// The body is empty and the base implementation is not called, so entries keep their received
    /// order.
    /// </summary>
    protected override void SortListItem(PaiHangData data)
    {

    }

    protected override void RequestRankData()
    {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.DengJi);
    }


}
