/*
 * Cycles a UISprite through numbered sprite names while playing, and rests on the last name when
 * stopped.
 */
using UnityEngine;

/// <summary>
/// 语音消息的音量图标: 播放时在 VolumeTag_1 … VolumeTag_3 之间轮流显示 (每 Interval 秒一格),
/// 停止时停在最后一格.
/// </summary>
public class VolumeTag : MonoBehaviour
{
    public const float Interval = 0.3f;
    public string namePrefix = "VolumeTag_";
    public int frameCount = 3;

    private bool m_IsPlay = false;
    private int m_Frame = 0;
    private float m_NextTime = 0f;

    public bool IsPlay
    {
        get { return m_IsPlay; }
    }

    public void SetPlay(bool isPlay)
    {
        m_IsPlay = isPlay;
        m_Frame = 0;
        // Setting the next time to now makes the first frame appear on the next Update.
        m_NextTime = Time.time;
        if (!isPlay)
        {
            // Stopping shows frame frameCount, which is VolumeTag_3 with the defaults.
            ShowFrame(frameCount);
        }
    }

    void Update()
    {
        if (!m_IsPlay || Time.time < m_NextTime)
        {
            return;
        }
        // Counts 1 to frameCount and wraps; with 3 frames, 0 goes to 1, 1 to 2, 2 to 3, and 3 back
        // to 1.
        m_Frame = m_Frame % frameCount + 1;
        ShowFrame(m_Frame);
        m_NextTime = Time.time + Interval;
    }

    private void ShowFrame(int frame)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (null != sprite)
        {
            sprite.spriteName = namePrefix + frame;
        }
    }
}
