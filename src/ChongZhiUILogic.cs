using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 充值
/// </summary>
public class ChongZhiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChongZhiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChongZhi;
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
        LoadUIByPath(UIConst.UI_CHONGZHI_PATH);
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
    /// 打开的分页 (0 charge, 1 first charge)
    /// </summary>
    public static int curType = 0;

    private bool m_FirstCharged = false;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        OpenUI(curType);
    }

    /// <summary>
    /// 切换分页
    /// </summary>
    public void OpenUI(int type)
    {
        curType = type;
        GameObject chargePage = GetGameObject("ChargePage");
        if (chargePage != null)
        {
            chargePage.SetActive(type == 0);
        }
        GameObject firstPage = GetGameObject("FirstChargePage");
        if (firstPage != null)
        {
            firstPage.SetActive(type == 1);
        }
    }

    /// <summary>
    /// 首充信息
    /// </summary>
    public void NotifyFirstChargeInfo(bool charged, int state, string itemInfo)
    {
        m_FirstCharged = charged;
        UILabel label = GetLabel("FirstChargeLabel");
        if (label != null)
        {
            label.text = itemInfo;
        }
    }

    /// <summary>
    /// 购买成功 (the charge item level)
    /// </summary>
    public void HandleBought(int level)
    {
        OpenUI(curType);
    }
}
