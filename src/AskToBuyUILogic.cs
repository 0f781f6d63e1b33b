using Server.Data;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 求购
/// </summary>
public class AskToBuyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public AskToBuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Trade_AskToBuy;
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
        LoadUIByPath(UIConst.UI_ASKTOBUY_PATH);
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

    private CMD_SPR_REQUESTBUY_GOODLIST_S2C m_AskGoodList;

    /// <summary>
    /// 打开的求购界面
    /// </summary>
    public static AskToBuyUILogic Instance
    {
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_AskToBuy) as AskToBuyUILogic; }
    }

    /// <summary>
    /// 求购列表 (the server's list of asked-for goods)
    /// </summary>
    public void InitAskItemList(CMD_SPR_REQUESTBUY_GOODLIST_S2C resp)
    {
        m_AskGoodList = resp;
    }

    /// <summary>
    /// 出售给求购者成功: the sold entry leaves the list, so the window closes.
    /// </summary>
    public void ProccessSellCallBack()
    {
        m_AskGoodList = null;
        Close();
    }
}
