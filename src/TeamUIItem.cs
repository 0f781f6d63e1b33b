/// <summary>
/// 排队等待处理的组队邀请或申请 (Global.Data.TeamUIItemQueue 的一项)
/// </summary>
public class TeamUIItem
{
    /// <summary>
    /// 组队命令 (TeamCmds)
    /// </summary>
    public int TeamCmd;

    /// <summary>
    /// 发出邀请或申请的角色
    /// </summary>
    public int OtherRoleID;
    public string OtherRoleName;
    public int Occupation;
    public int Level;
    public int ChangeLifeLevel;
    public int roleSex;
    public int combatForce;
    public int mapCode;
    public int vipLv;
    public string FightTeamName;

    /// <summary>
    /// 收到的时间
    /// </summary>
    public long AddedTicks;
}
