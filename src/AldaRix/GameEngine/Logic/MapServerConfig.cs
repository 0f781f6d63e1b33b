/*
 * Two members valued by order: TEAM is 0 and NAMECRAFT is 1.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 聊天消息的字体颜色类型
    /// </summary>
    public enum MapServerConfig
    {
        FONT_COLOR_TYPE_TEAM,
        FONT_COLOR_TYPE_NAMECRAFT,
    }
}
