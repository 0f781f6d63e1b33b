using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Row of the dragon castle battle: the entries left today, which DragonBattleManager keeps from
/// the server's reply ("0:left" when the activity list is open).
/// </summary>
public class ActivityItemDragon : ActivityItemBase
{
    public ActivityItemDragon(GameObject go)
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
            RefreshUI();
        }
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        DragonBattleManager.RequestServerInfo();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        int leftTimes = DragonBattleManager.LastTime;
        if (!string.IsNullOrEmpty(param))
        {
            string[] fields = param.Split(':');
            if (fields.Length > 1)
            {
                leftTimes = Global.SafeConvertToInt32(fields[1]);
            }
        }
        // The count given is what is left, not what is used.
        UpdateTimesInfo(leftTimes, false, string.Empty);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
