/*
 * Activity list entry whose red dot shows only when both a misc config flag and the tip manager's
 * active state for ShiJieBoss are set. Its time label shows the next time from beginTimeList, and
 * only for time-limited entries. The constructor sets the dot once. After that, the two-argument
 * overload registered in RegHongDian recomputes it on each tip change.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemSJBoss : ActivityItemBase
{
    public ActivityItemSJBoss(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
        RefreshHongDian();
    }

    /// <summary>
    /// Matches the tip-callback signature; its arguments are ignored and both flags are read again.
    /// </summary>
    private void RefreshHongDian(int type, ActivityTipItem args)
    {
        RefreshHongDian();
    }

    private void RefreshHongDian()
    {
        // Unity's bool conversion is false for null or destroyed objects, so the update is skipped
        // in either case.
        if (!itemGo || !HongDian)
            return;

        bool synFlag = ConfigMisc.IsBossHongDian();
        bool timeFlag = ActivityTipManager.IsActive(ActivityTipTypes.ShiJieBoss);

        HongDian.SetActive((synFlag && timeFlag));
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
            ContentLb.gameObject.SetActive(false);
            reminTime = 1;
        }

        // These overwrite whatever base.OnDataChanged set for timeOpen and isToday.
        timeOpen = false;
        isToday = true;
    }

    public override void UpdateTime()
    {
        // Does not call base.UpdateTime. For other activity types, the time label is left as it
        // is.
        if (CurActivityType != ActityBaseUILogic.UIActivityType.TimeLimit)
            return;

        if (TimeLb)
            TimeLb.text = ActivityTipManager.GetActivityTimeStrNext(beginTimeList, out timeToOpen, "STR_SHUAXIN1795");
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }

    public override void RegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.ShiJieBoss, RefreshHongDian);
    }

    public override void UnRegHongDian()
    {
        ActivityTipManager.UnRegActivityTipItem(ActivityTipTypes.ShiJieBoss, RefreshHongDian, true);
    }
}
