/*
 * Activity list entry that shows how many award uses the role has out of a configured maximum. On
 * click, a role with no faction is sent to a prompt that closes two activity windows and opens the
 * team-creation window. OnDataChanged seeds reminTime and refreshes only when the activity is
 * open. RefreshUI recomputes the count and the done state. A join-button press runs the base
 * handler and then the same click path as the entry.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemLHCD : ActivityItemBase
{
	public ActivityItemLHCD(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        // Seeded to 1 so the entry counts as having uses left until RefreshUI recomputes it from
        // the role parameters.
        reminTime = 1;
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
            RefreshUI();
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        int used = Global.GetRoleCommonUseParamsValue(49);
        int totoal = Global.GetRoleCommonUseParamsValue(48);
        // The two role parameters are summed and then clamped to the configured maximum, so the
        // label never shows more than the maximum. For example, 3 + 4 with a maximum of 5 shows
        // 5/5 and leaves reminTime at 0.
        int have = used + totoal;
        int maxCount = ConfigSystemParam.GetSystemParamIntNumByName("ChuanDaoAwardTimes");
        have = Mathf.Min(have, maxCount);
        ContentLb.text = string.Format(TMLocalization.Get("STR_JIANGLICISHU5349"), have, maxCount);
        reminTime = maxCount - have;

        bool isDone = reminTime <= 0;
        JoinBtn.gameObject.SetActive(!isDone);
        SetDoneState(isDone);
    }

    static private UIEventListener.VoidDelegate cachedClickHandler;

    public override void OnItemClick()
    {
        // A Faction of 0 takes the message-box path instead of the base click. The window changes
        // run only from the confirm delegate, so cancelling leaves every window as it was.
        if (Global.Data.roleData.Faction == 0)
        {
            DalbeNo.MessageBox(FightTeamFireAndAnswer.KaoHuoErrorCodeToString(KaoHuoErrorCodes.errCode_MeiYouJiaRuZhanMengWu), delegate(GameObject o)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ActivityFire, false, false, true, true, null);
                DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ActivityAnswer, false, false, true, true, null);
                DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true, true, true, null);
            }, null, TMLocalization.Get("STR_JIARU4563"), TMLocalization.Get("STR_Common_Cancel"), true);
        }
        else
        {
            base.OnItemClick();
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
