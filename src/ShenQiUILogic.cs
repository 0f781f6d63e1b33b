using TMAudio;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神器
/// </summary>
public class ShenQiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShenQiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenQiUI;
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
        LoadUIByPath(UIConst.UI_SHENQI_PATH);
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
    /// 神器升级请求发出后、回复到达前为 true
    /// </summary>
    public bool IsWaitingUpdate = false;

    /// <summary>
    /// 神器升级的回复：upgraded 为 true 时升了一级(结果 0)，否则只是进度增加(结果 1)
    /// </summary>
    public void HandleShenQiUpdate(bool upgraded)
    {
        IsWaitingUpdate = false;
        GameObject effect = GetGameObject(upgraded ? "UpSuccessEffect" : "UpEffect");
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
        if (upgraded)
        {
            TMAudioManager.Instance.PlaySound("HUD_Player_BadgeUpgrade", 1);
        }
    }
}
