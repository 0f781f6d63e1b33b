/*
 * Drives a pooled list window that shows invitable roles from three sources: nearby players,
 * friends and family members. The same window also serves flower-target picking and two marriage
 * lists, depending on currType. Open loads the prefab, InitializeComponent binds the widgets, and
 * OnUILoadFinish wires the toggles, picks the starting tab from the current scene and pre-creates
 * 20 hidden rows. Turning a toggle on calls SetType, which records m_CurRoleType, shows the empty
 * state at once and then requests data. Replies come back through the public Set...Datas methods,
 * which share the m_ItemUIs pool: they grow it when needed, hide every row, then show and fill
 * only the first N.
 */
using UnityEngine;
using System.Collections.Generic;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;


/// <summary>
/// 组队邀请的（附近玩家 好友 联盟成员）列表界面逻辑
/// </summary>
public class TeamInviteListUILogic : TMUIBase
{
    #region 组件

    /// <summary>
    /// Tab identity kept in m_CurRoleType. None (-1) means no tab has been chosen yet, so no tab
    /// reply is accepted until a toggle turns on. The numeric value of the chosen tab is also sent
    /// in the marriage search request, so NearRole, Friend and Family must stay 0, 1 and 2.
    /// </summary>
    public enum UITeamInviteRoleType
    {
        None = -1,
        NearRole,
        Friend,
        Family,
    }

    /// <summary>
    /// Node names looked up in the loaded prefab by InitializeComponent; each string must match a
    /// child name in the prefab.
    /// </summary>
    protected const string n_btnClose = "btnClose";
    protected const string n_NoRequestHint = "NoRequestHint";
    protected const string n_btnNear = "btnNear";
    protected const string n_btnFriend = "btnFriend";
    protected const string n_btnFamily = "btnFamily";
    protected const string n_NoRequest = "NoRequest";
    protected const string n_HaveRequest = "HaveRequest";
    protected const string n_RoleItem = "RoleItem";
    protected const string n_listBox = "listBox";
    protected const string n_LblTitle = "LblTitle";
    protected TMButton m_btnClose;
    protected UILabel m_NoRequestHint;
    protected UIToggle m_btnNear;
    protected UIToggle m_btnFriend;
    protected UIToggle m_btnFamily;
    protected GameObject m_NoRequest;
    protected GameObject m_HaveRequest;
    protected GameObject m_RoleItem;
    protected UIGrid m_listBox;
    protected UILabel m_LblTitle;
    #endregion

    /// <summary>
    /// Tab whose replies the list accepts. SetNearDatas, SetFriendDatas and SetFamilyDatas compare
    /// their type argument against it, so a late reply for a tab the user has already left is
    /// dropped.
    /// </summary>
    private UITeamInviteRoleType m_CurRoleType = UITeamInviteRoleType.None;

    /// <summary>
    /// Row pool shared by every tab and fill method. It only grows: 20 rows are made on load and
    /// more when a list is longer. Rows past the current count are hidden rather than destroyed.
    /// </summary>
    private List<TeamInviteRoleItem> m_ItemUIs = new List<TeamInviteRoleItem>();

    private TeamInviteUIPanelType _currType;
    /// <summary>
    /// The panel mode decides the title, the mode passed to every row, and whether SetType sends
    /// marriage or invite requests. QiuHunUI and RequestMarryList share one title key. If this is
    /// set before the components are bound, m_LblTitle is null and the title is left unchanged;
    /// nothing in this class applies it again later.
    /// </summary>
    public TeamInviteUIPanelType currType
    {
        get { return _currType; }
        set
        {
            _currType = value;
            if (_currType == TeamInviteUIPanelType.TeamInvite)
            {
                if (m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_YAOQING987");
                }
            }

            else if(_currType == TeamInviteUIPanelType.FlowerChooseTarget)
            {
                if(m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_ZENGSONGDUIXIANG508");
                }
            }
            else if(_currType == TeamInviteUIPanelType.QiuHunUI)
            {
                if(m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_QIUHUNLIEBIAO158");
                }
            }
            else if (_currType == TeamInviteUIPanelType.RequestMarryList)
            {
                if (m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_QIUHUNLIEBIAO158");
                }
            }
        }
    }

    #region 重写方法
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TeamNewInvite;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    public override void Open()
    {
        // An already open window is closed first, so Open always starts over with a fresh load
        // rather than loading on top of the current state.
        if (this.isOpen())  { Close(); }
        
        base.Open();
        LoadUIByPath(UIConst.UI_TEAM_INVITE_PATH);

        OpenForm();
    }
    public override void Close()
    {
        // Stops coroutines started on the panel before the base close, so none keeps running after
        // the window is gone.
        if (aTmUIPanel != null) aTmUIPanel.StopAllCoroutines();
        base.Close();
    }
    /// <summary>
    /// Receives the prefab load result. On failure the window closes itself and every widget field
    /// stays unset.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            this.Close();
            return;
        }

        m_btnClose = GetTMButton(n_btnClose);
        m_NoRequestHint = GetLabel(n_NoRequestHint);
        m_btnNear = GetToggle(n_btnNear);
        m_btnFriend = GetToggle(n_btnFriend);
        m_btnFamily = GetToggle(n_btnFamily);
        m_NoRequest = GetGameObject(n_NoRequest);
        m_HaveRequest = GetGameObject(n_HaveRequest);
        m_RoleItem = GetGameObject(n_RoleItem);
        m_listBox = GetGrid(n_listBox);
        m_LblTitle = GetLabel(n_LblTitle);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The handlers must be attached before any toggle value is set below. Setting an NGUI
        // toggle to true fires onChange, and that is what issues the first SetType request.
        m_btnClose.MouseLeftButtonUp = new ButtonUpEventHandler(OnbtnCloseClick);
        EventDelegate.Add(m_btnNear.onChange, OnNearToggleValueChange);
        EventDelegate.Add(m_btnFriend.onChange, OnFriendToggleValueChange);
        EventDelegate.Add(m_btnFamily.onChange, OnFamilyToggleValueChange);

        //近期能赠送鲜花的有：阵营战,恶魔广场，拉敏神殿，迷宫守护，血色城堡  只有这几个界面才能赠送鲜花
        SceneUIClasses SceneClass = Global.GetMapSceneUIClass(-1);
        // The five scene classes listed below set IsNearSearch; any other scene leaves it false.
        bool IsNearSearch = false;
        switch (SceneClass)
        {
            case SceneUIClasses.Demon:
                IsNearSearch = true;
                break;
            case SceneUIClasses.BloodCastle:
                IsNearSearch = true;
                break;
            case SceneUIClasses.KaLiMaTemple:
                IsNearSearch = true;
                break;
            case SceneUIClasses.KFMiJiShouHuFuBen:
                IsNearSearch = true;
                break;
            case SceneUIClasses.GuZhanChang:
                IsNearSearch = true;
                break;
            default:
                IsNearSearch = false;
                break;
        }

        // In those scenes only the nearby tab is usable and it is selected. Elsewhere the friend
        // and family tabs are shown and the friend tab is selected, so the window starts on the
        // friend list.
        if (IsNearSearch)
        {
            m_btnFriend.gameObject.SetActive(false);
            m_btnFamily.gameObject.SetActive(false);
            m_btnNear.value = true;
        }
        else
        {
            m_btnFriend.gameObject.SetActive(true);
            m_btnFamily.gameObject.SetActive(true);
            m_btnFriend.value = true;
        }

        // Pre-creates 20 hidden rows from the RoleItem template under the grid. The empty-list
        // fills triggered by the toggles above do not index rows, so building the pool after them
        // is safe. Example: a later reply of 25 entries adds 25 - 20 = 5 rows.
        for (int i = 0; i < 20; ++i)
        {
            GameObject go = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
            go.SetActive(false);
            m_ItemUIs.Add(go.GetComponent<TeamInviteRoleItem>());
        }
    }
    #endregion

    private void OnbtnCloseClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// onChange fires when a toggle turns off as well as on; the value check lets only the newly
    /// selected tab call SetType.
    /// </summary>
    private void OnNearToggleValueChange()
    {
        if (m_btnNear.value)
            SetType(UITeamInviteRoleType.NearRole);
    }

    private void OnFriendToggleValueChange()
    {
        if (m_btnFriend.value)
            SetType(UITeamInviteRoleType.Friend);
    }

    private void OnFamilyToggleValueChange()
    {
        if (m_btnFamily.value)
            SetType(UITeamInviteRoleType.Family);
    }

    /// <summary>
    /// Records the tab first so that its reply is accepted. It then passes null to the tab's fill
    /// method to show the empty state while waiting, and only then asks for data. In QiuHunUI mode
    /// every tab sends CMD_SPR_MARRY_GETSPINSTERHOOD with "roleId:tab"; for example, role 1001 on
    /// the friend tab sends "1001:1". In other modes the search type is Flower when choosing a
    /// flower target and TeamInvite otherwise.
    /// </summary>
    private void SetType(UITeamInviteRoleType type)
    {
        m_CurRoleType = type;
        switch (type)
        {
            case UITeamInviteRoleType.NearRole:
                SetNearDatas(UITeamInviteRoleType.NearRole, null);
                if (currType == TeamInviteUIPanelType.QiuHunUI)
                {
                    string parmgId = string.Format("{0}:{1}", Global.Data.roleData.RoleID, (int)type);
                    GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_GETSPINSTERHOOD,
                        parmgId);
                }
                else
                {
                    TeamUIManager.RequestNearRole(_currType == TeamInviteUIPanelType.FlowerChooseTarget
                        ? SerchType.Flower
                        : SerchType.TeamInvite);
                }
                break;
            case UITeamInviteRoleType.Friend:
                SetFriendDatas(UITeamInviteRoleType.Friend, null);
                if (currType == TeamInviteUIPanelType.QiuHunUI)
                {
                    string parmgId = string.Format("{0}:{1}", Global.Data.roleData.RoleID, (int)type);
                    GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_GETSPINSTERHOOD,
                        parmgId);
                }
                else
                    FriendsManager.GetNewData(_currType == TeamInviteUIPanelType.FlowerChooseTarget
                        ? SerchType.Flower
                        : SerchType.TeamInvite);
                break;
            case UITeamInviteRoleType.Family:
                // Without a positive Faction there is nothing to query, so no request is sent in
                // any mode. The hint is written after SetFamilyDatas so that it replaces the
                // generic family hint that method sets.
                if (Global.Data.roleData.Faction <= 0)
                {
                    SetFamilyDatas(UITeamInviteRoleType.Family, null);
                    m_NoRequestHint.text = TMLocalization.Get("STR_QINGXIANJIARUYIGE6809");
                }
                else if(currType == TeamInviteUIPanelType.QiuHunUI)
                {
                    string parmgId = string.Format("{0}:{1}", Global.Data.roleData.RoleID, (int)type);
                    GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_GETSPINSTERHOOD,
                        parmgId);
                }
                else
                    GameInstance.Game.SpriteGetBangHuiMemberDataList(Global.Data.roleData.Faction,
                        _currType == TeamInviteUIPanelType.FlowerChooseTarget
                            ? SerchType.Flower
                            : SerchType.TeamInvite);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置附近允许组队玩家数据
    /// </summary>
    public void SetNearDatas(UITeamInviteRoleType type, ListRolesData datas)
    {
        if (type != m_CurRoleType) return;

        if (datas == null || datas.SearchRoleDataList == null || datas.SearchRoleDataList.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6810");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
        }
        else
        {
            m_NoRequest.SetActive(false);
            m_HaveRequest.SetActive(true);
            // Pool growth is the list count minus the pool size. A zero or negative value skips
            // the loop, so existing rows are reused.
            int needCreateCount = (datas.SearchRoleDataList != null ? datas.SearchRoleDataList.Count : 0) - m_ItemUIs.Count;
            for (int i = 0; i < needCreateCount; ++i)
            {
                GameObject guildObj = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
                m_ItemUIs.Add(guildObj.GetComponent<TeamInviteRoleItem>());
            }
            // Hiding every row first clears leftovers from a longer earlier list. Example: 12
            // visible rows followed by a reply of 5 leaves rows 5 to 11 hidden.
            m_ItemUIs.ForEach((e) => { 
                e.gameObject.SetActive(false); 
            });

            for (int i = 0; i < datas.SearchRoleDataList.Count; ++i)
            {
                m_ItemUIs[i].gameObject.SetActive(true);
                m_ItemUIs[i].SetData(datas.SearchRoleDataList[i], currType);
            }
            // Rows were toggled active, so the grid is asked to lay out the visible ones again on
            // its next update.
            m_listBox.repositionNow = true;
        }
    }

    /// <summary>
    /// 设置满足条件的玩家
    /// </summary>
    public void SetSearchSingleDatas(List<SpinsterhoodPlayerData> datas)
    {
        if (datas == null || datas.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUMANZUTIAOJIAN466");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
        }
        else
        {
            m_NoRequest.SetActive(false);
            m_HaveRequest.SetActive(true);

            int needCreateCount = (datas != null ? datas.Count : 0) - m_ItemUIs.Count;
            for (int i = 0; i < needCreateCount; ++i)
            {
                GameObject guildObj = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
                m_ItemUIs.Add(guildObj.GetComponent<TeamInviteRoleItem>());
            }
            m_ItemUIs.ForEach((e) =>
            {
                e.gameObject.SetActive(false);
            });

            for (int i = 0; i < datas.Count; ++i)
            {
                m_ItemUIs[i].gameObject.SetActive(true);
                m_ItemUIs[i].SetData(datas[i], currType);
            }
            m_listBox.repositionNow = true;
        }
    }

    /// <summary>
    /// 设置好友数据
    /// </summary>
    public void SetFriendDatas(UITeamInviteRoleType type, List<FriendData> datas)
    {
        // Only entries with FriendType 0, OnlineState 1 and a false
        // TeamUIManager.IsPlayerInCopyTeam are kept. The filtered count, not the reply size,
        // drives the empty state and pool growth. Example: 30 friends of whom 8 pass gives 8 shown
        // rows and no new rows.
        if (type != m_CurRoleType) return;

        List<FriendData> list = new List<FriendData>();
        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].FriendType == 0 && datas[i].OnlineState == 1
                    && !TeamUIManager.IsPlayerInCopyTeam(datas[i].OtherRoleID))
                    list.Add(datas[i]);
            }
        }
        if (list.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6811");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
        }
        else
        {
            m_NoRequest.SetActive(false);
            m_HaveRequest.SetActive(true);
            int needCreateCount = list.Count - m_ItemUIs.Count;
            for (int i = 0; i < needCreateCount; ++i)
            {
                GameObject guildObj = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
                m_ItemUIs.Add(guildObj.GetComponent<TeamInviteRoleItem>());
            }
            m_ItemUIs.ForEach((e) =>
            {
                e.gameObject.SetActive(false);
            });

            for (int i = 0; i < list.Count; ++i)
            {
                m_ItemUIs[i].gameObject.SetActive(true);
                m_ItemUIs[i].SetData(list[i], currType);
            }
            m_listBox.repositionNow = true;
        }
    }

    /// <summary>
    /// 设置帮会成员数据
    /// </summary>
    public void SetFamilyDatas(UITeamInviteRoleType type, List<BangHuiMemberData> datas)
    {
        // Keeps members with OnlineState 1 for whom IsPlayerInCopyTeam is false, and drops the
        // local role's own entry so the player is never listed. Null and fully filtered replies
        // both show the family hint.
        if (type != m_CurRoleType) return;

        List<BangHuiMemberData> list = new List<BangHuiMemberData>();
        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].OnlineState == 1
                    && !TeamUIManager.IsPlayerInCopyTeam(datas[i].RoleID) && datas[i].RoleID != Global.Data.RoleID)
                    list.Add(datas[i]);
            }
        }
        if (list.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6812");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
        }
        else
        {
            m_NoRequest.SetActive(false);
            m_HaveRequest.SetActive(true);
            int needCreateCount = list.Count - m_ItemUIs.Count;
            for (int i = 0; i < needCreateCount; ++i)
            {
                GameObject guildObj = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
                m_ItemUIs.Add(guildObj.GetComponent<TeamInviteRoleItem>());
            }
            m_ItemUIs.ForEach((e) =>
            {
                e.gameObject.SetActive(false);
            });

            for (int i = 0; i < list.Count; ++i)
            {
                m_ItemUIs[i].gameObject.SetActive(true);
                m_ItemUIs[i].SetData(list[i], currType);
            }
            m_listBox.repositionNow = true;
        }
    }
}
