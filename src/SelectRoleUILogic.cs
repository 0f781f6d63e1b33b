/*
 * Keeps the account's roles in m_Roles, parsed by AddRoleList, and after every change
 * ShowRoleListBox redraws one grid row for each role that is not marked removed. Deleted roles
 * stay in the list with bRemoved set, so positions, m_SelectIndex and the row click handlers keep
 * pointing at the same entries, and a cancelled delete only clears the flag. Clicking a row
 * selects it and asks the server for that role's worn goods. Entering, creating and deleting act
 * on the current selection through the session or the role manager window.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 选择角色: the account's roles on the chosen server (ROLE_LIST, 81: fields[1] holds the roles,
/// '|' between roles, '$' between a role's fields: id, sex, occupation, name, level). Entering the
/// game sends INIT_GAME with the chosen role; the create and delete buttons hand over to the role
/// manager.
/// </summary>
public class SelectRoleUILogic : TMUIBase
{
    /// <summary>
    /// 角色列表中的一个角色
    /// </summary>
    public class RoleInfo
    {
        public int nID;
        public int nSex;
        public int nOccupation;
        public string strName = string.Empty;
        public int nLevel;

        /// <summary>
        /// 已删除 (waiting in the recycle bin)
        /// </summary>
        public bool bRemoved;
    }

    /// <summary>
    /// 取角色穿戴 (its reply is 513)
    /// </summary>
    private const int CMD_GETROLEUSINGGOODSDATALIST = 513;

    private const string n_RoleGrid = "RoleGrid";
    private const string n_RoleItem = "RoleItem";
    private const string n_RoleName = "RoleName";
    private const string n_RoleLevel = "RoleLevel";
    private const string n_RoleSelect = "RoleSelect";
    private const string n_EnterBtn = "EnterBtn";
    private const string n_CreateBtn = "CreateBtn";
    private const string n_DeleteBtn = "DeleteBtn";

    /// <summary>
    /// 要删除的角色 (set when the delete button is pressed)
    /// </summary>
    public RoleInfo m_DeleteRoleInfo = null;

    /// <summary>
    /// Every role received, including the ones marked removed; rows are built only for the others.
    /// </summary>
    private List<RoleInfo> m_Roles = new List<RoleInfo>();
    /// <summary>
    /// Index into m_Roles that counts removed entries; it may point at a removed role until the
    /// next ShowRoleListBox moves it.
    /// </summary>
    private int m_SelectIndex = 0;
    private RoleData4Selector m_SelectRoleData = null;

    public SelectRoleUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SelectRoleUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// An open window is closed first, then the layout is loaded and the form opened again.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SELECTROLE_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        TMButton enter = GetTMButton(n_EnterBtn);
        if (enter != null)
        {
            enter.MouseLeftButtonUp = (GameObject go) => { EnterGame(); };
        }
        TMButton create = GetTMButton(n_CreateBtn);
        if (create != null)
        {
            create.MouseLeftButtonUp = CreateRoleBtn_MouseLeftButtonUp;
        }
        TMButton delete = GetTMButton(n_DeleteBtn);
        if (delete != null)
        {
            delete.MouseLeftButtonUp = OnDeleteBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Draws whatever roles have already arrived; roles that come later redraw the grid through
        // AddRoleList.
        ShowRoleListBox();
    }

    private RoleManagerUILogic RoleManager
    {
        // Null when the role manager window has no instance, and the create and delete buttons
        // then do nothing.
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleManagerUI) as RoleManagerUILogic; }
    }

    /// <summary>
    /// 角色数 (the ones not deleted)
    /// </summary>
    public int GetRolesCount()
    {
        int count = 0;
        for (int i = 0; i < m_Roles.Count; i++)
        {
            if (!m_Roles[i].bRemoved)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 角色列表 (role list or newly created role)
    /// </summary>
    public void AddRoleList(string rolesStr, TCPGameServerCmds cmd)
    {
        // An empty or null string changes nothing and also skips the redraw.
        if (string.IsNullOrEmpty(rolesStr))
        {
            return;
        }
        string[] roles = rolesStr.Split('|');
        for (int i = 0; i < roles.Length; i++)
        {
            RoleInfo info = ParseRole(roles[i]);
            if (info == null)
            {
                continue;
            }
            int index = FindRole(info.nID);
            if (index >= 0)
            {
                // A role already known by ID is replaced in place, keeping its position and the
                // selection. The new RoleInfo has bRemoved false, so a removed role that is sent
                // again shows up again.
                m_Roles[index] = info;
            }
            else
            {
                m_Roles.Add(info);
                // With cmd 84 each newly added role becomes the selection, so the last new role in
                // the string wins; other commands keep the current selection.
                if ((int)cmd == 84)
                {
                    m_SelectIndex = m_Roles.Count - 1;
                }
            }
        }
        ShowRoleListBox();
    }

    private static RoleInfo ParseRole(string roleStr)
    {
        if (string.IsNullOrEmpty(roleStr))
        {
            return null;
        }
        string[] fields = roleStr.Split('$');
        RoleInfo info = new RoleInfo();
        // Only the ID is required, and a missing or non-numeric first field drops the role. Later
        // fields are optional and a failed parse leaves 0, so '12$1$3$X$40' gives ID 12, sex 1,
        // occupation 3, name X and level 40, while '12' alone gives a role with no name at level
        // 0.
        if (!int.TryParse(fields[0], out info.nID))
        {
            return null;
        }
        if (fields.Length > 1)
        {
            int.TryParse(fields[1], out info.nSex);
        }
        if (fields.Length > 2)
        {
            int.TryParse(fields[2], out info.nOccupation);
        }
        if (fields.Length > 3)
        {
            info.strName = fields[3];
        }
        if (fields.Length > 4)
        {
            int.TryParse(fields[4], out info.nLevel);
        }
        return info;
    }

    private int FindRole(int roleID)
    {
        for (int i = 0; i < m_Roles.Count; i++)
        {
            if (m_Roles[i].nID == roleID)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 刷新角色列表
    /// </summary>
    public void ShowRoleListBox()
    {
        UIGrid grid = GetGrid(n_RoleGrid);
        GameObject item = GetGameObject(n_RoleItem);
        if (grid == null || item == null)
        {
            return;
        }
        item.SetActive(false);
        NGUITools.DestroyGridChild(grid);
        // The count check comes first, so an empty or shortened list is never indexed out of
        // range.
        if (m_SelectIndex >= m_Roles.Count || m_Roles[m_SelectIndex].bRemoved)
        {
            // 选中的角色不在了 (deleted): the first role left, as on open
            m_SelectIndex = 0;
            // Stops at the last index even if that role is removed: [removed, removed, A] selects
            // 2. If every role is removed, the last one stays selected, no row is highlighted, and
            // enter and delete return early.
            while (m_SelectIndex < m_Roles.Count - 1 && m_Roles[m_SelectIndex].bRemoved)
            {
                m_SelectIndex++;
            }
        }
        for (int i = 0; i < m_Roles.Count; i++)
        {
            RoleInfo info = m_Roles[i];
            if (info.bRemoved)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(grid.gameObject, item);
            row.name = n_RoleItem + info.nID;
            row.SetActive(true);
            UILabel name = GetLabel(n_RoleName, row);
            if (name != null)
            {
                name.text = info.strName;
            }
            UILabel level = GetLabel(n_RoleLevel, row);
            if (level != null)
            {
                level.text = Global.SetLevel(info.nLevel);
            }
            GameObject select = GetGameObject(n_RoleSelect, row);
            if (select != null)
            {
                select.SetActive(i == m_SelectIndex);
            }
            // Copy of i, because a lambda that captured the for variable itself would see its
            // final value on every row.
            int index = i;
            UIEventListener.Get(row).onClick = (GameObject go) => { SelectRole(index); };
        }
        grid.Reposition();
    }

    private void SelectRole(int index)
    {
        m_SelectIndex = index;
        // Redraws first, so the highlight moves even when the index is out of range and no request
        // is sent.
        ShowRoleListBox();
        if (index >= 0 && index < m_Roles.Count)
        {
            GameInstance.Game.SendMessage((TCPGameServerCmds)CMD_GETROLEUSINGGOODSDATALIST, m_Roles[index].nID.ToString());
        }
    }

    /// <summary>
    /// 选中角色的外观 (its worn goods, for the model)
    /// </summary>
    public void GetRoleUsingGoodsDataList(RoleData4Selector roleData)
    {
        m_SelectRoleData = roleData;
    }

    /// <summary>
    /// 进入游戏 with the selected role
    /// </summary>
    private void EnterGame()
    {
        // No valid live selection means nothing is sent and the session is left as it was.
        if (m_SelectIndex < 0 || m_SelectIndex >= m_Roles.Count || m_Roles[m_SelectIndex].bRemoved)
        {
            return;
        }
        // The role ID is written to the session before InitPlayGame is called, and the wait text
        // stays up while the game starts.
        GameInstance.Game.CurrentSession.RoleID = m_Roles[m_SelectIndex].nID;
        Super.ShowNetWaiting(TMLocalization.Get("STR_RoleManager_EnterGaming"), false);
        GameInstance.Game.InitPlayGame();
    }

    /// <summary>
    /// 直接进入游戏 (the role just created, or the selected one)
    /// </summary>
    public void DirectEnterGame(bool isNewRole)
    {
        if (isNewRole && m_Roles.Count > 0)
        {
            // Takes the last role as the new one, which holds when AddRoleList appended it; with
            // isNewRole false or an empty list, the current selection is used.
            m_SelectIndex = m_Roles.Count - 1;
        }
        EnterGame();
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public void CreateRoleBtn_MouseLeftButtonUp(GameObject go)
    {
        RoleManagerUILogic manager = RoleManager;
        if (manager != null)
        {
            // Passes 1 when no live role is left (an empty list or all roles removed), otherwise
            // 0.
            manager.ShowCreateRolePanel(GetRolesCount() <= 0 ? 1 : 0);
        }
    }

    private void OnDeleteBtnClick(GameObject go)
    {
        if (m_SelectIndex < 0 || m_SelectIndex >= m_Roles.Count || m_Roles[m_SelectIndex].bRemoved)
        {
            return;
        }
        // Stored before the handler call, so the role manager can read the target from this
        // window, which it receives as sender.
        m_DeleteRoleInfo = m_Roles[m_SelectIndex];
        RoleManagerUILogic manager = RoleManager;
        if (manager != null)
        {
            manager.OnRoleSelectorDeleteRoleHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 角色已删除 (fields[0] the role id)
    /// </summary>
    public void RemoveRole(string roleID)
    {
        int id;
        if (int.TryParse(roleID, out id))
        {
            int index = FindRole(id);
            if (index >= 0)
            {
                // The role is only marked and stays in the list. An unknown or non-numeric ID
                // changes nothing, but the grid still redraws, and the redraw moves the selection
                // off a removed role.
                m_Roles[index].bRemoved = true;
            }
        }
        ShowRoleListBox();
    }

    /// <summary>
    /// 恢复/删除确认: the role goes to the recycle bin (info: the server's text).
    /// </summary>
    public void UnRemoveRole(string roleID, string info)
    {
        // Same marking as RemoveRole, followed by the server's text, if there is any, as a main
        // hint.
        RemoveRole(roleID);
        if (!string.IsNullOrEmpty(info))
        {
            Super.HintMainText(info, 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 取消删除: the role comes back.
    /// </summary>
    public void CancelUnRemoveRole(string roleID)
    {
        int id;
        if (int.TryParse(roleID, out id))
        {
            int index = FindRole(id);
            if (index >= 0)
            {
                // Clearing the mark gives the role a row again; the selection stays where
                // ShowRoleListBox left it.
                m_Roles[index].bRemoved = false;
            }
        }
        ShowRoleListBox();
    }

    /// <summary>
    /// 清空角色 (a new list follows)
    /// </summary>
    public void ResetData()
    {
        // Clears the data only and does not redraw the grid; the next AddRoleList redraws it.
        m_Roles.Clear();
        m_SelectIndex = 0;
        m_DeleteRoleInfo = null;
        m_SelectRoleData = null;
    }
}
