using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 外观回收
/// </summary>
public class WaiGuanHuiShouUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WaiGuanHuiShouUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_HuiShou;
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
        LoadUIByPath(UIConst.UI_WAIGUANHUISHOU_PATH);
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
    /// 回收成功后清空的选择(物品 DbID)
    /// </summary>
    public List<long> SelectedDbIDs = new List<long>();

    /// <summary>
    /// 外观回收成功：清掉选择，播特效
    /// </summary>
    public void WaiGuanHuiShouS2C()
    {
        SelectedDbIDs.Clear();
        GameObject effect = GetGameObject("HuiShouEffect");
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
