using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 面对面交易
/// </summary>
public class P2PTradeUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static P2PTradeUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public P2PTradeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_P2PTrade;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_P2PTRADE_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 交易的对方
    /// </summary>
    public int m_OtherRoleID;

    public void InitOtherRoleInfo(int otherRoleID)
    {
        m_OtherRoleID = otherRoleID;
    }

    /// <summary>
    /// 交易的物品变了 (Global.Data 里的交易数据)
    /// </summary>
    public void RefreshExchangeData()
    {
        UILabel label = GetLabel("OtherRoleLabel");
        if (label != null)
        {
            label.text = m_OtherRoleID.ToString();
        }
    }

    /// <summary>
    /// 交易结束: 关闭
    /// </summary>
    public static void CloseP2PTrade()
    {
        P2PTradeUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }
}
