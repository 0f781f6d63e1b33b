using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 特权
/// </summary>
public class BinFenBossTeQuanLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BinFenBossTeQuanLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_TeQuanBoss;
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
        LoadUIByPath(UIConst.UI_BINFENBOSSTEQUAN_PATH);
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
    /// 特权Boss配置 (sent by the server)
    /// </summary>
    public static ColorfulBossTable bossData = null;

    /// <summary>
    /// 特权Boss的静态内容
    /// </summary>
    public void InitStatic()
    {
        UILabel label = GetLabel("BossLabel");
        if (label != null)
        {
            label.gameObject.SetActive(bossData != null);
        }
    }
}
