/*
 * Shows a progress entry. RefreshUI compares a role counter with a configured total to set the
 * progress text, the done state and the join button, and it also shows a configured pair of
 * values. A click, whether direct or through the join button, first checks that the role belongs
 * to a faction.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using Server.Data;

public class ActivityItemZMRC : ActivityItemBase
{
    public ActivityItemZMRC(GameObject go) : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
            ContentLb.gameObject.SetActive(true);
            ContentLb1.gameObject.SetActive(true);
            RefreshUI();
        }
    }

    public override void RefreshUI(string param="")
    {
        base.RefreshUI(param);

        // Progress comes from role common param 44 and the total from ZhanMengRiChangTimes; a
        // non-numeric total makes int.Parse throw.
        int curProcess = Global.GetRoleCommonUseParamsValue(44);
        int totalProcess = int.Parse(ConfigSystemParam.GetSystemParamByName("ZhanMengRiChangTimes", true));

        ContentLb1.text = string.Format(TMLocalization.Get("STR_JINDU5369"), curProcess, totalProcess);
        // A missing parameter, or one with fewer than two comma parts, is swallowed here and
        // leaves ContentLb's earlier text.
        try
        {
            string[] doubleTimes = ConfigSystemParam.GetSystemParamByName("ZMRWDoubleTimes", true).Split(',');
            ContentLb.text = string.Format(TMLocalization.Get("STR_SHUANGBEIJINGYAN5370"), doubleTimes[0], doubleTimes[1]);
        }
        catch { }
        
        
        // Unfinished progress, such as 2 of 5, shows the button and sets reminTime to 1. Reaching
        // or passing the total hides the button and sets reminTime to 0.
        if (totalProcess > curProcess)
        {
            JoinBtn.gameObject.SetActive(true);
            SetDoneState(false);
            reminTime = 1;
        }
        else
        {
            JoinBtn.gameObject.SetActive(false);
            SetDoneState(true);
            reminTime = 0;
        }
    }

    public override void OnItemClick()
    {
        // With the item open and Faction 0, a prompt appears whose confirm makes three window
        // calls; the base click is then skipped.
        if (isOpen && Global.Data.roleData.Faction == 0)
        {
            DalbeNo.MessageBox(FightTeamFireAndAnswer.KaoHuoErrorCodeToString(KaoHuoErrorCodes.Faction_NotHave),
                (GameObject o) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityFire, false, false, true, true, null);
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityAnswer, false, false, true, true, null);
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true, true, true, null);
            }, null, TMLocalization.Get("STR_JIARU4563"), TMLocalization.Get("STR_Common_Cancel"));
            return;
        }
        base.OnItemClick();
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
