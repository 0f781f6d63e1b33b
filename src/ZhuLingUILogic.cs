using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 注灵
/// </summary>
public class ZhuLingUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ZhuLingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ZhuLing;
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
        LoadUIByPath(UIConst.UI_ZHULING_PATH);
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
    /// 铸灵请求发出、回复还没到
    /// </summary>
    public bool isZhuLingLock = false;

    /// <summary>
    /// 自动铸灵中
    /// </summary>
    public bool IsAuto = false;

    /// <summary>
    /// 开关自动铸灵
    /// </summary>
    public void SetIsAuto(bool auto)
    {
        IsAuto = auto;
        GameObject light = GetGameObject("AutoLight");
        if (light != null)
        {
            light.SetActive(auto);
        }
    }

    /// <summary>
    /// 铸灵值变了：刷新显示；playEffect 时播特效
    /// </summary>
    public void RefreshUI(bool playEffect)
    {
        UILabel lbl = GetLabel("ZhuLingValue_Lbl");
        if (lbl != null)
        {
            lbl.text = Global.Data.roleData.WingZhuLingValue.ToString();
        }
        if (playEffect)
        {
            GameObject effect = GetGameObject("ZhuLingEffect");
            if (effect != null)
            {
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 翅膀或背包变了：重新计算翅膀(铸灵)的红点
    /// </summary>
    public static void SetAvtivityTips()
    {
        ActivityTipManager.ChiBangUpTip();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI(false);
    }
}
