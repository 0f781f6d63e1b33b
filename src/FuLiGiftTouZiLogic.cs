using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 投资礼包
/// </summary>
public class FuLiGiftTouZiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FuLiGiftTouZiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftTouZi;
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
        LoadUIByPath(UIConst.UI_FULIGIFTTOUZI_PATH);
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
    /// 投资总额和已领取奖励的位标记
    /// </summary>
    public int m_TotalInvestNum;
    public int m_AwardBitMask;

    public void OnGetAwardInfo(int totalInvestNum, int awardBitMask)
    {
        m_TotalInvestNum = totalInvestNum;
        m_AwardBitMask = awardBitMask;
    }
}
