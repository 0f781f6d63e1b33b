/*
 * Shows a small window previewing the next feature the player has not unlocked yet, with its
 * unlock condition text and a model panel that its button shows and HideModel hides. The static
 * OpenUI gate opens the shared window instance only when the preview feature itself is unlocked
 * and some locked feature remains. Open loads the layout, InitializeComponent binds the controls,
 * and OnUILoadFinish calls Show, which asks GongnengYugaoMgr for the next feature and closes the
 * window once none is left. GongnengYugaoMgr.UpdateIcons also calls Show while the window is open.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 功能预告
/// </summary>
public class GongNengYuGaoUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private const string n_ConditionLabel = "ConditionLabel";
    private const string n_ModelPanel = "ModelPanel";
    private const string n_ModelBtn = "ModelBtn";

    private TMButton m_CloseBtn;
    private UILabel m_ConditionLabel;
    private GameObject m_ModelPanel;

    /// <summary>
    /// 正在预告的功能
    /// </summary>
    public SystemOpenVO m_NextVO;

    public GongNengYuGaoUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GongNengYuGao;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // An already open window is closed first, so the open sequence below always starts from a
        // closed state.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_GONGNENGYUGAO_PATH);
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
        m_ConditionLabel = GetLabel(n_ConditionLabel);
        m_ModelPanel = GetGameObject(n_ModelPanel);
        TMButton modelBtn = GetTMButton(n_ModelBtn);
        if (modelBtn != null)
        {
            modelBtn.MouseLeftButtonUp = (go) =>
            {
                if (m_ModelPanel != null)
                {
                    m_ModelPanel.SetActive(true);
                }
            };
        }
        HideModel();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        Show();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 功能预告已开启且还有未开启的功能时打开预告
    /// </summary>
    public static void OpenUI()
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GongNengYuGao, false, false))
        {
            return;
        }
        if (GongnengYugaoMgr.GetNextGongNeng() == null)
        {
            return;
        }
        GongNengYuGaoUILogic ui = GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic;
        if (ui != null && !ui.isOpen())
        {
            ui.Open();
        }
    }

    /// <summary>
    /// 显示下一个将开启的功能和它的开启条件; 全部开启后关闭
    /// </summary>
    public void Show()
    {
        m_NextVO = GongnengYugaoMgr.GetNextGongNeng();
        if (m_NextVO == null)
        {
            Close();
            return;
        }
        if (m_ConditionLabel != null)
        {
            int needLevel = 0;
            int needTaskID = 0;
            int roleLevel = 0;
            // Called only to fill the ref outputs, and its result is ignored. For conditions that
            // set neither a level nor a task, both stay 0 when passed to the condition text.
            GongnengYugaoMgr.IsGongNengOpened((GongNengIDs)m_NextVO.ID, ref needLevel, ref needTaskID, ref roleLevel);
            m_ConditionLabel.text = UIHelper.GetGongNengOpenConditionStr((GongNengIDs)m_NextVO.ID, needLevel, needTaskID, roleLevel);
        }
    }

    /// <summary>
    /// 功能的模型预览正在显示
    /// </summary>
    public bool isShowModel()
    {
        return isOpen() && m_ModelPanel != null && m_ModelPanel.activeSelf;
    }

    public void HideModel()
    {
        if (m_ModelPanel != null)
        {
            m_ModelPanel.SetActive(false);
        }
    }
}
