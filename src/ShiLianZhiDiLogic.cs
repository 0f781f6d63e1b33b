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

    /// <summary>
    /// 取角色等级所在的配置行 (the first whose level range holds it)
    /// </summary>
    private void InitData()
    {
        m_CurVO = null;
        ListView<ActivityAllVO> vos = GetVoData(ActivityTeamType.ShiLianZhiDi);
        int level = Global.Data.roleData.Level;
        for (int i = 0; i < vos.Count; i++)
        {
            if (level >= vos[i].MinLevel && (vos[i].MaxLevel <= 0 || level <= vos[i].MaxLevel))
            {
                m_CurVO = vos[i];
                break;
            }
        }
        if (m_CurVO == null && vos.Count > 0)
        {
            m_CurVO = vos[0];
        }
        if (m_CurVO == null)
        {
            return;
        }
        Dictionary<int, string> infos = new Dictionary<int, string>();
        infos.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(m_CurVO.MinLevel), Global.SetLevel(m_CurVO.MaxLevel)));
        infos.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), m_CurVO.HuoDongTime));
        infos.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), m_CurVO.HuoDongNum));
        SetInfoData(infos);
        SetBaseInfo(m_CurVO, true);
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
        if (m_CurVO == null)
        {
            return;
        }
        if (Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        GameInstance.Game.SpriteEnterFuBen(m_CurVO.HuoDongMap);
        Close();
    }

    /// <summary>
    /// 执行 NPC 脚本(进入试炼之地用 npcID -1、脚本 800)
    /// </summary>
    public static void SpriteRunNPCScript(int npcID, int scriptID)
    {
        GameInstance.Game.SpriteRunNPCScript(npcID, scriptID);
    }
}
