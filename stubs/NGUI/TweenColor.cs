// Stand-in for the NGUI TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget m_Widget;
    private Color m_Color = Color.white;

    private UIWidget cachedWidget
    {
        get
        {
            if (m_Widget == null)
            {
                // Only a UIWidget on this object is driven, and with none the colour is just kept
                // in m_Color; NGUI's tween also falls back to a sprite renderer, material or
                // light.
                UIWidget[] widgets = GetComponents<UIWidget>();
                m_Widget = widgets.Length > 0 ? widgets[0] : null;
            }
            return m_Widget;
        }
    }

    public Color value
    {
        get { return cachedWidget != null ? cachedWidget.color : m_Color; }
        set
        {
            m_Color = value;
            if (cachedWidget != null)
            {
                cachedWidget.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }
}
