/*
 * One row of the guild member list. It holds the member's data and labels, turns the pass-skill
 * button into a server request, and reports clicks to its owner through DPSelectedItem, with Job
 * as the ID. Static helpers convert VIP experience into a level and check whether today's
 * pass-skill rewards are used up. The owner must set data, RoleId, isOnline and Job before calling
 * SetLastOnlineLabel or ProcessHuZhu, because both read isOnline.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 战盟成员列表的一行: 名字、战力、等级、职务、VIP、最后在线、功勋、运势, 自己的标记, 传功按钮和选中底图
/// </summary>
public class FightTeamManagerItem : MonoBehaviour
{
    public UILabel Lbl_PlayerName;
    public UILabel Lbl_PlayerZhanLi;
    public UILabel Lbl_PlayerLevel;
    public UILabel Lbl_Job;
    public UISprite lblJobSprite;
    public UILabel Lbl_PlayerVIP;
    public UILabel Lbl_LastOnline;
    public UILabel Lbl_ZhanGong;
    public UILabel Lbl_YunShi;
    public UILabel Lbl_LianJie;
    public GameObject IsMe;
    public UISprite IconImg;
    public ShowNetImage occImg;
    public TMButton ChuanGong;
    public UISprite Spr_Select;

    public BangHuiMemberData data;
    public bool isOnline;
    public int Job;
    public int RoleId;

    /// <summary>
    /// 点击这一行 (打开成员菜单)
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    void Start()
    {
        if (ChuanGong != null)
        {
            ChuanGong.MouseLeftButtonUp = OnChuanGongClick;
        }
    }

    /// <summary>
    /// 传功按钮: 请求向这个成员传功 (ReqChuanGongData, Operation 0), 对方同意后开始
    /// </summary>
    private void OnChuanGongClick(GameObject go)
    {
        // Null data or a failed FightTeamManagerLogic.CheckCanChuanGong stops the request. The
        // true argument is passed straight to that check.
        if (data == null || !FightTeamManagerLogic.CheckCanChuanGong(data, true))
        {
            return;
        }
        ReqChuanGongData req = new ReqChuanGongData();
        req.Operation = 0;
        req.FromRoleID = Global.Data.RoleID;
        req.FromRoleName = Global.Data.roleData.RoleName;
        req.ToRoleID = RoleId;
        req.ToRoleName = data.RoleName;
        GameInstance.Game.SpriteReqChuanGong(req);
    }

    void OnClick()
    {
        if (Spr_Select != null)
        {
            // The selection highlight is only ever switched on here; nothing in this class turns
            // it off.
            Spr_Select.gameObject.SetActive(true);
        }
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = Job });
        }
    }

    /// <summary>
    /// VIP 经验 exp 对应的 VIP 等级 (MuVipVO 的 NeedExp 不超过 exp 的最高一级)
    /// </summary>
    public static int GetVIPLevel(int exp)
    {
        int level = 0;
        ListView<MuVipVO> list = ConfigVO<MuVipVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            // The level is the highest ID whose positive NeedExp has been reached, and rows with
            // NeedExp 0 are ignored. With thresholds 100, 500 and 2000 for IDs 1 to 3, exp 600
            // gives 2 and exp 50 gives 0, whatever order the list is in.
            if (list[i].NeedExp > 0 && exp >= list[i].NeedExp && list[i].ID > level)
            {
                level = list[i].ID;
            }
        }
        return level;
    }

    /// <summary>
    /// 今天传道 (传功) 还能得到奖励: 主动和被动的次数 (角色参数 48 / 49) 之和没到每日上限
    /// </summary>
    public static bool HaveChuanDaoAward()
    {
        int times = Global.GetRoleCommonUseParamsValue(48) + Global.GetRoleCommonUseParamsValue(49);
        return times < ConfigSystemParam.GetSystemParamIntNumByName("ChuanDaoAwardTimes");
    }

    public void SetVipLabel(int vipExp)
    {
        if (Lbl_PlayerVIP == null)
        {
            return;
        }
        int vipLevel = GetVIPLevel(vipExp);
        // The label is hidden at level 0, so "v0" is never visible.
        Lbl_PlayerVIP.gameObject.SetActive(vipLevel > 0);
        Lbl_PlayerVIP.text = "v" + vipLevel;
    }

    /// <summary>
    /// 最后在线: 在线时显示在线, 否则为离线多久 (logOffTime 为离线时刻, 秒)
    /// </summary>
    public void SetLastOnlineLabel(int logOffTime)
    {
        if (Lbl_LastOnline == null)
        {
            return;
        }
        if (isOnline)
        {
            Lbl_LastOnline.text = TMLocalization.Get("STR_ZAIXIAN796");
            return;
        }
        // Elapsed seconds are local milliseconds divided by 1000, minus the logoff second. For
        // example, 1,000,000,000 ms with logoff 996,400 gives 3600 s. A zero or negative gap shows
        // the offline text instead of a duration.
        long secs = Global.GetCorrectLocalTime() / 1000 - logOffTime;
        Lbl_LastOnline.text = secs > 0 ? UIHelper.FormatSecs(secs) : TMLocalization.Get("STR_LIXIAN334");
    }

    /// <summary>
    /// 在线的成员: 传功按钮可用
    /// </summary>
    public void ProcessHuZhu()
    {
        if (ChuanGong != null)
        {
            // Offline members get a disabled button, and the click handler also re-checks through
            // CheckCanChuanGong.
            ChuanGong.isEnabled = isOnline;
        }
    }
}
