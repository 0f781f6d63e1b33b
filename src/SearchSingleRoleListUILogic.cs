/*
 * Lists candidate roles in three tabs (nearby, friends, family) and lets a role item be chosen for
 * the purpose set through currType. Selecting a tab records it in m_CurRoleType and sends
 * CMD_SPR_MARRY_GETSPINSTERHOOD with "roleID:tabType". Results come back through SetNearDatas,
 * SetFriendDatas and SetFamilyDatas, and each of these drops data for a tab that is no longer
 * current. Rows are reused from a pool of TeamInviteRoleItem objects: 20 are built when loading
 * finishes and more are added when a result is longer. On every refresh all rows are hidden and
 * the first N are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class SearchSingleRoleListUILogic : TMUIBase
{
    /// <summary>
    /// Each value is cast to int and sent to the server as the tab type.
    /// </summary>
    public enum UITeamInviteRoleType
    {
        NearRole = 0,
        Friend = 1,
        Family = 2,
    }

    #region UI配置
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
    #endregion UI配置

    #region UI变量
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

    #endregion UI变量

    #region 数据变量
    private UITeamInviteRoleType m_CurRoleType;
    /// <summary>
    /// The row pool only grows and never shrinks. After each refresh, rows at indexes past the
    /// result count stay hidden.
    /// </summary>
    private List<TeamInviteRoleItem> m_ItemUIs = new List<TeamInviteRoleItem>();

    private TeamInviteUIPanelType _currType;
    /// <summary>
    /// The setter sets the title only for the three known panel types. The value is also passed to
    /// each row's SetData, so it should be set before data arrives.
    /// </summary>
    public TeamInviteUIPanelType currType
    {
        get
        {
            return _currType;
        }
        set
        {
            _currType = value;
            if (_currType == TeamInviteUIPanelType.TeamInvitePeople)
            {
                // The label may not be loaded yet; in that case the title is not set later by this
                // property.
                if (m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_YAOQING987");
                }
            }
            else if (_currType == TeamInviteUIPanelType.FlowerChooseTarget)
            {
                if (m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_ZENGSONGDUIXIANG508");
                }
            }
            else if (_currType == TeamInviteUIPanelType.QiuHunUI)
            {
                if (m_LblTitle != null)
                {
                    m_LblTitle.text = TMLocalization.Get("STR_JIEHUNDUIXIANG526");
                }
            }
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SingleRoleListUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    #endregion 数据变量

    #region 公共函数
    /// <summary>
    /// 打开界面
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_TEAM_INVITE_PATH);

        OpenForm();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Close()
    {
        // Coroutines started on the panel are stopped before the base close, so none keep running
        // on a closed window.
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        base.Close();
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        //从prefab取得按钮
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
        // Handlers are bound here, after loading, because the toggles only exist once
        // InitializeComponent has fetched them.
        m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
        EventDelegate.Add(m_btnNear.onChange, OnNearToggleValueChange);
        EventDelegate.Add(m_btnFriend.onChange, OnFriendToggleValueChange);
        EventDelegate.Add(m_btnFamily.onChange, OnFamilyToggleValueChange);

        // -1 is passed to GetMapSceneUIClass as is; the result only chooses which tabs are
        // offered.
        var curSceneType = Global.GetMapSceneUIClass(-1);
        bool isDemonAndHunting = false;
        switch (curSceneType)
        {
            case SceneUIClasses.Demon:
            case SceneUIClasses.BloodCastle:
            case SceneUIClasses.KaLiMaTemple:
            case SceneUIClasses.KFMiJiShouHuFuBen:
            case SceneUIClasses.GuZhanChang:
                isDemonAndHunting = true;
                break;
            default:
                isDemonAndHunting = false;
                break;
        }

        // In the listed scenes only the nearby tab remains. Elsewhere the friend tab is selected
        // first. Setting a toggle's value goes through the onChange handlers bound above.
        if (isDemonAndHunting)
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

		// Twenty rows are prebuilt and hidden, so most result lists need no new objects.
		for (int i = 0; i < 20; i++)
		{
			GameObject tempGo = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
			tempGo.SetActive(false);
			m_ItemUIs.Add (tempGo.GetComponent<TeamInviteRoleItem> ());
		}
    }
    #endregion 公共函数

    #region 内部函数
    #endregion 内部函数

    #region 事件函数

    private void OnbtnCloseClick(GameObject go)
    {
        Close();
    }

    private void OnNearToggleValueChange()
    {
        if (m_btnNear.value)
        {
            SetType(UITeamInviteRoleType.NearRole);
        }
    }

    private void OnFriendToggleValueChange()
    {
        if (m_btnFriend.value)
        {
            SetType(UITeamInviteRoleType.Friend);
        }
    }

    private void OnFamilyToggleValueChange()
    {
        if (m_btnFamily.value)
        {
            SetType(UITeamInviteRoleType.Family);
        }
    }
    #endregion 事件函数
    private void SetType(UITeamInviteRoleType type)
    {
        // Recorded before anything else, so the data setters accept only results for this tab.
        m_CurRoleType = type;

        switch (type)
        {
            case UITeamInviteRoleType.NearRole:
                // A null list makes the setter show the empty hint, which clears the old rows
                // until the server replies.
                SetNearDatas(UITeamInviteRoleType.NearRole, null);
                break;
            case UITeamInviteRoleType.Friend:
                SetFriendDatas(UITeamInviteRoleType.Friend, null);
                break;
            case UITeamInviteRoleType.Family:
                // A role without a faction (Faction <= 0) sees the empty state with a
                // join-a-faction hint, and no request is sent. With a faction, the old rows stay
                // visible until the reply arrives.
                if (Global.Data.roleData.Faction <= 0)
                {
                    SetFamilyDatas(UITeamInviteRoleType.Family, null);
                    m_NoRequestHint.text = TMLocalization.Get("STR_QINGXIANJIARUYIGE6809");
                    return;
                }
                break;
            default:
                break;
        }

        // Every tab except the faction-less family case reaches this send.
        string strcmd = string.Format("{0}:{1}", Global.Data.roleData.RoleID,(int)type);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_GETSPINSTERHOOD, strcmd);
    }

    public void SetNearDatas(UITeamInviteRoleType type, ListRolesData datas)
    {
        // Replies for a tab the player has already left are ignored; otherwise a late reply would
        // overwrite the current tab.
        if (type != m_CurRoleType)
            return;

        // A null result, a null list and an empty list all lead to the same empty state.
        if (datas == null || datas.SearchRoleDataList == null || datas.SearchRoleDataList.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6810");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
            return;
        }

        m_NoRequest.SetActive(false);
        m_HaveRequest.SetActive(true);

	    // Only the shortfall is created: 25 roles with 20 rows adds 5, while 12 roles gives -8 and
	    // adds none.
	    var resCount = (datas.SearchRoleDataList != null ? datas.SearchRoleDataList.Count : 0) - m_ItemUIs.Count;
		for (var i = 0; i < resCount; i++)
		{
			GameObject tempGo = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
			m_ItemUIs.Add (tempGo.GetComponent<TeamInviteRoleItem> ());
		}

		// All rows are hidden first, so rows from a longer previous list do not linger.
		m_ItemUIs.ForEach (e => {
			e.gameObject.SetActive(false);
		});

		for (int i = 0; i < datas.SearchRoleDataList.Count; i++)
        {
			var itemUI = m_ItemUIs [i];
			itemUI.gameObject.SetActive (true);
            itemUI.SetData(datas.SearchRoleDataList[i], currType);
        }

        // The NGUI grid lays out the now-visible rows on its next update.
        m_listBox.repositionNow = true;
    }

    public void SetFriendDatas(UITeamInviteRoleType type, List<FriendData> datas)
    {
        if (type != m_CurRoleType)
            return;

        var friendListDatas = new List<FriendData>();

        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // A friend is kept only if FriendType is 0, OnlineState is 1 and TeamUIManager
                // does not report them in a copy team.
                if (datas[i].FriendType == 0 && datas[i].OnlineState == 1 && !TeamUIManager.IsPlayerInCopyTeam(datas[i].OtherRoleID))
                {
                    friendListDatas.Add(datas[i]);
                }
            }
        }

        if (friendListDatas.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6811");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
            return;
        }

        m_NoRequest.SetActive(false);
        m_HaveRequest.SetActive(true);

		// Pool growth works as in SetNearDatas, sized to the filtered count rather than the raw
		// list.
		var resCount = friendListDatas.Count - m_ItemUIs.Count;
		for (var i = 0; i < resCount; i++)
		{
			GameObject tempGo = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
			m_ItemUIs.Add (tempGo.GetComponent<TeamInviteRoleItem> ());
		}

		m_ItemUIs.ForEach (e => {
			e.gameObject.SetActive(false);
		});

        for (int i = 0; i < friendListDatas.Count; i++)
        {
			var itemUI = m_ItemUIs [i];
			itemUI.gameObject.SetActive (true);
			itemUI.SetData(friendListDatas[i], currType);
        }

        m_listBox.repositionNow = true;
    }

    public void SetFamilyDatas(UITeamInviteRoleType type, List<BangHuiMemberData> datas)
    {
        if (type != m_CurRoleType)
            return;



         List<BangHuiMemberData> memberListDatas = new List<BangHuiMemberData>();
        if (datas != null)
        {
           
            for (int i = 0; i < datas.Count; i++)
            {
                // A member is kept only if online, not in a copy team and not the player's own
                // role.
                if (datas[i].OnlineState == 1 && !TeamUIManager.IsPlayerInCopyTeam(datas[i].RoleID) && datas[i].RoleID!=Global.Data.RoleID)
                {
                    memberListDatas.Add(datas[i]);
                }
            }
        }

        // When every member is filtered out, the empty hint is shown even if the server returned
        // members.
        if (memberListDatas.Count <= 0)
        {
            m_NoRequestHint.text = TMLocalization.Get("STR_MEIYOUKEYAOQINGDE6812");
            m_NoRequest.SetActive(true);
            m_HaveRequest.SetActive(false);
            return;
        }

        m_NoRequest.SetActive(false);
        m_HaveRequest.SetActive(true);

		// The pool is sized to the filtered member count, in the same way as the other two
		// setters.
		var resCount = memberListDatas.Count - m_ItemUIs.Count;
		for (var i = 0; i < resCount; i++)
		{
			GameObject tempGo = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
			m_ItemUIs.Add (tempGo.GetComponent<TeamInviteRoleItem> ());
		}

		m_ItemUIs.ForEach (e => {
			e.gameObject.SetActive(false);
		});

        for (int i = 0; i < memberListDatas.Count; i++)
        {
			var itemUI = m_ItemUIs [i];
			itemUI.gameObject.SetActive (true);
			itemUI.SetData(memberListDatas[i], currType);
        }

        m_listBox.repositionNow = true;
    }
}
