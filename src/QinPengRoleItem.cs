using UnityEngine;

/// <summary>
/// 亲朋 (平台好友) 列表的一行: 排名、头像、名字、等级、战力、区服, 同服标记, 会员标记, 赠送和加好友按钮
/// </summary>
public class QinPengRoleItem : MonoBehaviour
{
    public string openid;
    public int roleid;
    public string roleName;
    public string nickName;

    public TMButton zengSongBtn;
    public TMButton addQQFriendBtn;

    public UISprite QinPengItemRank;
    public UILabel RankLabel;
    public UITexture QinPengItemIcon;
    public UILabel playerNameLabel;
    public UILabel playerLevelLabel;
    public UILabel playerPowerLabel;
    public UILabel playerServerLabel;

    /// <summary>
    /// 同服标记
    /// </summary>
    public GameObject tongFuSp;

    /// <summary>
    /// QQ 会员和腾讯视频会员的标记, 放在 VIPFlagGrid 里
    /// </summary>
    public UISprite qqVip;
    public UISprite tencentVedioVip;
    public UIGrid VIPFlagGrid;

    /// <summary>
    /// 从游戏中心启动的标记的父节点
    /// </summary>
    public GameObject LunchFromCenterParent;
}
