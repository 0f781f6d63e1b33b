/*
 * Shows a grid of servers from Global.Data.ServerData, either the whole list or, after
 * ChooseMyFriendState, the RecordServerInfos list, and reports choices through the static
 * DPSelectedItem handler. Clicking a row raises ID 2 with that server and closes the window, and
 * the refresh button raises ID 3 with no data. m_ShowMyFriend picks the list, ShowMyFriend redraws
 * only while it is set, and Close clears it so the next open starts on the full list.
 */
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 选服
/// </summary>
public class SelectServerLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SelectServerLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SelectServer;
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
        LoadUIByPath(UIConst.UI_SELECTSERVER_PATH);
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

    private const string n_ServerGrid = "ServerGrid";
    private const string n_ServerItem = "ServerItem";
    private const string n_ServerName = "ServerName";
    private const string n_RefreshBtn = "RefreshBtn";
    private const string n_MyFriendBtn = "MyFriendBtn";

    /// <summary>
    /// 选服回调 (LoginLogic): ID 2 a server was chosen (Data the BuffServerInfo), ID 3 refresh (the
    /// zones with the player's roles and the whole list are fetched again and the list reopens).
    /// </summary>
    public static DPSelectedItemEventHandler DPSelectedItem = null;

    private bool m_ShowMyFriend = false;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        TMButton refresh = GetTMButton(n_RefreshBtn);
        if (refresh != null)
        {
            // The refresh and friend buttons are wired each time the layout finishes loading, and
            // a missing button is simply skipped.
            refresh.MouseLeftButtonUp = (GameObject go) => { Raise(3, null); };
        }
        TMButton myFriend = GetTMButton(n_MyFriendBtn);
        if (myFriend != null)
        {
            myFriend.MouseLeftButtonUp = (GameObject go) => { ChooseMyFriendState(); };
        }
        ShowServers();
    }

    private void ShowServers()
    {
        UIGrid grid = GetGrid(n_ServerGrid);
        GameObject item = GetGameObject(n_ServerItem);
        XuanFuServerData data = Global.Data != null ? Global.Data.ServerData : null;
        // Without a grid, a template row or server data, nothing is drawn and the old rows stay as
        // they were.
        if (grid == null || item == null || data == null)
        {
            return;
        }
        // The template row stays hidden and is cloned once for each server; old clones are
        // destroyed first, so a redraw never duplicates rows.
        item.SetActive(false);
        NGUITools.DestroyGridChild(grid);
        List<BuffServerInfo> servers = m_ShowMyFriend ? data.RecordServerInfos : data.ServerInfos;
        for (int i = 0; i < servers.Count; i++)
        {
            BuffServerInfo info = servers[i];
            if (info == null)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.name = n_ServerItem + info.nServerID;
            row.SetActive(true);
            UILabel name = GetLabel(n_ServerName, row);
            if (name != null)
            {
                name.text = info.strServerName;
            }
            // info is declared inside the loop body, so each row's handler keeps its own server.
            UIEventListener.Get(row).onClick = (GameObject go) =>
            {
                Raise(2, info);
                // Raise runs before Close, so the handler receives the server while the window is
                // still open.
                Close();
            };
        }
        grid.Reposition();
    }

    private void Raise(int id, object data)
    {
        // With no handler set, server clicks and refreshes are dropped.
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = id, Data = data });
        }
    }

    /// <summary>
    /// 只看有角色的服务器 (the "my friends / my roles" page)
    /// </summary>
    public void ChooseMyFriendState()
    {
        m_ShowMyFriend = true;
        ShowServers();
    }

    /// <summary>
    /// 好友所在服务器 (after the platform friends arrived)
    /// </summary>
    public void ShowMyFriend()
    {
        if (m_ShowMyFriend)
        {
            ShowServers();
        }
    }

    public override void Close()
    {
        // Reset before base.Close, so the next open shows the whole server list.
        m_ShowMyFriend = false;
        base.Close();
    }
}
