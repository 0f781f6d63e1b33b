using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 冥想奖励条
/// </summary>
public class MingXiangAwardBarUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MingXiangAwardBarUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MingXiangAwardBarUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MingXiangAwardBar;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_MINGXIANGAWARDBAR_PATH);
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
    /// 离开场景时关闭冥想收益条
    /// </summary>
    public static void CloseMingXiang()
    {
        if (Instance != null && Instance.isOpen())
        {
            Instance.Close();
        }
    }

    /// <summary>
    /// 冥想已得的经验和时间
    /// </summary>
    public int m_AwardExp;
    public int m_AwardTime;

    public void SetAwardInfo(int exp, int time)
    {
        m_AwardExp = exp;
        m_AwardTime = time;
        UILabel label = GetLabel("AwardLabel");
        if (label != null)
        {
            label.text = exp.ToString();
        }
    }
}
