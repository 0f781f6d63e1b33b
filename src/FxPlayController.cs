/*
 * Times an effect: after SetDuration, Update adds frame time until the duration is reached. It
 * then calls onEnd once and, if autoDestory is set, destroys the effect's GameObject.
 */
using UnityEngine;

/// <summary>
/// 特效的播放时长: 到时调用 onEnd, autoDestory 时销毁特效
/// </summary>
public class FxPlayController : MonoBehaviour
{
    public delegate void FxEndHandler(object sender, GameObject obj);

    /// <summary>
    /// 播放结束后销毁
    /// </summary>
    public bool autoDestory = false;

    /// <summary>
    /// 播放结束时调用一次
    /// </summary>
    public FxEndHandler onEnd;

    /// <summary>
    /// 播放时长 (秒), 不大于 0 时一直播放
    /// </summary>
    private float m_Duration = 0f;

    private float m_Elapsed = 0f;

    public void SetDuration(float duration)
    {
        m_Duration = duration;
        // Resetting the elapsed time makes each SetDuration call start a fresh countdown;
        // SetDuration(2) at 60 frames per second ends about 120 frames later.
        m_Elapsed = 0f;
    }

    void Update()
    {
        if (m_Duration <= 0f)
        {
            return;
        }
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed < m_Duration)
        {
            return;
        }
        // Zeroing the duration and clearing onEnd before the call makes the end fire only once. A
        // handler may set a new onEnd or duration without it being cleared afterwards.
        m_Duration = 0f;
        FxEndHandler handler = onEnd;
        onEnd = null;
        if (handler != null)
        {
            handler(this, gameObject);
        }
        // Destroy runs after the handler, so the handler still gets a live object.
        if (autoDestory)
        {
            Destroy(gameObject);
        }
    }
}
