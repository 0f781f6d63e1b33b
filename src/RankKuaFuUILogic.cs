/*
 * Adapts the shared rank window to the KuaFu list. It supplies the window type, a localized rule
 * line and column title, shows each entry's Val1 as plain text, and asks ITopListUI for the KuaFu
 * rank list. On static refresh it runs the base setup first, then hides the ChongBai widgets and
 * their label and switches every ChongBai button off.
 */
using Server.Data;
using UnityEngine;

public class RankKuaFuUILogic : RankUILogic
{
    public RankKuaFuUILogic()
    {
    }

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_KuaFu;
    }

    protected override string GetRefreshRuleStr()
    {
        return TMLocalization.Get("STR_ZHANDOULIPAIXINGBANG884");
    }

    protected override string GetItemContentTitle(PaiHangItemData data)
    {
        return TMLocalization.Get("STR_ZHANDOULI5783");
    }

    protected override string GetItemContent(PaiHangItemData data)
    {
        return data.Val1.ToString();
    }

    protected override void RequestRankData()
    {
        ITopListUI.instance.GetRankListByType(ITopListUI.RankType.KuaFu);
    }

    /// <summary>
    /// The body is empty and the base implementation is not called, so entries stay in the order
    /// they arrived.
    /// </summary>
    protected override void SortListItem(PaiHangData data)
    {

    }

    protected override void RefreshStaticInfo()
    {
        // The base setup runs first, so anything it turns on among these widgets is switched off
        // again by the steps below.
        base.RefreshStaticInfo();

        if (null != ChongBaiTheirs)
        {
            // Takes the grandparent of ChongBaiTheirs, so the whole group around it is hidden and
            // not just the widget.
            var chongbaiTheirsRoot = ChongBaiTheirs.transform.parent.parent;
            if (null != chongbaiTheirsRoot)
            {
                chongbaiTheirsRoot.gameObject.SetActive(false);
            }
        }
        if (null != ChongBaiMine)
        {
            ChongBaiMine.gameObject.SetActive(false);
            Transform chongbaiTransForm = ChongBaiMine.transform.parent;
            if (chongbaiTransForm != null)
            {
                // Looks for a sibling named "chongbaiMineLb" under the same parent; if there is
                // none, only the widget itself stays hidden.
                Transform chongbaiLbTransform = chongbaiTransForm.FindChild("chongbaiMineLb");
                if (chongbaiLbTransform != null)
                {
                    chongbaiLbTransform.gameObject.SetActive(false);
                }
            }
        }

        SetAllChongBaiBtnActive(false);
    }
}
