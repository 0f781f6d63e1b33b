using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 婚宴列表
/// </summary>
public class WeddingPartyListUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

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
            count.text = string.Format("{0}/{1}", data.playerTodayJoinCount, WeddingPartyManager.GetEveryOneEveryDayCanJoinMaxNum);
        }
        UILabel empty = GetLabel("Empty_Lbl");
        if (empty != null)
        {
            empty.gameObject.SetActive(data == null || data.partyDataList == null || data.partyDataList.Count == 0);
        }
    }
}
