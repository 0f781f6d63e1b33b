/*
 * Activity list entry that, when open, gives its join button a view label, hides its count label
 * and sets reminTime to 1. Its red dot follows the AngelTemple tip state. UnRegHongDian is empty.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemTSSD : ActivityItemBase
{
	public ActivityItemTSSD(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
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
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }

    public override void RegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.AngelTemple,
        delegate(int s, ActivityTipItem e)
        {
            HongDian.SetActive(e.IsActive);
        });
    }

    public override void UnRegHongDian()
    {
    }
}
