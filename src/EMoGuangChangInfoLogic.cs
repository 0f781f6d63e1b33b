/*
 * Drives a non-fullscreen info window at the MainUIClose level, opened like the other windows,
 * which exposes its info panel object and keeps a remaining count shown on a label.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 恶魔广场信息
/// </summary>
public class EMoGuangChangInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public EMoGuangChangInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EMoGuangChangInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Closing an open instance first means Open always starts from a closed window.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_EMOGUANGCHANGINFO_PATH);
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

    /// <summary>
    /// 信息面板 (点任务栏时收起)
    /// </summary>
    public GameObject m_InfoPanel
    {
        get
        {
            // When no child named InfoPanel is found, falls back to the root object of aTmUIPanel;
            // the result is null only when both are missing.
            GameObject go = GetGameObject("InfoPanel");
            if (go == null && aTmUIPanel != null)
            {
                go = aTmUIPanel.gameObject;
            }
            return go;
        }
    }

    /// <summary>
    /// 剩余的装备 (宝箱) 数量
    /// </summary>
    public int m_LastEquipCount;

    public void RefreshLastEquipCount(int count)
    {
        // The count is stored even when the label can't be found.
        m_LastEquipCount = count;
        UILabel label = GetLabel("LastEquipCount");
        if (label != null)
        {
            label.text = count.ToString();
        }
    }
}
