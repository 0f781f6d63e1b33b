/*
 * Tower activity entry that keeps all of ActivityItemCLIMTOWER's behaviour and only reports 60 as
 * its tower type.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemSTT : ActivityItemCLIMTOWER
{
    public ActivityItemSTT(GameObject go)
        : base(go)
    {
    }

    public override int CurrentTowerType()
    {
        return 60;
    }
}
