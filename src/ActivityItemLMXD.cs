/*
 * Activity list entry that, when open, gives its join button a view label and sets reminTime to 1.
 * Its count label is always hidden. A join press runs the base handler and then the entry click.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemLMXD : ActivityItemBase
{
	public ActivityItemLMXD(GameObject go)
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
            reminTime = 1;
        }

        ContentLb.gameObject.SetActive(false);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
