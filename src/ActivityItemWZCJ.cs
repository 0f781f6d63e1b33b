/*
 * Single-use activity list entry. When open, reminTime is 1 if Global.CanGetWuZiCaiJiTask is true
 * and 0 otherwise, and the label, join button and done state follow that flag.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemWZCJ : ActivityItemBase
{
    public ActivityItemWZCJ(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        int oneShot = 1;
        if (isOpen)
        {
            reminTime = Global.CanGetWuZiCaiJiTask ? 1 : 0;
            // Uses spent is 1 minus reminTime, so the label reads 0 of 1 when the task is
            // available and 1 of 1 when it is not.
            ContentLb.text = string.Format(TMLocalization.Get("STR_CISHU5363"), oneShot - reminTime, oneShot);
            if (Global.CanGetWuZiCaiJiTask)
            {
                JoinBtn.gameObject.SetActive(true);
                JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
                SetDoneState(false);
            }
            else
            {
                JoinBtn.gameObject.SetActive(false);
                SetDoneState(true);
            }
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
