using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 魂器
/// </summary>
public class HunQiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HunQiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HunQiSystem;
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
        LoadUIByPath(UIConst.UI_HUNQI_PATH);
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
    /// 魂器的等级、星级、经验和阶
    /// </summary>
    public int m_Level;
    public int m_Star;
    public int m_Exp;
    public int m_Stage;

    public void RefreshRoleHunQi(int level, int star, int exp, int stage)
    {
        m_Level = level;
        m_Star = star;
        m_Exp = exp;
        m_Stage = stage;
    }

    /// <summary>
    /// 魂器升级的结果
    /// </summary>
    public void HunQiUpCallBack(int level, int star, int exp, int stage)
    {
        RefreshRoleHunQi(level, star, exp, stage);
    }
}
