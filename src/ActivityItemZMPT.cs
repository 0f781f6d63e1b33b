/*
 * Shows an activity entry whose join button only runs OnItemClick, with a red dot tied to the
 * BaBieTa_Award tip. The constructor sets m_goBackWinType to E_UIWindows_KuaFuActivity.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class ActivityItemZMPT : ActivityItemBase
{
    public ActivityItemZMPT(GameObject go) : base(go)
    {
        itemGo.itemBase = this;
        m_goBackWinType = E_UIWindows_Type.E_UIWindows_KuaFuActivity;
    }

    private int remindTimes = 0;
    int totalTimes = 0;

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
    }


    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            if (Data.ActivityTime > 0)
            {
                ContentLb.gameObject.SetActive(true);
                RefreshUI();
            }
            else
            {
                ContentLb.gameObject.SetActive(false);
            }

            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
        }
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
        // The button needs both the begin window and a remaining count above 0.
        JoinBtn.gameObject.SetActive(isTimeToBegin && remindTimes > 0);
    }

    public override void OnJoinBtnClick()
    {
        // Joining goes straight to the item click instead of the base join behavior.
        OnItemClick();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        reminTime = remindTimes;
    }

    public override void RegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BaBieTa_Award, delegate(int s, ActivityTipItem e)
        {
            HongDian.SetActive(e.IsActive);
        });
    }

    public override void UnRegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.BaBieTa_Award, null);
    }
}
