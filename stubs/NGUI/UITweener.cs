// Stand-in for the NGUI UITweener: the base of the Tween* components. Once played it moves its
// value from `from` to `to` over `duration` seconds of frames (after `delay`), driven by the
// engine's Update, then disables itself and runs onFinished. A new tween starts with from and to at
// the current value, so one that nobody sets up changes nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    private static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    [System.NonSerialized]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool m_Initialized;
    [System.NonSerialized]
    private bool m_Started;
    [System.NonSerialized]
    private float m_StartTime;
    [System.NonSerialized]
    private float m_Duration;
    [System.NonSerialized]
    private float m_AmountPerDelta = 1000f;
    [System.NonSerialized]
    private float m_Factor;

    /// <summary>
    /// Share of the tween per second, negative while playing in reverse.
    /// </summary>
    private float amountPerDelta
    {
        get
        {
            if (m_Duration != duration)
            {
                m_Duration = duration;
                m_AmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(m_AmountPerDelta);
            }
            return m_AmountPerDelta;
        }
    }

    void Awake()
    {
        // A copy (Instantiate) keeps the values of its original.
        if (m_Initialized)
        {
            return;
        }
        m_Initialized = true;
        SetStartToCurrentValue();
        SetEndToCurrentValue();
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!m_Started)
        {
            delta = 0f;
            m_Started = true;
            m_StartTime = time + delay;
        }
        if (time < m_StartTime)
        {
            return;
        }
        m_Factor += (duration == 0f) ? 1f : amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (m_Factor > 1f)
            {
                m_Factor -= Mathf.Floor(m_Factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (m_Factor > 1f)
            {
                m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor));
                m_AmountPerDelta = -m_AmountPerDelta;
            }
            else if (m_Factor < 0f)
            {
                m_Factor = -m_Factor;
                m_Factor -= Mathf.Floor(m_Factor);
                m_AmountPerDelta = -m_AmountPerDelta;
            }
        }
        if (style == Style.Once && (duration == 0f || m_Factor > 1f || m_Factor < 0f))
        {
            m_Factor = Mathf.Clamp01(m_Factor);
            Sample(m_Factor, true);
            enabled = false;
            if (current != this)
            {
                UITweener before = current;
                current = this;
                // Callbacks added while these run are kept for the next time.
                List<EventDelegate> running = onFinished;
                onFinished = new List<EventDelegate>();
                EventDelegate.Execute(running);
                for (int i = 0; i < running.Count; i++)
                {
                    EventDelegate ed = running[i];
                    if (ed != null && !ed.oneShot)
                    {
                        EventDelegate.Add(onFinished, ed, ed.oneShot);
                    }
                }
                current = before;
            }
        }
        else
        {
            Sample(m_Factor, false);
        }
    }

    /// <summary>
    /// Applies the value at factor (0 start, 1 end) eased by the method.
    /// </summary>
    internal void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
        }
        OnUpdate(val, isFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Plays toward the end (forward) or the start from where the tween is now.
    /// </summary>
    public void Play(bool forward)
    {
        m_AmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            m_AmountPerDelta = -m_AmountPerDelta;
        }
        enabled = true;
        Update();
    }

    /// <summary>
    /// Back to the start value (the end one when playing in reverse); the delay counts again.
    /// </summary>
    public void ResetToBeginning()
    {
        m_Started = false;
        m_Factor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(m_Factor, false);
    }

    /// <summary>
    /// To the end value (the start one when playing in reverse).
    /// </summary>
    public void ResetToEnd()
    {
        m_Started = false;
        m_Factor = (amountPerDelta < 0f) ? 0f : 1f;
        Sample(m_Factor, false);
    }

    /// <summary>
    /// Back to factor 0 without applying it, so the next play runs the whole way again.
    /// </summary>
    public void ResetMFactor()
    {
        m_Started = false;
        m_Factor = 0f;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    protected virtual void SetStartToCurrentValue()
    {
    }

    protected virtual void SetEndToCurrentValue()
    {
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The T on go (one is added when there is none), set to run once from the start over duration.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.m_Started = false;
        comp.duration = duration;
        comp.m_Factor = 0f;
        comp.m_AmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
