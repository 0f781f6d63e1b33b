/// <summary>
/// 公共的名字
/// </summary>
public static class Comm
{
    /// <summary>
    /// 图集名 (NetAtlasManagerEx.SetAtlasAndSprite)
    /// </summary>
    public static class NetAtlasName
    {
        public const string local_Atlas = "local_Atlas";
    }
}
