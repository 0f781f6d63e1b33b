/*
 * Play shows the object and records Time.time, and IsPlaying then holds for duration seconds.
 */
using UnityEngine;

/// <summary>
/// 材质动画特效: Play 从头播放一遍 (duration 秒), 播放时对象是显示的.
/// </summary>
public class FxMaterialAnimation : MonoBehaviour
{
    public float duration = 1f;

    private float m_StartTime = -1f;

    public bool IsPlaying
    {
        // m_StartTime starts at -1, so this is false before the first Play.
        get { return m_StartTime >= 0f && Time.time - m_StartTime < duration; }
    }

    public void Play()
    {
        gameObject.SetActive(true);
        m_StartTime = Time.time;
    }
}
