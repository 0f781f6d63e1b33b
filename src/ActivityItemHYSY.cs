using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Row of the illusion temple (幻影寺院) in the cross-server list: joins used today against the
/// activity's daily count, from HuanYingSiYuanManager's server info.
/// </summary>
public class ActivityItemHYSY : ActivityItemBase
{
    public ActivityItemHYSY(GameObject go)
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
        HuanYingSiYuanManager.RequestServerInfo();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        UpdateTimesInfo(HuanYingSiYuanManager.JoinTime, true, string.Empty);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
