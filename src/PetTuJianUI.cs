using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精灵图鉴
/// </summary>
public class PetTuJianUI : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PetTuJianUI()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UiWindows_TuJianBody;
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
        LoadUIByPath(UIConst.UI_PETTUJIAN_PATH);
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
    /// 图鉴变了: 打开中的图鉴重新显示 (isReset 时回到第一页)
    /// </summary>
    public static void Refresh(bool isReset)
    {
        PetTuJianUI ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UiWindows_TuJianBody) as PetTuJianUI;
        if (ui != null && ui.isOpen())
        {
            SetRole3DModalIsVisible(true);
        }
    }

    /// <summary>
    /// 显示或隐藏精灵模型 (弹出提示时隐藏)
    /// </summary>
    public static void SetRole3DModalIsVisible(bool visible)
    {
        PetTuJianUI ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UiWindows_TuJianBody) as PetTuJianUI;
        if (ui == null || !ui.isOpen())
        {
            return;
        }
        GameObject modal = ui.GetGameObject("Role3DModal");
        if (modal != null)
        {
            modal.SetActive(visible);
        }
    }
}
