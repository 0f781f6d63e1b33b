/*
 * Activity list entry whose count label and done state come from ActivityTipManager's times info.
 * Its red-dot tip subscribes to one of two tip types, chosen by SceneClass. OnDataChanged hides
 * the count label when Data.ActivityTime is not positive and otherwise refreshes. RefreshUI stores
 * remindTimes and totalTimes, which UpdateTime then reads to show the join button only once the
 * activity has begun and uses remain.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;


public class ActivityItemLHYS : ActivityItemBase
{
    /// <summary>
    /// Uses left and the total from the last RefreshUI. Both stay 0 until it runs, which keeps the
    /// join button hidden in UpdateTime.
    /// </summary>
    private int remindTimes;
    private int totalTimes;

	public ActivityItemLHYS(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        if (isOpen)
        {
            int time = Data.ActivityTime;
            if (time <= 0)
            {
                ContentLb.gameObject.SetActive(false);
            }
            else
            {
                ContentLb.gameObject.SetActive(true);
                RefreshUI();
            }

            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
        }
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
        JoinBtn.gameObject.SetActive(isTimeToBegin && remindTimes > 0);
    }

    public override void OnJoinBtnClick()
    {
        OnItemClick();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        ActivityTipManager.GetActivityTimesInfo(Data, out remindTimes, out totalTimes);
        // Shows uses spent as total minus remaining. For example, 3 total with 1 left shows 2 of
        // 3.
        ContentLb.text = string.Format(TMLocalization.Get("STR_CISHU5343"), totalTimes - remindTimes, totalTimes);
        // Time-limited entries are never marked done here; only other types with no uses left are.
        SetDoneState(CurActivityType != ActityBaseUILogic.UIActivityType.TimeLimit && remindTimes <= 0);
        reminTime = remindTimes;
    }

    public override void RegHongDian()
    {
        if (SceneClass == SceneUIClasses.KaLiMaTemple)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.KaLiMa,
            delegate(int s, ActivityTipItem e)
            {
                HongDian.SetActive(e.IsActive);
            });
        }
        else
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LangHunYaoShai,
            delegate(int s, ActivityTipItem e)
            {
                HongDian.SetActive(e.IsActive);
            });
        }
    }

    public override void UnRegHongDian()
    {
        // Passes null for the same tip type that RegHongDian chose, so both methods must test
        // SceneClass the same way.
        if (SceneClass == SceneUIClasses.KaLiMaTemple)
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.KaLiMa, null);
        }
        else
        {
            ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LangHunYaoShai, null);
        }
    }
}
