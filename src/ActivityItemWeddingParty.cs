/*
 * Activity list entry that keeps all base behaviour, except that a join press runs the base
 * handler and then the entry click path.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;


public class ActivityItemWeddingParty : ActivityItemBase
{
    public ActivityItemWeddingParty(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
