/// <summary>
/// 腾讯视频会员信息: 从腾讯视频拉起游戏时带来, 发给服务器(TencentPrivilegeData.TencentVedioVip)并在角色界面显示
/// </summary>
public class TencentVideoInfo
{
    /// <summary>
    /// Created on first access to Instance and kept for the rest of the process.
    /// </summary>
    private static TencentVideoInfo s_Instance;

    /// <summary>
    /// Lazy creation with no locking, so the first access should come from one thread.
    /// </summary>
    public static TencentVideoInfo Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new TencentVideoInfo();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 会员状态: 1 是腾讯视频会员, 0 不是(没有从腾讯视频拉起时)
    /// </summary>
    public int status;

    /// <summary>
    /// Only status 1 counts; 0 or any other value is not VIP.
    /// </summary>
    public bool IsVIP
    {
        get { return status == 1; }
    }
}
