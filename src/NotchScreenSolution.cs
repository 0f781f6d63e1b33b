/*
 * Lazily created singleton with two jobs. It holds the notch height, which Init reads from the
 * Android activity and sets to zero on other platforms. It also holds a multicast listener that
 * OnOrientationChange forwards each new screen orientation to.
 */
using System;
using AldaRix.JavaPlugins;
using UnityEngine;

/// <summary>
/// 刘海屏适配: 刘海的高度(只有安卓的Java层知道, 其他设备没有刘海)和屏幕方向变化的监听
/// </summary>
public class NotchScreenSolution
{
    private static NotchScreenSolution s_Instance;

    public static NotchScreenSolution Instance
    {
        get
        {
            if (s_Instance == null)
            {
                // The instance is created on first access and reused for every later access.
                s_Instance = new NotchScreenSolution();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 刘海的高度(像素), 没有刘海时为0
    /// </summary>
    public int NotchHeight;

    private Action<ScreenOrientation> m_OrientationListener;

    /// <summary>
    /// 取刘海的高度
    /// </summary>
    public void Init()
    {
        // The height is reset first, so it stays 0 on non-Android platforms even after repeated
        // Init calls.
        NotchHeight = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            NotchHeight = QMQJJava.CallActivity<int>("GetNotchHeight");
        }
        MUDebug.Log("NotchScreenSolution.Init NotchHeight=" + NotchHeight);
    }

    public void ClearListener()
    {
        m_OrientationListener = null;
    }

    /// <summary>
    /// 屏幕方向变化时调用 listener
    /// </summary>
    public void SetOrientationListener(Action<ScreenOrientation> listener)
    {
        // += adds to the existing listeners rather than replacing them. Registering the same
        // listener twice makes it run twice per change, and only ClearListener removes listeners.
        m_OrientationListener += listener;
    }

    /// <summary>
    /// Java层通知屏幕方向变了
    /// </summary>
    public void OnOrientationChange(ScreenOrientation orientation)
    {
        // With no listeners registered, an orientation change is ignored.
        if (m_OrientationListener != null)
        {
            m_OrientationListener(orientation);
        }
    }
}
