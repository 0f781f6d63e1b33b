using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 梅兰之书
/// </summary>
public class MeiLanBookUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MeiLanBookUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MeiLanBookUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MeiLanBook;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_MEILANBOOK_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 当前的符文和幸运值
    /// </summary>
    public int m_FuWenID;
    public int m_LuckyValue;

    /// <summary>
    /// 换了一页符文: 重新读角色的符文和幸运值
    /// </summary>
    public void InitBook()
    {
        m_FuWenID = Global.Data.roleData.MeiLanFuWenId;
        m_LuckyValue = Global.Data.roleData.MeiLanLuckyValue;
    }

    /// <summary>
    /// 幸运值变化
    /// </summary>
    public void ProccessFuWenLuckyValue()
    {
        m_LuckyValue = Global.Data.roleData.MeiLanLuckyValue;
    }
}
