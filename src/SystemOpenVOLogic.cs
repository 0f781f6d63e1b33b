/// <summary>
/// 功能开启表
/// </summary>
public static class SystemOpenVOLogic
{
    /// <summary>
    /// 换角色时丢掉已读的功能开启表，下次用到时重新读
    /// </summary>
    public static void ResetSystemOpenVOs()
    {
        ConfigVO<SystemOpenVO>.Reload();
    }
}
