/*
 * Shows an activity entry that, while open, shows its count label only when Data.ActivityTime is
 * positive. Its button calls FightTeamFireAndAnswer.RequestToKaoHuo, and its red dot follows one
 * of two tip types chosen by Data.ActivityTeam.
 */
using UnityEngine;
using Server.Data;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;

public class ActivityItemZMKH : ActivityItemBase
{
    public ActivityItemZMKH(GameObject go) : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            if (Data.ActivityTime > 0)
            {
                ContentLb.gameObject.SetActive(true);
                RefreshUI();
            }
            else
            {
                ContentLb.gameObject.SetActive(false);
            }

            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
        }
    }

    public override void RegHongDian()
    {
        // ActivityTeam 3000 selects one tip type and any other value selects the other. The value
        // must be the same at unregister time, so that the handler leaves the type it joined.
        if (Data.ActivityTeam == 3000)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BangHuiKaoHuo, HongDianHandler);
        }
        else
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BangHuiDaTi , HongDianHandler);
        }
    }

    void HongDianHandler(int type, ActivityTipItem e)
    {
        // The dot mirrors the tip's active flag.
        HongDian.SetActive(e.IsActive);
    }

    public override void UnRegHongDian()
    {
        if (Data.ActivityTeam == 3000)
        {
            ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.BangHuiKaoHuo, HongDianHandler, true);
        }
        else
        {
            ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.BangHuiDaTi, HongDianHandler, true);
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        FightTeamFireAndAnswer.RequestToKaoHuo();
    }
}
