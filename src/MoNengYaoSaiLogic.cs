/*
 * Shows the activity panel for the AngelPalace team type. After load it fetches the activity's
 * config row, which the enter button later uses to enter the activity map. Server pushes fill the
 * info lines through ModifyInfoData: the remaining time, the top role with its score, and the
 * player's own name and score.
 */
using AldaRix.GameEngine;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 魔能要塞
/// </summary>
public class MoNengYaoSaiLogic : ActivityShowUIBaseLogic
{
    protected ActivityAllVO m_CurVO;

    /// <summary>
    /// 活动剩余秒数
    /// </summary>
    private long m_LastSecs = 0;

    public MoNengYaoSaiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MoNengYaoSaiLogic;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_MONENGYAOSAI_PATH;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        InitData();
    }

    private void InitData()
    {
        // m_CurVO stays null until the prefab has loaded, so an enter click before that passes
        // null to EnterActivityMap.
        m_CurVO = ShowLevelRangeVO(ActivityTeamType.AngelPalace);
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        DalbeNo.UI(UIWinowsType(), false, false, true, true);
    }

    /// <summary>
    /// 进入活动地图
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        EnterActivityMap(m_CurVO);
    }

    /// <summary>
    /// 活动剩余时间 (seconds)
    /// </summary>
    public void HandleActivityLastTime(long secs)
    {
        // The line is rewritten on every push with the localized prefix followed by the formatted
        // seconds.
        m_LastSecs = secs;
        ModifyInfoData(3, TMLocalization.Get("STR_HUODONGSHIJIAN5260") + Global.GetTimeStrBySecEx(m_LastSecs));
    }

    /// <summary>
    /// 天使神殿数据: the role's score, the top role's name and score.
    /// </summary>
    public void NotifyHuoDongAngleTempleData(string selfScore, string topName, string topScore)
    {
        // A topName of "-1" or empty means there is no top entry, so a localized placeholder is
        // shown and the score is left blank.
        if ("-1" == topName || string.IsNullOrEmpty(topName))
        {
            topName = TMLocalization.Get("STR_Common_None");
            topScore = string.Empty;
        }
        ModifyInfoData(4, topName + " " + topScore);
        ModifyInfoData(5, Global.Data.roleData.RoleName + " " + selfScore);
    }
}
