/*
 * Builds a full-screen window showing the crown level and the ShengWang value from the role's
 * common parameters, with a button that sends an upgrade request. The window does not change after
 * a click. It changes when OnCrownUpgradeResponse is called, which re-reads both values and
 * replays the upgrade effect. The nested enum lists the numeric result codes of an upgrade.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 王冠
/// </summary>
public class WangGuanUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WangGuanUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_WangGuan;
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
        LoadUIByPath(UIConst.UI_WANGGUAN_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The button lookup is not checked for null, so the layout must contain UpgradeBtn.
        GetTMButton("UpgradeBtn").MouseLeftButtonUp = OnUpgradeBtnClick;
        RefreshCrown();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 提升王冠(回复 ReputationCrownUpgradeResponse)
    /// </summary>
    private void OnUpgradeBtnClick(GameObject go)
    {
        // This only sends the request; the labels update in OnCrownUpgradeResponse.
        GameInstance.Game.SpriteReputationCrownUpgrade();
    }

    /// <summary>
    /// 王冠的等级和角色的声望
    /// </summary>
    private void RefreshCrown()
    {
        GetLabel("CrownLevel_Lbl").text = Global.Data.roleData.ReputationCrownLevel.ToString();
        GetLabel("ShengWang_Lbl").text = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang).ToString();
    }

    /// <summary>
    /// 王冠升级的结果码(服务器的第一个字段)
    /// </summary>
    public enum ReputationCrownResultCode
    {
        /// <summary>
        /// The values are explicit because they are compared with the number the server sends;
        /// renumbering them changes their meaning.
        /// </summary>
        RCRC_SUCCESS = 0,
        RCRC_LACK = 1,
        RCRC_LEVEL_LIMIT_MAX = 2,
        RCRC_DATA_INVALID = 3,
    }

    /// <summary>
    /// 王冠升级成功(等级已加一)：刷新等级并播特效
    /// </summary>
    public void OnCrownUpgradeResponse()
    {
        RefreshCrown();
        GameObject effect = GetGameObject("UpgradeEffect");
        if (effect != null)
        {
            // Switching the effect off and then on restarts it on every successful upgrade.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
