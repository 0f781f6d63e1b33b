/*
 * Full-screen window that only closes through CloseByPublicUI. Open closes any open copy, then
 * loads and shows UIConst.UI_BANGGONGFULI_PATH. The static IsBangGongFuLiOpen check needs no open
 * window.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 帮贡翻翻翻
/// </summary>
public class BangGongFuLiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BangGongFuLiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BangGongFuLi;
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
        LoadUIByPath(UIConst.UI_BANGGONGFULI_PATH);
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
    /// 帮贡翻翻翻开放: the role is in a guild and the feature is switched on.
    /// </summary>
    public static bool IsBangGongFuLiOpen()
    {
        // Both checks must pass. Example: Faction 12 with BangGongFuLiSwitch 0 is closed, and
        // Faction 0 with the switch at 1 is also closed.
        return Global.Data.roleData.Faction > 0 && ConfigSystemParam.GetSystemParamIntNumByName("BangGongFuLiSwitch") > 0;
    }
}
