using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 首充
/// </summary>
public class FuLiGiftShouChongLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FuLiGiftShouChongLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong;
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
        LoadUIByPath(UIConst.UI_FULIGIFTSHOUCHONG_PATH);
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
    /// 首充活动数据和首充奖励状态 (服务器字段原样)
    /// </summary>
    public string[] m_Fields;
    public string[] m_FirstFields;

    public void ReSetUIByCommd(string[] fields, bool isInit)
    {
        m_Fields = fields;
    }

    public void ReSetFistUIByCommd(string[] fields)
    {
        m_FirstFields = fields;
    }
}
