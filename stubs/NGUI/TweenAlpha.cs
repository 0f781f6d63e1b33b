// Stand-in for the NGUI TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect m_Rect;
    private float m_Alpha = 1f;

    private UIRect cachedRect
    {
        get
        {
            if (m_Rect == null)
            {
                UIRect[] rects = GetComponents<UIRect>();
                // Only a UIRect on this object is driven, and with none the alpha is just kept in
                // m_Alpha; NGUI's tween also falls back to a sprite renderer, material or light.
                m_Rect = rects.Length > 0 ? rects[0] : null;
            }
            return m_Rect;
        }
    }

    public float value
    {
        get { return cachedRect != null ? cachedRect.alpha : m_Alpha; }
        set
        {
            m_Alpha = value;
            if (cachedRect != null)
            {
                cachedRect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
