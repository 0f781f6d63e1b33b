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

    /// <summary>
    /// 取角色等级所在的配置行 (the first whose level range holds it)
    /// </summary>
    private void InitData()
    {
        m_CurVO = null;
        ListView<ActivityAllVO> vos = GetVoData(ActivityTeamType.AngelPalace);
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
    /// 活动剩余时间 (seconds)
    /// </summary>
    public void HandleActivityLastTime(long secs)
    {
        m_LastSecs = secs;
        ModifyInfoData(3, TMLocalization.Get("STR_HUODONGSHIJIAN5260") + Global.GetTimeStrBySecEx(m_LastSecs));
    }

    /// <summary>
    /// 天使神殿数据: the role's score, the top role's name and score.
    /// </summary>
    public void NotifyHuoDongAngleTempleData(string selfScore, string topName, string topScore)
    {
        if ("-1" == topName || string.IsNullOrEmpty(topName))
        {
            topName = TMLocalization.Get("STR_Common_None");
            topScore = string.Empty;
        }
        ModifyInfoData(4, topName + " " + topScore);
        ModifyInfoData(5, Global.Data.roleData.RoleName + " " + selfScore);
    }
}
