/*
 * An activity list row for the arena. It renames the join button while the activity is open and
 * turns the arena's count reply into a used/total pair. A join click is treated as a row click.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Arena row: free challenges used against the free challenges of the day, from the arena's
/// count reply ("usedFree:free:usedVip:vip").
/// </summary>
public class ActivityItemJJC : ActivityItemBase
{
    public ActivityItemJJC(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        if (string.IsNullOrEmpty(param))
        {
            return;
        }
        string[] fields = param.Split(':');
        if (fields.Length < 4)
        {
            return;
        }
        // Free and VIP counts are added together. For example, "2:5:1:3" shows 3 used of 8. A
        // reply with fewer than four fields leaves the row as the base refresh left it.
        int useFree = Global.SafeConvertToInt32(fields[0]);
        int free = Global.SafeConvertToInt32(fields[1]);
        int useVip = Global.SafeConvertToInt32(fields[2]);
        int vip = Global.SafeConvertToInt32(fields[3]);
        UpdateTimesInfo(useFree + useVip, free + vip, string.Empty);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
