/*
 * Sets up the wolf-soul activity window on top of the temple activity window. InitData picks the
 * activity record whose level range contains the role's level, fills four info lines and the base
 * info, then refreshes the counts and data. UpdateCopyType maps a selected index 0–5 to one of six
 * wolf-soul team targets. RefreshMatchState sets the enter button to the match or cancel-match
 * text only while the current team target is one of those six. Closing also passes this window's
 * type and false to DalbeNo.UI.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

//狼魂要塞专属
public class ActivityWolfSoulUILogic : ActivityKaLiMaTempleUILogic
{  
    public ActivityWolfSoulUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic;
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic,false);
	}

    protected override void InitData()
    {
        m_VODatas = GetVoData(ActivityTeamType.LangHunYaoSai);
        isShowLevelBtn = false;

        // The first record whose inclusive range contains the level wins, so with ranges 100–199
        // then 150–250 a level-160 role gets the first record.
        for (int i = 0; i < m_VODatas.Count; i++)
        {
            if (Global.Data.roleData.Level >= m_VODatas[i].MinLevel && Global.Data.roleData.Level <= m_VODatas[i].MaxLevel)
            {
                m_CurVO = m_VODatas[i];
                break;
            }
        }

        // With no matching record the info lines, base info and both refreshes are all skipped.
        if (m_CurVO == null)
        {
            UnityEngine.Debug.LogError("ActivityAll.xml不存在等级为" + Global.Data.roleData.Level + "的狼魂副本");
            return;
        }

        var infos = new System.Collections.Generic.Dictionary<int, string>();
        infos.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel, true, true), Global.SetLevel(m_CurVO.MaxLevel, true, true)));
        infos.Add(1, TMLocalization.Get("STR_HUODONGSHIJIAN5260") + m_CurVO.HuoDongTime);
        infos.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        // The entry-count line is always formatted with 0 as its first argument and the record's
        // ActivityTime as its second.
        infos.Add(3, string.Format(TMLocalization.Get("STR_JINRUCISHU5213"), 0, m_CurVO.ActivityTime));
        SetInfoData(infos);
        SetBaseInfo(m_CurVO, true);
        RefreshTimes();
        RefreshData();
    }

    protected override void UpdateCopyType(int idx)
    {
        switch (idx)
        {
            case 0:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulEasy;
                break;
            case 1:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulNormal;
                break;
            case 2:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulHard;
                break;
            case 3:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulAbyss;
                break;
            case 4:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulHell;
                break;
            case 5:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulEnd;
                break;
            // Any index outside 0–5 falls back to the Normal target instead of leaving the
            // previous selection.
            default:
                curSelectCopyType = TeamUIManager.TeamTargetType.WolfSoulNormal;
                break;
        }
    }

    public override void RefreshMatchState()
    {
        // Only the six wolf-soul targets are checked here, so a team formed for another activity
        // always shows the plain auto-match text.
        if (TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulEasy || TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulNormal
            || TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulHard || TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulAbyss
            || TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulHell || TeamUIManager.CurTeamTarget == (int)TeamUIManager.TeamTargetType.WolfSoulEnd)
        {
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_BtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                    break;
                case TeamUIManager.NewTeamAutoMatchState.Matching:
                    m_BtnEnter.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
                    break;
                // Finish leaves whatever text the button already has.
                case TeamUIManager.NewTeamAutoMatchState.Finish:
                    break;
            }
        }
        else
        {
            m_BtnEnter.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
        }
    }
}
