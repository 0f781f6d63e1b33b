/// <summary>
/// 选择角色列表窗口的用途: 组队邀请, 送花选目标, 求婚, 求婚列表
/// </summary>
public enum TeamInviteUIPanelType
{
    TeamInvite,
    TeamInvitePeople,
    FlowerChooseTarget,
    QiuHunUI,
    RequestMarryList,
}
