using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精灵布阵
/// </summary>
public class PetBuZhenUI : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PetBuZhenUI()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PetBuZhen;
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
        LoadUIByPath(UIConst.UI_PETBUZHEN_PATH);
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
    /// 上阵的精灵变了
    /// </summary>
    public void RefreshUI()
    {
        UILabel countLabel = GetLabel("EquipCountLabel");
        if (countLabel != null)
        {
            countLabel.text = (AldaRix.GameEngine.Logic.Global.Data.equipPet != null ? AldaRix.GameEngine.Logic.Global.Data.equipPet.Count : 0).ToString();
        }
    }
}
