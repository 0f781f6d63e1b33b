/*
 * Steps a sprite's name through numbered frames on a timer checked in every Update, with an
 * optional pause after each full pass. Enabling the component restarts at frame 0 immediately.
 */
using UnityEngine;

/// <summary>
/// 表情动画: 同一对象上的 UISprite 依次显示 namePrefix_0 … namePrefix_(frameCount-1), 每秒
/// framesPerSecond 帧; 播完一遍后停 StayTime 秒再从头播.
/// </summary>
public class ExpressionPlayer : MonoBehaviour
{
    public int framesPerSecond = 10;
    public string namePrefix = string.Empty;
    public float StayTime = 0f;

    /// <summary>
    /// 帧数 (由表情的预设给出)
    /// </summary>
    public int frameCount = 1;

    private UISprite m_Sprite;
    private int m_Frame = 0;
    private float m_NextTime = 0f;

    void OnEnable()
    {
        m_Sprite = GetComponent<UISprite>();
        m_Frame = 0;
        m_NextTime = Time.time;
    }

    void Update()
    {
        if (null == m_Sprite || framesPerSecond <= 0 || string.IsNullOrEmpty(namePrefix) || Time.time < m_NextTime)
        {
            return;
        }
        m_Sprite.spriteName = namePrefix + "_" + m_Frame;
        m_Frame++;
        // The next frame is scheduled from the current time, so a slow frame delays the rest
        // rather than skipping frames.
        m_NextTime = Time.time + 1f / framesPerSecond;
        // A frameCount below 1 counts as 1. With 10 frames per second, frameCount 4 and StayTime
        // 1, frames 0 to 3 show at 0.0 to 0.3 s and frame 0 returns at 1.4 s.
        if (m_Frame >= Mathf.Max(1, frameCount))
        {
            m_Frame = 0;
            if (StayTime > 0f)
            {
                m_NextTime += StayTime;
            }
        }
    }
}
