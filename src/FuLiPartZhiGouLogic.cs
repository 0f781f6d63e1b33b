using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 直购
/// </summary>
public class FuLiPartZhiGouLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FuLiPartZhiGouLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou;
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
        LoadUIByPath(UIConst.UI_FULIPARTZHIGOU_PATH);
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
    /// 每日直购是否开放 (收到的礼包列表不为空)
    /// </summary>
    public static bool IsZhiGouOpen = true;

    /// <summary>
    /// 今日的直购礼包
    /// </summary>
    public DailyZhiGouGiftInfoList m_GiftList;

    /// <summary>
    /// 有免费礼包可领
    /// </summary>
    public bool m_IsGiftFree;

    public void NotifyGiftList(DailyZhiGouGiftInfoList list)
    {
        m_GiftList = list;
        IsZhiGouOpen = list != null;
    }

    public void NotifyGiftFree(bool isFree)
    {
        m_IsGiftFree = isFree;
    }

    /// <summary>
    /// 平台支付的结果: 成功时重新取礼包
    /// </summary>
    public void PaySuccessCallBack(bool success, int zhiGouID, string jsonMsg)
    {
        if (!success)
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
}
