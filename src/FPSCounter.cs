/*
 * Counts Update calls until at least UpdateInterval seconds of real time have passed. It then
 * stores frames divided by elapsed time and starts a new window, and FPS reads 0 until the first
 * window ends.
 */
using UnityEngine;

/// <summary>
/// 帧率统计 (挂在主摄像机上, 测试界面开关): 每 UpdateInterval 秒算一次帧率
/// </summary>
public class FPSCounter : MonoBehaviour
{
    public float UpdateInterval = 0.5f;

    private float m_Fps = 0f;
    private int m_Frames = 0;
    private float m_StartTime = 0f;

    public float FPS
    {
        get { return m_Fps; }
    }

    void OnEnable()
    {
        m_Frames = 0;
        m_StartTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        m_Frames++;
        float elapsed = Time.realtimeSinceStartup - m_StartTime;
        if (elapsed >= UpdateInterval)
        {
            // For example, 31 frames over 0.52 s gives about 59.6. Real time is used, so
            // Time.timeScale does not change the figure.
            m_Fps = m_Frames / elapsed;
            m_Frames = 0;
            m_StartTime = Time.realtimeSinceStartup;
        }
    }
}
