/*
 * Shows a boss's speech line in a small window and closes it when that boss dies. The static
 * BossSay stores the boss and talk ID on the window instance before opening it. ShowSay runs both
 * right away and from OnUILoadFinish, so the text appears whether or not the layout has loaded
 * yet. ClossBossSay closes the window only for the boss currently speaking.
 */
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// Boss说话
/// </summary>
public class BossSayUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BossSayUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BossSay;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_BOSSSAY_PATH);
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
        Close();
    }

    private const string n_SayLabel = "SayLabel";

    /// <summary>
    /// 说话的Boss
    /// </summary>
    private int m_BossRoleID = -1;
    /// <summary>
    /// -1 means no talk is set; ShowSay then leaves the label unchanged.
    /// </summary>
    private int m_TalkID = -1;

    /// <summary>
    /// Boss说话: the boss (role id) says the talk text talkID.
    /// </summary>
    public static void BossSay(int bossRoleID, int talkID)
    {
        // Returns without effect when the window instance is not available.
        BossSayUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossSay) as BossSayUILogic;
        if (logic == null)
        {
            return;
        }
        logic.m_BossRoleID = bossRoleID;
        logic.m_TalkID = talkID;
        // An already-open window is not reopened; only its text changes.
        if (!logic.isOpen())
        {
            logic.Open();
        }
        logic.ShowSay();
    }

    /// <summary>
    /// Boss死亡: its talk closes.
    /// </summary>
    public static void ClossBossSay(int bossRoleID)
    {
        BossSayUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossSay) as BossSayUILogic;
        // Another boss's death leaves the current talk open.
        if (logic != null && logic.isOpen() && logic.m_BossRoleID == bossRoleID)
        {
            logic.Close();
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowSay();
    }

    private void ShowSay()
    {
        UILabel label = GetLabel(n_SayLabel);
        if (label != null && m_TalkID >= 0)
        {
            // The key is built from the ID; for example, talk 3 reads "STR_BOSSSAY_3".
            label.text = TMLocalization.Get("STR_BOSSSAY_" + m_TalkID);
        }
    }
}
