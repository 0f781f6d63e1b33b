/*
 * Full-screen window whose InitializeComponent binds the level-up part's buttons, labels and
 * objects by the part's name constants, then sets the current tab and calls TabChange. It
 * registers under E_UiWindow_EquipForm, which is how the manager finds it to forward level-up
 * replies through ReturnLevelUp.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神格觉醒
/// </summary>
public class ShenGeJueXingUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    /// <summary>
    /// 升级页
    /// </summary>
    private ShenGeJueXingLevelUpPart m_LevelUpPart;

    public ShenGeJueXingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UiWindow_EquipForm;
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
        LoadUIByPath(UIConst.UI_SHENGEJUEXING_PATH);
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
        m_LevelUpPart = new ShenGeJueXingLevelUpPart();
        m_LevelUpPart.m_LevelUpBtn = GetTMButton(ShenGeJueXingLevelUpPart.n_LevelUpBtn);
        m_LevelUpPart.m_AutoLevelUpBtn = GetTMButton(ShenGeJueXingLevelUpPart.n_AutoLevelUpBtn);
        m_LevelUpPart.m_CurLevelLabel = GetLabel(ShenGeJueXingLevelUpPart.n_CurLevelLabel);
        m_LevelUpPart.m_NextLevelLabel = GetLabel(ShenGeJueXingLevelUpPart.n_NextLevelLabel);
        m_LevelUpPart.m_goldValue = GetLabel(ShenGeJueXingLevelUpPart.n_goldValue);
        m_LevelUpPart.m_zuanShiValue = GetLabel(ShenGeJueXingLevelUpPart.n_zuanShiValue);
        m_LevelUpPart.m_AutoLevelUpBtnLabel = GetLabel(ShenGeJueXingLevelUpPart.n_AutoLevelUpBtnLabel);
        m_LevelUpPart.m_maxLevelValue = GetLabel(ShenGeJueXingLevelUpPart.n_maxLevelValue);
        m_LevelUpPart.m_maxLevelDes = GetLabel(ShenGeJueXingLevelUpPart.n_maxlevelDes);
        m_LevelUpPart.m_levelAll = GetGameObject(ShenGeJueXingLevelUpPart.n_levelAll);
        m_LevelUpPart.m_levelEffect = GetGameObject(ShenGeJueXingLevelUpPart.n_levelEffect);
        m_LevelUpPart.m_levelUpXiaoHaoObj = GetGameObject(ShenGeJueXingLevelUpPart.n_levelUpXiaoHaoObj);
        m_LevelUpPart.m_ShengJiPropertyItem = GetGameObject(ShenGeJueXingLevelUpPart.n_ShengJiPropertyItem);
        m_LevelUpPart.m_LevelUpBtnRedPoint = GetGameObject(ShenGeJueXingLevelUpPart.n_LevelUpBtnRedPoint);
        m_LevelUpPart.m_AutoLevelUpBtnRedPoint = GetGameObject(ShenGeJueXingLevelUpPart.n_AutoLevelUpBtnRedPoint);
        m_LevelUpPart.m_AutoLevelUpKuang = GetGameObject(ShenGeJueXingLevelUpPart.n_AutoLevelUpKuang);
        m_LevelUpPart.m_ShengJiPropertyGrid = GetGrid(ShenGeJueXingLevelUpPart.n_ShengJiPropertyGrid);
        m_LevelUpPart.m_levelUpXiaoHaoArena = GetGameObject(ShenGeJueXingLevelUpPart.n_levelUpXiaoHaoArena);
        m_LevelUpPart.Init(aTmUIPanel.gameObject);
        ShenGeJueXingManager.CurTab = ShenGeJueXingTab.LevelUpPart;
        m_LevelUpPart.TabChange();
    }

    /// <summary>
    /// 升级成功 (GODHOODOPT 的回复)
    /// </summary>
    public void ReturnLevelUp()
    {
        // A reply arriving before the prefab has loaded finds no part and is dropped.
        if (m_LevelUpPart != null)
        {
            m_LevelUpPart.ReturnLevelUp();
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }
}
