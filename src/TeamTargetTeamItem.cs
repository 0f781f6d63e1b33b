/*
 * Shows one team in the list through its leader. SetData finds the member whose RoleID equals
 * LeaderRoleID and fills the head icon, name, VIP and level labels, member count and class title
 * image from that member. The apply button sends a join request for the stored team and swaps
 * itself for the done marker. Clear runs on each SetData and on destroy; it drops the data and
 * shows the button again, so a pooled row reused for another team starts unapplied.
 */
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class TeamTargetTeamItem : TMItemUIBase
{
    public ShowNetImage icon;
    public ShowNetImage occImg;

    public UILabel nameLb;
    public UILabel lvLb;
    public UILabel vipLb;
    public UILabel numLb;

    public TMButton applyBtn;
    public GameObject applyDoneObj;

    private CopyTeamData _data;

    private void Awake()
    {
        this.applyBtn.MouseLeftButtonUp = new ButtonUpEventHandler((go) =>
        {
            TeamUIManager.RequestJoinTeam(this._data.TeamID);
            this.SetApplyDone(true);
        });
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        this.Clear();
    }

    private void Clear()
    {
        this._data = null;
        this.SetApplyDone(false);
    }

    private void SetApplyDone(bool isDone)
    {
        this.applyBtn.gameObject.SetActive(!isDone);
        this.applyDoneObj.SetActive(isDone);
    }

    public void SetData(CopyTeamData data)
    {
        this.Clear();
        this._data = data;

        //需要查到队长在哪
        CopyTeamMemberData leaderData = null;
        // Scans all members; if the leader ID appears twice, the last match is used.
        for (int i = 0; i < data.TeamRoles.Count; i++)
        {
            if (data.TeamRoles[i].RoleID == data.LeaderRoleID)
            {
                leaderData = data.TeamRoles[i];
            }
        }

        // A team with no matching leader returns here, leaving the labels as they were and the
        // apply button shown.
        if (null == leaderData)
        {
            return;
        }

        //首先是图标
        SetHeadIconTex(this.icon.gameObject,
                        Global.CalcOriginalOccupationID(leaderData.Occupation),
                        leaderData.openid,
                        leaderData.headIconURL,
                        80,
                        80,
                        5,
                        false);

        //角色名字
        this.nameLb.text = leaderData.RoleName;

        //VIP等级
        if (this.vipLb)
        {
            // A VIP level of 0 or below shows no text; level 3 shows "v3".
            this.vipLb.text = (leaderData.VipLv <= 0) ? string.Empty : string.Format("v{0}", leaderData.VipLv);
        }

        //等级
        this.lvLb.text = Global.SetLevel(leaderData.Level, true, true);

        //人数
        this.numLb.text = string.Format("{0}/{1}", data.TeamRoles.Count, TeamUIManager.TEAM_MAX_PLAYER);

        this.occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(leaderData.Occupation, leaderData.ZhuanZhiLv));
    }
}
