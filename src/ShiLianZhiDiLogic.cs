/*
 * An activity window built on ActivityShowUIBaseLogic. After the base finishes loading, it gets
 * the activity record from ShowLevelRangeVO for ShiLianZhiDi and stores it in m_CurVO. The enter
 * button then passes that record to EnterActivityMap.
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
/// 试炼之地
/// </summary>
public class ShiLianZhiDiLogic : ActivityShowUIBaseLogic
{
    protected ActivityAllVO m_CurVO;

    public ShiLianZhiDiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiLianZhiDi;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_SHILIANZHIDI_PATH;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
        InitData();
    }

    private void InitData()
    {
        m_CurVO = ShowLevelRangeVO(ActivityTeamType.ShiLianZhiDi);
    }

    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        // After the base close handling, DalbeNo.UI is called with false for this window's own
        // type.
        DalbeNo.UI(UIWinowsType(), false, false, true, true);
    }

    /// <summary>
    /// 进入活动地图
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        // m_CurVO stays null until loading finishes, and whatever ShowLevelRangeVO returned is
        // passed on as is.
        EnterActivityMap(m_CurVO);
    }

    /// <summary>
    /// 执行 NPC 脚本(进入试炼之地用 npcID -1、脚本 800)
    /// </summary>
    public static void SpriteRunNPCScript(int npcID, int scriptID)
    {
        // A static pass-through to GameInstance.Game.SpriteRunNPCScript with the same arguments.
        GameInstance.Game.SpriteRunNPCScript(npcID, scriptID);
    }
}
