using System;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Scene;

/// <summary>
/// 播放区域的基类: 持有游戏场景(scene)和放置子窗口的根容器(Root),
/// 负责场景的加载与清除. PlayZone 在此之上处理界面与服务器指令.
/// </summary>
public class BasePlayZone : MonoBehaviour
{
    /// <summary>
    /// 游戏场景, PlayZone.InitializeGameScene 创建
    /// </summary>
    public GScene scene;

    /// <summary>
    /// 服务器回复了检查(CHECK)后为true
    /// </summary>
    public static bool IsSpeedCheck = false;

    /// <summary>
    /// 还没有收到回复的检查次数, 收到CHECK回复时清零
    /// </summary>
    public static int InWaitPingCount = 0;

    /// <summary>
    /// 本次游戏已经请求过公告(进入游戏时只请求一次, 重新登录时清除)
    /// </summary>
    public static bool alreadyRequestedNotice = false;

    private SpriteSL m_Root;

    /// <summary>
    /// 子窗口的根容器, 第一次使用时挂到播放区域自己的对象上
    /// </summary>
    public SpriteSL Root
    {
        get
        {
            if (null == m_Root)
            {
                m_Root = gameObject.GetComponent<SpriteSL>();
                if (null == m_Root)
                {
                    m_Root = gameObject.AddComponent<SpriteSL>();
                }
            }
            return m_Root;
        }
    }

    /// <summary>
    /// 清除当前场景里的地图和精灵
    /// </summary>
    protected virtual void ClearScene()
    {
        if (null != scene)
        {
            scene.ClearScene();
        }
    }

    /// <summary>
    /// 加载地图: 先清除旧场景, 再让场景在主角的位置和朝向上加载新地图
    /// </summary>
    public virtual void LoadScene(int mapCode, int leaderX, int leaderY, double direction, bool newLifeDeco = false)
    {
        ClearScene();
        if (null != scene)
        {
            scene.LoadScene(mapCode, leaderX, leaderY, direction, newLifeDeco);
        }
    }

    /// <summary>
    /// NPC对话结束, 子类在这里接着处理任务引导
    /// </summary>
    protected virtual void CompleteTalk(object sender, EventArgs e)
    {
    }
}
