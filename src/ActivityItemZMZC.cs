/*
 * Shows an activity entry driven by the battle page info from FightTeamFightManager, whose state
 * and sign-up flag choose the labels, the button and the sort order. RequestServerInfo asks for
 * that info. RefreshUI copies FightTeamFightManager.FightTeamFightData into m_Info, sets labels
 * per state and then starts the countdown, after which each UpdateTime call rewrites the time
 * label from m_Info. SortVal and UpdateTimeLb read the same m_Info, so until a refresh finds data,
 * SortVal uses its closed value and the label is left alone.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameFramework;

public class ActivityItemZMZC : ActivityItemBase
{
    /// <summary>
    /// The latest page info, replaced on each RefreshUI; null until then, or when the manager holds
    /// none.
    /// </summary>
    KingOfBattlePageInfo m_Info;
    private float m_TimeDelta;
    /// <summary>
    /// Set by StartCount and never cleared here, so once a refresh succeeds, every UpdateTime tick
    /// rewrites the label.
    /// </summary>
    private bool m_CountTime;

    public ActivityItemZMZC(GameObject go) : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
      
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        FightTeamFightManager.RequestKingOfBattlePageInfo();
    }

    /// <summary>
    /// Closed items, or items without info, get 100,000,000 plus ActivityOrder. For open items,
    /// UnOpen, Matching and signed-up SignUpEnd get 604,800 (seven days in seconds) plus the order,
    /// and MatchEnd gets its remaining seconds, overTime, so 3,600 gives 3,600. Started, unsigned
    /// SignUpEnd and any unlisted state get 0.
    /// </summary>
    public override int SortVal
    {
        get
        {
            int sortValue = 0;
            if (isOpen && m_Info != null)
            {
                var state = (KingOfBattleGameStates)m_Info.states;
                switch (state)
                {
                    case KingOfBattleGameStates.UnOpen:
                        sortValue = 7 * 24 * 3600 + Data.ActivityOrder;
                        break;
                    case KingOfBattleGameStates.SignUpEnd:
                        if (m_Info.FightTeamIsSignUp)
                        {
                            sortValue = 7 * 24 * 3600 + Data.ActivityOrder;
                        }
                        else
                        {
                            sortValue = 0;
                        }
                        break;
                    case KingOfBattleGameStates.Matching:
                        sortValue = 7 * 24 * 3600 + Data.ActivityOrder;
                        break;
                    case KingOfBattleGameStates.MatchEnd:
                        sortValue = m_Info.overTime;
                        break;
                    case KingOfBattleGameStates.Started:
                        sortValue = 0;
                        break;
                }
            }
            else
            {
                sortValue = 10000 * 10000 + Data.ActivityOrder;
            }
            return sortValue;
        }
    }

    /// <summary>
    /// Resets m_TimeDelta and turns on the per-tick label update. By default it also updates the
    /// label at once instead of waiting for the next tick.
    /// </summary>
    private void StartCount(bool updateImmediately = true)
    {
        m_CountTime = true;
        m_TimeDelta = 0f;
        if (updateImmediately)
        {
            UpdateTimeLb();
        }
    }

    public override void UpdateTime()
    {
        // Does not call the base UpdateTime; the label changes only after StartCount has run.
        if (m_CountTime)
        {
            UpdateTimeLb();
        }
    }

    private void UpdateTimeLb()
    {
        if (m_Info == null)
        {
            return;
        }

        var state = (KingOfBattleGameStates)m_Info.states;
        switch (state)
        {
            // UnOpen only clears timeOpen. The other states write a countdown from overTime;
            // Matching, MatchEnd and Started write it only for a signed-up team, and Started only
            // while not finished.
            case KingOfBattleGameStates.UnOpen:
                timeOpen = false;
                break;
            case KingOfBattleGameStates.SignUpEnd:
                {
                    TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMINGSHENGYU5229"), UIHelper.FormatSecs(m_Info.overTime));
                } break;
            case KingOfBattleGameStates.Matching:
                {
                    if (m_Info.FightTeamIsSignUp)
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_PIPEISHENGYU5230"), UIHelper.FormatSecs(m_Info.overTime));
                    }
                } break;
            case KingOfBattleGameStates.MatchEnd:
                {
                    if (m_Info.FightTeamIsSignUp)
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_KAIQISHENGYU5231"), UIHelper.FormatSecs(m_Info.overTime));
                    }
                } break;
            case KingOfBattleGameStates.Started:
                {
                    if (m_Info.FightTeamIsSignUp && !m_Info.isFinish)
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_JIESHUSHENGYU5232"), UIHelper.FormatSecs(m_Info.overTime));
                    }
                } break;
        }
    }

    public override void OnJoinBtnClick()
    {
        base.OnJoinBtnClick();
        OnItemClick();
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        m_Info = FightTeamFightManager.FightTeamFightData;
        // With no info, the labels keep their old text and the countdown is not started.
        if (m_Info == null)
        {
            return;
        }
        var state = (KingOfBattleGameStates)m_Info.states;
       

        Dictionary<int, string> infos = new Dictionary<int, string>();
        switch (state)
        {
            case KingOfBattleGameStates.UnOpen:
                {
                    // UnOpen and every unsigned state except SignUpEnd show the same sign-up
                    // schedule text with the button hidden.
                    TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMING5371"), TMLocalization.Get("STR_MEIZHOUYIDIAN5240"), TMLocalization.Get("STR_ZHOUWUDIAN5241"));
                    ContentLb.text = TMLocalization.Get("STR_JINMENGZHUKEBAOMING5372");
                    JoinBtn.gameObject.SetActive(false);
                    break;
                }
            case KingOfBattleGameStates.SignUpEnd:
                {
                    // After sign-up ends, an unsigned team gets the button, whose click runs
                    // OnItemClick; a signed-up team only sees the signed-up text.
                    if (m_Info.FightTeamIsSignUp)
                    {
                        ContentLb.text = TMLocalization.Get("STR_SUOZAIZHANMENGYIBAO5373");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        JoinBtn.gameObject.SetActive(true);
                        JoinBtn.Text = TMLocalization.Get("STR_Tips_ChaKan");
                    }
                    break;
                }
            case KingOfBattleGameStates.Matching:
                {
                    if (m_Info.FightTeamIsSignUp)
                    {
                        ContentLb.text = TMLocalization.Get("STR_PIPEIZHONG5257");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMING5371"), TMLocalization.Get("STR_MEIZHOUYIDIAN5240"), TMLocalization.Get("STR_ZHOUWUDIAN5241"));
                        ContentLb.text = TMLocalization.Get("STR_JINMENGZHUKEBAOMING5372");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    break;
                }
            case KingOfBattleGameStates.MatchEnd:
                {
                    if (m_Info.FightTeamIsSignUp)
                    {
                        ContentLb.text = TMLocalization.Get("STR_SUOZAIZHANMENGYIBAO5373");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMING5371"), TMLocalization.Get("STR_MEIZHOUYIDIAN5240"), TMLocalization.Get("STR_ZHOUWUDIAN5241"));
                        ContentLb.text = TMLocalization.Get("STR_JINMENGZHUKEBAOMING5372");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    break;
                }
            case KingOfBattleGameStates.Started:
                {
                    if (m_Info.FightTeamIsSignUp)
                    {
                        // A signed-up team in a started battle gets the join button until
                        // m_Info.isFinish is set; after that it sees the schedule text and a
                        // separate content text.
                        if (m_Info.isFinish)
                        {
                            JoinBtn.gameObject.SetActive(false);
                            TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMING5371"), TMLocalization.Get("STR_MEIZHOUYIDIAN5240"), TMLocalization.Get("STR_ZHOUWUDIAN5241"));
                            ContentLb.text = TMLocalization.Get("STR_SUOZAIZHANMENGMENGZHAN5374");
                        }
                        else
                        {
                            JoinBtn.gameObject.SetActive(true);
                            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
                        }
                    }
                    else
                    {
                        TimeLb.text = string.Format(TMLocalization.Get("STR_BAOMING5371"), TMLocalization.Get("STR_MEIZHOUYIDIAN5240"), TMLocalization.Get("STR_ZHOUWUDIAN5241"));
                        ContentLb.text = TMLocalization.Get("STR_JINMENGZHUKEBAOMING5372");
                        JoinBtn.gameObject.SetActive(false);
                    }
                    break;
                }

        }
        // Runs after every state branch, so UpdateTimeLb overwrites TimeLb at once for the
        // counting states.
        StartCount();
    }   
}
