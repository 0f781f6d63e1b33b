using System.Collections.Generic;

/// <summary>
/// 游戏电台(GFM): 进入/退出电台房间. 在房间里收听时游戏音乐算作关闭, 进出房间时通知 joinOKHandler/quitOKHandler
/// </summary>
public class GFMPlugin
{
    private static GFMPlugin s_Instance;

    public static GFMPlugin Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GFMPlugin();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 进入房间成功
    /// </summary>
    public List<EventDelegate> joinOKHandler = new List<EventDelegate>();

    /// <summary>
    /// 退出房间成功
    /// </summary>
    public List<EventDelegate> quitOKHandler = new List<EventDelegate>();

    private bool m_InRoom;

    /// <summary>
    /// 正在电台房间里
    /// </summary>
    public bool InRoom
    {
        get { return m_InRoom; }
    }

    /// <summary>
    /// 关闭直播: 在房间里时退出房间
    /// </summary>
    public void CloseLive()
    {
        if (!m_InRoom)
        {
            return;
        }
        m_InRoom = false;
        EventDelegate.Execute(quitOKHandler);
    }
}
