/*
 * Adapts the shared rank window to the ShiLian list. It gives no rule text, shows each entry's
 * Val1 inside an NGUI colour tag, and offers a one-shot OnClosed callback that fires when the
 * window closes.
 */
using System;

using Server.Data;
using UnityEngine;

public class RankShiLianUILogic : RankUILogic
{
    public System.Action OnClosed;
    public RankShiLianUILogic()
    {
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_ShiLian;
    }

    protected override string GetItemContent(PaiHangItemData data)
    {
        // The text inside the brackets is an NGUI colour markup, and "[-]" ends it.
        return string.Format("[8DACC8]{0}[-]", data.Val1);
    }

    protected override string GetItemContentTitle(PaiHangItemData data)
    {
        return TMLocalization.Get("STR_TONGGUANBOSHU6619");
    }

    protected override string GetRefreshRuleStr()
    {
        // An empty string leaves the rule line blank.
        return string.Empty;
    }

    protected override void RequestRankData()
    {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.ShiLian);
    }

    protected override void SortListItem(PaiHangData data)
    {

    }

    public override void Close()
    {
        // The base close runs before the handler, and the handler is then cleared so it fires once
        // per assignment.
        base.Close();
        if (null != OnClosed)
        {
            OnClosed();
        }
        OnClosed = null;
    }
}
