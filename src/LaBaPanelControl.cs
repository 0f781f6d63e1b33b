using Server.Data;
using UnityEngine;

/// <summary>
/// 主界面的喇叭 (全服广播) 消息框: 一条消息至少显示 ShowTime 秒, 背景随行数变高
/// </summary>
public class LaBaPanelControl : MonoBehaviour
{
    /// <summary>
    /// 一条喇叭消息的显示时间 (秒)
    /// </summary>
    public static float ShowTime = 10f;

    /// <summary>
    /// 每行的高度和背景的上下留白
    /// </summary>
    private const int LINE_HEIGHT = 24;
    private const int BG_PADDING = 16;

    public UISprite bgSprite;

    /// <summary>
    /// 正在显示的消息和开始显示的时间
    /// </summary>
    public ChatMsg msg;

    public float startTime;

    /// <summary>
    /// 按消息的行数调整背景高度
    /// </summary>
    public void ResizeBGHeight(int lineCount, NGUIHTML html)
    {
        if (bgSprite == null)
        {
            bgSprite = GetComponent<UISprite>();
        }
        if (bgSprite != null)
        {
            bgSprite.height = Mathf.Max(1, lineCount) * LINE_HEIGHT + BG_PADDING;
        }
    }
}
