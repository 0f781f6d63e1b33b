/*
 * Shows a title, an optional currency amount and a close button around another window. Open
 * records the window that is current at that moment as the owner, so the frame has to be opened
 * after that window. OnUILoadFinish fills in the title and currency, then runs
 * OnActionFinishCallBack. The close button closes the owner first and then the frame.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 公共界面: the basic title frame (title, currency and close button) that GameUIFrameLogic.OpenPublicUI
/// puts around a window. It belongs to the window that was open with title art when it opened.
/// </summary>
public class PublicUILogic : TMUIBase
{
    protected const string n_TitleLabel = "TitleLabel";
    protected const string n_TitleSprite = "TitleSprite";
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_HuoBiIcon = "HuoBiIcon";
    protected const string n_HuoBiNum = "HuoBiNum";

    /// <summary>
    /// 标题: a sprite name of the title art, or a text.
    /// </summary>
    public string TitleTexName = string.Empty;

    /// <summary>
    /// 是否使用飞入飞出动画
    /// </summary>
    public bool isUseTween = true;

    /// <summary>
    /// 打开完成后的回调
    /// </summary>
    public Action OnActionFinishCallBack = null;

    private UILabel m_TitleLabel;
    private UISprite m_TitleSprite;
    private TMButton m_CloseBtn;
    private UISprite m_HuoBiIcon;
    private UILabel m_HuoBiNum;

    private CostType m_CostType = CostType.None;
    private E_UIWindows_Type m_OwnerType = E_UIWindows_Type.NONE;

    public PublicUILogic()
    {
    }

    /// <summary>
    /// 显示的货币
    /// </summary>
    public CostType CostType
    {
        get { return m_CostType; }
        // Setting a currency redraws it at once; before the controls load, RefreshHuoBi returns
        // early and RefreshUI draws it later.
        set
        {
            m_CostType = value;
            RefreshHuoBi();
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PublicUI;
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
        // The owner is fixed here, and ClosePublic later closes that window.
        m_OwnerType = DalbeNo.GetCurOpenWindowType();
        base.Open();
        LoadUIByPath(UIConst.UI_PUBLIC_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_TitleLabel = GetLabel(n_TitleLabel);
        m_TitleSprite = GetSprite(n_TitleSprite);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_HuoBiIcon = GetSprite(n_HuoBiIcon);
        m_HuoBiNum = GetLabel(n_HuoBiNum);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI();
        if (OnActionFinishCallBack != null)
        {
            OnActionFinishCallBack();
        }
    }

    /// <summary>
    /// 刷新标题和货币
    /// </summary>
    public void RefreshUI()
    {
        // TitleTexName is given to both the sprite and the label, so whichever of them the prefab
        // has shows the title.
        if (m_TitleSprite != null)
        {
            m_TitleSprite.spriteName = TitleTexName;
        }
        if (m_TitleLabel != null)
        {
            m_TitleLabel.text = TitleTexName;
        }
        RefreshHuoBi();
    }

    private void RefreshHuoBi()
    {
        if (m_HuoBiNum == null || Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }
        // CostType.None hides the icon and the amount; otherwise the amount is the role's holding
        // of that cost type.
        bool show = m_CostType != CostType.None;
        m_HuoBiNum.gameObject.SetActive(show);
        if (m_HuoBiIcon != null)
        {
            m_HuoBiIcon.gameObject.SetActive(show);
            m_HuoBiIcon.spriteName = GameStoreBaseUILogic.GetMoneyTypeSpriteName((int)m_CostType);
        }
        if (show)
        {
            m_HuoBiNum.text = Global.GetRoleOwnNumByCostType((int)m_CostType).ToString();
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        ClosePublic();
    }

    /// <summary>
    /// 关闭公共界面和它所属的窗口
    /// </summary>
    public void ClosePublic()
    {
        TMUIBase win = GameUIFrameLogic.GetInstance().GetUIInstanceByType(m_OwnerType);
        if (win != null && win.isOpen())
        {
            // IsOnClose is set before DalbeNo.UI is called for the owner with isUseTween as both
            // tween flags; if the owner is not open, only this frame closes.
            win.IsOnClose = true;
            DalbeNo.UI(m_OwnerType, false, false, isUseTween, isUseTween);
        }
        if (isOpen())
        {
            Close();
        }
    }
}
