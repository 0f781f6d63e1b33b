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

    private TMButton m_CloseBtn;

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
    /// 查询炼制信息的回应
    /// </summary>
    public void NotifyLianzhiResult(QueryLianZhiData data)
    {
        if (data == null)
        {
            return;
        }
        m_HadDoCnt = data.HadDoCnt;
    }

    /// <summary>
    /// 炼制的回应: 错误码为 0 时记下已炼制次数
    /// </summary>
    public void NotifyLianzhiCount(int errorCode, int hadDoCnt)
    {
        if (errorCode != 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + errorCode);
            return;
        }
        m_HadDoCnt = hadDoCnt;
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
}
