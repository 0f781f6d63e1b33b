/*
 * The team altar activity window. After its prefab loads, it picks the TeamAltar row that fits the
 * role's level, shows it, and keeps it in m_CurVO so the enter button can take the player to that
 * row's map.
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
/// 寻味深渊
/// </summary>
public class ActivityTeamAltarUILogic : ActivityShowUIBaseLogic
{
    protected ActivityAllVO m_CurVO;

    public ActivityTeamAltarUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ActivityTeamAltar;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITYTEAMALTAR_PATH;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        InitData();
    }

    private void InitData()
    {
        m_CurVO = ShowLevelRangeVO(ActivityTeamType.TeamAltar);
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        // After the base close, DalbeNo.UI is also called for this window type.
        DalbeNo.UI(UIWinowsType(), false, false, true, true);
    }

    /// <summary>
    /// 进入活动地图
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        // m_CurVO is null when the TeamAltar group has no rows, and EnterActivityMap then does
        // nothing.
        EnterActivityMap(m_CurVO);
    }
}
