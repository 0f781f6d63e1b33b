/*
 * Activity-list entry for one activity team. It reuses the base data refresh, relabels the join
 * button and hides the content label once the activity is open, and writes a next-opening
 * countdown only while the item is in time-limited mode.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

public class ActivityItemHDMW : ActivityItemBase
{
    public ActivityItemHDMW(GameObject go)
        : base(go)
    {
        // Links the wrapped item object back to this entry.
        this.itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();        
        //是否已经开启
        if (isOpen)
        {
            this.JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
            ContentLb.gameObject.SetActive(false);

            //刷新一次倒计时
            reminTime = 1;
        }
        //刷新一次状态
        timeOpen = false;
        isToday = true;
    }

    public override void UpdateTime()
    {
        //根据状态输出剩余时间
        if (this.CurActivityType != ActityBaseUILogic.UIActivityType.TimeLimit)
        {
            return;
        }

        if (TimeLb)
        {
            // Builds the text from beginTimeList and stores the out value in timeToOpen.
            TimeLb.text = ActivityTipManager.GetActivityTimeStrNext(beginTimeList, out timeToOpen,"STR_SHUAXIN1795");
        }
    }
    public override void RegHongDian()
    {
    }

    public override void UnRegHongDian()
    {
    }
    
    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
