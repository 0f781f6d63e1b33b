using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Row of the red fortress (赤色要塞). It has no count of its own: the button opens the activity's window.
/// </summary>
public class ActivityItemCSYS : ActivityItemBase
{
    public ActivityItemCSYS(GameObject go)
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

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
