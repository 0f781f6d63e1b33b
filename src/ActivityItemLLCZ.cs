/*
 * Activity list entry whose time label steps through two schedules parsed from Data.OpenTime: a
 * first list of time ranges, then the regular begin list. OnDataChanged parses both lists and
 * hides the join button. On each UpdateTime while open on the current day, it asks
 * ActivityTipManager for the stage of the first list. When that call returns true, it asks for the
 * stage of the begin list. Each stage picks a localized countdown prefix, otherwise the label
 * falls back to Data.HuoDongTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Drawing;
using Server.Data;
using AldaRix.GameFramework.Logic;

public class ActivityItemLLCZ : ActivityItemBase
{
    /// <summary>
    /// Time ranges from the first comma-separated part of Data.OpenTime, checked before
    /// beginTimeList.
    /// </summary>
    protected List<KeyValuePair<int, int>> jingPaiTimeList = new List<KeyValuePair<int, int>>();
    /// <summary>
    /// Label text chosen by the last UpdateTime.
    /// </summary>
    private string timeStr = string.Empty;

    public ActivityItemLLCZ(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void RegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LuoLanChengAward,
        delegate(int s, ActivityTipItem e)
        {
            HongDian.SetActive(e.IsActive);
        });
    }

    public override void UnRegHongDian()
    {
        ActivityTipManager.RegActivityTipItem(ActivityTipTypes.LuoLanChengAward, null);
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
        if (isOpen)
        {
            if (isToday)
            {
                Enum_Activity_Stage stage = Enum_Activity_Stage.None;
                // This call overwrites the timeToOpen and isTimeToBegin that base.UpdateTime set.
                // A false result keeps the label on the first schedule; true moves on to the begin
                // list.
                bool flag = ActivityTipManager.GetActivityStage(jingPaiTimeList, PrepareTime, out stage, out timeToOpen, out isTimeToBegin);
                if (flag)
                {
                    // Same stage query on the begin list, again overwriting timeToOpen and
                    // isTimeToBegin. The prefix depends on whether the stage is Ready2Join,
                    // Ready2Open or Remind.
                    flag = ActivityTipManager.GetActivityStage(beginTimeList, PrepareTime, out stage, out timeToOpen, out isTimeToBegin);
                    if (flag == false)
                    {
                        if (stage == Enum_Activity_Stage.Ready2Join)
                        {
                            timeStr = TMLocalization.Get("STR_RUCHANGSHENGYU5350") + UIHelper.FormatSecs(timeToOpen, "-");
                        }
                        else if (stage == Enum_Activity_Stage.Ready2Open)
                        {
                            timeStr = TMLocalization.Get("STR_KAIQISHENGYU5351") + UIHelper.FormatSecs(timeToOpen, "-");
                        }
                        else if (stage == Enum_Activity_Stage.Remind)
                        {
                            timeStr = TMLocalization.Get("STR_HUODONGSHENGYU5352") + UIHelper.FormatSecs(timeToOpen, "-");
                        }
                        else
                        {
                            timeStr = Data.HuoDongTime;
                        }
                    }
                    else
                    {
                        timeStr = Data.HuoDongTime;
                    }
                }
                else
                {
                    // On the first schedule only the Ready2Open and Remind stages get a countdown.
                    // Any other stage shows the plain activity time.
                    if (stage == Enum_Activity_Stage.Ready2Open)
                    {
                        timeStr = TMLocalization.Get("STR_JUJINGPAIKAIQI5353") + UIHelper.FormatSecs(timeToOpen, "-");

                    }
                    else if (stage == Enum_Activity_Stage.Remind)
                    {
                        timeStr = TMLocalization.Get("STR_JUJINGPAIJIESHU5354") + UIHelper.FormatSecs(timeToOpen, "-");

                    }
                    else
                    {
                        timeStr = Data.HuoDongTime;
                    }
                }
            }
            else
            {
                timeStr = Data.HuoDongTime;
            }
            TimeLb.text = timeStr;
        }
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        // Zeroed here so both stage queries in UpdateTime receive 0 as PrepareTime.
        PrepareTime = 0;
        // OpenTime must hold at least two comma-separated parts, since reading index 1 of fewer
        // throws IndexOutOfRangeException. Any parts after the second are ignored.
        string[] time2Lines = Data.OpenTime.Split(',');

        jingPaiTimeList = UIHelper.ParserTimeListString(time2Lines[0]);
        beginTimeList = UIHelper.ParserTimeListString(time2Lines[1]);

        JoinBtn.gameObject.SetActive(false);
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }
}
