using System;
using UnityEngine;

/// <summary>
/// 进度条: shows value (0..1) on the progress bar of its object, or else on its sprite's fill.
/// With useTween the bar runs to a new value over durtion seconds; with increasing it only
/// runs forward, so a lower value runs up to 1 and starts again from 0 (oneToZero), as a bar
/// that passes a level. onFinished is called when the run ends.
/// </summary>
public class TMSlider : MonoBehaviour
{
    public bool useTween = false;
    public float durtion = 0.3f;
    public bool oneToZero = false;
    public bool among01 = true;
    public bool increasing = false;
    public Action onFinished;
    public Action<float> onChange;

    private float m_fValue = 0f;
    private float m_fShowValue = 0f;
    private float m_fRun = 0f;
    private float m_fTarget = 0f;
    private float m_fSpeed = 0f;
    private bool m_bRunning = false;

    public float value
    {
        get { return m_fValue; }
        set
        {
            float v = among01 ? Mathf.Clamp01(value) : value;
            m_fValue = v;
            if (!useTween || durtion <= 0f)
            {
                m_bRunning = false;
                Show(v);
                return;
            }
            float distance = v - m_fShowValue;
            if (increasing && distance < 0f)
            {
                // 经过满格再从0开始
                distance += 1f;
            }
            m_fRun = m_fShowValue;
            m_fTarget = m_fShowValue + distance;
            m_fSpeed = Mathf.Abs(distance) / durtion;
            m_bRunning = true;
        }
    }

    void Update()
    {
        if (!m_bRunning)
        {
            return;
        }
        m_fRun = Mathf.MoveTowards(m_fRun, m_fTarget, m_fSpeed * Time.deltaTime);
        if (m_fRun == m_fTarget)
        {
            m_bRunning = false;
            Show(m_fValue);
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        float show = m_fRun;
        if (show > 1f)
        {
            show = oneToZero ? show - 1f : 1f;
        }
        Show(show);
    }

    private void Show(float v)
    {
        m_fShowValue = v;
        UIProgressBar bar = GetComponent<UIProgressBar>();
        if (bar != null)
        {
            bar.value = v;
        }
        else
        {
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.fillAmount = v;
            }
        }
        if (onChange != null)
        {
            onChange(v);
        }
    }
}
