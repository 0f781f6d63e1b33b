namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 文字里的标记: 聊天中物品链接以"｛"开始 (｛物品ID_…｝名字｛-｝)
    /// </summary>
    public static class StringMark
    {
        public const string CHAT_MARK = "｛";
    }
}
