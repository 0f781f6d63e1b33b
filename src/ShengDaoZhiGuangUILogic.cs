/*
 * A full-screen window that only loads its prefab and wires a close button. Whether the feature is
 * available comes from a system parameter read by IsShengDaoZhiGuangOpen.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 圣道之光
/// </summary>
public class ShengDaoZhiGuangUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShengDaoZhiGuangUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShengDaoZhiGuang;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // Set before base.Open runs, matching the NormalFullScreen level returned above.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHENGDAOZHIGUANG_PATH);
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
        // Closes through CloseByPublicUI rather than Close, as the other full-screen windows in
        // this document do.
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 圣道之光开放 (switched on by a system parameter)
    /// </summary>
    public static bool IsShengDaoZhiGuangOpen()
    {
        // Any value above 0 counts as open; 0 or a negative value counts as closed.
        return ConfigSystemParam.GetSystemParamIntNumByName("ShengDaoZhiGuangSwitch") > 0;
    }
}
