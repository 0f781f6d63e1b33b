/*
 * Lists the guilds returned by a name search and reports whether the player may declare war or
 * form an alliance. Open stores the window in Instance so that the search reply can reach it, and
 * Close clears it again. After the layout loads, the row template is hidden and a search with an
 * empty name lists all guilds. The search button sends the trimmed input, and DisplayZhanMengList
 * rebuilds every row from the reply.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟列表: 各战盟 (名字, 等级, 人数, 首领, 战力); 按名字搜索 (CMD_SPR_SEARCH_BANGHUI_LIST, 空的名字是全部)
/// </summary>
public class FightTeamListUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_SearchInput = "SearchInput";
    private const string n_SearchBtn = "SearchBtn";
    private const string n_TeamGrid = "TeamGrid";
    private const string n_TeamItem = "TeamItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Level_Lbl = "Level_Lbl";
    private const string n_Member_Lbl = "Member_Lbl";
    private const string n_Leader_Lbl = "Leader_Lbl";
    private const string n_ZhanLi_Lbl = "ZhanLi_Lbl";

    private TMButton m_CloseBtn;
    private UIInput m_SearchInput;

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
        // Instance is set on every Open and cleared only in Close.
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
        m_SearchInput = GetUIInput(n_SearchInput);
        GetTMButton(n_SearchBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            Search(m_SearchInput.value.Trim());
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_TeamItem).SetActive(false);
        Search(string.Empty);
    }

    private void Search(string name)
    {
        // The payload is "roleID:name", e.g. "1001:" for the empty search sent on load.
        SendMessage(TCPGameServerCmds.CMD_SPR_SEARCH_BANGHUI_LIST, Global.Data.roleData.RoleID + ":" + name);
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
        // This requires membership of a guild (Faction above 0) and duty 1. Missing global or role
        // data gives false instead of throwing.
        get { return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.Faction > 0 && Global.Data.roleData.BHZhiWu == 1; }
    }

    public static bool CanBeLeague
    {
        // Alliance uses exactly the same test as declaring war.
        get { return CanDeclareWar; }
    }

    /// <summary>
    /// 搜索到的战盟
    /// </summary>
    public BangHuiListData m_ListData;

    public void DisplayZhanMengList(BangHuiListData data)
    {
        m_ListData = data;
        GameObject grid = GetGameObject(n_TeamGrid);
        TMTools.ClearAllChild(grid.transform);
        // The loop checks for null data and a null list first, so the grid is left empty instead
        // of failing.
        for (int i = 0; null != data && null != data.BangHuiItemDataList && i < data.BangHuiItemDataList.Count; i++)
        {
            BangHuiItemData item = data.BangHuiItemDataList[i];
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_TeamItem));
            // Each row is named after its guild ID, so the row can be traced back to its guild.
            go.name = item.BHID.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = item.BHName;
            GetLabel(n_Level_Lbl, go).text = item.QiLevel.ToString();
            GetLabel(n_Member_Lbl, go).text = item.TotalNum.ToString();
            GetLabel(n_Leader_Lbl, go).text = item.BZRoleName;
            GetLabel(n_ZhanLi_Lbl, go).text = item.TotalCombatForce.ToString();
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }
}
