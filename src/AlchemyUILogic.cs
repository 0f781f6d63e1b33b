/*
 * Runs the alchemy window: once its components are bound it asks the server for today's count, and
 * the exec button sends one refining request. Both replies arrive through the Notify methods. On
 * error code 0 they pass the count to SetHadDoCnt, which keeps the field and the label in step,
 * and a failed refine shows a hint with the code.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 炼金
/// </summary>
public class AlchemyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_LianZhiBtn = "LianZhiBtn";
    private const string n_LianZhiCount_Lbl = "LianZhiCount_Lbl";

    private TMButton m_CloseBtn;
    private TMButton m_LianZhiBtn;
    private UILabel m_LianZhiCount_Lbl;

    public AlchemyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Alchemy;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ALCHEMY_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_LianZhiBtn = GetTMButton(n_LianZhiBtn);
        if (m_LianZhiBtn != null)
        {
            m_LianZhiBtn.MouseLeftButtonUp = OnLianZhiBtnClick;
        }
        m_LianZhiCount_Lbl = GetLabel(n_LianZhiCount_Lbl);
        GameInstance.Game.SpriteQueryLianZhiCountCmd();
    }

    /// <summary>
    /// 炼制: 回复 EXEC_LIANZHI (NotifyLianzhiResult)
    /// </summary>
    private void OnLianZhiBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteExecLianZhiCmd();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 今日已炼制次数
    /// </summary>
    public int m_HadDoCnt = 0;

    /// <summary>
    /// 炼制的回应 (EXEC_LIANZHI; 未加入战盟等已由回复处理提示): 错误码为 0 时记下已炼制次数
    /// </summary>
    public void NotifyLianzhiResult(QueryLianZhiData data)
    {
        if (data == null)
        {
            return;
        }
        if (data.ErrorCode != 0)
        {
            // The raw error code is appended to the localized text, so code 3 reads as the failure
            // string followed by "3".
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + data.ErrorCode);
            return;
        }
        SetHadDoCnt(data.HadDoCnt);
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }

    /// <summary>
    /// 查询今日已炼制次数的回应 (QUERY_LIANZHICOUNT)
    /// </summary>
    public void NotifyLianzhiCount(int errorCode, int hadDoCnt)
    {
        // A non-zero code is ignored without a hint, and the old count stays shown.
        if (errorCode == 0)
        {
            SetHadDoCnt(hadDoCnt);
        }
    }

    private void SetHadDoCnt(int hadDoCnt)
    {
        m_HadDoCnt = hadDoCnt;
        // The label is null until InitializeComponent has bound it, or when the prefab lacks it;
        // then only the field changes.
        if (m_LianZhiCount_Lbl != null)
        {
            m_LianZhiCount_Lbl.text = hadDoCnt.ToString();
        }
    }
}
