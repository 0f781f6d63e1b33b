/*
 * A non-fullscreen window for a newly obtained mount. It publishes itself through the static
 * Instance while open, so other code can set curMountsVO and call RefreshStaticUI.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 得到模型(坐骑)
/// </summary>
public class GetModelUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static GetModelUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public GetModelUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_GetModel;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Instance is set before the UI loads, and Close clears it on every close path, including
        // the close button.
        Instance = this;
        LoadUIByPath(UIConst.UI_GETMODEL_PATH);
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
        Close();
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 得到的坐骑
    /// </summary>
    public DuiHuanMountsVO curMountsVO;

    /// <summary>
    /// 显示得到的坐骑 (isMount 为坐骑, 否则为皮肤)
    /// </summary>
    public void RefreshStaticUI(bool isMount)
    {
        UILabel nameLabel = GetLabel("NameLabel");
        // The label is looked up on every call; nothing changes if the label is missing or
        // curMountsVO is null.
        if (nameLabel != null && curMountsVO != null)
        {
            nameLabel.text = curMountsVO.Name;
        }
    }
}
