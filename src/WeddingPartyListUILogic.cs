/*
 * Builds a top-level window listing wedding parties. When loading finishes, it hides the row
 * template and sends a query to the server. The reply arrives in ReturnServerInfo, which stores
 * the data, shows today's join count against the daily maximum, and shows an empty label when
 * there are no parties. It then rebuilds one row per party with the couple's names, the party
 * type, the player's own join count for that party, the party's attendance against the configured
 * total, and a join button that sends the host's RoleID.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Tools;
using UnityEngine;

/// <summary>
/// 婚宴列表: 今天的婚宴 (新郎和新娘, 婚宴的种类, 自己在这场吃过几次, 这场的人数), 参加一场; 今天已参加的次数
/// </summary>
public class WeddingPartyListUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_PartyGrid = "PartyGrid";
    private const string n_PartyItem = "PartyItem";
    private const string n_ManName_Lbl = "ManName_Lbl";
    private const string n_WoManName_Lbl = "WoManName_Lbl";
    private const string n_Type_Lbl = "Type_Lbl";
    private const string n_MyJoin_Lbl = "MyJoin_Lbl";
    private const string n_PartyJoin_Lbl = "PartyJoin_Lbl";
    private const string n_JoinBtn = "JoinBtn";

    private TMButton m_CloseBtn;

    public WeddingPartyListUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WeddingPartyList;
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
        LoadUIByPath(UIConst.UI_WEDDINGPARTYLIST_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The template is hidden before any clones are made, and each clone is switched on
        // separately.
        GetGameObject(n_PartyItem).SetActive(false);
        // The list stays empty until the reply reaches ReturnServerInfo.
        WeddingPartyManager.SEND_CMD_SPR_MARRY_PARTY_QUERY();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 服务器给的婚宴列表和今天已参加的次数
    /// </summary>
    public MarryPartyDataToClient PartyData;

    /// <summary>
    /// 婚宴列表到了
    /// </summary>
    public void ReturnServerInfo(MarryPartyDataToClient data)
    {
        PartyData = data;
        UILabel count = GetLabel("JoinCount_Lbl");
        if (count != null && data != null)
        {
            // For example, with 2 joins today and a daily maximum of 3, the label shows "2/3". A
            // null reply leaves the label unchanged.
            count.text = string.Format("{0}/{1}", data.playerTodayJoinCount, WeddingPartyManager.GetEveryOneEveryDayCanJoinMaxNum);
        }
        UILabel empty = GetLabel("Empty_Lbl");
        if (empty != null)
        {
            // The empty label is visible for a null reply, a null list or an empty list.
            empty.gameObject.SetActive(data == null || data.partyDataList == null || data.partyDataList.Count == 0);
        }

        GameObject grid = GetGameObject(n_PartyGrid);
        // Old rows are removed first, so each reply replaces the list instead of adding to it.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; data != null && data.partyDataList != null && i < data.partyDataList.Count; i++)
        {
            MarryPartyDataEX ex = data.partyDataList[i];
            MarryPartyData party = ex.partyData;
            // vo may be null for an unknown party type; the attendance total then shows 0.
            WeddingReceptionVO vo = WeddingPartyManager.GetWeddingPartyVO(party.PartyType);
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_PartyItem));
            // Each row is named after the host's RoleID.
            go.name = party.RoleID.ToString();
            go.SetActive(true);
            GetLabel(n_ManName_Lbl, go).text = party.ManName;
            GetLabel(n_WoManName_Lbl, go).text = party.WoManName;
            GetLabel(n_Type_Lbl, go).text = WeddingPartyManager.GetWeddingTypeName(party.PartyType);
            // This uses the per-party maximum, GetEveryOneEveryCanJoinMaxNum, not the daily
            // maximum used for the join count label.
            GetLabel(n_MyJoin_Lbl, go).text = string.Format("{0}/{1}", ex.playerPerPartyJoinCount, WeddingPartyManager.GetEveryOneEveryCanJoinMaxNum);
            GetLabel(n_PartyJoin_Lbl, go).text = string.Format("{0}/{1}", party.JoinCount, null != vo ? vo.TotalParticipation : 0);
            // The id is copied into a local variable so that each row's closure sends its own
            // party's RoleID.
            int roleID = party.RoleID;
            GetTMButton(n_JoinBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // This only sends a join request; the list is not changed here.
                WeddingPartyManager.SEND_CMD_SPR_MARRY_PARTY_JOIN(roleID);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
