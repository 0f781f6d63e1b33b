using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 英雄远征(圣盾)
/// </summary>
public class HolyShieldUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HolyShieldUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HolyShield;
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
        LoadUIByPath(UIConst.UI_HOLYSHIELD_PATH);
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
    /// 圣盾等级和经验
    /// </summary>
    public int m_Level;
    public int m_Exp;

    /// <summary>
    /// 自动升级中
    /// </summary>
    public bool m_IsAuto;

    /// <summary>
    /// 等待服务器回复时锁住按钮
    /// </summary>
    public bool m_IsLock;

    public void RefreshUI(int level, int exp)
    {
        m_Level = level;
        m_Exp = exp;
    }

    public void SetIsAuto(bool isAuto)
    {
        m_IsAuto = isAuto;
    }

    public void SetLock(bool isLock)
    {
        m_IsLock = isLock;
    }
}
