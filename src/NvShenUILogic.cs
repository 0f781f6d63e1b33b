using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 女神
/// </summary>
public class NvShenUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NvShenUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NvShen;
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
        LoadUIByPath(UIConst.UI_NVSHEN_PATH);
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
    /// 女神祝福的刷新 (服务器字段原样)
    /// </summary>
    public string[] m_BlessFields;

    /// <summary>
    /// 赞美女神的结果
    /// </summary>
    public int m_PariseCount;
    public int m_PariseTotal;
    public int m_PariseResult;
    public bool m_IsPariseFree;
    public long m_PariseTicks;

    public void HandleBlessFlush(string[] fields)
    {
        m_BlessFields = fields;
    }

    public void HandleGoddessParise(int result, int count, int total, bool isFree, long ticks)
    {
        m_PariseResult = result;
        m_PariseCount = count;
        m_PariseTotal = total;
        m_IsPariseFree = isFree;
        m_PariseTicks = ticks;
    }
}
