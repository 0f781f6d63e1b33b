/*
 * Displays one team member in the ready-check list. SetData stores the member and shows the leader
 * marker if that member leads the current team; SetReadyState then fills in the name, combat
 * power, class image, head icon, level, VIP and refusal marker according to the given state.
 */
using UnityEngine;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

public class TeamReadyRoleItem : TMItemUIBase
{
    public enum TeamRoleReadyState
    {
        None,
        Ready,
        Refuse,
        NoReady,
    }

    public ShowNetImage iconImg;
    public ShowNetImage occImg;
    public UILabel serverLb;//所在服务器
    public UILabel nameLb;
    public UILabel levelLb;
    public UILabel vipLb;
    public UILabel fightScoreLb;
    public GameObject leaderGo;//队长修饰
    public GameObject refuseGo;//拒绝

    private CopyTeamMemberData _data;
    public CopyTeamMemberData Data
    {
        get
        {
            return _data;
        }
    }


    /// <summary>
    /// Only the leader marker is updated here; the other labels wait for SetReadyState.
    /// </summary>
    public void SetData(CopyTeamMemberData data)
    {
        _data = data;
        if (
            leaderGo != null &&
            data != null &&
             Global.Data != null &&
             Global.Data.CurrentCopyTeamData != null
            )
        {
            leaderGo.SetActive(data.RoleID == Global.Data.CurrentCopyTeamData.LeaderRoleID);
        }
    }

    void Awake()
    {
        NetAtlasManagerEx.SetAtlasAndSprite(leaderGo, "local_Atlas", "DuiZhang");
    }

    /// <summary>
    /// Does nothing until SetData has supplied a member.
    /// </summary>
    public void SetReadyState(TeamRoleReadyState readyState)
    {
        if (_data == null)
        {
            return;
        }

        //修改名字颜色
        bool isMe = Global.Data.RoleID == _data.RoleID;

        // The local player's name is green and every other member's is white.
        nameLb.color = isMe ? DalbeNo.HexToColorEx(0x00ff00u) : DalbeNo.HexToColorEx(0xffffffu);
        nameLb.text = _data.RoleName;
        fightScoreLb.text = string.Format(TMLocalization.Get("STR_ZHANDOULI6808"), _data.CombatForce);
        occImg.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(_data.Occupation, _data.ZhuanZhiLv));

        //准备的ui如果队伍里面没人显示成小白的，有人的话显示头像
        if (readyState == TeamRoleReadyState.NoReady)
        {
            // A member who is not ready shows a fixed placeholder icon and no level; the VIP label
            // and refusal marker keep their previous state.
            iconImg.ShowImage("NetImages/GameRes/MU2Images/Occupation/ZuDuiWenHao.png");
            levelLb.text = string.Empty;
        }
        else
        {
            SetHeadIconTex(iconImg.gameObject, Global.CalcOriginalOccupationID(_data.Occupation), _data.openid, _data.headIconURL);
            levelLb.text = string.Format("{0}", Global.SetLevel(_data.Level, true, true));
            if (vipLb)
            {
                vipLb.text = _data.VipLv <= 0 ? string.Empty : string.Format("v{0}", _data.VipLv);
            }
            // State None matches neither branch, so the refusal marker keeps whatever it showed
            // before.
            if (readyState == TeamRoleReadyState.Ready)
            {
                if (refuseGo)
                {
                    refuseGo.SetActive(false);
                }
            }
            else if (readyState == TeamRoleReadyState.Refuse)
            {
                if (refuseGo)
                {
                    refuseGo.SetActive(true);
                }
            }
        }
    }
}
