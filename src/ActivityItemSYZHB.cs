/*
 * Activity list entry that sets m_goBackWinType to the E_UIWindows_KuaFuActivity window. It hides
 * its count label when Data.ActivityTime is not positive, and shows its join button only while
 * both isOpen and timeOpen hold. While the activity is open, clicks from a role with Faction 0 or
 * less are stopped with a hint. Its red-dot registration methods are empty.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;


public class ActivityItemSYZHB : ActivityItemBase
{
    public ActivityItemSYZHB(GameObject go)
			: base(go)
    {
        itemGo.itemBase = this;
        m_goBackWinType = E_UIWindows_Type.E_UIWindows_KuaFuActivity;
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            int time = Data.ActivityTime;
            if (time <= 0)
            {
                ContentLb.gameObject.SetActive(false);
            }
            else
            {
                ContentLb.gameObject.SetActive(true);
                RefreshUI();
            }

            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
        }
    }

    public override void UpdateTime()
    {
        // isToday is set before base.UpdateTime so the base reads it. It is false when any open
        // dates are configured and true otherwise.
        if (openDate != null && openDate.Length > 0)
        {
            isToday = false;
        }
        else
        {
            isToday = true;
        }
        base.UpdateTime();

        JoinBtn.gameObject.SetActive(isOpen && timeOpen);
    }

    public override void OnJoinBtnClick()
    {
        OnItemClick();
    }

    public override void OnItemClick()
    {
        // When the activity is closed, the faction check is skipped and the base click runs.
        if (isOpen == true && Global.Data.roleData.Faction <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINMEIYOUZHANMENGWU319"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        base.OnItemClick();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
    }

    public override void RegHongDian()
    {

    }

    public override void UnRegHongDian()
    {

    }
}
