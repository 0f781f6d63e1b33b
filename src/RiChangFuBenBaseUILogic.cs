using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 日常副本
/// </summary>
public class RiChangFuBenBaseUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public RiChangFuBenBaseUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RiChangFuBenUI;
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
        LoadUIByPath(UIConst.UI_RICHANGFUBENBASE_PATH);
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
    /// 选中的副本页
    /// </summary>
    public int m_Index;

    /// <summary>
    /// 跳到副本 fubenID 的那一页
    /// </summary>
    public void JumpTo(int fubenID)
    {
        m_Index = fubenID;
    }

    public void SetIndex(int index)
    {
        m_Index = index;
    }
}
