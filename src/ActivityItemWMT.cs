/*
 * Activity list entry that shows a sweep count and curCeng from a server reply. RequestServerInfo
 * sends the query. RefreshUI parses param as three ':'-separated numbers into curCeng, sweepTimes
 * and sweepTotalTimes, then redraws both labels. OnSaoDangOver raises the sweep count locally
 * without a new query.
 */
using System;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemWMT : ActivityItemBase
{
    private int sweepTimes;

    /// <summary>
    /// Starts at 1, so before any reply the label shows 0 of 1.
    /// </summary>
    private int sweepTotalTimes = 1;

    private int curCeng;

    public ActivityItemWMT(GameObject go)
        : base(go)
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
            TimeLb.gameObject.SetActive(true);

            RefreshUI();
        }
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        GameInstance.Game.SpriteQureyWanmotaInfo();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        // A non-empty param needs at least three fields, or the indexing throws. An empty param
        // just redraws from the stored values.
        if (!string.IsNullOrEmpty(param))
        {
            string[] param2 = param.Split(':');
            curCeng = Global.SafeConvertToInt32(param2[0]);
            sweepTimes = Global.SafeConvertToInt32(param2[1]);
            sweepTotalTimes = Global.SafeConvertToInt32(param2[2]);
        }
        ContentLb.text = string.Format(TMLocalization.Get("STR_SAODANGCISHU5361"), sweepTimes, sweepTotalTimes);
        ContentLb1.gameObject.SetActive(true);
        ContentLb1.text = string.Format(TMLocalization.Get("STR_DANGQIANTONGGUANCENG5362"), curCeng);
        reminTime = 1;
    }

    public void OnSaoDangOver()
    {
        // The pre-increment raises the stored count before it is shown. For example, 2 of 5
        // becomes 3 of 5.
        ContentLb.text = string.Format(TMLocalization.Get("STR_SAODANGCISHU5361"), ++sweepTimes, sweepTotalTimes);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
