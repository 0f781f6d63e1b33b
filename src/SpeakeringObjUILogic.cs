/*
 * A small window shown while the player is speaking. SetSpeakeringObjState opens it through
 * DalbeNo.UI when speaking starts and no open instance exists, then shows or hides its panel. Open
 * publishes the window in Instance, and Close clears Instance before the base close, so static
 * callers see null once the window is gone.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 音量显示
/// </summary>
public class SpeakeringObjUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static SpeakeringObjUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SpeakeringObjUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SpeakeringObj;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // An already open window is closed first, which also clears Instance before it is set
        // again below.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        Instance = this;
        LoadUIByPath(UIConst.UI_SPEAKERINGOBJ_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 正在说话 (录音) 的提示
    /// </summary>
    public static void SetSpeakeringObjState(bool speaking)
    {
        // Only the start of speaking opens the window; a stop never opens it and only hides the
        // panel if the window exists.
        if (speaking && (Instance == null || !Instance.isOpen()))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SpeakeringObj, true, false, true, true);
        }
        // When Instance or its panel is missing, the state change is dropped.
        if (Instance != null && Instance.aTmUIPanel != null)
        {
            Instance.aTmUIPanel.gameObject.SetActive(speaking);
        }
    }
}
