/*
 * Three activity list entries, each bound to a GameObject and overriding the ActivityItemBase
 * hooks for data changes, refresh, timer ticks, clicks and red-dot registration. ActivityItemSJHJ
 * picks a config row by the player's level and shows a remaining-count line and a stage countdown
 * built from ActivityTipManager. ActivityItemSYSJ shows task progress from TaskManager and, after
 * availability checks, switches an open task window to its tab. ActivityItemTT only toggles its
 * widgets by isOpen and turns off refresh and red-dot registration.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;

using AldaRix.Common;

using System.Linq;
using System.Collections.Concurrent;

public class ActivityItemSJHJ : ActivityItemBase
{
    /// <summary>
    /// Config row chosen in OnDataChanged. It is never reset there, so a later call that finds no
    /// level match keeps the earlier row instead of falling back to the first.
    /// </summary>
    private ActivityAllVO m_CurVO;
    /// <summary>
    /// Shared buffer for the countdown text; GetActivityTimeStr empties it before each use.
    /// </summary>
    StringBuilder m_StringBuilder = new StringBuilder();
    public ActivityItemSJHJ(GameObject go) : base(go)
    {
        // Links the GameObject wrapper back to this item; the other two classes do the same.
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        ListView<ActivityAllVO> vos = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.ShuiJingHuanJing);
        if (vos == null)
        {
            return;
        }
        // Takes the first row whose inclusive range holds the role level, e.g. level 45 with rows
        // 1–40 and 41–60 picks the second.
        for (int i = 0; i < vos.Count; i++)
        {
            if (Global.Data.roleData.Level >= vos[i].MinLevel && Global.Data.roleData.Level <= vos[i].MaxLevel)
            {
                m_CurVO = vos[i];
                break;
            }
        }
        // No row matched: use the first row so the entry still shows.
        if (m_CurVO == null && vos.Count > 0)
        {
            m_CurVO = vos[0];
        }
        if (m_CurVO == null)
        {
            MUDebug.LogError("没有找到对应等级的水晶幻境");
            return;
        }

        // Called with no param, so finishTime stays 0 and the entry shows the done state.
        RefreshUI();
        // Set after RefreshUI, so this label wins over anything the base refresh wrote.
        JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        if (isOpen)
        {
            int finishTime = 0;
            int maxTime = 0;
            if (m_CurVO != null)
            {
                maxTime = m_CurVO.ActivityTime;
            }

            // param is the remaining count as a decimal string; int.Parse throws on non-numeric
            // text.
            if (!string.IsNullOrEmpty(param))
            {
                finishTime = int.Parse(param);
            }

            string str_1 = TMLocalization.Get("STR_CISHU5341");

            // A negative ActivityTime means no limit; reminTime 1 keeps the entry counted as not
            // yet done.
            if (maxTime < 0)
            {
                ContentLb.text = string.Format(TMLocalization.Get("STR_BUXIAN5342"), str_1);
                reminTime = 1;
            }
            else
            {
                // Example: param "2" with ActivityTime 5 shows 2/5 with the button. Param "" or
                // "0" shows 5/5, hides the button and marks it done.
                reminTime = finishTime;

                if (finishTime <= 0)
                {
                    ContentLb.text = string.Format("[8DACC8]{0}[-]{1}/{2}", str_1,maxTime,maxTime);
                    ContentLb.gameObject.SetActive(true);
                    JoinBtn.gameObject.SetActive(false);
                    SetDoneState(true);
                }
                else
                {
                    ContentLb.text = string.Format("[8DACC8]{0}[-]{1}/{2}", str_1, finishTime, maxTime);
                    ContentLb.gameObject.SetActive(true);
                    JoinBtn.gameObject.SetActive(isOpen);
                    SetDoneState(false);
                }
            }
        }
    }

    public override void UpdateTime()
    {
        if (TimeLb == null)
        {
            return;
        }
        // The out arguments write the base fields on every tick, so the start flag, seconds and
        // cross-day state follow this call.
        string temStr = GetActivityTimeStr(beginTimeList, PrepareTime, out isTimeToBegin, out timeToOpen, out crossDay);
        TimeLb.text = temStr;
    }

    private string GetActivityTimeStr(List<KeyValuePair<int, int>> beginTimeList, int PrepareTime, out bool isTimeToBegin, out int val, out bool crossDay)
    {
        isTimeToBegin = false;

        Enum_Activity_Stage state = Enum_Activity_Stage.None;
        // The manager sets the stage and the seconds left in val; its return value becomes
        // crossDay.
        crossDay = ActivityTipManager.GetActivityStage(beginTimeList, PrepareTime, out state, out val, out isTimeToBegin);
        m_StringBuilder.Remove(0, m_StringBuilder.Length);
        // Remind shows its seconds in green, Ready2Open in red; any other stage leaves the label
        // empty.
        switch (state)
        {
            case Enum_Activity_Stage.Remind:
                return m_StringBuilder.Append("[8dacc8]").Append(TMLocalization.Get("STR_SHUANGBEISHENGYU291")).Append("[-][7ae47a]").Append(UIHelper.FormatSecs(val,"-")).Append("[-]").ToString();
            case Enum_Activity_Stage.Ready2Open:
                return m_StringBuilder.Append("[8dacc8]").Append(TMLocalization.Get("STR_SHUANGBEIKAIQI292")).Append("[-][f94f4f]").Append(UIHelper.FormatSecs(val, "-")).Append("[-]").ToString();
            case Enum_Activity_Stage.None:
            default:
                return string.Empty;
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        // Joining acts the same as clicking the entry.
        OnItemClick();
    }
}

public class ActivityItemSYSJ : ActivityItemBase
{
    public ActivityItemSYSJ(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();

        // Label, count and refresh change only while open; timeOpen and isToday below are set
        // either way.
        if (isOpen)
        {
            JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
            ContentLb.gameObject.SetActive(true);
            reminTime = 1;
            RefreshUI();
        }

        timeOpen = false;
        isToday = true;
    }

    /// <summary>
    /// These empty overrides keep the base class from registering red dots for this entry.
    /// </summary>
    public override void RegHongDian()
    {
    }



    public override void UnRegHongDian()
    {
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        // With no task data, progress shows 0 against the DayMaxNum setting.
        if (TaskManager.SYSJTaskData == null)
        {
            ContentLb.text = string.Format(TMLocalization.Get("STR_JINDU5358"), 0, KFTaskConfigsVO.GetParamsByName("DayMaxNum"));
        }
        else
        {
            ContentLb.text = string.Format(TMLocalization.Get("STR_JINDU5358"), TaskManager.SYSJTaskData.FinishTimes, KFTaskConfigsVO.GetParamsByName("DayMaxNum"));
        }
    }

    public override void OnItemClick()
    {
        // A blocked function and missing task data give the same hint and stop before the base
        // click runs.
        if (Global.IsForbidFun(SystemCategory.DailyRewardTask))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJINRENWUWEIKAI293"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (TaskManager.SYSJTaskData == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJINRENWUWEIKAI293"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        base.OnItemClick();

        // Switches tabs only if the task window exists and is open; otherwise only the base click
        // runs.
        TaskUILogic taskUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
        if (taskUI != null && taskUI.isOpen())
        {
            taskUI.ClickShenYuanShangJinBtn(null);
        }

    }

    public override void OnJoinBtnClick()
    {
        if (Global.IsForbidFun(SystemCategory.DailyRewardTask))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJINRENWUWEIKAI293"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (TaskManager.SYSJTaskData == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJINRENWUWEIKAI293"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // Calls the base click directly, not this OnItemClick, so the checks above run once.
        base.OnJoinBtnClick();
        base.OnItemClick();

        TaskUILogic taskUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskUI) as TaskUILogic;
        if (taskUI != null && taskUI.isOpen())
        {
            taskUI.ClickShenYuanShangJinBtn(null);
        }
    }
}

public class ActivityItemTT : ActivityItemBase
{
    public ActivityItemTT(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        // Time label and button show only when open; the not-open marker shows otherwise.
        TimeLb.gameObject.SetActive(isOpen);
        JoinBtn.gameObject.SetActive(isOpen);
        NotOpenObj.gameObject.SetActive(!isOpen);
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
    }
    public override void RegHongDian()
    {
    }

    public override void UnRegHongDian()
    {
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }

    /// <summary>
    /// Empty override: nothing is redrawn here, so the base refresh never runs for this entry.
    /// </summary>
    public override void RefreshUI(string param = "")
    {
    }
}
