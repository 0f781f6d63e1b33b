/*
 * Reuses the ActivityItemCLIMTOWER entry with tower type 65, and sets closeOther in the
 * constructor.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.UIEngine;
using Server.Protocol;

public class ActivityItemZSSL : ActivityItemCLIMTOWER
{
    public ActivityItemZSSL(GameObject go):base(go)
    {
        closeOther = true;
    }

    public override int CurrentTowerType()
    {
        return 65;
    }
}
