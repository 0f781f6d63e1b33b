/*
 * Fills one pooled row of the invite list from any of five record kinds and acts on its button
 * according to the panel mode it was given. Each SetData overload stores the mode in currType,
 * relabels the button, sets roleid, resets the row through Init and draws the icon, name, level,
 * VIP and combat text. A click reads currType and roleid. In team-invite mode it sends a request
 * and marks the row as applied; in flower mode it hands the role to an open flower window. The two
 * marriage modes open the marriage request window with a RoleData built for the role.
 */
using UnityEngine;
using Server.Data;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class TeamInviteRoleItem : TMItemUIBase
{
    /// <summary>
    /// Parts of the row prefab assigned from outside this code; inviteBtn must have a child named
    /// Label for SetInviteBtnName.
    /// </summary>
    public ShowNetImage iconImg;
    public ShowNetImage occImg;
    public UILabel nameLb;
    public UILabel levelLb;
    public UILabel vipLb;
    public UILabel fightScoreLb;
    public TMButton inviteBtn;
    public GameObject applyDone;
    /// <summary>
    /// Mode set by the most recent SetData call that ran; ClickInviteBtn branches on it.
    /// </summary>
    public TeamInviteUIPanelType currType;
    /// <summary>
    /// These hold the last marriage record given to this row. The search record is cleared when the
    /// row is filled with search or friend data; the application record is not cleared on reuse.
    /// </summary>
    MarryApplyPlayerData mMarryApplyPlayerData;
    SpinsterhoodPlayerData mSearchMarryRoleData;

    /// <summary>
    /// The click handler is bound once per row instance, so a pooled row that is refilled many
    /// times still has a single handler.
    /// </summary>
    private void Awake()
    {
        inviteBtn.MouseLeftButtonUp = (e) => {
            ClickInviteBtn(e);
        };
    }

    void OnEnable()
    {
        // Runs every time a pooled row is activated again, so its button starts out enabled.
        if (inviteBtn != null && !inviteBtn.isEnabled) inviteBtn.isEnabled = true;
    }

    void ClickInviteBtn(GameObject obj)
    {
        if (currType == TeamInviteUIPanelType.TeamInvite)
        {
	        // The row switches to the applied marker even when roleid is not positive, although a
	        // request is only sent for a positive id. The marker stays until a SetData call runs
	        // Init.
	        if (roleid > 0)
            {
                TeamUIManager.RequestInviteRole(roleid);
            }

            inviteBtn.gameObject.SetActive(false);
            applyDone.SetActive(true);
        }
        else if(currType == TeamInviteUIPanelType.FlowerChooseTarget)
        {
            FlowerUILogic mFlowerUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
            // Acts only when the flower window is open. It then receives the role id and this
            // invite list closes. If the flower window is closed, the click does nothing.
            if(roleid > 0 && mFlowerUILogic != null && mFlowerUILogic.isOpen())
            {
                mFlowerUILogic.InitTargetData(roleid);

                TeamInviteListUILogic  mTeamInviteListUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite) as TeamInviteListUILogic;
                if(mTeamInviteListUILogic != null && mTeamInviteListUILogic.isOpen())
                {
                    mTeamInviteListUILogic.Close();
                }
            }
        }
        else if(currType == TeamInviteUIPanelType.QiuHunUI)
        {
            // Builds a minimal RoleData from the id and adds name, level, occupation and
            // ChangeLifeCount only when the row was filled from a SpinsterhoodPlayerData. It then
            // opens the request window in RequestMarry mode and closes the GetRequestMarryListUI
            // window if it is open.
            if(roleid > 0)
            {
                RoleData mRoleData = new RoleData();
                mRoleData.RoleID = roleid;
                if (this.mSearchMarryRoleData != null)
                {
                    mRoleData.RoleName = this.mSearchMarryRoleData.m_nRoleName;
                    mRoleData.Level = this.mSearchMarryRoleData.m_nLevel;
                    mRoleData.Occupation = this.mSearchMarryRoleData.m_nOccupation;
                    mRoleData.ChangeLifeCount = this.mSearchMarryRoleData.m_nChangeLifeLev;
                }

                MarrySystemUIManager.ShowRequestMarryUI(mRoleData, RequestMarryUILogic.MarryUIType.RequestMarry);

                GetRequestMarryListUILogic mGetRequestMarryListUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI) as GetRequestMarryListUILogic;
                if(mGetRequestMarryListUILogic != null && mGetRequestMarryListUILogic.isOpen())
                {
                    mGetRequestMarryListUILogic.Close();
                }
            }
        }
        else if (currType == TeamInviteUIPanelType.RequestMarryList )
        {
            if (roleid > 0)
            {
                RoleData data = null;
                // The cached RoleData for this id in Global.Data.OtherRoles is preferred.
                // Otherwise one is built from the stored application record, or holds only the id
                // when there is no record. The response window then opens and this invite list
                // closes.
                if(Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(roleid))
                {
                    data = Global.Data.OtherRoles[roleid];
                }
                else
                {
                    data = new RoleData();
                    data.RoleID = roleid;
                    if (mMarryApplyPlayerData != null)
                    {
                        data.RoleName = mMarryApplyPlayerData.m_nRoleName;
                        data.Level = mMarryApplyPlayerData.m_nLevel;
                        data.Occupation = mMarryApplyPlayerData.m_nOccupation;
                        data.ChangeLifeCount = mMarryApplyPlayerData.m_nChangeLifeLev;
                    }
                }
                MarrySystemUIManager.ShowRequestMarryUI(data, RequestMarryUILogic.MarryUIType.ResponseMarry);
                TeamInviteListUILogic mTeamInviteListUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite) as TeamInviteListUILogic;
                if (mTeamInviteListUILogic != null && mTeamInviteListUILogic.isOpen())
                {
                    mTeamInviteListUILogic.Close();
                }
            }
        }
    }
    /// <summary>
    /// Resets the row to its not-yet-pressed look. Every SetData overload calls it, so a reused row
    /// never keeps the applied marker from an earlier click.
    /// </summary>
    private void Init()
    {
        applyDone.SetActive(false);
        inviteBtn.gameObject.SetActive(true);

    }

    /// <summary>
    /// The badge texture name is derived from occ and zhuanZhiLv. The marriage overloads pass
    /// m_nChangeLifeLev as the second value.
    /// </summary>
    private void SetZhuanZhiInfo(int occ,int zhuanZhiLv)
    {
        occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(occ, zhuanZhiLv));
    }

    /// <summary>
    /// Stays -1 until a record is given, and becomes -1 for a null record. Every click branch
    /// checks for a positive id before sending or opening anything.
    /// </summary>
    private int roleid = -1;
    public void SetData(SearchRoleData data, TeamInviteUIPanelType type = TeamInviteUIPanelType.TeamInvite)
    {
        currType = type;
        SetInviteBtnName(type);
        mSearchMarryRoleData = null;
        roleid = data != null ? data.RoleID : -1;

        Init();
        SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80, 5, false);
        nameLb.text = data.RoleName;
        levelLb.text = string.Format(TMLocalization.Get("STR_DENGJI454"), Global.SetLevel(data.Level, true, true));
        // VIP text appears only for a positive level. Example: VipLv 3 gives "v3", and VipLv 0
        // gives an empty label.
        vipLb.text = (data.VipLv <= 0 ? string.Empty : string.Format("v{0}", data.VipLv));
        fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.CombatForce);
        SetZhuanZhiInfo(data.Occupation, data.ZhuanZhiLv);
    }

    /// <summary>
    /// No mode parameter is taken: these rows are always RequestMarryList rows. The record is kept
    /// for the RoleData built on click.
    /// </summary>
    public void SetData(MarryApplyPlayerData data)
    {
        mMarryApplyPlayerData = data;
        currType = TeamInviteUIPanelType.RequestMarryList;
        SetInviteBtnName(currType);

        roleid = data != null ? data.m_nRoleID : -1;
        Init();
        SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.m_nOccupation), data.openid, data.headIconURL, 80, 80, 5, false);
        nameLb.text = data.m_nRoleName;
        levelLb.text = string.Format(TMLocalization.Get("STR_DENGJI454"), Global.SetLevel(data.m_nLevel, true, true));
        vipLb.text = (data.VipLv <= 0 ? string.Empty : string.Format("v{0}", data.VipLv));
        fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.m_nCombatForce);
        SetZhuanZhiInfo(data.m_nOccupation, data.m_nChangeLifeLev);
    }

    /// <summary>
    /// Clears the search record so that a QiuHunUI click on a reused row does not pick up an
    /// earlier search entry's name or level.
    /// </summary>
    public void SetData(FriendData data, TeamInviteUIPanelType type = TeamInviteUIPanelType.TeamInvite)
    {
        currType = type;
        SetInviteBtnName(type);
        roleid = data != null ? data.OtherRoleID : -1;
        mSearchMarryRoleData = null;

        Init();
        SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80, 5, false);
        nameLb.text = data.OtherRoleName;
        levelLb.text = string.Format(TMLocalization.Get("STR_DENGJI454"), Global.SetLevel(data.OtherLevel, true, true));
        vipLb.text = (data.VipLv <= 0 ? string.Empty : string.Format("v{0}", data.VipLv));
        fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.FriendCombatForce);
        SetZhuanZhiInfo(data.Occupation, data.ZhuanZhiLv);
    }

    public void SetData(SpinsterhoodPlayerData data, TeamInviteUIPanelType type = TeamInviteUIPanelType.TeamInvite)
    {
        // The record is kept because a QiuHunUI click copies its name, level, occupation and
        // ChangeLifeLev into the request.
        mSearchMarryRoleData = data;
        currType = type;
        SetInviteBtnName(type);
        roleid = data != null ? data.m_nRoleID : -1;

        Init();
        SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.m_nOccupation), data.openid, data.headIconURL, 80, 80, 5, false);
        nameLb.text = data.m_nRoleName;
        levelLb.text =string.Format(TMLocalization.Get("STR_DENGJI454"), Global.SetLevel(data.m_nLevel, true, true));
        vipLb.text = (data.VipLv <= 0 ? string.Empty : string.Format("v{0}", data.VipLv));
        fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.m_nCombatForce);
        SetZhuanZhiInfo(data.m_nOccupation, data.m_nChangeLifeLev);
    }

    /// <summary>
    /// A null record leaves the row untouched, including its old mode and roleid. This record
    /// carries VIPExp instead of a VIP level, so the level is counted as the number of MuVipVO
    /// entries whose NeedExp it reaches. Order does not matter for the count. Example: NeedExp
    /// values 0, 100 and 500 with VIPExp 300 give vipLv 2 and the text "v2".
    /// </summary>
    public void SetData(BangHuiMemberData data, TeamInviteUIPanelType type = TeamInviteUIPanelType.TeamInvite)
    {
        if (data != null)
        {
            currType = type;
            SetInviteBtnName(type);
            roleid = data != null ? data.RoleID : -1;

            Init();
            SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL, 80, 80, 5, false);
            nameLb.text = data.RoleName;
            levelLb.text = string.Format(TMLocalization.Get("STR_DENGJI454"), Global.SetLevel(data.Level, true, true));
            if (data.VIPExp > 0)
            {
                int vipLv = 0;
                ListView<MuVipVO> vip = ConfigVO<MuVipVO>.Instance.GetDataList();
                if (vip != null)
                {
                    for (int i = 0; i < vip.Count; i++)
                    {
                        MuVipVO vo = vip[i];
                        int expMax = vo.NeedExp;
                        if (data.VIPExp >= expMax)
                        {
                            vipLv++;
                        }
                    }
                }

                vipLb.text = (vipLv <= 0 ? string.Empty : string.Format("v{0}", vipLv));
            }
            else
            {
                vipLb.text = string.Empty;
            }
            fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), data.BangHuiMemberCombatForce);
            SetZhuanZhiInfo(data.Occupation, data.ZhuanZhiLv);
        }
    }

    /// <summary>
    /// The Label child is looked up on every call. A mode outside the four handled cases leaves the
    /// label's existing text in place.
    /// </summary>
    public void SetInviteBtnName(TeamInviteUIPanelType type)
    {
        UILabel lable = inviteBtn.transform.FindChild("Label").GetComponent<UILabel>();

        switch (type)
        {
            case TeamInviteUIPanelType.TeamInvite:
                lable.text = TMLocalization.Get("STR_YAOQING987");
                break;
            case TeamInviteUIPanelType.FlowerChooseTarget:
                lable.text = TMLocalization.Get("STR_XUANZE509");
                break;
            case TeamInviteUIPanelType.QiuHunUI:
                lable.text = TMLocalization.Get("STR_QIUHUN297");
                break;
            case TeamInviteUIPanelType.RequestMarryList:
                lable.text = TMLocalization.Get("STR_HUIYING467");
                break;
            default:
                break;
        }
    }
}
