// Stand-in for the NGUI TweenWidth: tweens the width of the widget on its object.
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    private UIWidget m_Widget;
    private int m_Width = 100;

    private UIWidget cachedWidget
    {
        get
        {
            if (m_Widget == null)
            {
                UIWidget[] widgets = GetComponents<UIWidget>();
                m_Widget = widgets.Length > 0 ? widgets[0] : null;
            }
            return m_Widget;
        }
    }

    public int value
    {
        // With no widget the width is only kept in m_Width, while NGUI's tween reads and writes
        // the widget directly and needs one.
        get { return cachedWidget != null ? cachedWidget.width : m_Width; }
        set
        {
            m_Width = value;
            if (cachedWidget != null)
            {
                cachedWidget.width = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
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
