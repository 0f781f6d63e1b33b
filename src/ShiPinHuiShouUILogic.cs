using Mellalia.Contract.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 饰品回收
/// </summary>
public class ShiPinHuiShouUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShiPinHuiShouUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou;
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
        LoadUIByPath(UIConst.UI_SHIPINHUISHOU_PATH);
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
    /// 回收请求已发出、回复还没到
    /// </summary>
    public bool isRecoving = false;

    /// <summary>
    /// 最近一次回收的结果
    /// </summary>
    public ErrCode_OrnamentSys LastResult;

    /// <summary>
    /// 回收完成(结果码)：成功时清掉选中的饰品
    /// </summary>
    public void OnHuiShouOver(ErrCode_OrnamentSys result)
    {
        isRecoving = false;
        LastResult = result;
        if (result == ErrCode_OrnamentSys.eErrCode_Success)
        {
            GameObject effect = GetGameObject("HuiShouEffect");
            if (effect != null)
            {
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }
}
