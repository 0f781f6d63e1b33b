/*
 * Zooms the camera it sits on by tweening its field of view in a coroutine. The first Play records
 * the current field of view as the normal one. Each call then tweens toward either that value or
 * NearFieldOfView over Duration seconds.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 剧情中摄像机的拉近拉远: 挂在主摄像机上, Play(false)拉近, Play(true)回到原来的视野
/// </summary>
public class MoveCamera : MonoBehaviour
{
    /// <summary>
    /// 拉近时的视野和用时
    /// </summary>
    public float NearFieldOfView = 30f;
    public float Duration = 0.5f;

    private float m_NormalFieldOfView = -1f;
    private bool m_NormalState = true;

    /// <summary>
    /// 是否是正常(未拉近)的状态
    /// </summary>
    public bool NormalState
    {
        get { return m_NormalState; }
    }

    /// <summary>
    /// toNormal为true时回到正常, 否则拉近
    /// </summary>
    public void Play(bool toNormal)
    {
        Camera cam = GetComponent<Camera>();
        if (null == cam)
        {
            return;
        }
        if (m_NormalFieldOfView < 0)
        {
            m_NormalFieldOfView = cam.fieldOfView;
        }
        m_NormalState = toNormal;
        // A zoom still running is stopped so two tweens do not fight, and the new one starts from
        // the current field of view.
        StopAllCoroutines();
        StartCoroutine(Zoom(cam, toNormal ? m_NormalFieldOfView : NearFieldOfView));
    }

    private IEnumerator Zoom(Camera cam, float to)
    {
        float from = cam.fieldOfView;
        float t = 0f;
        // With a Duration of 0 or less the loop is skipped and the target is set at once.
        while (t < Duration)
        {
            t += Time.deltaTime;
            cam.fieldOfView = Mathf.Lerp(from, to, Duration > 0 ? t / Duration : 1f);
            yield return null;
        }
        cam.fieldOfView = to;
    }
}
