using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟列表
/// </summary>
public class FightTeamListUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FightTeamListUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FightTeamListUI;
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
        LoadUIByPath(UIConst.UI_FIGHTTEAMLIST_PATH);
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

    /// <summary>
    /// 打开中的战盟列表
    /// </summary>
    public static FightTeamListUILogic Instance;

    /// <summary>
    /// 自己可以向别的战盟宣战 / 结盟 (战盟首领)
    /// </summary>
    public static bool CanDeclareWar
    {
        get { return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.Faction > 0 && Global.Data.roleData.BHZhiWu == 1; }
    }

    public static bool CanBeLeague
    {
        get { return CanDeclareWar; }
    }

    /// <summary>
    /// 搜索到的战盟
    /// </summary>
    public BangHuiListData m_ListData;

    public void DisplayZhanMengList(BangHuiListData data)
    {
        m_ListData = data;
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }
}
