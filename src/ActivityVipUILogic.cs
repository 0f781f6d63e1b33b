using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// VIP活动
/// </summary>
public class ActivityVipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ActivityVipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_VipActivityUIlogic;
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
        LoadUIByPath(UIConst.UI_ACTIVITYVIP_PATH);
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

    private int m_CurrentID = 0;

    /// <summary>
    /// 当前选中的Boss (activity id)
    /// </summary>
    public int CurrentID
    {
        get { return m_CurrentID; }
        set { m_CurrentID = value; }
    }

    /// <summary>
    /// Boss数量: the altar at index on mapCode.
    /// </summary>
    public void SetBossNumber(int index, int mapCode)
    {
        UILabel label = GetLabel("BossNumLabel");
        if (label != null)
        {
            label.text = index.ToString();
        }
    }
}
