/// <summary>
/// 聊天框里的物品链接: 点链接取到物品后怎么显示 (GoodIconTip.NotifyGetGoodsDataByDBID)
/// </summary>
public static class ChatBoxHTMLLink
{
    public enum EnumLinkTips
    {
        /// <summary>
        /// 普通的物品提示
        /// </summary>
        Normal,

        /// <summary>
        /// 交易所出售的物品
        /// </summary>
        Sell,

        /// <summary>
        /// 求购
        /// </summary>
        Ask,
    }

    public static EnumLinkTips CurLinkTips = EnumLinkTips.Normal;
}
