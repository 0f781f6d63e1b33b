/// <summary>
/// QQ会员状态: 普通会员, 超级会员(TencentPluginMgr._QQvip, 手Q登录后由平台查询得到)
/// </summary>
public class QQVIP
{
    /// <summary>
    /// QQ会员
    /// </summary>
    public bool Normal;

    /// <summary>
    /// 超级会员
    /// </summary>
    public bool Super;
}
