/*
 * Castle war tip window. Open reloads it from UIConst.UI_CASTLEWARTIP_PATH, CloseBtn closes it,
 * and ShowCastleEatTipsUI writes the gold amount and a formatted time into its labels.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 罗兰城战提示
/// </summary>
public class CastleWarTipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public CastleWarTipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_CastleWarEatTipsUI;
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
        base.Open();
        LoadUIByPath(UIConst.UI_CASTLEWARTIP_PATH);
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
    /// 罗兰城战吃鸡提示: the colour side, the gold gained and the time.
    /// </summary>
    public void ShowCastleEatTipsUI(int color, int jinbi, long time)
    {
        UILabel label = GetLabel("TipLabel");
        if (label != null)
        {
            // Each missing label is skipped on its own, so a prefab without TimeLabel still shows
            // the gold number.
            label.text = jinbi.ToString();
        }
        UILabel timeLabel = GetLabel("TimeLabel");
        if (timeLabel != null)
        {
            // Global.GetTimeStrBySecEx turns the long time value into display text.
            timeLabel.text = Global.GetTimeStrBySecEx(time);
        }
    }
}
