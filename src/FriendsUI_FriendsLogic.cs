/*
 * Full-screen friends window. It loads its prefab, wires the close and request buttons, and hosts
 * a FriendsPartPage fixed to the friend type. On load the page gets its search and remove
 * handlers, and then the list and the request red point are built from Global.Data. Later, while
 * the window is open, FriendsManager.RefreshFriendsUI calls RefreshData and
 * RefreshFriendRequestRedPoint. A removal goes through a confirm box and then SpriteRemoveFriend;
 * this window never edits the list itself.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 好友: 好友名单 (FriendsPartPage, 类型0), 搜索加好友, 移除, 打开好友申请列表
/// </summary>
public class FriendsUI_FriendsLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_FriendsPartPage = "FriendsPartPage";
    private const string n_RequestBtn = "RequestBtn";

    private TMButton m_CloseBtn;
    private TMButton m_RequestBtn;
    private FriendsPartPage page;

    /// <summary>
    /// Key (FriendData.DbID) of the row that is waiting for the remove confirmation.
    /// </summary>
    private long DbID = 0;

    public FriendsUI_FriendsLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FriendUIFriends;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing an already open window first makes Open reload the prefab from the start.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FRIENDSUI_FRIENDS_PATH);
        OpenForm();
    }

    /// <summary>
    /// If loading fails, the window closes and no fields are set. The page is looked up without a
    /// null check, so the prefab must contain a FriendsPartPage object that has that component.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_RequestBtn = GetTMButton(n_RequestBtn);
        if (m_RequestBtn != null)
        {
            m_RequestBtn.MouseLeftButtonUp = OnRequestBtnClick;
        }
        page = GetGameObject(n_FriendsPartPage).GetComponent<FriendsPartPage>();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // PageType is set before InitTextInPrefabs because the title is chosen from it.
        page.PageType = FriendsManager.FRIEND_TYPE_FRIEND;
        page.InitTextInPrefabs();
        page.SearchEventHandler = new DPSelectedItemEventHandler(SearchEventHandler);
        page.ShowConfirmWinCallback = new DPSelectedItemEventHandler((s, e) =>
        {
            // 好友名单只有移除 (Flag 0)
            DbID = e.MyID;
            // The confirm callback reads the field at confirm time. A second remove click made
            // before confirming therefore replaces the row that gets removed.
            DalbeNo.MessageBox(TMLocalization.Get("STR_QUEDINGYAOJIANGGAIYONG352"), (GameObject btn) =>
            {
                GameInstance.Game.SpriteRemoveFriend(DbID);
            }, null);
        });
        RefreshData();
        RefreshFriendRequestRedPoint();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private void OnRequestBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUIRequestList, true, false, true, true, null);
    }

    private void SearchEventHandler(object sender, DPSelectedItemEventArgs e)
    {
        // Opens the search window first and then looks it up. SetData, which asks for a friend
        // search, is called only if the window is open by then.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearch, true, false, true, true, null);
        FriendsUI_SearchLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearch) as FriendsUI_SearchLogic;
        if (logic != null && logic.isOpen())
        {
            logic.SetData(FriendsSearchResultDataSource.SearchFriends);
        }
    }

    /// <summary>
    /// 按 Global.Data.FriendDataList 重建好友名单
    /// </summary>
    public void RefreshData()
    {
        // Before loading finishes, page is null and this call does nothing.
        if (page != null)
        {
            page.RefreshItemsListPerpage(false);
        }
    }

    /// <summary>
    /// 好友申请按钮上的红点: 有待处理的申请时显示
    /// </summary>
    public void RefreshFriendRequestRedPoint()
    {
        GameObject redPoint = GetGameObject("RequestRedPoint");
        if (redPoint != null)
        {
            // Shown when FriendApplyList has at least one entry; a null list counts as empty.
            redPoint.SetActive(Global.Data.FriendApplyList != null && Global.Data.FriendApplyList.Count > 0);
        }
    }
}
