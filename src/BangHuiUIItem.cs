/// <summary>
/// 战盟的一条待处理消息 (申请加入、邀请): 发消息的角色和他的战盟
/// </summary>
public class BangHuiUIItem
{
    /// <summary>
    /// 战盟命令 (1 申请加入)
    /// </summary>
    public int BangHuiCmd;

    public int OtherRoleID;
    public string OtherRoleName;
    public int BHID;
    public string BHName;
    public int Occupation;
    public int Level;
    public int CLevel;
    public int Force;
    public int Sex;
    public int VipLv;
    public bool IsOnline;
    public int ZhuanZhiLv;
    public string openid;
    public string headIconURL;

    /// <summary>
    /// 收到的时间 (毫秒)
    /// </summary>
    public long AddedTicks;
    public long Time;
}
